// Stand-in for a SlimServer (Logitech's music server) as far as its command-line interface (CLI)
// goes: a TCP line server on loopback. Each line is a command with URL-escaped arguments; each is
// answered with one line, the command echoed with a "?" replaced by the value asked for. It plays
// no sound: it keeps the media it was told to play, its duration read from the file (TagLibSharp),
// a time that runs with the clock while playing, a mode that turns to "stop" at the end, and the
// volume it was set to.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace slimserver
{
    /// <summary>
    /// The server: one thread accepts connections, one thread per connection answers its lines.
    /// </summary>
    public class server
    {
        private TcpListener m_Listener;
        private Thread m_AcceptThread;
        private bool m_bShouldDie = false;
        private object m_Lock = new object();

        // Player state =====================
        private string m_strPath = null;
        private double m_lDuration = 0;
        private double m_lPositionAtStart = 0;
        private DateTime m_dtmStarted = DateTime.MinValue;
        private bool m_bPaused = false;
        private int m_nVolume = 50;

        /// <summary>
        /// Listens on 127.0.0.1:nPort (0 takes a free port; see getPort).
        /// </summary>
        public void start(int nPort)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, nPort);
            m_Listener.Start();
            m_AcceptThread = new Thread(acceptConnections);
            m_AcceptThread.IsBackground = true;
            m_AcceptThread.Start();
        }

        public int getPort()
        {
            return ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        }

        public void stop()
        {
            m_bShouldDie = true;
            m_Listener.Stop();
        }

        private void acceptConnections()
        {
            while (!m_bShouldDie)
            {
                try
                {
                    TcpClient c = m_Listener.AcceptTcpClient();
                    Thread t = new Thread(serveConnection);
                    t.IsBackground = true;
                    t.Start(c);
                }
                catch
                {
                }
            }
        }

        private void serveConnection(object o)
        {
            TcpClient c = (TcpClient)o;
            try
            {
                NetworkStream ns = c.GetStream();
                StreamReader r = new StreamReader(ns, new UTF8Encoding(false));
                StreamWriter w = new StreamWriter(ns, new UTF8Encoding(false));
                string strLine;
                while (!m_bShouldDie && (strLine = r.ReadLine()) != null)
                {
                    strLine = strLine.Trim();
                    if (strLine == "")
                    {
                        continue;
                    }
                    w.Write(answer(strLine) + "\n");
                    w.Flush();
                }
            }
            catch
            {
            }
            c.Close();
        }

        /// <summary>
        /// Carries out one command line and returns the reply line.
        /// </summary>
        public string answer(string strLine)
        {
            string[] arr = strLine.Split(' ');
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = Uri.UnescapeDataString(arr[i]);
            }
            string strLast = arr[arr.Length - 1];
            lock (m_Lock)
            {
                if (arr[0] == "playlist" && arr.Length >= 2 && arr[1] == "clear")
                {
                    m_strPath = null;
                    m_lDuration = 0;
                    m_lPositionAtStart = 0;
                    m_bPaused = false;
                }
                else if (arr[0] == "playlist" && arr.Length >= 3 && arr[1] == "play")
                {
                    play(string.Join(" ", arr, 2, arr.Length - 2));
                }
                else if (arr[0] == "time" && arr.Length == 2)
                {
                    if (strLast == "?")
                    {
                        return "time " + format(getPosition());
                    }
                    double lTime;
                    if (double.TryParse(strLast, NumberStyles.Float, CultureInfo.InvariantCulture, out lTime) && m_strPath != null)
                    {
                        m_lPositionAtStart = Math.Max(0, Math.Min(lTime, m_lDuration));
                        m_dtmStarted = DateTime.Now;
                    }
                }
                else if (arr[0] == "duration" && strLast == "?")
                {
                    return "duration " + format(m_lDuration);
                }
                else if (arr[0] == "mode" && strLast == "?")
                {
                    return "mode " + getMode();
                }
                else if (arr[0] == "pause")
                {
                    // Without an argument it toggles; "pause 1" pauses and "pause 0" resumes.
                    bool bPause = (arr.Length == 2) ? (strLast == "1") : !m_bPaused;
                    if (m_strPath != null && bPause != m_bPaused)
                    {
                        m_lPositionAtStart = getPosition();
                        m_dtmStarted = DateTime.Now;
                        m_bPaused = bPause;
                    }
                }
                else if (arr[0] == "mixer" && arr.Length == 3 && arr[1] == "volume")
                {
                    if (strLast == "?")
                    {
                        return "mixer volume " + m_nVolume.ToString(CultureInfo.InvariantCulture);
                    }
                    int nVolume;
                    if (int.TryParse(strLast, NumberStyles.Integer, CultureInfo.InvariantCulture, out nVolume))
                    {
                        m_nVolume = Math.Max(0, Math.Min(100, nVolume));
                    }
                }
            }
            // Other commands, and those that set something, are echoed as they came.
            return strLine;
        }

        /// <summary>
        /// Starts the media from its beginning; one that can't be read leaves the player stopped.
        /// </summary>
        private void play(string strPath)
        {
            m_strPath = null;
            m_lDuration = 0;
            m_lPositionAtStart = 0;
            m_bPaused = false;
            try
            {
                TagLib.File f = TagLib.File.Create(strPath);
                m_lDuration = f.Properties.Duration.TotalSeconds;
                m_strPath = strPath;
                m_dtmStarted = DateTime.Now;
                Console.WriteLine("playing " + strPath + " (" + format(m_lDuration) + " s)");
            }
            catch (Exception e)
            {
                Console.WriteLine("can't play " + strPath + ": " + e.Message);
            }
        }

        private double getPosition()
        {
            if (m_strPath == null)
            {
                return 0;
            }
            double lPosition = m_lPositionAtStart;
            if (!m_bPaused)
            {
                lPosition += (DateTime.Now - m_dtmStarted).TotalSeconds;
            }
            return Math.Min(lPosition, m_lDuration);
        }

        private string getMode()
        {
            if (m_strPath == null || getPosition() >= m_lDuration)
            {
                return "stop";
            }
            return m_bPaused ? "pause" : "play";
        }

        private static string format(double l)
        {
            return l.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }
}
