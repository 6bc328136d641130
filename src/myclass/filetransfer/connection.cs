using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace partydj.myclass.filetransfer
{
    /// <summary>
    /// One browse connection with another user, in either direction. Both ends write lines of
    /// tab separated fields:
    ///   HELLO uid nickname location   sent by each end as soon as the connection is made
    ///   LIST                          asks for the shared playlist
    ///   MEDIAS count                  the answer: count media records, as a .pdj stores them
    ///   GET mediauid                  asks for the bytes of a shared media
    ///   FILE mediauid bytes           the answer starts; DATA base64 lines follow, then END mediauid
    ///   NOFILE mediauid               the media is not shared or can not be read
    /// Commands are read by processReceivedCommands on the connection's own thread and answered
    /// there, one after the other.
    /// </summary>
    class connection
    {
        // Variables =======================
        public string m_strPartyDJUID;
        public string m_strNickname;
        public string m_strLocation;
        /// <summary>
        /// The peer's shared playlist, once its MEDIAS answer has been read.
        /// </summary>
        public medias m_RemoteMedias = null;

        private Socket m_Socket;
        private medias m_SharedMedias;
        private StreamReader m_Reader;
        private StreamWriter m_Writer;
        private bool m_bShouldDie = false;

        /// <summary>
        /// Downloads asked for on this connection and not finished yet, in the order asked.
        /// </summary>
        private ArrayList m_arrDownloads = new ArrayList();
        private download m_CurrentDownload = null;
        private FileStream m_CurrentFile = null;

        /// <summary>
        /// Maps a remote playlist (medias) to the connection it came from, for downloading.
        /// </summary>
        private static Hashtable m_hsRemoteMedias = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// sharedMedias is what this end serves (null serves an empty list). The greeting goes out
        /// at once; the peer's greeting replaces the UID, nickname and location given here.
        /// </summary>
        public connection(string strPartyDJUID, Socket s, medias sharedMedias, string strNickname, string strLocation)
        {
            m_strPartyDJUID = strPartyDJUID;
            m_strNickname = strNickname;
            m_strLocation = strLocation;
            m_Socket = s;
            m_SharedMedias = sharedMedias;

            NetworkStream ns = new NetworkStream(s);
            m_Reader = new StreamReader(ns, new UTF8Encoding(false));
            m_Writer = new StreamWriter(ns, new UTF8Encoding(false));

            try
            {
                send("HELLO\t" + Program.m_UID.ToString() + "\t" + clean(main.m_Options.TheCentralNickName) + "\t" + clean(main.m_Options.TheCentralCountryCity));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The connection a remote playlist came from, or null.
        /// </summary>
        public static connection getConnection(medias ms)
        {
            return m_hsRemoteMedias[ms] as connection;
        }

        /// <summary>
        /// Setting it closes the socket, which ends processReceivedCommands.
        /// </summary>
        public void setShouldDie(bool bShouldDie)
        {
            m_bShouldDie = bShouldDie;
            if (bShouldDie)
            {
                try
                {
                    m_Socket.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes one line to the peer. Callers writing several lines that belong together lock
        /// the connection around them.
        /// </summary>
        public void send(string strLine)
        {
            lock (this)
            {
                m_Writer.Write(strLine + "\n");
                m_Writer.Flush();
            }
        }

        /// <summary>
        /// Asks the peer for its shared playlist. The answer is read by processReceivedCommands,
        /// which fills m_RemoteMedias and opens it as a remote playlist.
        /// </summary>
        public void requestSharedMedias()
        {
            send("LIST");
        }

        /// <summary>
        /// Asks the peer for a media of its shared playlist; the file goes to the download folder.
        /// </summary>
        public download requestMedia(media m)
        {
            download d = new download(this, m);
            d.m_strStatus = "Waiting";
            lock (m_arrDownloads)
            {
                m_arrDownloads.Add(d);
            }
            manager.addDownload(d);
            send("GET\t" + m.m_uid.ToString());
            return d;
        }

        /// <summary>
        /// Reads and answers the peer's lines until the socket closes or setShouldDie is called.
        /// </summary>
        public void processReceivedCommands()
        {
            try
            {
                string strLine;
                while (!m_bShouldDie && (strLine = m_Reader.ReadLine()) != null)
                {
                    string[] arr = strLine.Split('\t');
                    switch (arr[0])
                    {
                        case "HELLO":
                            m_strPartyDJUID = arr[1];
                            m_strNickname = arr[2];
                            m_strLocation = arr[3];
                            break;
                        case "LIST":
                            sendSharedMedias();
                            break;
                        case "MEDIAS":
                            receiveSharedMedias(Convert.ToInt32(arr[1]));
                            break;
                        case "GET":
                            sendMedia(arr[1]);
                            break;
                        case "FILE":
                            startReceivingMedia(arr[1], Convert.ToInt64(arr[2]));
                            break;
                        case "DATA":
                            receiveMediaData(arr[1]);
                            break;
                        case "END":
                            endReceivingMedia(true);
                            break;
                        case "NOFILE":
                            m_CurrentDownload = takeDownload(arr[1]);
                            endReceivingMedia(false);
                            break;
                    }
                }
            }
            catch
            {
            }

            // Whatever was still expected from the peer is not coming any more.
            if (m_CurrentFile != null)
            {
                endReceivingMedia(false);
            }
            lock (m_arrDownloads)
            {
                foreach (download d in m_arrDownloads)
                {
                    d.m_strStatus = "Failed";
                }
                m_arrDownloads.Clear();
            }
            try
            {
                m_Socket.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Answers LIST with the shared playlist (an empty one when nothing is shared).
        /// </summary>
        private void sendSharedMedias()
        {
            object[] arrMedias = (m_SharedMedias == null) ? new object[0] : m_SharedMedias.ToArray();
            lock (this)
            {
                m_Writer.Write("MEDIAS\t" + arrMedias.Length.ToString() + "\n");
                foreach (media m in arrMedias)
                {
                    m.store(m_Writer);
                }
                m_Writer.Flush();
            }
        }

        /// <summary>
        /// Reads the nCount media records of a MEDIAS answer and shows them as a remote playlist.
        /// </summary>
        private void receiveSharedMedias(int nCount)
        {
            medias ms = new medias();
            ms.m_bIsRemote = true;
            ms.m_strTitle = m_strNickname + " - Shared";
            for (int i = 0; i < nCount; i++)
            {
                media m = new media();
                m.restore(m_Reader, "9.2");
                ms.Add(m);
            }
            m_RemoteMedias = ms;
            m_hsRemoteMedias[ms] = this;

            if (Program.m_MainForm != null)
            {
                Program.m_MainForm.BeginInvoke(new MethodInvoker(showRemoteMedias));
            }
        }

        /// <summary>
        /// Opens the peer's shared playlist in the main window as a remote playlist (UI thread).
        /// </summary>
        private void showRemoteMedias()
        {
            partydj.mycontrol.playlist p = Program.m_MainForm.createNewForm("", m_RemoteMedias.m_strTitle);
            p.listView.m_Medias.m_bIsRemote = true;
            foreach (media m in m_RemoteMedias.ToArray())
            {
                p.listView.m_Medias.Add(m);
            }
            m_hsRemoteMedias[p.listView.m_Medias] = this;
            p.listView.VirtualListSize = p.listView.m_Medias.Count;
        }

        /// <summary>
        /// Answers GET: sends the file of the shared media with that uid, or NOFILE.
        /// </summary>
        private void sendMedia(string strMediaUID)
        {
            media m = (m_SharedMedias == null) ? null : m_SharedMedias.getMediaByUID(strMediaUID);
            if (m == null || !File.Exists(m.m_strPath))
            {
                send("NOFILE\t" + strMediaUID);
                return;
            }
            upload u = new upload(this, m);
            manager.addUpload(u);
            u.send();
        }

        /// <summary>
        /// The download asked for with that media uid, taken off the waiting list.
        /// </summary>
        private download takeDownload(string strMediaUID)
        {
            lock (m_arrDownloads)
            {
                foreach (download d in m_arrDownloads)
                {
                    if (d.m_Media.m_uid.ToString() == strMediaUID)
                    {
                        m_arrDownloads.Remove(d);
                        return d;
                    }
                }
            }
            return null;
        }

        private void startReceivingMedia(string strMediaUID, long lBytes)
        {
            m_CurrentDownload = takeDownload(strMediaUID);
            if (m_CurrentDownload == null)
            {
                return;
            }
            if (m_CurrentDownload.m_Media.m_lBytes == 0)
            {
                m_CurrentDownload.m_Media.m_lBytes = lBytes;
            }
            string strFolder = main.m_Options.TheDownloadFolder;
            Directory.CreateDirectory(strFolder);
            m_CurrentFile = new FileStream(Path.Combine(strFolder, getFileName(m_CurrentDownload.m_Media.m_strPath)), FileMode.Create, FileAccess.Write);
            m_CurrentDownload.m_lDownloadedBytes = 0;
            m_CurrentDownload.m_strStatus = "In Progress";
        }

        private void receiveMediaData(string strBase64)
        {
            if (m_CurrentFile == null)
            {
                return;
            }
            byte[] data = Convert.FromBase64String(strBase64);
            m_CurrentFile.Write(data, 0, data.Length);
            m_CurrentDownload.m_lDownloadedBytes += data.Length;
        }

        /// <summary>
        /// Closes the file being received. A finished media is added to the download playlist.
        /// </summary>
        private void endReceivingMedia(bool bDone)
        {
            string strPath = null;
            if (m_CurrentFile != null)
            {
                strPath = m_CurrentFile.Name;
                m_CurrentFile.Close();
                m_CurrentFile = null;
            }
            download d = m_CurrentDownload;
            m_CurrentDownload = null;
            if (d == null)
            {
                return;
            }
            if (!bDone || strPath == null)
            {
                d.m_strStatus = "Failed";
                return;
            }
            d.m_strStatus = "Done";

            if (Program.m_MainForm != null)
            {
                media m = d.m_Media.clone();
                m.m_strPath = strPath;
                Program.m_MainForm.BeginInvoke(new addToDownloadPlaylistDelegate(addToDownloadPlaylist), new object[] { m });
            }
        }

        private delegate void addToDownloadPlaylistDelegate(media m);

        /// <summary>
        /// Opens the download playlist if needed and adds the media (UI thread).
        /// </summary>
        private void addToDownloadPlaylist(media m)
        {
            Program.m_MainForm.openDownload();
            foreach (medias ms in Program.m_MainForm.m_arrMedias)
            {
                if (ms.m_bIsDownload && ms.m_PlaylistControl != null)
                {
                    ms.m_PlaylistControl.add(m, false, true, false);
                    return;
                }
            }
        }

        /// <summary>
        /// The file name part of a path written on either system.
        /// </summary>
        private static string getFileName(string strPath)
        {
            int n = Math.Max(strPath.LastIndexOf('\\'), strPath.LastIndexOf('/'));
            return strPath.Substring(n + 1);
        }

        private static string clean(string str)
        {
            return (str == null) ? "" : str.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
