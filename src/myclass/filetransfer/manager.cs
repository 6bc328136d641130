/*
 * Keeps the program's file-transfer state in static lists: outgoing connections opened by connect,
 * incoming ones accepted by listen, uploads and downloads registered by addUpload and addDownload,
 * and the set of peer IDs allowed to browse. runServer or runListenThread hands over the shared
 * medias and starts listen, which accepts peers and gives each incoming connection its own receive
 * thread. Stopping is cooperative: shutDownEverything and killConnection only set flags
 * (setShouldDie, m_bShouldDie) that the connection threads and the listen loop poll. The fill
 * methods copy the transfer lists into list views for display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;

namespace partydj.myclass.filetransfer
{
    class manager
    {
        // Variables =======================
        private static ArrayList m_arrConnectionToServer = new ArrayList();
        /// <summary>
        /// Connections accepted by listen, each with its own receive thread. The add in listen and
        /// the scan in killConnection both hold a lock on this list.
        /// </summary>
        private static ArrayList m_arrConnectionByClient = new ArrayList();
        /// <summary>
        /// Peer IDs allowed to browse, used as a set: only the keys matter, and every value is
        /// true.
        /// </summary>
        private static Hashtable m_hsAllowedPartyDJUID = new Hashtable();
        private static ArrayList m_arrUpload = new ArrayList();
        private static ArrayList m_arrDownload = new ArrayList();
        /// <summary>
        /// The medias handed to each incoming connection. runServer, runListenThread and
        /// setSharedMedias replace it.
        /// </summary>
        private static medias m_SharedMedias = null;
        public static bool m_bIsAlive = false;
        /// <summary>
        /// Polled by the listen loop between accept rounds. Setting it ends the loop within about
        /// half a second plus the select wait.
        /// </summary>
        public static bool m_bShouldDie = false;

        /// <summary>
        /// Clears m_bShouldDie and runs listen on the calling thread, so it returns only after the
        /// listener stops or fails to start.
        /// </summary>
        public static void runServer(medias ms)
        {
            m_bShouldDie = false;
            m_SharedMedias = ms;
            listen();
        }

        public static void setSharedMedias(medias ms)
        {
            m_SharedMedias = ms;
        }

        public static void addDownload(download d)
        {
            m_arrDownload.Add(d);
        }

        public static void addUpload(upload u)
        {
            m_arrUpload.Add(u);
        }

        #region Browsability =====================

        /// <summary>
        /// Hashtable.Add throws ArgumentException if the ID is already allowed; disallowBrowsing on
        /// an ID that is not present does nothing.
        /// </summary>
        public static void allowBrowsing(string strPartyDJUID)
        {
            m_hsAllowedPartyDJUID.Add(strPartyDJUID, true);
        }

        public static void disallowBrowsing(string strPartyDJUID)
        {
            m_hsAllowedPartyDJUID.Remove(strPartyDJUID);
        }

        public static bool canBrowse(string strPartyDJUID)
        {
            return m_hsAllowedPartyDJUID.ContainsKey(strPartyDJUID);
        }
        #endregion

        #region Listview data stuff ==============
        public static void fillWithConnections(ListView lv)
        {
        }

        /// <summary>
        /// Rebuilds the list view from scratch, one row per download with image index 1. It fills
        /// the columns in this order: media size in bytes, bytes received, peer nickname, location,
        /// ID and status text.
        /// </summary>
        public static void fillWithDownloads(ListView lv)
        {
            lv.Items.Clear();
            foreach (download d in m_arrDownload)
            {
                ListViewItem item = new ListViewItem(d.m_Media.m_strDisplay, 1);
                lv.Items.Add(item);
                item.SubItems.Add(d.m_Media.m_lBytes.ToString());
                item.SubItems.Add(d.m_lDownloadedBytes.ToString());
                item.SubItems.Add(d.m_Connection.m_strNickname);
                item.SubItems.Add(d.m_Connection.m_strLocation);
                item.SubItems.Add(d.m_Connection.m_strPartyDJUID);
                item.SubItems.Add(d.m_strStatus);
            }
        }

        /// <summary>
        /// Same layout as fillWithDownloads, with bytes sent in place of bytes received.
        /// </summary>
        public static void fillWithUploads(ListView lv)
        {
            lv.Items.Clear();
            foreach (upload u in m_arrUpload)
            {
                ListViewItem item = new ListViewItem(u.m_Media.m_strDisplay, 1);
                lv.Items.Add(item);
                item.SubItems.Add(u.m_Media.m_lBytes.ToString());
                item.SubItems.Add(u.m_lUploadedBytes.ToString());
                item.SubItems.Add(u.m_Connection.m_strNickname);
                item.SubItems.Add(u.m_Connection.m_strLocation);
                item.SubItems.Add(u.m_Connection.m_strPartyDJUID);
                item.SubItems.Add(u.m_strStatus);
            }
        }
        #endregion
        #region Connection stuff =================

        /// <summary>
        /// Starts listen on a new thread and returns at once; unlike runServer it does not clear
        /// m_bShouldDie.
        /// </summary>
        public static void runListenThread(medias ms)
        {
            m_SharedMedias = ms;
            Thread listenthread = new Thread(listen);
            listenthread.Start();
        }

        private static void stopListenThread()
        {
            m_bShouldDie = true;
        }

        /// <summary>
        /// Marks every outgoing connection to die, then sets m_bShouldDie; the listen loop, on
        /// seeing it, marks the incoming connections itself before closing its socket.
        /// </summary>
        public static void shutDownEverything()
        {
            // Iterate all connections and set "shouldDie" to true
            foreach (connection connectionOut in m_arrConnectionToServer)
            {
                connectionOut.setShouldDie(true);
            }
            stopListenThread();
        }

        /// <summary>
        /// Marks the first connection with this peer ID in each list, outgoing and incoming, so at
        /// most one of each is stopped.
        /// </summary>
        public static void killConnection(string strPartyDJUID)
        {
            foreach (connection c in m_arrConnectionToServer)
            {
                if (c.m_strPartyDJUID == strPartyDJUID)
                {
                    c.setShouldDie(true);
                    break;
                }
            }
            lock (m_arrConnectionByClient)
            {
                foreach (connection c in m_arrConnectionByClient)
                {
                    if (c.m_strPartyDJUID == strPartyDJUID)
                    {
                        c.setShouldDie(true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Binds the browse port on every local address, loopback too (so peers on this machine
        /// reach it), once the host has an IPv4 address, and accepts peers
        /// until m_bShouldDie is set. m_bIsAlive is true only from a successful bind until exit;
        /// the exit clears it even after an error.
        /// </summary>
        private static void listen()
        {
            try
            {
                Thread.Sleep(1000);
                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                s.Blocking = true;
                // GetHostEntry with an empty name resolves the local host. The loop below only
                // checks that at least one IPv4 address exists; the endpoint itself always uses
                // IPAddress.Any with the configured browse port.
                System.Net.IPHostEntry e = System.Net.Dns.GetHostEntry("");
                IPAddress[] addr = e.AddressList;
                IPEndPoint ep = null;
                foreach (IPAddress tmpaddr in addr)
                {
                    if (tmpaddr.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ep = new IPEndPoint(IPAddress.Any, Convert.ToInt32(main.m_Options.TheBrowsePort));
                        break;
                    }
                }
                if (ep == null)
                {
                    MessageBox.Show("Media browsing not available. Could not resolve the local IP", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    s.Close();
                    return;
                }
                try
                {
                    // Any failure to bind or listen is reported as a second running instance and
                    // ends listen with m_bIsAlive still false.
                    s.Bind(ep);
                    s.Listen(-1);
                }
                catch (Exception)
                {
                    MessageBox.Show("Media browsing not available. Two instances of PartyDJ running.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    s.Close();
                    return;
                }

                m_bIsAlive = true;
                {
                    while (!m_bShouldDie)
                    {
                        try
                        {
                            // Socket.Select takes its timeout in microseconds, so 2000 waits at
                            // most 2 ms. Afterwards the list holds only the sockets ready to read,
                            // here at most the listening one, so Accept does not block.
                            List<Socket> sockets = new List<Socket>();
                            sockets.Add(s);
                            Socket.Select(sockets, null, null, 2000);
                            foreach (Socket readable in sockets)
                            {
                                Socket m = s.Accept();
                                if (m.Connected == false)
                                    continue;
                                // Incoming connections start with an empty peer ID and placeholder
                                // nickname and location, and get the current shared medias. Each
                                // runs processReceivedCommands on its own thread.
                                connection connectionIn = new connection("", m, m_SharedMedias, "...", "...");
                                lock (m_arrConnectionByClient)
                                    m_arrConnectionByClient.Add(connectionIn);
                                Thread receiveThread = new Thread(connectionIn.processReceivedCommands);
                                receiveThread.Start();
                            }
                        }
                        catch
                        {
                        }
                        // Any error in an accept round is ignored; the loop sleeps 500 ms and
                        // tries again.
                        Thread.Sleep(500);
                    }
                    // Shutdown path: marks every accepted connection to die, then closes the
                    // listening socket.
                    foreach (connection c in m_arrConnectionByClient)
                    {
                        c.setShouldDie(true);
                    }
                    s.Close();
                    s = null;
                }
            }
            catch
            {
            }
            m_bIsAlive = false;
        }

        /// <summary>
        /// Opens an outgoing connection to a peer, looked up by ID through Program.m_MainForm.m_pc
        /// for its IP and browse port and then its nickname and location. It shows a message box
        /// and returns null when the peer has no browse port, or when the connect fails or throws.
        /// On success the connection's receive thread is started and the connection is added to
        /// m_arrConnectionToServer.
        /// </summary>
        public static connection connect(string strPartyDJUID)
        {
            try
            {
                // Processes pending window messages before the blocking DNS lookup and connect.
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                string strIP = Program.m_MainForm.m_pc.getIPForUser(strPartyDJUID);
                string strPort = Program.m_MainForm.m_pc.getBrowsePort(strPartyDJUID);
                if (strPort == "")
                {
                    MessageBox.Show("The user does not have the latest version of PartyDJ.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                connection newconnection = null;


                try
                {
                    s.Blocking = true;
                    System.Net.IPHostEntry e = System.Net.Dns.GetHostEntry(strIP);
                    IPAddress[] addr = e.AddressList;
                    // Only the first address the name resolves to is tried.
                    IPEndPoint ep = new IPEndPoint(addr[0], Convert.ToInt32(strPort));
                    s.Connect(addr[0], Convert.ToInt32(strPort));
                    if (s.Connected == false)
                    {
                        MessageBox.Show("Failed to connect to the other PartyDJ. Maybe user has an old version of PartyDJ or didn't configure the firewall.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Cursor.Current = Cursors.Default;
                        return null;
                    }

                    string strNickname = Program.m_MainForm.m_pc.getNickname(strPartyDJUID);
                    string strLocation = Program.m_MainForm.m_pc.getLocation(strPartyDJUID);
                    newconnection = new connection(strPartyDJUID, s, null, strNickname, strLocation);
                    Thread receiveThread = new Thread(newconnection.processReceivedCommands);
                    receiveThread.Start();
                    m_arrConnectionToServer.Add(newconnection);
                }
                catch (Exception ex)
                {
                    s.Close();
                    s = null;
                    MessageBox.Show("Failed to connect to the other PartyDJ. Maybe user has an old version of PartyDJ or didn't configure the firewall.\r\n\r\n" + ex.Message, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Cursor.Current = Cursors.Default;
                    return null;
                }

                return newconnection;
            }
            catch
            {
                Cursor.Current = Cursors.Default;
                return null;
            }
        }
        #endregion

        /// <summary>
        /// A transfer counts as running only while its status text is exactly "In Progress"; any
        /// exception while scanning yields false.
        /// </summary>
        public static bool hasRunningUploads()
        {
            try
            {
                for (int i = 0; i < m_arrUpload.Count; i++)
                {
                    upload u = m_arrUpload[i] as upload;
                    if (u.m_strStatus == "In Progress")
                        return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Same test as hasRunningUploads, run over the downloads.
        /// </summary>
        public static bool hasRunningDownloads()
        {
            try
            {
                for (int i = 0; i < m_arrDownload.Count; i++)
                {
                    download d = m_arrDownload[i] as download;
                    if (d.m_strStatus == "In Progress")
                        return true;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
