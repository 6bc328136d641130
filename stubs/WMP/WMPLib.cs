// Stand-in for the Windows Media Player type library (WMPLib): a plain stand-in for the player and
// the CD burner. A media's duration and picture size are read from the file with TagLibSharp; the
// play state and position follow the wall clock and the media stops at its end. The burner's disc
// is a folder (environment variable PARTYDJ_BURN_FOLDER, else "partydj-burn" under the temp
// folder); a burn copies the burn playlist's files into it, reporting its states and progress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsBuffering = 6,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11
    }

    public enum WMPBurnState
    {
        wmpbsUnknown = 0,
        wmpbsBusy = 1,
        wmpbsReady = 2,
        wmpbsWaitingForDisc = 3,
        wmpbsRefreshStatusPending = 4,
        wmpbsPreparingToBurn = 5,
        wmpbsBurning = 6,
        wmpbsStopped = 7,
        wmpbsErasing = 8,
        wmpbsDownloading = 9
    }

    public enum WMPBurnFormat
    {
        wmpbfAudioCD = 0
    }

    public interface IWMPMedia
    {
        /// <summary>Length in seconds, 0 when unknown (a stream or an unreadable file).</summary>
        double duration { get; }
        int imageSourceWidth { get; }
        int imageSourceHeight { get; }
        string sourceURL { get; }
        string name { get; }
    }

    public interface IWMPControls
    {
        void play();
        void pause();
        void stop();
        double currentPosition { get; set; }
    }

    public interface IWMPSettings
    {
        int volume { get; set; }
        bool enableErrorDialogs { get; set; }
    }

    public interface IWMPPlaylist
    {
        void appendItem(IWMPMedia pIWMPMedia);
        int count { get; }
        IWMPMedia get_Item(int lIndex);
    }

    public interface IWMPCdrom
    {
        string driveSpecifier { get; }
        void eject();
    }

    public interface IWMPCdromBurn
    {
        bool isAvailable(string bstrItem);
        string getItemInfo(string bstrItem);
        string label { get; set; }
        WMPBurnFormat burnFormat { get; set; }
        IWMPPlaylist burnPlaylist { get; set; }
        void refreshStatus();
        WMPBurnState burnState { get; }
        int burnProgress { get; }
        void startBurn();
        void stopBurn();
    }

    public interface IWMPCdromCollection
    {
        int count { get; }
        IWMPCdrom Item(int lIndex);
    }

    /// <summary>
    /// A media opened from its URL: a local file is read with TagLibSharp (length, title, picture
    /// size); a URL with a scheme (http://...) is a stream of unknown length.
    /// </summary>
    internal class WMPMedia : IWMPMedia
    {
        private string m_strURL;
        private string m_strName;
        private double m_fDuration = 0;
        private int m_nWidth = 0;
        private int m_nHeight = 0;
        /// <summary>False when the file is missing or no media can be read from it.</summary>
        public bool m_bPlayable = false;

        public WMPMedia(string strURL)
        {
            m_strURL = strURL;
            m_strName = strURL;
            if (File.Exists(strURL))
            {
                m_strName = Path.GetFileNameWithoutExtension(strURL);
                try
                {
                    using (TagLib.File f = TagLib.File.Create(strURL))
                    {
                        m_fDuration = f.Properties.Duration.TotalSeconds;
                        if ((f.Properties.MediaTypes & TagLib.MediaTypes.Video) != 0)
                        {
                            m_nWidth = f.Properties.VideoWidth;
                            m_nHeight = f.Properties.VideoHeight;
                        }
                        if (!String.IsNullOrEmpty(f.Tag.Title))
                            m_strName = f.Tag.Title;
                        m_bPlayable = m_fDuration > 0;
                    }
                }
                catch
                {
                }
            }
            else if (strURL.IndexOf("://") > 0)
            {
                m_bPlayable = true;
            }
        }

        public bool isStream()
        {
            return m_bPlayable && m_fDuration == 0;
        }

        public double duration { get { return m_fDuration; } }
        public int imageSourceWidth { get { return m_nWidth; } }
        public int imageSourceHeight { get { return m_nHeight; } }
        public string sourceURL { get { return m_strURL; } }
        public string name { get { return m_strName; } }
    }

    /// <summary>
    /// The player's clock. Playing, the position is the position at the last start plus the time
    /// since; it stops at the media's end, where the state turns to stopped and the position to 0.
    /// Read from the UI thread and from pollers, so every member locks.
    /// </summary>
    internal class WMPClock : IWMPControls
    {
        private readonly object m_Lock = new object();
        private WMPMedia m_Media = null;
        private WMPPlayState m_State = WMPPlayState.wmppsReady;
        private double m_fPosition = 0;
        private DateTime m_dtmStart = DateTime.Now;

        public WMPMedia media
        {
            get { lock (m_Lock) return m_Media; }
        }

        public WMPPlayState state
        {
            get { lock (m_Lock) { update(); return m_State; } }
        }

        /// <summary>Loads a media (null unloads it); nothing plays until play().</summary>
        public void open(WMPMedia m)
        {
            lock (m_Lock)
            {
                m_Media = m;
                m_State = WMPPlayState.wmppsReady;
                m_fPosition = 0;
            }
        }

        private double elapsed()
        {
            return (DateTime.Now - m_dtmStart).TotalSeconds;
        }

        /// <summary>Ends the media once the clock passes its duration. Caller holds the lock.</summary>
        private void update()
        {
            if (m_State == WMPPlayState.wmppsPlaying && !m_Media.isStream() && m_fPosition + elapsed() >= m_Media.duration)
            {
                m_State = WMPPlayState.wmppsStopped;
                m_fPosition = 0;
            }
        }

        public void play()
        {
            lock (m_Lock)
            {
                update();
                if (m_Media == null || m_State == WMPPlayState.wmppsPlaying)
                    return;
                if (!m_Media.m_bPlayable)
                {
                    m_State = WMPPlayState.wmppsStopped;
                    return;
                }
                m_dtmStart = DateTime.Now;
                m_State = WMPPlayState.wmppsPlaying;
            }
        }

        public void pause()
        {
            lock (m_Lock)
            {
                update();
                if (m_State != WMPPlayState.wmppsPlaying)
                    return;
                m_fPosition += elapsed();
                m_State = WMPPlayState.wmppsPaused;
            }
        }

        public void stop()
        {
            lock (m_Lock)
            {
                if (m_Media == null)
                    return;
                m_State = WMPPlayState.wmppsStopped;
                m_fPosition = 0;
            }
        }

        public double currentPosition
        {
            get
            {
                lock (m_Lock)
                {
                    update();
                    if (m_State == WMPPlayState.wmppsPlaying)
                        return m_fPosition + elapsed();
                    return m_fPosition;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    update();
                    if (m_Media == null)
                        return;
                    m_fPosition = Math.Max(0, m_Media.isStream() ? value : Math.Min(value, m_Media.duration));
                    m_dtmStart = DateTime.Now;
                }
            }
        }
    }

    internal class WMPSettings : IWMPSettings
    {
        private int m_nVolume = 50;
        private bool m_bEnableErrorDialogs = true;

        /// <summary>0 to 100; values outside are clamped.</summary>
        public int volume
        {
            get { return m_nVolume; }
            set { m_nVolume = Math.Max(0, Math.Min(100, value)); }
        }

        public bool enableErrorDialogs
        {
            get { return m_bEnableErrorDialogs; }
            set { m_bEnableErrorDialogs = value; }
        }
    }

    internal class WMPPlaylist : IWMPPlaylist
    {
        private string m_strName;
        private List<IWMPMedia> m_Items = new List<IWMPMedia>();

        public WMPPlaylist(string strName)
        {
            m_strName = strName;
        }

        public void appendItem(IWMPMedia pIWMPMedia)
        {
            m_Items.Add(pIWMPMedia);
        }

        public int count { get { return m_Items.Count; } }

        public IWMPMedia get_Item(int lIndex)
        {
            return m_Items[lIndex];
        }
    }

    /// <summary>
    /// Calls through which a drive reports to the control that owns it (the control raises them as
    /// its events, on the thread that started the burn).
    /// </summary>
    internal interface IWMPCdromEvents
    {
        void burnStateChange(WMPBurnState wmpbs);
        void burnError(int hrError);
        void burnMediaError(IWMPMedia pMedia);
        void mediaChange(int cdromNum);
    }

    /// <summary>
    /// A CD burner whose disc is a folder. The disc holds 80 minutes of audio (4800 seconds) and
    /// 700 Mb; what the folder holds already is taken off both. A burn copies each media of the
    /// burn playlist to "NN name.ext" (NN the track number) in a thread, with the progress in bytes.
    /// </summary>
    internal class WMPCdrom : IWMPCdrom, IWMPCdromBurn
    {
        private const long TOTAL_TIME = 4800;
        private const long TOTAL_SPACE = 734003200;

        private int m_nIndex;
        private string m_strFolder;
        private IWMPCdromEvents m_Events;
        private SynchronizationContext m_Context = null;
        private string m_strLabel = "";
        private WMPBurnFormat m_BurnFormat = WMPBurnFormat.wmpbfAudioCD;
        private IWMPPlaylist m_BurnPlaylist = null;
        private volatile WMPBurnState m_BurnState = WMPBurnState.wmpbsReady;
        private volatile int m_nProgress = 0;
        private volatile bool m_bStop = false;

        public WMPCdrom(int nIndex, string strFolder, IWMPCdromEvents events)
        {
            m_nIndex = nIndex;
            m_strFolder = strFolder;
            m_Events = events;
            Directory.CreateDirectory(strFolder);
        }

        public string driveSpecifier { get { return m_strFolder; } }

        /// <summary>The folder cannot open a tray: the disc is taken out and put back in.</summary>
        public void eject()
        {
            raise(delegate { m_Events.mediaChange(m_nIndex); });
        }

        private long usedSpace()
        {
            long l = 0;
            foreach (string s in Directory.GetFiles(m_strFolder))
                l += new FileInfo(s).Length;
            return l;
        }

        private long usedTime()
        {
            double f = 0;
            foreach (string s in Directory.GetFiles(m_strFolder))
                f += new WMPMedia(s).duration;
            return (long)Math.Ceiling(f);
        }

        public bool isAvailable(string bstrItem)
        {
            switch (bstrItem)
            {
                case "Burn":
                    return true;
                case "Disc":
                    return Directory.Exists(m_strFolder);
                case "Write":
                    return usedTime() < TOTAL_TIME && usedSpace() < TOTAL_SPACE;
            }
            return false;
        }

        public string getItemInfo(string bstrItem)
        {
            switch (bstrItem)
            {
                case "Blank":
                    return Directory.GetFiles(m_strFolder).Length == 0 ? "True" : "False";
                case "AvailableTime":
                    return Math.Max(0, TOTAL_TIME - usedTime()).ToString();
                case "FreeSpace":
                    return Math.Max(0, TOTAL_SPACE - usedSpace()).ToString();
                case "TotalSpace":
                    return TOTAL_SPACE.ToString();
            }
            return "";
        }

        public string label
        {
            get { return m_strLabel; }
            set { m_strLabel = value; }
        }

        public WMPBurnFormat burnFormat
        {
            get { return m_BurnFormat; }
            set { m_BurnFormat = value; }
        }

        public IWMPPlaylist burnPlaylist
        {
            get { return m_BurnPlaylist; }
            set { m_BurnPlaylist = value; }
        }

        /// <summary>A drive not burning is ready again.</summary>
        public void refreshStatus()
        {
            if (m_BurnState != WMPBurnState.wmpbsBurning && m_BurnState != WMPBurnState.wmpbsPreparingToBurn)
                setState(WMPBurnState.wmpbsReady);
        }

        public WMPBurnState burnState { get { return m_BurnState; } }

        public int burnProgress { get { return m_nProgress; } }

        public void startBurn()
        {
            m_Context = SynchronizationContext.Current;
            m_bStop = false;
            m_nProgress = 0;
            setState(WMPBurnState.wmpbsPreparingToBurn);
            Thread t = new Thread(burn);
            t.IsBackground = true;
            t.Start();
        }

        public void stopBurn()
        {
            m_bStop = true;
        }

        /// <summary>Runs the event on the thread that started the burn, when it has a context.</summary>
        private void raise(SendOrPostCallback d)
        {
            if (m_Context != null)
                m_Context.Post(d, null);
            else
                d(null);
        }

        private void setState(WMPBurnState state)
        {
            m_BurnState = state;
            raise(delegate { m_Events.burnStateChange(state); });
        }

        /// <summary>
        /// A media whose file cannot be read is reported and left out; a failure writing the disc
        /// is reported and ends the burn.
        /// </summary>
        private void burn()
        {
            List<IWMPMedia> medias = new List<IWMPMedia>();
            long lTotal = 0;
            if (m_BurnPlaylist != null)
            {
                for (int i = 0; i < m_BurnPlaylist.count; i++)
                {
                    IWMPMedia m = m_BurnPlaylist.get_Item(i);
                    medias.Add(m);
                    if (File.Exists(m.sourceURL))
                        lTotal += new FileInfo(m.sourceURL).Length;
                }
            }
            setState(WMPBurnState.wmpbsBurning);

            long lDone = 0;
            int nTrack = 0;
            byte[] buffer = new byte[65536];
            foreach (IWMPMedia m in medias)
            {
                if (m_bStop)
                    break;
                FileStream source;
                try
                {
                    source = File.OpenRead(m.sourceURL);
                }
                catch
                {
                    IWMPMedia failed = m;
                    raise(delegate { m_Events.burnMediaError(failed); });
                    continue;
                }
                nTrack++;
                try
                {
                    string strTarget = Path.Combine(m_strFolder, String.Format("{0:00} {1}", nTrack, Path.GetFileName(m.sourceURL)));
                    using (FileStream target = File.Create(strTarget))
                    {
                        int n;
                        while (!m_bStop && (n = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            target.Write(buffer, 0, n);
                            lDone += n;
                            m_nProgress = (int)(lDone * 100 / lTotal);
                        }
                    }
                }
                catch (Exception ex)
                {
                    int hr = ex.HResult;
                    raise(delegate { m_Events.burnError(hr); });
                    m_bStop = true;
                }
                finally
                {
                    source.Close();
                }
            }
            if (!m_bStop)
                m_nProgress = 100;
            setState(WMPBurnState.wmpbsStopped);
        }
    }

    /// <summary>
    /// The drives of this machine: one, the folder standing for the disc.
    /// </summary>
    internal class WMPCdromCollection : IWMPCdromCollection
    {
        private List<WMPCdrom> m_Drives = new List<WMPCdrom>();

        public WMPCdromCollection(IWMPCdromEvents events)
        {
            string strFolder = Environment.GetEnvironmentVariable("PARTYDJ_BURN_FOLDER");
            if (String.IsNullOrEmpty(strFolder))
                strFolder = Path.Combine(Path.GetTempPath(), "partydj-burn");
            m_Drives.Add(new WMPCdrom(0, strFolder, events));
        }

        public int count { get { return m_Drives.Count; } }

        public IWMPCdrom Item(int lIndex)
        {
            return m_Drives[lIndex];
        }
    }
}
