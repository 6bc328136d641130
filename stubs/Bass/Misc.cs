// Stand-in for BASS.NET's Un4seen.Bass.Misc helpers: the sample buffer, the DSP classes (they
// keep their parameters and started state), the visuals, the WMA encoder (writes the data it is
// fed with its tags into a plain ASF file, or hands it to a streaming server) and the WMA
// streaming server (accepts TCP listeners on its port on this machine and counts them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Un4seen.Bass.AddOn.Enc;
using Un4seen.Bass.AddOn.Tags;

namespace Un4seen.Bass.AddOn.Enc
{
    public delegate void ENCODEPROC(int handle, int channel, IntPtr buffer, int length, int user);
}

namespace Un4seen.Bass.Misc
{
    /// <summary>
    /// A ring buffer of sample data: written by one side, read by readers numbered by user.
    /// </summary>
    public class BASSBuffer
    {
        private byte[] m_arrData;
        private long m_lWritten;
        private Dictionary<int, long> m_Readers = new Dictionary<int, long>();

        public BASSBuffer(float bufferlength, int samplerate, int chans, int bps)
        {
            int nSize = (int)(bufferlength * samplerate) * chans * bps / 8;
            m_arrData = new byte[Math.Max(nSize, 1)];
        }

        public void Write(IntPtr buffer, int length)
        {
            lock (this)
            {
                byte[] arr = new byte[length];
                Marshal.Copy(buffer, arr, 0, length);
                for (int i = 0; i < length; i++)
                    m_arrData[(m_lWritten + i) % m_arrData.Length] = arr[i];
                m_lWritten += length;
            }
        }

        /// <summary>
        /// Copies up to length unread bytes of the reader user into buffer; returns the count.
        /// </summary>
        public int Read(IntPtr buffer, int length, int user)
        {
            lock (this)
            {
                long lRead;
                if (!m_Readers.TryGetValue(user, out lRead))
                    lRead = 0;
                // what was overwritten is lost to a slow reader
                lRead = Math.Max(lRead, m_lWritten - m_arrData.Length);
                int n = (int)Math.Min(length, m_lWritten - lRead);
                byte[] arr = new byte[Math.Max(n, 0)];
                for (int i = 0; i < n; i++)
                    arr[i] = m_arrData[(lRead + i) % m_arrData.Length];
                if (n > 0)
                    Marshal.Copy(arr, 0, buffer, n);
                m_Readers[user] = lRead + Math.Max(n, 0);
                return Math.Max(n, 0);
            }
        }
    }

    /// <summary>
    /// What every DSP of the stand-in keeps: its channel and whether it is started.
    /// </summary>
    public abstract class BaseDSP
    {
        private int m_nChannel;
        private bool m_bStarted;
        private bool m_bBypass;

        public int ChannelHandle
        {
            get { return m_nChannel; }
            set { m_nChannel = value; }
        }

        /// <summary>
        /// True while started on a channel.
        /// </summary>
        public bool IsAssigned
        {
            get { return m_bStarted; }
        }

        public bool Start()
        {
            if (m_nChannel == 0)
                return false;
            m_bStarted = true;
            return true;
        }

        public bool Stop()
        {
            m_bStarted = false;
            return true;
        }

        /// <summary>
        /// A bypassed DSP stays assigned but leaves the data as it is.
        /// </summary>
        public void SetBypass(bool bypass)
        {
            m_bBypass = bypass;
        }
    }

    /// <summary>
    /// A chain of DSPs on one channel.
    /// </summary>
    public class DSP_Stacker : BaseDSP
    {
        private List<BaseDSP> m_arrDSPs = new List<BaseDSP>();
        private int m_nMax;

        public DSP_Stacker(int channel, int n)
        {
            ChannelHandle = channel;
            m_nMax = n;
        }

        public bool Add(BaseDSP dsp)
        {
            if (dsp == null || m_arrDSPs.Count >= m_nMax)
                return false;
            dsp.ChannelHandle = ChannelHandle;
            m_arrDSPs.Add(dsp);
            return true;
        }
    }

    public class DSP_Mono : BaseDSP
    {
        public DSP_Mono()
        {
        }
    }

    public class DSP_Gain : BaseDSP
    {
        private double m_dGain = 1.0;

        public DSP_Gain()
        {
        }

        /// <summary>
        /// The amplification factor (1 = unchanged).
        /// </summary>
        public double Gain
        {
            get { return m_dGain; }
            set { m_dGain = value; }
        }

        /// <summary>
        /// The same gain in dBV.
        /// </summary>
        public double Gain_dBV
        {
            get { return m_dGain <= 0 ? double.NegativeInfinity : 20.0 * Math.Log10(m_dGain); }
            set { m_dGain = Math.Pow(10.0, value / 20.0); }
        }
    }

    public class DSP_StereoEnhancer : BaseDSP
    {
        private double m_dWetDry = 0.5;
        private double m_dWideCoeff = 2.0;

        public DSP_StereoEnhancer()
        {
        }

        public double WetDry
        {
            get { return m_dWetDry; }
            set { m_dWetDry = value; }
        }

        public double WideCoeff
        {
            get { return m_dWideCoeff; }
            set { m_dWideCoeff = value; }
        }
    }

    public class DSP_IIRDelay : BaseDSP
    {
        private float m_fMaxDelay;
        private double m_dDelay;
        private double m_dWetDry = 0.5;
        private double m_dFeedback = 0.5;
        private double m_dWet = 1.0;
        private double m_dDry = 1.0;

        /// <summary>
        /// maxDelay: the longest delay in seconds.
        /// </summary>
        public DSP_IIRDelay(float maxDelay)
        {
            m_fMaxDelay = maxDelay;
        }

        /// <summary>
        /// The delay in seconds, at most the maximum given to the constructor.
        /// </summary>
        public double Delay
        {
            get { return m_dDelay; }
            set { m_dDelay = Math.Max(0, Math.Min(value, m_fMaxDelay)); }
        }

        public double WetDry
        {
            get { return m_dWetDry; }
            set { m_dWetDry = value; }
        }

        public double Feedback
        {
            get { return m_dFeedback; }
            set { m_dFeedback = value; }
        }

        public double Wet
        {
            get { return m_dWet; }
            set { m_dWet = value; }
        }

        public double Dry
        {
            get { return m_dDry; }
            set { m_dDry = value; }
        }
    }

    public class DSP_SoftSaturation : BaseDSP
    {
        private double m_dFactor = 0.5;
        private double m_dDepth = 0.5;

        public DSP_SoftSaturation()
        {
        }

        public double Factor
        {
            get { return m_dFactor; }
            set { m_dFactor = value; }
        }

        public double Depth
        {
            get { return m_dDepth; }
            set { m_dDepth = value; }
        }
    }

    public class DSP_StreamCopy : BaseDSP
    {
        public DSP_StreamCopy()
        {
        }
    }

    /// <summary>
    /// Draws spectra of a channel; nothing is drawn by the stand-in.
    /// </summary>
    public class Visuals
    {
        public Visuals()
        {
        }
    }

    //==============================================================
    // encoders

    public interface IBaseEncoder
    {
        int ChannelHandle { get; }
        string InputFile { get; set; }
        string OutputFile { get; set; }
        bool IsActive { get; }
        TAG_INFO TAGs { get; set; }
        bool Start(ENCODEPROC proc, int user);
        bool Stop();
    }

    /// <summary>
    /// Writes the sample data of its channel into OutputFile as a plain ASF file (the header
    /// TagLibSharp reads, then the PCM in a data object) and tags it when stopped. Without an
    /// OutputFile the data goes to the streaming server that uses the encoder.
    /// </summary>
    public class EncoderWMA : IBaseEncoder
    {
        private static readonly Guid GUID_HEADER = new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C");
        private static readonly Guid GUID_FILE_PROPERTIES = new Guid("8CABDCA1-A947-11CF-8EE4-00C00C205365");
        private static readonly Guid GUID_STREAM_PROPERTIES = new Guid("B7DC0791-A9B7-11CF-8EE6-00C00C205365");
        private static readonly Guid GUID_AUDIO_MEDIA = new Guid("F8699E40-5B4D-11CF-A8FD-00805F5C442B");
        private static readonly Guid GUID_NO_ERROR_CORRECTION = new Guid("20FB5700-5B55-11CF-A8FD-00805F5C442B");
        private static readonly Guid GUID_HEADER_EXTENSION = new Guid("5FBF03B5-A92E-11CF-8EE3-00C00C205365");
        private static readonly Guid GUID_RESERVED_1 = new Guid("ABD3D211-A9BA-11CF-8EE6-00C00C205365");
        private static readonly Guid GUID_DATA = new Guid("75B22636-668E-11CF-A6D9-00AA0062CE6C");

        private int m_nChannel;
        private string m_strInputFile;
        private string m_strOutputFile;
        private bool m_bActive;
        private TAG_INFO m_TAGs;
        private Dictionary<string, string> m_Tags = new Dictionary<string, string>();
        private FileStream m_File;
        private long m_lDataBytes;
        private int m_nFreq;
        private int m_nChans;
        private bool m_bFloat;
        private datatap m_Tap;

        /// <summary>
        /// Where the data goes when there is no output file (set by the streaming server).
        /// </summary>
        internal datatap m_Sink;

        /// <summary>
        /// Nothing is compressed here, so WMA_Bitrate only fills the bitrate field of the written
        /// header, and WMA_Use24Bit, WMA_UseVBR and WMA_VBRQuality are never read, unlike
        /// BASS.NET's WMA encoder, which uses them to set up the WMA codec.
        /// </summary>
        public int WMA_Bitrate = 128;
        public bool WMA_Use24Bit;
        public bool WMA_UseVBR;
        public int WMA_VBRQuality;

        public EncoderWMA(int channel)
        {
            m_nChannel = channel;
        }

        public int ChannelHandle
        {
            get { return m_nChannel; }
        }

        public string InputFile
        {
            get { return m_strInputFile; }
            set { m_strInputFile = value; }
        }

        public string OutputFile
        {
            get { return m_strOutputFile; }
            set { m_strOutputFile = value; }
        }

        public bool IsActive
        {
            get { return m_bActive; }
        }

        public TAG_INFO TAGs
        {
            get { return m_TAGs; }
            set { m_TAGs = value; }
        }

        /// <summary>
        /// Keeps a WMA attribute (e.g. "TitleContent", "AuthorName", "WM/AlbumTitle") to write.
        /// </summary>
        public bool SetTag(string tagname, string tagvalue)
        {
            if (string.IsNullOrEmpty(tagname))
                return false;
            m_Tags[tagname] = tagvalue;
            return true;
        }

        /// <summary>
        /// Hangs the encoder on its channel: from now on the data read from the channel (or
        /// played by it) is written out.
        /// </summary>
        public bool Start(ENCODEPROC proc, int user)
        {
            if (m_bActive)
                return false;
            lock (Bass.m_Lock)
            {
                channel ch = Bass.tick(m_nChannel);
                if (ch == null)
                    return false;
                m_nFreq = ch.m_nFreq;
                m_nChans = ch.m_nChans;
                m_bFloat = ch.m_bFloat;
                m_lDataBytes = 0;
                if (!string.IsNullOrEmpty(m_strOutputFile))
                {
                    try
                    {
                        m_File = new FileStream(m_strOutputFile, FileMode.Create, FileAccess.ReadWrite);
                        writeHeader();
                    }
                    catch
                    {
                        m_File = null;
                        return Bass.error(BASSErrorCode.BASS_ERROR_FILEOPEN);
                    }
                }
                m_Tap = new datatap(onData);
                ch.m_arrTaps.Add(m_Tap);
                m_bActive = true;
                return true;
            }
        }

        public bool Stop()
        {
            if (!m_bActive)
                return false;
            lock (Bass.m_Lock)
            {
                channel ch;
                if (Bass.m_Channels.TryGetValue(m_nChannel, out ch))
                    ch.m_arrTaps.Remove(m_Tap);
                m_bActive = false;
            }
            lock (this)
            {
                if (m_File != null)
                {
                    writeHeader();
                    m_File.Close();
                    m_File = null;
                    writeTags();
                }
            }
            return true;
        }

        private void onData(byte[] data, int length)
        {
            lock (this)
            {
                if (m_File != null)
                {
                    m_File.Seek(0, SeekOrigin.End);
                    m_File.Write(data, 0, length);
                    m_lDataBytes += length;
                }
                else if (m_Sink != null)
                {
                    m_Sink(data, length);
                }
            }
        }

        /// <summary>
        /// (Re)writes header and data object heads for the data written so far.
        /// </summary>
        private void writeHeader()
        {
            int nBits = m_bFloat ? 32 : 16;
            int nBlockAlign = m_nChans * nBits / 8;
            int nBytesPerSec = m_nFreq * nBlockAlign;
            ulong lDuration100ns = (ulong)(m_lDataBytes * 10000000L / Math.Max(nBytesPerSec, 1));

            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);

            // file properties object
            MemoryStream fp = new MemoryStream();
            BinaryWriter f = new BinaryWriter(fp);
            f.Write(GUID_FILE_PROPERTIES.ToByteArray());
            f.Write((ulong)104);
            f.Write(Guid.NewGuid().ToByteArray());
            f.Write((ulong)0); // file size, set below
            f.Write((ulong)DateTime.UtcNow.ToFileTimeUtc());
            f.Write((ulong)0); // data packets
            f.Write(lDuration100ns); // play duration
            f.Write(lDuration100ns); // send duration
            f.Write((ulong)0); // preroll
            f.Write((uint)2); // seekable
            f.Write((uint)0);
            f.Write((uint)0);
            f.Write((uint)(WMA_Bitrate * 1000));

            // stream properties object with a WAVEFORMATEX of the PCM
            MemoryStream sp = new MemoryStream();
            BinaryWriter s = new BinaryWriter(sp);
            s.Write(GUID_STREAM_PROPERTIES.ToByteArray());
            s.Write((ulong)(24 + 54 + 18));
            s.Write(GUID_AUDIO_MEDIA.ToByteArray());
            s.Write(GUID_NO_ERROR_CORRECTION.ToByteArray());
            s.Write((ulong)0);
            s.Write((uint)18);
            s.Write((uint)0);
            s.Write((ushort)1); // stream number 1
            s.Write((uint)0);
            s.Write((ushort)(m_bFloat ? 3 : 1));
            s.Write((ushort)m_nChans);
            s.Write((uint)m_nFreq);
            s.Write((uint)nBytesPerSec);
            s.Write((ushort)nBlockAlign);
            s.Write((ushort)nBits);
            s.Write((ushort)0);

            // an empty header extension object
            MemoryStream ep = new MemoryStream();
            BinaryWriter e = new BinaryWriter(ep);
            e.Write(GUID_HEADER_EXTENSION.ToByteArray());
            e.Write((ulong)46);
            e.Write(GUID_RESERVED_1.ToByteArray());
            e.Write((ushort)6);
            e.Write((uint)0);

            byte[] arrFp = fp.ToArray();
            byte[] arrSp = sp.ToArray();
            byte[] arrEp = ep.ToArray();
            long lHeaderSize = 30 + arrFp.Length + arrSp.Length + arrEp.Length;
            long lFileSize = lHeaderSize + 50 + m_lDataBytes;
            Buffer.BlockCopy(BitConverter.GetBytes((ulong)lFileSize), 0, arrFp, 40, 8);

            w.Write(GUID_HEADER.ToByteArray());
            w.Write((ulong)lHeaderSize);
            w.Write((uint)3);
            w.Write((byte)1);
            w.Write((byte)2);
            w.Write(arrFp);
            w.Write(arrSp);
            w.Write(arrEp);
            // data object head
            w.Write(GUID_DATA.ToByteArray());
            w.Write((ulong)(50 + m_lDataBytes));
            w.Write(new byte[16]);
            w.Write((ulong)0);
            w.Write((byte)1);
            w.Write((byte)1);
            w.Flush();

            m_File.Seek(0, SeekOrigin.Begin);
            m_File.Write(ms.ToArray(), 0, (int)ms.Length);
            m_File.Flush();
        }

        /// <summary>
        /// Writes TAGs and the SetTag attributes through TagLibSharp.
        /// </summary>
        private void writeTags()
        {
            try
            {
                using (TagLib.File file = TagLib.File.Create(m_strOutputFile, "taglib/wma", TagLib.ReadStyle.Average))
                {
                    TagLib.Asf.Tag tag = (TagLib.Asf.Tag)file.GetTag(TagLib.TagTypes.Asf, true);
                    if (m_TAGs != null)
                    {
                        tag.Title = m_TAGs.title;
                        tag.Album = m_TAGs.album;
                        tag.Performers = new string[] { m_TAGs.artist };
                        tag.Genres = new string[] { m_TAGs.genre };
                        tag.Comment = m_TAGs.comment;
                        uint n;
                        if (uint.TryParse(m_TAGs.year, out n))
                            tag.Year = n;
                        if (uint.TryParse(m_TAGs.track, out n))
                            tag.Track = n;
                    }
                    foreach (KeyValuePair<string, string> kv in m_Tags)
                    {
                        switch (kv.Key)
                        {
                            case "TitleContent":
                            case "Title":
                                tag.Title = kv.Value;
                                break;
                            case "AuthorName":
                            case "Author":
                                tag.Performers = new string[] { kv.Value };
                                break;
                            case "DescriptionContent":
                                tag.Comment = kv.Value;
                                break;
                            case "CopyrightNotice":
                                tag.Copyright = kv.Value;
                                break;
                            default:
                                tag.SetDescriptorString(kv.Value, kv.Key);
                                break;
                        }
                    }
                    file.Save();
                }
            }
            catch
            {
                // tags that can't be written leave the data as it is
            }
        }
    }

    //==============================================================
    // streaming

    public interface IStreamingServer
    {
        IBaseEncoder Encoder { get; }
        string SongTitle { get; set; }
        bool IsConnected { get; }
        bool Connect();
        bool Disconnect();
        bool UpdateTitle(string song);
        int GetListeners(string password);
    }

    /// <summary>
    /// A WMA network server: listens on NetworkPort on this machine (loopback only), lets at most
    /// NetworkClients listeners in and sends each the encoder's data.
    /// </summary>
    public class WMAcast : IStreamingServer
    {
        private IBaseEncoder m_Encoder;
        private TcpListener m_Listener;
        private List<TcpClient> m_arrClients = new List<TcpClient>();
        /// <summary>The send still running to each listener.</summary>
        private Dictionary<TcpClient, IAsyncResult> m_Sending = new Dictionary<TcpClient, IAsyncResult>();
        private string m_strSongTitle = string.Empty;

        public string StreamAuthor = string.Empty;
        public string StreamPublisher = string.Empty;
        public string StreamCopyright = string.Empty;
        public string StreamDescription = string.Empty;
        public string StreamGenre = string.Empty;
        public string StreamRating = string.Empty;
        public string StreamUrl = string.Empty;
        public int NetworkClients = 5;
        public int NetworkPort = 8080;

        public WMAcast(IBaseEncoder encoder)
        {
            m_Encoder = encoder;
        }

        public IBaseEncoder Encoder
        {
            get { return m_Encoder; }
        }

        public string SongTitle
        {
            get { return m_strSongTitle; }
            set { m_strSongTitle = value; }
        }

        public bool IsConnected
        {
            get { return m_Listener != null; }
        }

        /// <summary>
        /// Starts listening and the encoder.
        /// </summary>
        public bool Connect()
        {
            if (m_Listener != null)
                return true;
            try
            {
                // Only connections from this machine are accepted, unlike BASS.NET's WMA network
                // server, which listens for players on other machines too.
                TcpListener listener = new TcpListener(IPAddress.Loopback, NetworkPort);
                listener.Start();
                m_Listener = listener;
            }
            catch
            {
                return false;
            }
            EncoderWMA wma = m_Encoder as EncoderWMA;
            if (wma != null)
                wma.m_Sink = new datatap(send);
            if (m_Encoder != null && !m_Encoder.IsActive)
                m_Encoder.Start(null, 0);

            TcpListener l = m_Listener;
            Thread t = new Thread(delegate ()
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = l.AcceptTcpClient();
                    }
                    catch
                    {
                        break;
                    }
                    lock (m_arrClients)
                    {
                        prune();
                        if (m_arrClients.Count >= NetworkClients)
                        {
                            client.Close();
                            continue;
                        }
                        try
                        {
                            // Each listener gets this plain HTTP head followed by the channel's
                            // raw sample data, not a WMA stream as BASS.NET's server sends to its
                            // players.
                            byte[] arrHead = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: audio/x-ms-wma\r\nServer: WMAcast\r\n\r\n");
                            client.GetStream().Write(arrHead, 0, arrHead.Length);
                            m_arrClients.Add(client);
                        }
                        catch
                        {
                            client.Close();
                        }
                    }
                }
            });
            t.IsBackground = true;
            t.Start();
            return true;
        }

        /// <summary>
        /// Stops the encoder, drops every listener and frees the port.
        /// </summary>
        public bool Disconnect()
        {
            if (m_Listener == null)
                return false;
            m_Listener.Stop();
            m_Listener = null;
            if (m_Encoder != null && m_Encoder.IsActive)
                m_Encoder.Stop();
            lock (m_arrClients)
            {
                foreach (TcpClient c in m_arrClients)
                    c.Close();
                m_arrClients.Clear();
                m_Sending.Clear();
            }
            return true;
        }

        public bool UpdateTitle(string song)
        {
            m_strSongTitle = song;
            return IsConnected;
        }

        /// <summary>
        /// The number of listeners connected now.
        /// </summary>
        public int GetListeners(string password)
        {
            lock (m_arrClients)
            {
                prune();
                return m_arrClients.Count;
            }
        }

        /// <summary>
        /// Removes listeners that have hung up (call with m_arrClients locked).
        /// </summary>
        private void prune()
        {
            for (int i = m_arrClients.Count - 1; i >= 0; i--)
            {
                TcpClient c = m_arrClients[i];
                bool bGone;
                try
                {
                    // what a listener sends (its request) is read and dropped; readable with
                    // nothing to read means it hung up
                    bGone = !c.Connected || (c.Client.Poll(0, SelectMode.SelectRead) && (c.Client.Available == 0 || c.Client.Receive(new byte[c.Client.Available]) == 0));
                }
                catch
                {
                    bGone = true;
                }
                if (bGone)
                {
                    c.Close();
                    m_arrClients.RemoveAt(i);
                    m_Sending.Remove(c);
                }
            }
        }

        private void send(byte[] data, int length)
        {
            lock (m_arrClients)
            {
                byte[] arrCopy = new byte[length];
                Buffer.BlockCopy(data, 0, arrCopy, 0, length);
                for (int i = m_arrClients.Count - 1; i >= 0; i--)
                {
                    TcpClient c = m_arrClients[i];
                    try
                    {
                        // sending never waits for a slow listener: while its last send runs, what
                        // comes now is skipped
                        IAsyncResult r;
                        if (m_Sending.TryGetValue(c, out r))
                        {
                            if (!r.IsCompleted)
                                continue;
                            c.Client.EndSend(r);
                        }
                        m_Sending[c] = c.Client.BeginSend(arrCopy, 0, length, SocketFlags.None, null, null);
                    }
                    catch
                    {
                        c.Close();
                        m_arrClients.RemoveAt(i);
                        m_Sending.Remove(c);
                    }
                }
            }
        }
    }

    public enum BroadCastEventType
    {
        Connected,
        Disconnected,
        ConnectionError,
        TitleUpdated
    }

    public class BroadCastEventArgs : EventArgs
    {
        private BroadCastEventType m_EventType;
        private object m_Data;

        public BroadCastEventArgs(BroadCastEventType type, object data)
        {
            m_EventType = type;
            m_Data = data;
        }

        public BroadCastEventType EventType
        {
            get { return m_EventType; }
        }

        public object Data
        {
            get { return m_Data; }
        }
    }

    public delegate void BroadCastEventHandler(object sender, BroadCastEventArgs e);

    /// <summary>
    /// Runs a streaming server: connects it, passes titles and listener counts on.
    /// </summary>
    public class BroadCast
    {
        private IStreamingServer m_Server;

        public bool AutoReconnect;
        public int ReconnectTimeout = 5;

        public event BroadCastEventHandler Notification;

        public BroadCast(IStreamingServer server)
        {
            m_Server = server;
        }

        public IStreamingServer Server
        {
            get { return m_Server; }
        }

        public bool IsConnected
        {
            get { return m_Server != null && m_Server.IsConnected; }
        }

        /// <summary>
        /// Connects the server (which starts its encoder).
        /// </summary>
        public bool AutoConnect()
        {
            bool bOk = m_Server != null && m_Server.Connect();
            notify(bOk ? BroadCastEventType.Connected : BroadCastEventType.ConnectionError, null);
            return bOk;
        }

        public bool Disconnect()
        {
            bool bOk = m_Server != null && m_Server.Disconnect();
            if (bOk)
                notify(BroadCastEventType.Disconnected, null);
            return bOk;
        }

        public bool UpdateTitle(string song)
        {
            if (m_Server == null)
                return false;
            bool bOk = m_Server.UpdateTitle(song);
            notify(BroadCastEventType.TitleUpdated, song);
            return bOk;
        }

        public int GetListeners(string password)
        {
            return m_Server == null ? -1 : m_Server.GetListeners(password);
        }

        private void notify(BroadCastEventType type, object data)
        {
            BroadCastEventHandler h = Notification;
            if (h != null)
                h(this, new BroadCastEventArgs(type, data));
        }
    }
}
