// Stand-in for a freedb (CDDB) server: answers the CDDB-over-HTTP commands "cddb query",
// "cddb read" and "sites" (GET .../cddb.cgi?cmd=...&hello=...&proto=N) on loopback, from the xmcd
// entry files in a folder. The folder is laid out as a freedb database: one subfolder per category
// (rock, jazz, misc...), in it one xmcd file per disc; a file's DISCID= lines (and its name) give
// the disc ids it answers for. A query matches by disc id.
//
//   mono freedb.exe PORT FOLDER        (then Options > FreeDB server = 127.0.0.1:PORT)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace stubs.servers.freedb
{
    /// <summary>
    /// The server: an HttpListener on 127.0.0.1:port answering from the entry folder.
    /// </summary>
    public class freedbserver
    {
        private HttpListener m_Listener;
        private Thread m_Thread;
        private string m_strFolder;
        private int m_nPort;

        public static int Main(string[] args)
        {
            int nPort;
            if (args.Length < 2 || !int.TryParse(args[0], out nPort) || !Directory.Exists(args[1]))
            {
                Console.Error.WriteLine("usage: freedb PORT FOLDER   (FOLDER/category/discid xmcd files)");
                return 1;
            }
            freedbserver server = new freedbserver(nPort, args[1]);
            server.start();
            Console.WriteLine("freedb stand-in on http://127.0.0.1:" + nPort + "/~cddb/cddb.cgi serving " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public freedbserver(int nPort, string strFolder)
        {
            m_nPort = nPort;
            m_strFolder = strFolder;
        }

        public void start()
        {
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add("http://127.0.0.1:" + m_nPort + "/");
            m_Listener.Start();
            m_Thread = new Thread(new ThreadStart(listen));
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void stop()
        {
            try
            {
                m_Listener.Stop();
                m_Listener.Close();
            }
            catch
            {
            }
        }

        private void listen()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch
                {
                    return;
                }
                try
                {
                    string strReply = answer(context.Request.QueryString["cmd"], context.Request.QueryString["hello"]);
                    byte[] data = Encoding.UTF8.GetBytes(strReply);
                    context.Response.ContentType = "text/plain; charset=UTF-8";
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.OutputStream.Close();
                }
                catch
                {
                    try
                    {
                        context.Response.Abort();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The CDDB reply to one command line (words split by spaces; "+" arrives as a space).
        /// </summary>
        public string answer(string strCommand, string strHello)
        {
            if (string.IsNullOrEmpty(strCommand))
                return "500 Command syntax error.\r\n";
            if (string.IsNullOrEmpty(strHello))
                return "409 No handshake.\r\n";
            string[] arr = strCommand.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string strVerb = arr.Length > 1 ? (arr[0] + " " + arr[1]).ToLowerInvariant() : arr[0].ToLowerInvariant();
            if (strVerb == "cddb query")
                return query(arr);
            if (strVerb == "cddb read")
                return read(arr);
            if (arr[0].ToLowerInvariant() == "sites")
            {
                return "210 OK, site information follows (until terminating `.')\r\n"
                    + "127.0.0.1 http " + m_nPort + " /~cddb/cddb.cgi N000.00 W000.00 freedb stand-in\r\n.\r\n";
            }
            return "500 Unrecognized command.\r\n";
        }

        /// <summary>
        /// "cddb query discid ntrks off1 ... offn nsecs": the entries of that disc id.
        /// </summary>
        private string query(string[] arr)
        {
            if (arr.Length < 5)
                return "500 Command syntax error.\r\n";
            int nTracks;
            if (!int.TryParse(arr[3], out nTracks) || arr.Length != 5 + nTracks)
                return "500 Command syntax error.\r\n";
            string strId = arr[2].ToLowerInvariant();
            List<string> matches = new List<string>();
            foreach (string strCategoryFolder in listCategories())
            {
                foreach (string strFile in Directory.GetFiles(strCategoryFolder))
                {
                    Dictionary<string, string> entry = readEntry(strFile);
                    if (getIds(strFile, entry).Contains(strId))
                    {
                        string strTitle;
                        entry.TryGetValue("DTITLE", out strTitle);
                        matches.Add(Path.GetFileName(strCategoryFolder) + " " + strId + " " + strTitle);
                    }
                }
            }
            if (matches.Count == 0)
                return "202 No match for disc ID " + strId + ".\r\n";
            if (matches.Count == 1)
                return "200 " + matches[0] + "\r\n";
            return "210 Found exact matches, list follows (until terminating `.')\r\n" + string.Join("\r\n", matches.ToArray()) + "\r\n.\r\n";
        }

        /// <summary>
        /// "cddb read category discid": the xmcd entry.
        /// </summary>
        private string read(string[] arr)
        {
            if (arr.Length < 4)
                return "500 Command syntax error.\r\n";
            string strCategory = arr[2].ToLowerInvariant();
            string strId = arr[3].ToLowerInvariant();
            foreach (string strCategoryFolder in listCategories())
            {
                if (Path.GetFileName(strCategoryFolder).ToLowerInvariant() != strCategory)
                    continue;
                foreach (string strFile in Directory.GetFiles(strCategoryFolder))
                {
                    if (getIds(strFile, readEntry(strFile)).Contains(strId))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("210 " + strCategory + " " + strId + " CD database entry follows (until terminating `.')\r\n");
                        foreach (string strLine in File.ReadAllLines(strFile, Encoding.UTF8))
                        {
                            // a line of a single "." would end the reply early
                            sb.Append(strLine.StartsWith(".") ? "." + strLine : strLine).Append("\r\n");
                        }
                        sb.Append(".\r\n");
                        return sb.ToString();
                    }
                }
            }
            return "401 " + strCategory + " " + strId + " No such CD entry in database.\r\n";
        }

        private string[] listCategories()
        {
            string[] arr = Directory.GetDirectories(m_strFolder);
            Array.Sort(arr, StringComparer.Ordinal);
            return arr;
        }

        /// <summary>
        /// The KEY=value lines of an xmcd file (lines of one key joined).
        /// </summary>
        private static Dictionary<string, string> readEntry(string strFile)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string strLine in File.ReadAllLines(strFile, Encoding.UTF8))
            {
                int n = strLine.IndexOf('=');
                if (strLine.StartsWith("#") || n <= 0)
                    continue;
                string strKey = strLine.Substring(0, n).Trim();
                string strValue;
                values.TryGetValue(strKey, out strValue);
                values[strKey] = (strKey == "DISCID" && strValue != null ? strValue + "," : strValue) + strLine.Substring(n + 1);
            }
            return values;
        }

        /// <summary>
        /// The disc ids a file answers for: its DISCID= values and its name.
        /// </summary>
        private static List<string> getIds(string strFile, Dictionary<string, string> entry)
        {
            List<string> ids = new List<string>();
            ids.Add(Path.GetFileName(strFile).ToLowerInvariant());
            string str;
            if (entry.TryGetValue("DISCID", out str))
            {
                foreach (string strId in str.Split(','))
                    ids.Add(strId.Trim().ToLowerInvariant());
            }
            return ids;
        }
    }
}
