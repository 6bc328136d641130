// Stand-in for DirectShow's type library (QuartzTypeLib, quartz.dll): a plain stand-in for the
// filter graph manager. RenderFile reads the file's duration and video size with TagLibSharp; the
// graph's position follows the wall clock while it runs and an EC_COMPLETE event is queued when it
// reaches the end. Its objects are plain .NET objects, not COM objects.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace QuartzTypeLib
{
    public interface IMediaControl
    {
        void Run();
        void Pause();
        void Stop();
        /// <summary>pfs: 0 stopped, 1 paused, 2 running.</summary>
        void GetState(int msTimeout, out int pfs);
        void RenderFile(string strFilename);
    }

    public interface IMediaPosition
    {
        double Duration { get; }
        double CurrentPosition { get; set; }
        int CanSeekForward();
        int CanSeekBackward();
    }

    public interface IBasicAudio
    {
        /// <summary>Attenuation in hundredths of a decibel, -10000 (silence) to 0.</summary>
        int Volume { get; set; }
    }

    /// <summary>Every member throws when the graph has no video.</summary>
    public interface IBasicVideo
    {
        int SourceTop { get; }
        int SourceWidth { get; }
        int SourceHeight { get; }
        int VideoWidth { get; }
        int VideoHeight { get; }
    }

    public interface IVideoWindow
    {
        int AutoShow { get; set; }
        int Owner { get; set; }
        int WindowStyle { get; set; }
        int Visible { get; set; }
        int FullScreenMode { get; set; }
        void SetWindowPosition(int Left, int Top, int Width, int Height);
    }

    public interface IMediaEvent
    {
        /// <summary>Throws when no event comes within msTimeout (-1 waits without end).</summary>
        void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout);
        /// <summary>Waits until the media has played to its end; throws on timeout.</summary>
        void WaitForCompletion(int msTimeout, out int pEvCode);
        void FreeEventParams(int lEvCode, int lParam1, int lParam2);
    }

    public interface IMediaEventEx : IMediaEvent
    {
        void SetNotifyWindow(int hwnd, int lMsg, int lInstanceData);
    }

    public interface FilgraphManager : IMediaControl
    {
    }

    /// <summary>
    /// One filter graph playing one file. Used from several threads, so the clock locks.
    /// </summary>
    public class FilgraphManagerClass : FilgraphManager, IMediaPosition, IBasicAudio, IBasicVideo, IVideoWindow, IMediaEventEx
    {
        private const int EC_COMPLETE = 0x01;
        private const int OATRUE = -1;
        private const int E_ABORT = unchecked((int)0x80004004);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        private readonly object m_Lock = new object();
        private double m_fDuration = 0;
        private int m_nVideoWidth = 0;
        private int m_nVideoHeight = 0;
        /// <summary>0 stopped, 1 paused, 2 running.</summary>
        private int m_nState = 0;
        private double m_fPosition = 0;
        private DateTime m_dtmStart = DateTime.Now;
        private bool m_bCompleted = false;
        private Queue<int> m_Events = new Queue<int>();

        private int m_nVolume = 0;
        private int m_nAutoShow = OATRUE;
        private int m_nOwner = 0;
        private int m_nWindowStyle = 0;
        private int m_nVisible = 0;
        private int m_nFullScreenMode = 0;
        private int m_nNotifyWindow = 0;
        private int m_nNotifyMessage = 0;
        private int m_nNotifyInstanceData = 0;

        /// <summary>Throws a COMException when the file holds no playable media.</summary>
        public void RenderFile(string strFilename)
        {
            try
            {
                using (TagLib.File f = TagLib.File.Create(strFilename))
                {
                    m_fDuration = f.Properties.Duration.TotalSeconds;
                    if ((f.Properties.MediaTypes & TagLib.MediaTypes.Video) != 0)
                    {
                        m_nVideoWidth = f.Properties.VideoWidth;
                        m_nVideoHeight = f.Properties.VideoHeight;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new COMException("Cannot render " + strFilename + ": " + ex.Message, E_ABORT);
            }
        }

        private double elapsed()
        {
            return (DateTime.Now - m_dtmStart).TotalSeconds;
        }

        /// <summary>Position now, caller holds the lock; at the end EC_COMPLETE is queued once.</summary>
        private double position()
        {
            double f = m_fPosition;
            if (m_nState == 2)
                f += elapsed();
            if (f >= m_fDuration)
            {
                f = m_fDuration;
                if (m_nState == 2 && !m_bCompleted)
                {
                    m_bCompleted = true;
                    m_Events.Enqueue(EC_COMPLETE);
                }
            }
            return f;
        }

        private void setState(int nState)
        {
            lock (m_Lock)
            {
                m_fPosition = position();
                m_dtmStart = DateTime.Now;
                m_nState = nState;
            }
        }

        public void Run()
        {
            setState(2);
        }

        public void Pause()
        {
            setState(1);
        }

        public void Stop()
        {
            setState(0);
        }

        /// <summary>
        /// msTimeout is ignored and the state comes back at once, because a state change here
        /// finishes immediately; DirectShow can wait up to msTimeout for a change still in progress
        /// and report an intermediate state.
        /// </summary>
        public void GetState(int msTimeout, out int pfs)
        {
            lock (m_Lock)
                pfs = m_nState;
        }

        public double Duration
        {
            get { return m_fDuration; }
        }

        public double CurrentPosition
        {
            get
            {
                lock (m_Lock)
                    return position();
            }
            set
            {
                lock (m_Lock)
                {
                    m_fPosition = Math.Max(0, Math.Min(value, m_fDuration));
                    m_dtmStart = DateTime.Now;
                    if (m_fPosition < m_fDuration)
                        m_bCompleted = false;
                }
            }
        }

        /// <summary>
        /// Always OATRUE here, whatever the file; in DirectShow the answer comes from the graph's
        /// filters, so some sources cannot seek.
        /// </summary>
        public int CanSeekForward()
        {
            return OATRUE;
        }

        public int CanSeekBackward()
        {
            return OATRUE;
        }

        /// <summary>
        /// Any value is kept here; DirectShow rejects a volume outside -10000 to 0 with an error.
        /// </summary>
        public int Volume
        {
            get { return m_nVolume; }
            set { m_nVolume = value; }
        }

        private int video(int n)
        {
            if (m_nVideoWidth == 0)
                throw new COMException("No video", E_NOINTERFACE);
            return n;
        }

        public int SourceTop { get { return video(0); } }
        public int SourceWidth { get { return video(m_nVideoWidth); } }
        public int SourceHeight { get { return video(m_nVideoHeight); } }
        public int VideoWidth { get { return video(m_nVideoWidth); } }
        public int VideoHeight { get { return video(m_nVideoHeight); } }

        public int AutoShow
        {
            get { return video(m_nAutoShow); }
            set { video(0); m_nAutoShow = value; }
        }

        /// <summary>
        /// Owner, WindowStyle, Visible and FullScreenMode are only stored here, after the video
        /// check; DirectShow applies them to the video window.
        /// </summary>
        public int Owner
        {
            get { return video(m_nOwner); }
            set { video(0); m_nOwner = value; }
        }

        public int WindowStyle
        {
            get { return video(m_nWindowStyle); }
            set { video(0); m_nWindowStyle = value; }
        }

        public int Visible
        {
            get { return video(m_nVisible); }
            set { video(0); m_nVisible = value; }
        }

        public int FullScreenMode
        {
            get { return video(m_nFullScreenMode); }
            set { video(0); m_nFullScreenMode = value; }
        }

        /// <summary>
        /// The rectangle is ignored here after the video check; DirectShow moves and sizes the
        /// video window to it.
        /// </summary>
        public void SetWindowPosition(int Left, int Top, int Width, int Height)
        {
            video(0);
        }

        /// <summary>The window and message are kept; no message is posted to it.</summary>
        public void SetNotifyWindow(int hwnd, int lMsg, int lInstanceData)
        {
            m_nNotifyWindow = hwnd;
            m_nNotifyMessage = lMsg;
            m_nNotifyInstanceData = lInstanceData;
        }

        public void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout)
        {
            DateTime dtmEnd = DateTime.Now.AddMilliseconds(msTimeout);
            while (true)
            {
                lock (m_Lock)
                {
                    position();
                    if (m_Events.Count > 0)
                    {
                        lEventCode = m_Events.Dequeue();
                        lParam1 = 0;
                        lParam2 = 0;
                        return;
                    }
                }
                if (msTimeout >= 0 && DateTime.Now >= dtmEnd)
                    throw new COMException("No event", E_ABORT);
                Thread.Sleep(10);
            }
        }

        public void WaitForCompletion(int msTimeout, out int pEvCode)
        {
            DateTime dtmEnd = DateTime.Now.AddMilliseconds(msTimeout);
            while (true)
            {
                lock (m_Lock)
                {
                    position();
                    if (m_bCompleted)
                    {
                        pEvCode = EC_COMPLETE;
                        return;
                    }
                }
                if (msTimeout >= 0 && DateTime.Now >= dtmEnd)
                    throw new COMException("Timed out", E_ABORT);
                Thread.Sleep(10);
            }
        }

        public void FreeEventParams(int lEvCode, int lParam1, int lParam2)
        {
        }
    }
}
