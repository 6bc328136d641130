// Stand-in for Freedb (a CDDB client library): a working CDDB client over HTTP. It sends the cddb
// "query" and "read" commands and "sites" (cmd=...&hello=...&proto=6) to the server address set
// with SetDefaultSiteAddress ("host[:port][/path]", path "/~cddb/cddb.cgi" when none is given) and
// parses the replies (200/210/211 codes, xmcd entries).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Freedb
{
    /// <summary>
    /// Talks to one CDDB server. Each call returns the reply's three-digit code as text.
    /// </summary>
    public class FreedbHelper
    {
        private string m_strSiteAddress = "";

        public string UserName = "";
        public string Hostname = "";
        public string ClientName = "";
        public string Version = "";

        /// <summary>
        /// Sets the server: "host", "host:port", "host/path" or a full "http://" address.
        /// </summary>
        public void SetDefaultSiteAddress(string strAddress)
        {
            string str = strAddress.Trim();
            if (!str.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                && !str.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                str = "http://" + str;
            }
            if (str.IndexOf('/', str.IndexOf("//") + 2) < 0)
            {
                str += "/~cddb/cddb.cgi";
            }
            m_strSiteAddress = str;
        }

        /// <summary>
        /// Sends "cmd" and returns the reply's lines, the first being the status line.
        /// </summary>
        private List<string> call(string strCommand)
        {
            string strHello = string.Join("+", new string[] {
                encode(UserName == "" ? "anonymous" : UserName), encode(Hostname),
                encode(ClientName), encode(Version) });
            string strUrl = m_strSiteAddress + "?cmd=" + strCommand + "&hello=" + strHello + "&proto=6";
            List<string> lines = new List<string>();
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                string strReply = client.DownloadString(strUrl);
                using (StringReader reader = new StringReader(strReply))
                {
                    string strLine;
                    while ((strLine = reader.ReadLine()) != null)
                    {
                        lines.Add(strLine);
                    }
                }
            }
            if (lines.Count == 0)
            {
                throw new Exception("Empty reply from " + m_strSiteAddress);
            }
            return lines;
        }

        private static string encode(string str)
        {
            return Uri.EscapeDataString(str ?? "");
        }

        private static string code(string strStatus)
        {
            return strStatus.Length >= 3 ? strStatus.Substring(0, 3) : strStatus;
        }

        /// <summary>
        /// The lines after the status line, up to the terminating ".".
        /// </summary>
        private static List<string> body(List<string> lines)
        {
            List<string> result = new List<string>();
            for (int i = 1; i < lines.Count; i++)
            {
                if (lines[i] == ".")
                    break;
                result.Add(lines[i]);
            }
            return result;
        }

        /// <summary>
        /// Asks for the server's site list ("210" with the sites).
        /// </summary>
        public string GetSites(string strProtocol, out SiteCollection sites)
        {
            sites = new SiteCollection();
            List<string> lines = call("sites");
            string strCode = code(lines[0]);
            if (strCode == "210")
            {
                foreach (string strLine in body(lines))
                {
                    Site site = Site.Parse(strLine);
                    if (site != null && (strProtocol == null || strProtocol == "" ||
                        string.Compare(site.Protocol, strProtocol, true) == 0))
                    {
                        sites.Add(site);
                    }
                }
            }
            return strCode;
        }

        /// <summary>
        /// Looks a disc up. strQuery is "discid ntracks offset... seconds". "200" gives one exact
        /// match in result; "210" (several exact) and "211" (inexact) give the matches in results.
        /// </summary>
        public string Query(string strQuery, out QueryResult result, out QueryResultCollection results)
        {
            result = null;
            results = null;
            List<string> lines = call("cddb+query+" + strQuery.Trim().Replace(' ', '+'));
            string strCode = code(lines[0]);
            if (strCode == "200")
            {
                result = QueryResult.Parse(lines[0].Substring(4));
            }
            else if (strCode == "210" || strCode == "211")
            {
                results = new QueryResultCollection();
                foreach (string strLine in body(lines))
                {
                    QueryResult r = QueryResult.Parse(strLine);
                    if (r != null)
                    {
                        results.Add(r);
                    }
                }
            }
            return strCode;
        }

        /// <summary>
        /// Reads the entry of a match ("210" with the entry).
        /// </summary>
        public string Read(QueryResult result, out CDEntry entry)
        {
            entry = null;
            List<string> lines = call("cddb+read+" + encode(result.Category) + "+" + encode(result.Discid));
            string strCode = code(lines[0]);
            if (strCode == "210")
            {
                entry = new CDEntry(body(lines));
                entry.Discid = result.Discid;
                entry.Category = result.Category;
            }
            return strCode;
        }
    }

    /// <summary>
    /// One match of a query: "category discid Artist / Title".
    /// </summary>
    public class QueryResult
    {
        public string Category = "";
        public string Discid = "";
        public string Artist = "";
        public string Title = "";

        public static QueryResult Parse(string strLine)
        {
            string[] arr = strLine.Split(new char[] { ' ' }, 3);
            if (arr.Length < 2)
            {
                return null;
            }
            QueryResult r = new QueryResult();
            r.Category = arr[0];
            r.Discid = arr[1];
            string strTitle = arr.Length > 2 ? arr[2] : "";
            int n = strTitle.IndexOf(" / ");
            if (n >= 0)
            {
                r.Artist = strTitle.Substring(0, n).Trim();
                r.Title = strTitle.Substring(n + 3).Trim();
            }
            else
            {
                r.Artist = strTitle.Trim();
                r.Title = strTitle.Trim();
            }
            return r;
        }

        public override string ToString()
        {
            return Artist + " / " + Title + " (" + Category + ", " + Discid + ")";
        }
    }

    public class QueryResultCollection : List<QueryResult>
    {
    }

    /// <summary>
    /// A disc's xmcd entry: DTITLE "Artist / Album", DYEAR, DGENRE and TTITLEn (lines of one key
    /// are joined).
    /// </summary>
    public class CDEntry
    {
        public string Discid = "";
        public string Category = "";
        public string Artist = "";
        public string Title = "";
        public string Year = "";
        public string Genre = "";
        public List<Track> Tracks = new List<Track>();

        public CDEntry(List<string> lines)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string strLine in lines)
            {
                if (strLine.StartsWith("#"))
                    continue;
                int n = strLine.IndexOf('=');
                if (n <= 0)
                    continue;
                string strKey = strLine.Substring(0, n).Trim();
                string strValue;
                values.TryGetValue(strKey, out strValue);
                values[strKey] = (strValue ?? "") + strLine.Substring(n + 1);
            }
            string str;
            if (values.TryGetValue("DTITLE", out str))
            {
                int n = str.IndexOf(" / ");
                if (n >= 0)
                {
                    Artist = str.Substring(0, n).Trim();
                    Title = str.Substring(n + 3).Trim();
                }
                else
                {
                    Artist = str.Trim();
                    Title = str.Trim();
                }
            }
            if (values.TryGetValue("DYEAR", out str))
                Year = str.Trim();
            if (values.TryGetValue("DGENRE", out str))
                Genre = str.Trim();
            for (int i = 0; values.TryGetValue("TTITLE" + i, out str); i++)
            {
                Track t = new Track();
                t.Title = unescape(str);
                Tracks.Add(t);
            }
        }

        /// <summary>
        /// xmcd escapes: \n, \t and \\.
        /// </summary>
        private static string unescape(string str)
        {
            return str.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        }
    }

    /// <summary>
    /// One track of an entry.
    /// </summary>
    public class Track
    {
        public string Title = "";
    }

    /// <summary>
    /// A server of the site list: "site protocol port path latitude longitude description".
    /// </summary>
    public class Site
    {
        public string SiteAddress = "";
        public string Protocol = "";
        public int Port;
        public string AddressPath = "";
        public string Description = "";

        public static Site Parse(string strLine)
        {
            string[] arr = strLine.Split(new char[] { ' ' }, 7, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length < 4)
            {
                return null;
            }
            Site s = new Site();
            s.SiteAddress = arr[0];
            s.Protocol = arr[1];
            int.TryParse(arr[2], out s.Port);
            s.AddressPath = arr[3];
            s.Description = arr.Length > 6 ? arr[6] : "";
            return s;
        }
    }

    public class SiteCollection : List<Site>
    {
    }
}
