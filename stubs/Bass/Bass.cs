// Stand-in for BASS.NET (Un4seen.Bass), the audio library and its sound device, in the 2.3-era
// form the program calls it. A plain stand-in: streams are handles whose length is read from the
// file (WAV header, else TagLibSharp), whose position runs with the wall clock while they play,
// and which stop at their end. No sound is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace Un4seen.Bass
{
    /// <summary>
    /// Stream creation flags.
    /// </summary>
    [Flags]
    public enum BASSStream
    {
        BASS_DEFAULT = 0,
        BASS_SAMPLE_FLOAT = 0x100,
        BASS_STREAM_AUTOFREE = 0x40000,
        BASS_STREAM_STATUS = 0x800000,
        BASS_STREAM_DECODE = 0x200000
    }

    /// <summary>
    /// Recording flags.
    /// </summary>
    [Flags]
    public enum BASSRecord
    {
        BASS_DEFAULT = 0
    }

    /// <summary>
    /// Device initialisation flags.
    /// </summary>
    [Flags]
    public enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    /// <summary>
    /// Configuration options.
    /// </summary>
    public enum BASSConfig
    {
        BASS_CONFIG_NET_PREBUF = 15,
        BASS_CONFIG_NET_AGENT = 16,
        BASS_CONFIG_WMA_PREBUF = 0x10101
    }

    /// <summary>
    /// What BASS_ChannelIsActive returns (as an int).
    /// </summary>
    public enum BASSActive
    {
        BASS_ACTIVE_STOPPED = 0,
        BASS_ACTIVE_PLAYING = 1,
        BASS_ACTIVE_STALLED = 2,
        BASS_ACTIVE_PAUSED = 3
    }

    /// <summary>
    /// Attributes being slid.
    /// </summary>
    [Flags]
    public enum BASSSlide
    {
        BASS_SLIDE_FREQ = 1,
        BASS_SLIDE_VOL = 2,
        BASS_SLIDE_PAN = 4
    }

    /// <summary>
    /// Sync types.
    /// </summary>
    public enum BASSSync
    {
        BASS_SYNC_META = 4,
        BASS_SYNC_OGG_CHANGE = 12
    }

    /// <summary>
    /// File positions of a stream.
    /// </summary>
    public enum BASSStreamFilePosition
    {
        BASS_FILEPOS_CURRENT = 0,
        BASS_FILEPOS_DOWNLOAD = 1,
        BASS_FILEPOS_END = 2,
        BASS_FILEPOS_WMA_BUFFER = 1000
    }

    /// <summary>
    /// Error codes given by BASS_ErrorGetCode.
    /// </summary>
    public enum BASSErrorCode
    {
        BASS_OK = 0,
        BASS_ERROR_FILEOPEN = 2,
        BASS_ERROR_HANDLE = 5,
        BASS_ERROR_POSITION = 7,
        BASS_ERROR_INIT = 8,
        BASS_ERROR_NOCD = 12,
        BASS_ERROR_CDTRACK = 13,
        BASS_ERROR_ALREADY = 14,
        BASS_ERROR_NOPLAY = 24,
        BASS_ERROR_NOTAVAIL = 37,
        BASS_ERROR_DECODE = 38,
        BASS_ERROR_FILEFORM = 41
    }

    public delegate int STREAMPROC(int handle, IntPtr buffer, int length, int user);
    public delegate void DOWNLOADPROC(IntPtr buffer, int length, int user);
    public delegate void SYNCPROC(int handle, int channel, int data, int user);
    public delegate bool RECORDPROC(int handle, IntPtr buffer, int length, int user);

    /// <summary>
    /// Receives the sample data that passes through a channel (encoders hang on it).
    /// </summary>
    internal delegate void datatap(byte[] data, int length);

    /// <summary>
    /// One handle of the stand-in: a file stream, a user stream, a mixer or a recording.
    /// </summary>
    internal class channel
    {
        public int m_nHandle;
        public int m_nFreq = 44100;
        public int m_nChans = 2;
        public bool m_bFloat;
        public bool m_bDecode;
        public bool m_bMixer;
        public bool m_bRecording;
        /// <summary>Length in bytes of the channel's output format, -1 when endless.</summary>
        public long m_lLength = -1;
        public long m_lPosition;
        public BASSActive m_State = BASSActive.BASS_ACTIVE_STOPPED;
        public channel m_Mixer;
        public int m_nVolume = 100;
        public int m_nPan;
        public int m_nOrigFreq = 44100;
        public long m_lLastTick;
        // volume slide
        public bool m_bSliding;
        public int m_nSlideFrom;
        public int m_nSlideTo;
        public long m_lSlideStart;
        public int m_nSlideMs;
        // the PCM source: a WAV data chunk or a STREAMPROC
        public string m_strPath;
        public long m_lDataOffset;
        public int m_nFileBits;
        public STREAMPROC m_Proc;
        public int m_nUser;
        public string[] m_arrTagsICY;
        public string[] m_arrTagsHTTP;
        public List<datatap> m_arrTaps = new List<datatap>();

        public int bytesPerSecond()
        {
            return m_nFreq * m_nChans * (m_bFloat ? 4 : 2);
        }

        public int blockAlign()
        {
            return m_nChans * (m_bFloat ? 4 : 2);
        }

        /// <summary>
        /// True while the channel's clock runs: played itself, or a decoding source of a
        /// playing mixer.
        /// </summary>
        public bool isRunning()
        {
            if (m_State != BASSActive.BASS_ACTIVE_PLAYING || !Bass.m_bStarted)
                return false;
            if (m_bDecode)
                return m_Mixer != null && m_Mixer.m_State == BASSActive.BASS_ACTIVE_PLAYING;
            return true;
        }

        /// <summary>
        /// Brings slides and position up to the clock.
        /// </summary>
        public void advance(long lNow)
        {
            if (m_bSliding)
            {
                int nTarget = m_nSlideTo < 0 ? 0 : m_nSlideTo;
                double dDone = m_nSlideMs <= 0 ? 1.0 : (lNow - m_lSlideStart) * 1000.0 / Stopwatch.Frequency / m_nSlideMs;
                if (dDone >= 1.0)
                {
                    m_nVolume = nTarget;
                    m_bSliding = false;
                    // a slide to -2 fades out and then stops the channel
                    if (m_nSlideTo == -2)
                        m_State = BASSActive.BASS_ACTIVE_STOPPED;
                }
                else
                {
                    m_nVolume = (int)(m_nSlideFrom + (nTarget - m_nSlideFrom) * dDone);
                }
            }

            if (!isRunning() || m_bRecording)
            {
                m_lLastTick = lNow;
                return;
            }
            long lFrames = (lNow - m_lLastTick) * m_nFreq / Stopwatch.Frequency;
            m_lLastTick += lFrames * Stopwatch.Frequency / m_nFreq;
            if (m_Proc != null || m_arrTaps.Count > 0)
            {
                // the device pulls the data: from the STREAMPROC, and through to the taps
                lFrames = Math.Min(lFrames, 10L * m_nFreq);
                if (lFrames > 0)
                    read(new byte[lFrames * blockAlign()], (int)(lFrames * blockAlign()));
                return;
            }
            m_lPosition += lFrames * blockAlign();
            if (m_lLength >= 0 && m_lPosition >= m_lLength)
            {
                m_lPosition = m_lLength;
                m_State = BASSActive.BASS_ACTIVE_STOPPED;
            }
        }

        /// <summary>
        /// Reads up to nLength bytes of the channel's output at its position and moves on.
        /// </summary>
        public int read(byte[] arrBuffer, int nLength)
        {
            if (m_lLength >= 0 && m_lPosition + nLength > m_lLength)
                nLength = (int)(m_lLength - m_lPosition);
            if (nLength < 0)
                nLength = 0;
            nLength -= nLength % blockAlign();
            Array.Clear(arrBuffer, 0, nLength);

            if (m_Proc != null)
            {
                IntPtr p = Marshal.AllocHGlobal(Math.Max(nLength, 1));
                int nGot = m_Proc(m_nHandle, p, nLength, m_nUser);
                if (nGot < 0)
                    nGot = 0;
                nGot = Math.Min(nGot, nLength);
                Marshal.Copy(p, arrBuffer, 0, nGot);
                Marshal.FreeHGlobal(p);
            }
            else if (m_strPath != null && m_nFileBits == 16)
            {
                // 16-bit PCM from the WAV data chunk, turned to float when asked
                int nSamples = nLength / (m_bFloat ? 4 : 2);
                byte[] arrPcm = new byte[nSamples * 2];
                long lFileOffset = m_lDataOffset + m_lPosition / (m_bFloat ? 4 : 2) * 2;
                using (FileStream fs = new FileStream(m_strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fs.Seek(lFileOffset, SeekOrigin.Begin);
                    int nRead = 0;
                    while (nRead < arrPcm.Length)
                    {
                        int n = fs.Read(arrPcm, nRead, arrPcm.Length - nRead);
                        if (n <= 0)
                            break;
                        nRead += n;
                    }
                }
                if (m_bFloat)
                {
                    for (int i = 0; i < nSamples; i++)
                    {
                        float f = BitConverter.ToInt16(arrPcm, i * 2) / 32768f;
                        Buffer.BlockCopy(BitConverter.GetBytes(f), 0, arrBuffer, i * 4, 4);
                    }
                }
                else
                {
                    Buffer.BlockCopy(arrPcm, 0, arrBuffer, 0, arrPcm.Length);
                }
            }
            // other formats have no decoder here: their data is silence

            m_lPosition += nLength;
            if (m_lLength >= 0 && m_lPosition >= m_lLength)
                m_State = BASSActive.BASS_ACTIVE_STOPPED;
            foreach (datatap tap in m_arrTaps.ToArray())
                tap(arrBuffer, nLength);
            return nLength;
        }
    }

    /// <summary>
    /// The main BASS functions.
    /// </summary>
    public static class Bass
    {
        public const int BASSVERSION = 0x203;

        internal static readonly object m_Lock = new object();
        internal static Dictionary<int, channel> m_Channels = new Dictionary<int, channel>();
        internal static bool m_bInit;
        internal static bool m_bStarted;
        private static int m_nNextHandle = 0x10000;
        private static bool m_bRecordInit;
        private static Dictionary<int, string> m_Config = new Dictionary<int, string>();
        [ThreadStatic]
        private static BASSErrorCode m_Error;
        private static Stopwatch m_Clock = Stopwatch.StartNew();

        //==============================================================
        // helpers of the stand-in

        internal static bool error(BASSErrorCode code)
        {
            m_Error = code;
            return code == BASSErrorCode.BASS_OK;
        }

        /// <summary>
        /// Brings every channel up to the clock and returns the one asked for (null if none).
        /// </summary>
        internal static channel tick(int nHandle)
        {
            long lNow = m_Clock.ElapsedTicks;
            // mixers first, so their sources see the mixer's state of now
            foreach (channel c in m_Channels.Values)
                if (c.m_bMixer)
                    c.advance(lNow);
            foreach (channel c in m_Channels.Values)
                if (!c.m_bMixer)
                    c.advance(lNow);
            channel ch;
            if (!m_Channels.TryGetValue(nHandle, out ch))
            {
                error(BASSErrorCode.BASS_ERROR_HANDLE);
                return null;
            }
            error(BASSErrorCode.BASS_OK);
            return ch;
        }

        internal static channel add(channel ch, BASSStream flags)
        {
            ch.m_bFloat = (flags & BASSStream.BASS_SAMPLE_FLOAT) != 0;
            ch.m_bDecode = (flags & BASSStream.BASS_STREAM_DECODE) != 0;
            ch.m_lLastTick = m_Clock.ElapsedTicks;
            ch.m_nOrigFreq = ch.m_nFreq;
            // a decoding channel is active as long as it has data
            if (ch.m_bDecode)
                ch.m_State = BASSActive.BASS_ACTIVE_PLAYING;
            ch.m_nHandle = m_nNextHandle++;
            m_Channels[ch.m_nHandle] = ch;
            error(BASSErrorCode.BASS_OK);
            return ch;
        }

        /// <summary>
        /// Opens a file as a stream: the WAV header gives format and length, other files are
        /// read through TagLibSharp. Returns 0 with an error code when the file can't be read.
        /// </summary>
        internal static int createFile(string strPath, BASSStream flags)
        {
            lock (m_Lock)
            {
                if (!m_bInit)
                {
                    error(BASSErrorCode.BASS_ERROR_INIT);
                    return 0;
                }
                if (strPath == null || !File.Exists(strPath))
                {
                    error(BASSErrorCode.BASS_ERROR_FILEOPEN);
                    return 0;
                }
                channel ch = new channel();
                if (!readWave(strPath, ch, flags) && !readTags(strPath, ch, flags))
                {
                    error(BASSErrorCode.BASS_ERROR_FILEFORM);
                    return 0;
                }
                return add(ch, flags).m_nHandle;
            }
        }

        /// <summary>
        /// Reads the format and data chunk of a RIFF WAVE file into ch.
        /// </summary>
        internal static bool readWave(string strPath, channel ch, BASSStream flags)
        {
            try
            {
                using (BinaryReader br = new BinaryReader(new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    if (br.BaseStream.Length < 12 || new string(br.ReadChars(4)) != "RIFF")
                        return false;
                    br.ReadInt32();
                    if (new string(br.ReadChars(4)) != "WAVE")
                        return false;
                    int nChans = 0, nRate = 0, nBits = 0;
                    while (br.BaseStream.Position + 8 <= br.BaseStream.Length)
                    {
                        string strId = new string(br.ReadChars(4));
                        long lSize = br.ReadUInt32();
                        long lStart = br.BaseStream.Position;
                        if (strId == "fmt ")
                        {
                            br.ReadInt16();
                            nChans = br.ReadInt16();
                            nRate = br.ReadInt32();
                            br.ReadInt32();
                            br.ReadInt16();
                            nBits = br.ReadInt16();
                        }
                        else if (strId == "data")
                        {
                            if (nChans <= 0 || nRate <= 0 || nBits <= 0)
                                return false;
                            lSize = Math.Min(lSize, br.BaseStream.Length - lStart);
                            long lFrames = lSize / (nChans * nBits / 8);
                            bool bFloat = (flags & BASSStream.BASS_SAMPLE_FLOAT) != 0;
                            ch.m_nChans = nChans;
                            ch.m_nFreq = nRate;
                            ch.m_nFileBits = nBits;
                            ch.m_strPath = strPath;
                            ch.m_lDataOffset = lStart;
                            ch.m_lLength = lFrames * nChans * (bFloat ? 4 : 2);
                            return true;
                        }
                        br.BaseStream.Position = lStart + lSize + (lSize & 1);
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Reads duration, rate and channels of a media file through TagLibSharp into ch.
        /// </summary>
        private static bool readTags(string strPath, channel ch, BASSStream flags)
        {
            try
            {
                using (TagLib.File f = TagLib.File.Create(strPath))
                {
                    if (f.Properties == null || f.Properties.Duration <= TimeSpan.Zero)
                        return false;
                    bool bFloat = (flags & BASSStream.BASS_SAMPLE_FLOAT) != 0;
                    ch.m_nFreq = f.Properties.AudioSampleRate > 0 ? f.Properties.AudioSampleRate : 44100;
                    ch.m_nChans = f.Properties.AudioChannels > 0 ? f.Properties.AudioChannels : 2;
                    long lFrames = (long)(f.Properties.Duration.TotalSeconds * ch.m_nFreq);
                    ch.m_lLength = lFrames * ch.m_nChans * (bFloat ? 4 : 2);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        //==============================================================
        // device

        public static int BASS_GetVersion()
        {
            return BASSVERSION << 16;
        }

        /// <summary>
        /// Every argument is ignored and the call succeeds on its first use. BASS uses the device,
        /// the rate and the window to open a real output device, and it fails when the device
        /// cannot be found.
        /// </summary>
        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win, object clsid)
        {
            lock (m_Lock)
            {
                if (m_bInit)
                    return error(BASSErrorCode.BASS_ERROR_ALREADY);
                m_bInit = true;
                m_bStarted = true;
                return error(BASSErrorCode.BASS_OK);
            }
        }

        /// <summary>
        /// Stops the output: nothing runs until the device is set up again.
        /// </summary>
        public static bool BASS_Stop()
        {
            lock (m_Lock)
            {
                if (!m_bInit)
                    return error(BASSErrorCode.BASS_ERROR_INIT);
                tick(0);
                m_bStarted = false;
                return error(BASSErrorCode.BASS_OK);
            }
        }

        /// <summary>
        /// Frees the device and every channel.
        /// </summary>
        public static bool BASS_Free()
        {
            lock (m_Lock)
            {
                if (!m_bInit)
                    return error(BASSErrorCode.BASS_ERROR_INIT);
                foreach (int n in new List<int>(m_Channels.Keys))
                    BASS_StreamFree(n);
                BASS_RecordFree();
                m_bInit = false;
                m_bStarted = false;
                return error(BASSErrorCode.BASS_OK);
            }
        }

        public static BASSErrorCode BASS_ErrorGetCode()
        {
            return m_Error;
        }

        public static int BASS_SetConfig(BASSConfig option, int newvalue)
        {
            lock (m_Lock)
            {
                string strOld;
                int nOld = 0;
                if (m_Config.TryGetValue((int)option, out strOld))
                    int.TryParse(strOld, out nOld);
                m_Config[(int)option] = newvalue.ToString();
                return nOld;
            }
        }

        public static bool BASS_SetConfig(BASSConfig option, string newvalue)
        {
            lock (m_Lock)
            {
                m_Config[(int)option] = newvalue;
                return true;
            }
        }

        public static string BASS_GetConfigString(BASSConfig option)
        {
            lock (m_Lock)
            {
                string str;
                return m_Config.TryGetValue((int)option, out str) ? str : null;
            }
        }

        /// <summary>
        /// This always fails with a handle error, even for a handle of 0. In BASS, a handle of 0
        /// frees all loaded plugins.
        /// </summary>
        public static bool BASS_PluginFree(int handle)
        {
            // no plugin is ever loaded through BASS_PluginLoad here
            return error(BASSErrorCode.BASS_ERROR_HANDLE);
        }

        //==============================================================
        // streams

        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSStream flags)
        {
            // The offset and length arguments are ignored, so the whole file is opened. BASS
            // starts the stream at the given offset and uses only the given length of the file.
            return createFile(file, flags);
        }

        /// <summary>
        /// A stream fed by a STREAMPROC.
        /// </summary>
        public static int BASS_StreamCreate(int freq, int chans, BASSStream flags, STREAMPROC proc, int user)
        {
            lock (m_Lock)
            {
                if (!m_bInit)
                {
                    error(BASSErrorCode.BASS_ERROR_INIT);
                    return 0;
                }
                channel ch = new channel();
                ch.m_nFreq = freq;
                ch.m_nChans = chans;
                ch.m_Proc = proc;
                ch.m_nUser = user;
                return add(ch, flags).m_nHandle;
            }
        }

        /// <summary>
        /// Connects to an internet stream: a local file path opens as a file; for http the
        /// response headers are its tags and the stream runs without end.
        /// </summary>
        public static int BASS_StreamCreateURL(string url, int offset, BASSStream flags, DOWNLOADPROC proc, int user)
        {
            // The offset, the DOWNLOADPROC and the user value are never used. BASS starts at the
            // offset and passes the downloaded data to the proc as it arrives.
            if (url != null && File.Exists(url))
                return createFile(url, flags);
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                return createFile(new Uri(url).LocalPath, flags);
            lock (m_Lock)
            {
                if (!m_bInit)
                {
                    error(BASSErrorCode.BASS_ERROR_INIT);
                    return 0;
                }
            }
            channel ch = new channel();
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Timeout = 5000;
                req.Headers.Add("Icy-MetaData", "1");
                string strAgent = BASS_GetConfigString(BASSConfig.BASS_CONFIG_NET_AGENT);
                if (strAgent != null)
                    req.UserAgent = strAgent;
                using (WebResponse resp = req.GetResponse())
                {
                    List<string> arrIcy = new List<string>();
                    List<string> arrHttp = new List<string>();
                    foreach (string strKey in resp.Headers.AllKeys)
                    {
                        string strTag = strKey + ":" + resp.Headers[strKey];
                        arrHttp.Add(strTag);
                        if (strKey.StartsWith("icy-", StringComparison.OrdinalIgnoreCase))
                            arrIcy.Add(strTag);
                    }
                    ch.m_arrTagsHTTP = arrHttp.ToArray();
                    ch.m_arrTagsICY = arrIcy.Count > 0 ? arrIcy.ToArray() : null;
                }
            }
            catch
            {
                error(BASSErrorCode.BASS_ERROR_FILEOPEN);
                return 0;
            }
            lock (m_Lock)
            {
                return add(ch, flags).m_nHandle;
            }
        }

        public static bool BASS_StreamFree(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                m_Channels.Remove(handle);
                ch.m_State = BASSActive.BASS_ACTIVE_STOPPED;
                ch.m_Mixer = null;
                foreach (channel c in m_Channels.Values)
                    if (c.m_Mixer == ch)
                        c.m_Mixer = null;
                return true;
            }
        }

        /// <summary>
        /// The download of a stream: a file or an opened URL counts as fully downloaded.
        /// </summary>
        public static int BASS_StreamGetFilePosition(int handle, BASSStreamFilePosition mode)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return -1;
                // These positions are counted in decoded PCM bytes. BASS counts the file positions
                // in bytes of the file itself, so for a compressed file the numbers differ. The
                // download and end modes both give the total here.
                long lTotal = ch.m_lLength >= 0 ? ch.m_lLength : ch.bytesPerSecond();
                switch (mode)
                {
                    case BASSStreamFilePosition.BASS_FILEPOS_CURRENT:
                        return (int)Math.Min(ch.m_lPosition, lTotal);
                    case BASSStreamFilePosition.BASS_FILEPOS_WMA_BUFFER:
                        // This is a fixed value. BASS reports how full the WMA buffer actually is.
                        return 100;
                    default:
                        return (int)Math.Min(lTotal, int.MaxValue);
                }
            }
        }

        //==============================================================
        // channels

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                if (ch.m_bDecode)
                    return error(BASSErrorCode.BASS_ERROR_DECODE);
                if (restart && !ch.m_bMixer)
                    ch.m_lPosition = 0;
                ch.m_State = BASSActive.BASS_ACTIVE_PLAYING;
                return true;
            }
        }

        public static bool BASS_ChannelPause(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                if (ch.m_bDecode)
                    return error(BASSErrorCode.BASS_ERROR_DECODE);
                if (ch.m_State != BASSActive.BASS_ACTIVE_PLAYING)
                    return error(BASSErrorCode.BASS_ERROR_NOPLAY);
                ch.m_State = BASSActive.BASS_ACTIVE_PAUSED;
                return true;
            }
        }

        public static bool BASS_ChannelStop(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                ch.m_State = BASSActive.BASS_ACTIVE_STOPPED;
                ch.m_bSliding = false;
                if (ch.m_bRecording)
                    m_Channels.Remove(handle);
                return true;
            }
        }

        /// <summary>
        /// The state of a channel as an int (see BASSActive); a freed handle is stopped.
        /// </summary>
        public static int BASS_ChannelIsActive(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return (int)BASSActive.BASS_ACTIVE_STOPPED;
                return (int)ch.m_State;
            }
        }

        public static long BASS_ChannelGetLength(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return -1;
                if (ch.m_lLength < 0)
                {
                    error(BASSErrorCode.BASS_ERROR_NOTAVAIL);
                    return -1;
                }
                return ch.m_lLength;
            }
        }

        public static long BASS_ChannelGetPosition(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return -1;
                return ch.m_lPosition;
            }
        }

        public static bool BASS_ChannelSetPosition(int handle, long pos)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                if (pos < 0 || (ch.m_lLength >= 0 && pos > ch.m_lLength) || ch.m_bMixer)
                    return error(BASSErrorCode.BASS_ERROR_POSITION);
                ch.m_lPosition = pos - pos % ch.blockAlign();
                // a decoding channel that had ended has data again
                if (ch.m_bDecode && ch.m_State == BASSActive.BASS_ACTIVE_STOPPED && (ch.m_lLength < 0 || ch.m_lPosition < ch.m_lLength))
                    ch.m_State = BASSActive.BASS_ACTIVE_PLAYING;
                return true;
            }
        }

        public static float BASS_ChannelBytes2Seconds(int handle, long pos)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null || pos < 0)
                    return -1;
                return (float)((double)pos / ch.bytesPerSecond());
            }
        }

        public static long BASS_ChannelSeconds2Bytes(int handle, float pos)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return -1;
                return (long)(pos * (double)ch.m_nFreq) * ch.blockAlign();
            }
        }

        /// <summary>
        /// freq: -1 leaves it, 0 is the original rate; volume 0-100, -1 leaves it; pan -100..100,
        /// -101 leaves it.
        /// </summary>
        public static bool BASS_ChannelSetAttributes(int handle, int freq, int volume, int pan)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                if (freq == 0)
                    ch.m_nFreq = ch.m_nOrigFreq;
                else if (freq > 0)
                    ch.m_nFreq = freq;
                if (volume >= 0)
                {
                    ch.m_nVolume = Math.Min(volume, 100);
                    ch.m_bSliding = false;
                }
                if (pan >= -100 && pan <= 100)
                    ch.m_nPan = pan;
                return true;
            }
        }

        public static bool BASS_ChannelGetAttributes(int handle, ref int freq, ref int volume, ref int pan)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                freq = ch.m_nFreq;
                volume = ch.m_nVolume;
                pan = ch.m_nPan;
                return true;
            }
        }

        /// <summary>
        /// Slides the volume to a value over time ms; -2 fades out and then stops the channel.
        /// Frequency and pan are set at once (-1 / -101 leave them).
        /// </summary>
        public static bool BASS_ChannelSlideAttributes(int handle, int freq, int volume, int pan, int time)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return false;
                if (freq > 0)
                    ch.m_nFreq = freq;
                if (pan >= -100 && pan <= 100)
                    ch.m_nPan = pan;
                if (volume >= 0 || volume == -2)
                {
                    ch.m_nSlideFrom = ch.m_nVolume;
                    ch.m_nSlideTo = Math.Min(volume, 100);
                    ch.m_nSlideMs = time;
                    ch.m_lSlideStart = m_Clock.ElapsedTicks;
                    ch.m_bSliding = true;
                    ch.advance(ch.m_lSlideStart);
                }
                return true;
            }
        }

        public static BASSSlide BASS_ChannelIsSliding(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null || !ch.m_bSliding)
                    return 0;
                return BASSSlide.BASS_SLIDE_VOL;
            }
        }

        /// <summary>
        /// Reads sample data of a decoding channel (what an encoder on it also receives).
        /// </summary>
        public static unsafe int BASS_ChannelGetData(int handle, ref byte buffer, int length)
        {
            channel ch;
            lock (m_Lock)
            {
                ch = tick(handle);
                if (ch == null)
                    return -1;
                if (ch.m_State == BASSActive.BASS_ACTIVE_STOPPED && ch.m_lLength >= 0 && ch.m_lPosition >= ch.m_lLength)
                {
                    error(BASSErrorCode.BASS_ERROR_NOTAVAIL);
                    return -1;
                }
            }
            // The length is taken only as a byte count. BASS also reads flag values in this
            // argument, such as the FFT requests, and then returns other data than raw samples.
            byte[] arrData = new byte[Math.Max(length, 0)];
            int n = ch.read(arrData, arrData.Length);
            fixed (byte* p = &buffer)
            {
                Marshal.Copy(arrData, 0, (IntPtr)p, n);
            }
            return n;
        }

        /// <summary>
        /// Syncs are kept but no meta data ever changes on the stand-in's streams.
        /// </summary>
        public static int BASS_ChannelSetSync(int handle, BASSSync type, long param, SYNCPROC proc, int user)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                if (ch == null)
                    return 0;
                // A new handle is returned, but the SYNCPROC is never kept or called. BASS calls
                // it each time the chosen event occurs on the channel.
                return m_nNextHandle++;
            }
        }

        public static string[] BASS_ChannelGetTagsICY(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                return ch == null ? null : ch.m_arrTagsICY;
            }
        }

        public static string[] BASS_ChannelGetTagsHTTP(int handle)
        {
            lock (m_Lock)
            {
                channel ch = tick(handle);
                return ch == null ? null : ch.m_arrTagsHTTP;
            }
        }

        public static string[] BASS_ChannelGetTagsMETA(int handle)
        {
            lock (m_Lock)
            {
                // no Shoutcast meta data is read from the stand-in's streams
                tick(handle);
                return null;
            }
        }

        public static string[] BASS_ChannelGetTagsOGG(int handle)
        {
            lock (m_Lock)
            {
                // no Ogg comments are read from the stand-in's streams
                tick(handle);
                return null;
            }
        }

        //==============================================================
        // recording: the stand-in device delivers silence every 100 ms

        public static bool BASS_RecordInit(int device)
        {
            lock (m_Lock)
            {
                if (m_bRecordInit)
                    return error(BASSErrorCode.BASS_ERROR_ALREADY);
                m_bRecordInit = true;
                return error(BASSErrorCode.BASS_OK);
            }
        }

        public static bool BASS_RecordFree()
        {
            lock (m_Lock)
            {
                if (!m_bRecordInit)
                    return error(BASSErrorCode.BASS_ERROR_INIT);
                foreach (channel c in new List<channel>(m_Channels.Values))
                    if (c.m_bRecording)
                    {
                        c.m_State = BASSActive.BASS_ACTIVE_STOPPED;
                        m_Channels.Remove(c.m_nHandle);
                    }
                m_bRecordInit = false;
                return error(BASSErrorCode.BASS_OK);
            }
        }

        public static int BASS_RecordStart(int freq, int chans, BASSRecord flags, RECORDPROC proc, int user)
        {
            channel ch = new channel();
            lock (m_Lock)
            {
                if (!m_bRecordInit)
                {
                    error(BASSErrorCode.BASS_ERROR_INIT);
                    return 0;
                }
                ch.m_nFreq = freq;
                ch.m_nChans = chans;
                ch.m_bRecording = true;
                add(ch, BASSStream.BASS_DEFAULT);
                ch.m_State = BASSActive.BASS_ACTIVE_PLAYING;
            }
            Thread t = new Thread(delegate ()
            {
                // 100 ms of 16-bit silence per call, until stopped or the proc says stop
                int nLength = freq / 10 * chans * 2;
                IntPtr p = Marshal.AllocHGlobal(nLength);
                Marshal.Copy(new byte[nLength], 0, p, nLength);
                try
                {
                    while (true)
                    {
                        Thread.Sleep(100);
                        lock (m_Lock)
                        {
                            if (ch.m_State != BASSActive.BASS_ACTIVE_PLAYING || !m_Channels.ContainsKey(ch.m_nHandle))
                                break;
                            ch.m_lPosition += nLength;
                        }
                        if (proc != null && !proc(ch.m_nHandle, p, nLength, user))
                        {
                            lock (m_Lock)
                            {
                                ch.m_State = BASSActive.BASS_ACTIVE_STOPPED;
                                m_Channels.Remove(ch.m_nHandle);
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(p);
                }
            });
            t.IsBackground = true;
            t.Start();
            return ch.m_nHandle;
        }
    }

    /// <summary>
    /// Helpers.
    /// </summary>
    public static class Utils
    {
        public static int HighWord(int dWord)
        {
            return (dWord >> 16) & 0xFFFF;
        }

        public static int LowWord(int dWord)
        {
            return dWord & 0xFFFF;
        }
    }

    /// <summary>
    /// The registration of BASS.NET: keeps what it is given, checks nothing.
    /// </summary>
    public static class BassNet
    {
        internal static string m_strEmail;
        internal static string m_strKey;

        public static void Registration(string eMail, string registrationKey)
        {
            m_strEmail = eMail;
            m_strKey = registrationKey;
        }
    }
}
