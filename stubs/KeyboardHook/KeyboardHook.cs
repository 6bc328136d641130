// Stand-in for KeyboardHook (a system-wide low-level keyboard hook): a system-wide hook needs
// Windows, so this replacement only sees the keys the program's own windows receive. It watches
// WM_KEYDOWN/WM_SYSKEYDOWN through an IMessageFilter added with Application.AddMessageFilter on the
// thread that creates it, and raises KeyIntercepted with the key code (under Mono's X11 driver the
// media keys come with no virtual key, and are known by their X keycode).
using System;
using System.Windows.Forms;

/// <summary>
/// Raises KeyIntercepted for every key pressed in the program's windows. A handler that sets
/// PassThrough to false consumes the key.
/// </summary>
public class KeyboardHook : IMessageFilter, IDisposable
{
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_SYSKEYDOWN = 0x0104;

    private bool m_bFiltering = false;

    /// <summary>
    /// Handler of KeyIntercepted.
    /// </summary>
    public delegate void KeyboardHookEventHandler(KeyboardHookEventArgs e);

    /// <summary>
    /// Raised when a key goes down in one of the program's windows.
    /// </summary>
    public event KeyboardHookEventHandler KeyIntercepted;

    /// <summary>
    /// The key pressed, and whether it goes on to the window it was meant for.
    /// </summary>
    public class KeyboardHookEventArgs : EventArgs
    {
        private int m_nKeyCode;
        private bool m_bPassThrough = true;

        public KeyboardHookEventArgs(int nKeyCode)
        {
            m_nKeyCode = nKeyCode;
        }

        /// <summary>
        /// Virtual key code, e.g. Keys.MediaNextTrack, MediaPreviousTrack, MediaStop, MediaPlayPause.
        /// </summary>
        public int KeyCode
        {
            get { return m_nKeyCode; }
        }

        /// <summary>
        /// True (the default) lets the key reach its window; false consumes it.
        /// </summary>
        public bool PassThrough
        {
            get { return m_bPassThrough; }
            set { m_bPassThrough = value; }
        }
    }

    public KeyboardHook()
    {
        Application.AddMessageFilter(this);
        m_bFiltering = true;
    }

    /// <summary>
    /// Returns true (message consumed) when a handler cleared PassThrough.
    /// </summary>
    public bool PreFilterMessage(ref Message m)
    {
        if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
        {
            return false;
        }
        KeyboardHookEventHandler handler = KeyIntercepted;
        if (handler == null)
        {
            return false;
        }
        int nKeyCode = (int)((long)m.WParam & 0xFFFF);
        if (nKeyCode == 0)
        {
            nKeyCode = fromX11KeyCode((int)(((long)m.LParam >> 16) & 0xFF));
        }
        KeyboardHookEventArgs e = new KeyboardHookEventArgs(nKeyCode);
        handler(e);
        return !e.PassThrough;
    }

    /// <summary>
    /// Mono's X11 driver gives the media keys virtual key 0 and puts their X keycode in bits 16-23
    /// of lParam; the keycodes of the standard (evdev) keymap are turned into the virtual keys.
    /// </summary>
    private static int fromX11KeyCode(int nX11KeyCode)
    {
        switch (nX11KeyCode)
        {
            case 171: return (int)Keys.MediaNextTrack; // XF86AudioNext
            case 173: return (int)Keys.MediaPreviousTrack; // XF86AudioPrev
            case 174: return (int)Keys.MediaStop; // XF86AudioStop
            case 172: return (int)Keys.MediaPlayPause; // XF86AudioPlay
        }
        return 0;
    }

    public void Dispose()
    {
        if (m_bFiltering)
        {
            Application.RemoveMessageFilter(this);
            m_bFiltering = false;
        }
    }
}
