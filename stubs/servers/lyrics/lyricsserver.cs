// Stand-in for the lyrics lookup server that myutility.getLyrics calls. The lyrics are the text
// files "Artist - Title.txt" in a folder; a file's id is its place among them, in name order.
//   lookup.php?q=ARTIST|TITLE&for=match   the files of that artist and title (case ignored)
//   lookup.php?q=WORDS&for=fullt          the files whose artist, title or text hold every word
//   getlyr.php?q=ID                       the text of that file
// A lookup answers a line "ID\Title\Artist" a file found, nothing when none is. It listens on
// loopback only.
// Usage: lyrics.exe PORT FOLDER
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace stubs.servers.lyrics
{
    public class lyricsserver : httpserver
    {
        string m_strFolder;

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: lyrics.exe PORT FOLDER");
                return;
            }
            lyricsserver s = new lyricsserver(Convert.ToInt32(args[0]), args[1]);
            Console.WriteLine("lyrics on " + s.Url + ", from " + Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on http://127.0.0.1:nPort the lyrics files of strFolder.
        /// </summary>
        public lyricsserver(int nPort, string strFolder)
        {
            m_strFolder = strFolder;
            Url = "http://127.0.0.1:" + nPort;
            start(nPort);
        }

        public string Url;

        protected override void answer(HttpListenerContext ctx)
        {
            string strQuery = ctx.Request.QueryString["q"] ?? "";
            string[] arrFiles = Directory.GetFiles(m_strFolder, "*.txt");
            Array.Sort(arrFiles, StringComparer.Ordinal);
            StringBuilder sb = new StringBuilder();
            if (ctx.Request.Url.AbsolutePath == "/getlyr.php")
            {
                int nId;
                if (int.TryParse(strQuery, out nId) && nId >= 0 && nId < arrFiles.Length)
                {
                    sb.Append(File.ReadAllText(arrFiles[nId]));
                }
            }
            else if (ctx.Request.Url.AbsolutePath == "/lookup.php")
            {
                bool bFullText = ctx.Request.QueryString["for"] == "fullt";
                for (int i = 0; i < arrFiles.Length; i++)
                {
                    string strName = Path.GetFileNameWithoutExtension(arrFiles[i]);
                    int nDash = strName.IndexOf(" - ");
                    if (nDash < 0)
                    {
                        continue;
                    }
                    string strArtist = strName.Substring(0, nDash).Trim();
                    string strTitle = strName.Substring(nDash + 3).Trim();
                    if (bFullText ? holdsEveryWord(strName + " " + File.ReadAllText(arrFiles[i]), strQuery) : string.Compare(strQuery, strArtist + "|" + strTitle, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        sb.Append(i + "\\" + strTitle + "\\" + strArtist + "\n");
                    }
                }
            }
            else
            {
                ctx.Response.StatusCode = 404;
            }
            byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
            try
            {
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Whether every word (run of letters and digits) of strWords stands in strText.
        /// </summary>
        static bool holdsEveryWord(string strText, string strWords)
        {
            string[] arrText = words(strText);
            string[] arrWords = words(strWords);
            foreach (string w in arrWords)
            {
                if (Array.IndexOf(arrText, w) < 0)
                {
                    return false;
                }
            }
            return arrWords.Length > 0;
        }

        static string[] words(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s.ToLowerInvariant())
            {
                sb.Append(char.IsLetterOrDigit(c) ? c : ' ');
            }
            return sb.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
