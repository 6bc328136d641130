// Stand-in for the Windows Media Player ActiveX control as hosted in Windows Forms (AxWMPLib): a
// plain stand-in, a black Windows Forms control around the WMPLib stand-in's clock, settings and
// CD drives. Setting URL loads the media and starts it; the control's mouse and key events and the
// CD drives' reports are raised as the control's events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public delegate void _WMPOCXEvents_MouseUpEventHandler(object sender, _WMPOCXEvents_MouseUpEvent e);
    public delegate void _WMPOCXEvents_KeyDownEventHandler(object sender, _WMPOCXEvents_KeyDownEvent e);
    public delegate void _WMPOCXEvents_ClickEventHandler(object sender, _WMPOCXEvents_ClickEvent e);
    public delegate void _WMPOCXEvents_BufferingEventHandler(object sender, _WMPOCXEvents_BufferingEvent e);
    public delegate void _WMPOCXEvents_CdromBurnErrorEventHandler(object sender, _WMPOCXEvents_CdromBurnErrorEvent e);
    public delegate void _WMPOCXEvents_CdromBurnMediaErrorEventHandler(object sender, _WMPOCXEvents_CdromBurnMediaErrorEvent e);
    public delegate void _WMPOCXEvents_CdromBurnStateChangeEventHandler(object sender, _WMPOCXEvents_CdromBurnStateChangeEvent e);
    public delegate void _WMPOCXEvents_CdromMediaChangeEventHandler(object sender, _WMPOCXEvents_CdromMediaChangeEvent e);

    /// <summary>
    /// nButton: 1 left, 2 right, 4 middle. nShiftState: 1 Shift, 2 Ctrl, 4 Alt. fX, fY: in the
    /// control's client area.
    /// </summary>
    public class _WMPOCXEvents_MouseUpEvent
    {
        public short nButton;
        public short nShiftState;
        public int fX;
        public int fY;

        public _WMPOCXEvents_MouseUpEvent(short nButton, short nShiftState, int fX, int fY)
        {
            this.nButton = nButton;
            this.nShiftState = nShiftState;
            this.fX = fX;
            this.fY = fY;
        }
    }

    public class _WMPOCXEvents_ClickEvent
    {
        public short nButton;
        public short nShiftState;
        public int fX;
        public int fY;

        public _WMPOCXEvents_ClickEvent(short nButton, short nShiftState, int fX, int fY)
        {
            this.nButton = nButton;
            this.nShiftState = nShiftState;
            this.fX = fX;
            this.fY = fY;
        }
    }

    /// <summary>nKeyCode: the Windows virtual-key code.</summary>
    public class _WMPOCXEvents_KeyDownEvent
    {
        public short nKeyCode;
        public short nShiftState;

        public _WMPOCXEvents_KeyDownEvent(short nKeyCode, short nShiftState)
        {
            this.nKeyCode = nKeyCode;
            this.nShiftState = nShiftState;
        }
    }

    /// <summary>start: true when buffering begins, false when it ends.</summary>
    public class _WMPOCXEvents_BufferingEvent
    {
        public bool start;

        public _WMPOCXEvents_BufferingEvent(bool start)
        {
            this.start = start;
        }
    }

    public class _WMPOCXEvents_CdromBurnErrorEvent
    {
        public int hrError;

        public _WMPOCXEvents_CdromBurnErrorEvent(int hrError)
        {
            this.hrError = hrError;
        }
    }

    /// <summary>pMedia: the IWMPMedia that could not be burned.</summary>
    public class _WMPOCXEvents_CdromBurnMediaErrorEvent
    {
        public object pMedia;

        public _WMPOCXEvents_CdromBurnMediaErrorEvent(object pMedia)
        {
            this.pMedia = pMedia;
        }
    }

    /// <summary>wmpbs: the new WMPBurnState as an int.</summary>
    public class _WMPOCXEvents_CdromBurnStateChangeEvent
    {
        public int wmpbs;

        public _WMPOCXEvents_CdromBurnStateChangeEvent(int wmpbs)
        {
            this.wmpbs = wmpbs;
        }
    }

    /// <summary>cdromNum: index of the drive in cdromCollection.</summary>
    public class _WMPOCXEvents_CdromMediaChangeEvent
    {
        public int cdromNum;

        public _WMPOCXEvents_CdromMediaChangeEvent(int cdromNum)
        {
            this.cdromNum = cdromNum;
        }
    }

    /// <summary>
    /// The player control. Its members may be read from any thread (the clock locks); events are
    /// raised on the UI thread.
    /// </summary>
    public class AxWindowsMediaPlayer : Control, ISupportInitialize, IWMPCdromEvents
    {
        private WMPClock m_Clock = new WMPClock();
        private WMPSettings m_Settings = new WMPSettings();
        private WMPCdromCollection m_Cdroms = null;
        private string m_strURL = "";
        private bool m_bWindowlessVideo = false;
        private AxHost.State m_OcxState = null;

        public event _WMPOCXEvents_MouseUpEventHandler MouseUpEvent;
        public event _WMPOCXEvents_KeyDownEventHandler KeyDownEvent;
        public event _WMPOCXEvents_ClickEventHandler ClickEvent;
        public event _WMPOCXEvents_BufferingEventHandler Buffering;
        public event _WMPOCXEvents_CdromBurnErrorEventHandler CdromBurnError;
        public event _WMPOCXEvents_CdromBurnMediaErrorEventHandler CdromBurnMediaError;
        public event _WMPOCXEvents_CdromBurnStateChangeEventHandler CdromBurnStateChange;
        public event _WMPOCXEvents_CdromMediaChangeEventHandler CdromMediaChange;

        public AxWindowsMediaPlayer()
        {
            this.BackColor = Color.Black;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>The designer's saved state; kept only.</summary>
        public AxHost.State OcxState
        {
            get { return m_OcxState; }
            set { m_OcxState = value; }
        }

        public IWMPControls Ctlcontrols
        {
            get { return m_Clock; }
        }

        public IWMPSettings settings
        {
            get { return m_Settings; }
        }

        /// <summary>
        /// Loads the media and starts it. A stream (a URL with a scheme) buffers first; an empty
        /// URL unloads the media.
        /// </summary>
        public string URL
        {
            get { return m_strURL; }
            set
            {
                m_strURL = value;
                if (String.IsNullOrEmpty(value))
                {
                    m_Clock.open(null);
                    return;
                }
                WMPMedia m = new WMPMedia(value);
                m_Clock.open(m);
                if (m.isStream() && Buffering != null)
                    Buffering(this, new _WMPOCXEvents_BufferingEvent(true));
                m_Clock.play();
                if (m.isStream() && Buffering != null)
                    Buffering(this, new _WMPOCXEvents_BufferingEvent(false));
            }
        }

        /// <summary>Stops and unloads the current media.</summary>
        public void close()
        {
            m_strURL = "";
            m_Clock.open(null);
        }

        public bool windowlessVideo
        {
            get { return m_bWindowlessVideo; }
            set { m_bWindowlessVideo = value; }
        }

        /// <summary>The loaded media; an empty one (no length, no picture) when none is loaded.</summary>
        public IWMPMedia currentMedia
        {
            get
            {
                WMPMedia m = m_Clock.media;
                return m != null ? m : new WMPMedia("");
            }
        }

        public WMPPlayState playState
        {
            get { return m_Clock.state; }
        }

        public IWMPCdromCollection cdromCollection
        {
            get
            {
                if (m_Cdroms == null)
                    m_Cdroms = new WMPCdromCollection(this);
                return m_Cdroms;
            }
        }

        /// <summary>An empty playlist; bstrURL (a playlist file to load) is not read.</summary>
        public IWMPPlaylist newPlaylist(string bstrName, string bstrURL)
        {
            return new WMPPlaylist(bstrName);
        }

        public IWMPMedia newMedia(string bstrURL)
        {
            return new WMPMedia(bstrURL);
        }

        private static short button(MouseButtons b)
        {
            switch (b)
            {
                case MouseButtons.Left:
                    return 1;
                case MouseButtons.Right:
                    return 2;
                case MouseButtons.Middle:
                    return 4;
            }
            return 0;
        }

        private static short shiftState(Keys modifiers)
        {
            short n = 0;
            if ((modifiers & Keys.Shift) != 0) n |= 1;
            if ((modifiers & Keys.Control) != 0) n |= 2;
            if ((modifiers & Keys.Alt) != 0) n |= 4;
            return n;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (MouseUpEvent != null)
                MouseUpEvent(this, new _WMPOCXEvents_MouseUpEvent(button(e.Button), shiftState(Control.ModifierKeys), e.X, e.Y));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ClickEvent != null)
                ClickEvent(this, new _WMPOCXEvents_ClickEvent(button(e.Button), shiftState(Control.ModifierKeys), e.X, e.Y));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (KeyDownEvent != null)
                KeyDownEvent(this, new _WMPOCXEvents_KeyDownEvent((short)e.KeyValue, shiftState(e.Modifiers)));
        }

        void IWMPCdromEvents.burnStateChange(WMPBurnState wmpbs)
        {
            if (CdromBurnStateChange != null)
                CdromBurnStateChange(this, new _WMPOCXEvents_CdromBurnStateChangeEvent((int)wmpbs));
        }

        void IWMPCdromEvents.burnError(int hrError)
        {
            if (CdromBurnError != null)
                CdromBurnError(this, new _WMPOCXEvents_CdromBurnErrorEvent(hrError));
        }

        void IWMPCdromEvents.burnMediaError(IWMPMedia pMedia)
        {
            if (CdromBurnMediaError != null)
                CdromBurnMediaError(this, new _WMPOCXEvents_CdromBurnMediaErrorEvent(pMedia));
        }

        void IWMPCdromEvents.mediaChange(int cdromNum)
        {
            if (CdromMediaChange != null)
                CdromMediaChange(this, new _WMPOCXEvents_CdromMediaChangeEvent(cdromNum));
        }
    }
}
