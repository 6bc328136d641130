// Stand-in for the program's central web service (SOAP 1.1, document/literal, namespace
// http://tempuri.org/), as the proxy src/WebReferences/partydj_central.cs calls it. It keeps who is
// on, what each one plays, their ports and the chat messages waiting for each user in memory, and
// answers every method of the proxy. It listens on loopback only.
// Usage: central.exe PORT VERSION   (VERSION is what getCurrentVersion answers)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace stubs.servers.central
{
    /// <summary>
    /// One user who is on.
    /// </summary>
    public class user
    {
        public string m_strUID = "";
        public string m_strMedia = "";
        public string m_strNickname = "";
        public string m_strLocation = "";
        public string m_strUsername = "";
        public string m_strBrowsePort = "";
        public string m_strRadioStationPort = "";
        public bool m_bIsBroadcasting = false;
        public string m_strIP = "";
    }

    /// <summary>
    /// A chat message waiting for its receiver.
    /// </summary>
    public class message
    {
        public string m_strFromUID;
        public string m_strFromNickname;
        public string m_strFromLocation;
        public string m_strText;
    }

    public class centralserver : httpserver
    {
        const string NS = "http://tempuri.org/";
        const string SOAPNS = "http://schemas.xmlsoap.org/soap/envelope/";

        string m_strVersion;
        object m_Lock = new object();
        List<user> m_arrUsers = new List<user>();
        Dictionary<string, Queue<message>> m_hsMessages = new Dictionary<string, Queue<message>>();

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: central.exe PORT VERSION");
                return;
            }
            centralserver s = new centralserver(Convert.ToInt32(args[0]), args[1]);
            Console.WriteLine("central service on " + s.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on http://127.0.0.1:nPort/ (any path).
        /// </summary>
        public centralserver(int nPort, string strVersion)
        {
            m_strVersion = strVersion;
            Url = "http://127.0.0.1:" + nPort + "/partydj_central.asmx";
            start(nPort);
        }

        public string Url;

        protected override void answer(HttpListenerContext ctx)
        {
            string strReply;
            int nStatus = 200;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(ctx.Request.InputStream);
                XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
                nsm.AddNamespace("s", SOAPNS);
                XmlElement call = null;
                foreach (XmlNode n in doc.SelectSingleNode("/s:Envelope/s:Body", nsm).ChildNodes)
                {
                    if (n is XmlElement)
                    {
                        call = (XmlElement)n;
                        break;
                    }
                }
                Dictionary<string, string> p = new Dictionary<string, string>();
                foreach (XmlNode n in call.ChildNodes)
                {
                    if (n is XmlElement)
                    {
                        p[n.LocalName] = n.InnerText;
                    }
                }
                // The method is picked from the name of the body's first element, and neither the
                // SOAPAction header nor the request path is read, so any POST to this port reaches
                // it. A standard ASMX service instead routes by SOAPAction and answers only at its
                // .asmx path.
                strReply = invoke(call.LocalName, p, ctx.Request.RemoteEndPoint.Address);
            }
            catch (Exception ex)
            {
                nStatus = 500;
                strReply = "<s:Fault><faultcode>s:Server</faultcode><faultstring>" + esc(ex.Message) + "</faultstring></s:Fault>";
            }
            byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"" + SOAPNS + "\"><s:Body>" + strReply + "</s:Body></s:Envelope>");
            try
            {
                ctx.Response.StatusCode = nStatus;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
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
            return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        static string el(string strName, string strValue)
        {
            return "<" + strName + ">" + esc(strValue) + "</" + strName + ">";
        }

        static string response(string strMethod, string strInner)
        {
            return "<" + strMethod + "Response xmlns=\"" + NS + "\">" + strInner + "</" + strMethod + "Response>";
        }

        user find(string strUID)
        {
            foreach (user u in m_arrUsers)
            {
                if (u.m_strUID == strUID)
                {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// The user strUID, added when not on yet.
        /// </summary>
        user findOrAdd(string strUID)
        {
            user u = find(strUID);
            if (u == null)
            {
                u = new user();
                u.m_strUID = strUID;
                m_arrUsers.Add(u);
            }
            return u;
        }

        /// <summary>
        /// The address a peer is reached at: the one it called from (the program's listener takes
        /// connections on every local address, loopback included).
        /// </summary>
        static string peerAddress(IPAddress a)
        {
            return a.ToString();
        }

        static string get(Dictionary<string, string> p, string strName)
        {
            string s;
            return p.TryGetValue(strName, out s) ? s : "";
        }

        string invoke(string strMethod, Dictionary<string, string> p, IPAddress from)
        {
            lock (m_Lock)
            {
                string strUID = get(p, "strUID");
                user u;
                switch (strMethod)
                {
                    case "addCurrentMedia3":
                    case "addCurrentMedia4":
                        u = findOrAdd(strUID);
                        u.m_strMedia = get(p, "strMedia");
                        u.m_strNickname = get(p, "strNickname");
                        u.m_strLocation = get(p, "strLocation");
                        u.m_strUsername = get(p, "strUsername");
                        u.m_strBrowsePort = get(p, "strBrowsePort");
                        u.m_strIP = peerAddress(from);
                        if (strMethod == "addCurrentMedia4")
                        {
                            u.m_strRadioStationPort = get(p, "strRadioStationPort");
                            u.m_bIsBroadcasting = XmlConvert.ToBoolean(get(p, "bIsBroadcasting"));
                        }
                        return response(strMethod, "");
                    case "clearCurrentMedia":
                        u = find(strUID);
                        if (u != null)
                        {
                            m_arrUsers.Remove(u);
                        }
                        return response(strMethod, "");
                    case "getCurrentMedias":
                        StringBuilder sb = new StringBuilder();
                        foreach (user x in m_arrUsers)
                        {
                            sb.Append("<currentmedia>" + el("UID", x.m_strUID) + el("Media", x.m_strMedia) + el("Nickname", x.m_strNickname) + el("Location", x.m_strLocation)
                                + el("BrowsePort", x.m_strBrowsePort) + el("RadioStationPort", x.m_strRadioStationPort) + el("IsBroadcasting", XmlConvert.ToString(x.m_bIsBroadcasting)) + "</currentmedia>");
                        }
                        return response(strMethod, "<getCurrentMediasResult>" + sb + "</getCurrentMediasResult>");
                    case "sendChatMessage":
                        message m = new message();
                        m.m_strFromUID = get(p, "strFromUID");
                        m.m_strFromNickname = get(p, "strFromNickname");
                        m.m_strFromLocation = get(p, "strFromLocation");
                        m.m_strText = get(p, "strMessage");
                        string strTo = get(p, "strToUID");
                        if (!m_hsMessages.ContainsKey(strTo))
                        {
                            m_hsMessages[strTo] = new Queue<message>();
                        }
                        m_hsMessages[strTo].Enqueue(m);
                        return response(strMethod, "");
                    case "getChatMessage":
                        // The oldest message waiting, or an empty one (never a missing element).
                        message w = new message();
                        w.m_strFromUID = w.m_strFromNickname = w.m_strFromLocation = w.m_strText = "";
                        if (m_hsMessages.ContainsKey(strUID) && m_hsMessages[strUID].Count > 0)
                        {
                            w = m_hsMessages[strUID].Dequeue();
                        }
                        return response(strMethod, el("getChatMessageResult", w.m_strText) + el("strFromUID", w.m_strFromUID) + el("strFromNickname", w.m_strFromNickname) + el("strFromLocation", w.m_strFromLocation));
                    case "getCurrentVersion":
                        return response(strMethod, el("getCurrentVersionResult", m_strVersion));
                    case "setIsBroadcasting":
                        findOrAdd(strUID).m_bIsBroadcasting = XmlConvert.ToBoolean(get(p, "bIsBroadcasting"));
                        return response(strMethod, "");
                    case "setRadioStationPort":
                        findOrAdd(strUID).m_strRadioStationPort = get(p, "strRadioStationPort");
                        return response(strMethod, "");
                    case "getIPForUser":
                    case "getBrowsePort":
                    case "getNickname":
                    case "getLocation":
                        u = find(strUID) ?? new user();
                        string strValue = strMethod == "getIPForUser" ? u.m_strIP : strMethod == "getBrowsePort" ? u.m_strBrowsePort : strMethod == "getNickname" ? u.m_strNickname : u.m_strLocation;
                        return response(strMethod, el(strMethod + "Result", strValue));
                }
                throw new Exception("Unknown method " + strMethod);
            }
        }
    }
}
