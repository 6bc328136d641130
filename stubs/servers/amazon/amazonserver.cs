// Stand-in for the product search web service (SOAP 1.1, document/literal, bare ItemSearch in
// namespace http://webservices.amazon.com/AWSECommerceService) as src/WebReferences/amazon.cs
// calls it. An album is found when the image folder holds a file named "Artist - Album.<ext>"
// (jpg, jpeg, png, gif, bmp; case ignored); the item's image URL points at this server, which
// serves the file under /images/. It listens on loopback only.
// Usage: amazon.exe PORT IMAGEFOLDER
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace stubs.servers.amazon
{
    public class amazonserver : httpserver
    {
        const string NS = "http://webservices.amazon.com/AWSECommerceService";
        const string SOAPNS = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly string[] EXTENSIONS = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        string m_strFolder;
        string m_strBase;

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: amazon.exe PORT IMAGEFOLDER");
                return;
            }
            amazonserver s = new amazonserver(Convert.ToInt32(args[0]), args[1]);
            Console.WriteLine("product search on " + s.Url + ", images from " + Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on http://127.0.0.1:nPort/ the albums whose images are in strFolder.
        /// </summary>
        public amazonserver(int nPort, string strFolder)
        {
            m_strFolder = strFolder;
            m_strBase = "http://127.0.0.1:" + nPort + "/";
            Url = m_strBase + "onca/soap?Service=AWSECommerceService";
            start(nPort);
        }

        public string Url;

        protected override void answer(HttpListenerContext ctx)
        {
            byte[] data;
            try
            {
                if (ctx.Request.HttpMethod == "GET" && ctx.Request.Url.AbsolutePath.StartsWith("/images/"))
                {
                    string strName = Path.GetFileName(Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.Substring(8)));
                    string strPath = Path.Combine(m_strFolder, strName);
                    if (strName == "" || !File.Exists(strPath))
                    {
                        ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                        return;
                    }
                    data = File.ReadAllBytes(strPath);
                    string strExt = Path.GetExtension(strName).ToLower().TrimStart('.');
                    ctx.Response.ContentType = "image/" + (strExt == "jpg" ? "jpeg" : strExt);
                }
                else
                {
                    data = Encoding.UTF8.GetBytes(search(ctx.Request.InputStream));
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                }
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                data = Encoding.UTF8.GetBytes(envelope("<s:Fault><faultcode>s:Server</faultcode><faultstring>" + esc(ex.Message) + "</faultstring></s:Fault>"));
            }
            try
            {
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
            catch
            {
            }
        }

        static string esc(string s)
        {
            return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        static string envelope(string strBody)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"" + SOAPNS + "\"><s:Body>" + strBody + "</s:Body></s:Envelope>";
        }

        /// <summary>
        /// Answers an ItemSearch: one Items per Request, holding the album found (if any).
        /// </summary>
        string search(Stream s)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(s);
            XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("s", SOAPNS);
            nsm.AddNamespace("a", NS);
            XmlNode call = doc.SelectSingleNode("/s:Envelope/s:Body/a:ItemSearch", nsm);
            if (call == null)
            {
                throw new Exception("Only ItemSearch is served");
            }
            StringBuilder sb = new StringBuilder();
            foreach (XmlNode r in call.SelectNodes("a:Request", nsm))
            {
                // Only Artist and Title are read here and at most one Item is returned per
                // Request; the public service also requires an access key and a search index, and
                // can return several items per page.
                XmlNode artist = r.SelectSingleNode("a:Artist", nsm);
                XmlNode title = r.SelectSingleNode("a:Title", nsm);
                string strFile = findImage(artist == null ? "" : artist.InnerText, title == null ? "" : title.InnerText);
                sb.Append("<Items>");
                if (strFile != null)
                {
                    sb.Append("<Item><SmallImage><URL>" + esc(m_strBase + "images/" + Uri.EscapeDataString(strFile)) + "</URL></SmallImage></Item>");
                }
                sb.Append("</Items>");
            }
            return envelope("<ItemSearchResponse xmlns=\"" + NS + "\">" + sb + "</ItemSearchResponse>");
        }

        /// <summary>
        /// The name of the image file of "strArtist - strAlbum" in the folder, or null.
        /// </summary>
        string findImage(string strArtist, string strAlbum)
        {
            string strWanted = strArtist.Trim() + " - " + strAlbum.Trim();
            foreach (string strPath in Directory.GetFiles(m_strFolder))
            {
                string strExt = Path.GetExtension(strPath).ToLower();
                if (Array.IndexOf(EXTENSIONS, strExt) >= 0 && string.Compare(Path.GetFileNameWithoutExtension(strPath), strWanted, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return Path.GetFileName(strPath);
                }
            }
            return null;
        }
    }
}
