/*
 * Each test gets a fresh fixture. It fills a unique temp folder with two shared files of random
 * bytes, starts the manager's listener on a free port, and then wraps a loopback socket in a
 * connection whose receive loop runs on its own thread. Replies arrive on that thread, so the
 * tests poll with waitFor instead of reading results right away. Dispose stops the connection and
 * the manager and puts back the main form, which the constructor cleared.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using partydj.myclass;
using partydj.myclass.filetransfer;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// Sharing between two ends on loopback: the browse server (manager's listener serving a shared
    /// playlist) and a browsing end connected to it as manager.connect connects once the central
    /// service has named the peer's address and port.
    /// </summary>
    public class SharingTests : IDisposable
    {
        string m_strFolder = Path.Combine(Path.GetTempPath(), "partydj_share_" + Guid.NewGuid().ToString("N"));
        medias m_Shared = new medias();
        /// <summary>
        /// The current main form is saved here, because the constructor sets it to null and Dispose
        /// restores it.
        /// </summary>
        main m_MainForm = Program.m_MainForm;
        connection m_Browser;

        public SharingTests()
        {
            Directory.CreateDirectory(Path.Combine(m_strFolder, "shared"));
            Program.m_MainForm = null;
            main.m_Options.TheDownloadFolder = Path.Combine(m_strFolder, "download");
            main.m_Options.TheBrowsePort = MainFormFixture.freePort().ToString();

            Random r = new Random();
            for (int i = 0; i < 2; i++)
            {
                media m = new media();
                m.m_strPath = Path.Combine(m_strFolder, "shared", "song " + i + ".mp3");
                m.m_strDisplay = m.m_strTitle = "song " + i;
                // The files are 100000 and 100001 bytes of random data, so they differ, and a byte
                // comparison proves which one arrived.
                byte[] arr = new byte[100000 + i];
                r.NextBytes(arr);
                File.WriteAllBytes(m.m_strPath, arr);
                m_Shared.Add(m);
            }
            // The flag is cleared before listening because Dispose shuts the manager down after
            // every test.
            manager.m_bShouldDie = false;
            manager.runListenThread(m_Shared);
            Assert.True(waitFor(() => manager.m_bIsAlive, 5000), "the browse port did not open");

            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            s.Connect(IPAddress.Loopback, Convert.ToInt32(main.m_Options.TheBrowsePort));
            m_Browser = new connection(Program.m_UID.ToString(), s, null, "peer", "here");
            // Remote lists and download statuses are filled in from this thread, never from the
            // test's own thread.
            new Thread(m_Browser.processReceivedCommands).Start();
        }

        public void Dispose()
        {
            m_Browser.setShouldDie(true);
            manager.shutDownEverything();
            waitFor(() => !manager.m_bIsAlive, 5000);
            Program.m_MainForm = m_MainForm;
        }

        /// <summary>
        /// Polls every 50 ms until the deadline, then checks once more, so a condition that turns
        /// true right at the deadline still counts.
        /// </summary>
        static bool waitFor(Func<bool> f, int nMilliseconds)
        {
            DateTime dtmEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
            while (DateTime.Now < dtmEnd)
            {
                if (f())
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return f();
        }

        [Fact]
        public void peerListsTheSharedPlaylistAndDownloadsAMedia()
        {
            m_Browser.requestSharedMedias();
            // The remote list stays null until the peer's reply has been processed.
            Assert.True(waitFor(() => m_Browser.m_RemoteMedias != null, 5000));
            medias remote = m_Browser.m_RemoteMedias;
            Assert.True(remote.m_bIsRemote);
            Assert.Equal(2, remote.Count);
            Assert.Equal(((media)m_Shared[1]).m_uid, ((media)remote[1]).m_uid);
            Assert.Equal("song 1", ((media)remote[1]).m_strDisplay);
            // The remote list is expected to map back to the connection it came from.
            Assert.Same(m_Browser, connection.getConnection(remote));

            download d = m_Browser.requestMedia((media)remote[1]);
            // The status is passed as the failure message, so a timeout shows how far the download
            // got.
            Assert.True(waitFor(() => d.m_strStatus == "Done", 10000), d.m_strStatus);
            byte[] arrGot = File.ReadAllBytes(Path.Combine(main.m_Options.TheDownloadFolder, "song 1.mp3"));
            Assert.Equal(File.ReadAllBytes(((media)m_Shared[1]).m_strPath), arrGot);
            Assert.Equal(arrGot.Length, d.m_lDownloadedBytes);
            Assert.False(manager.hasRunningDownloads());
        }

        [Fact]
        public void mediaNotSharedOrUnreadableFailsAndTheConnectionGoesOn()
        {
            media stranger = new media();
            stranger.m_strPath = "/nowhere/stranger.mp3";
            download d1 = m_Browser.requestMedia(stranger);
            // The file is deleted after the playlist was shared, so this media is listed but can
            // no longer be read.
            File.Delete(((media)m_Shared[0]).m_strPath);
            download d2 = m_Browser.requestMedia((media)m_Shared[0]);
            download d3 = m_Browser.requestMedia((media)m_Shared[1]);

            // Only the last request is awaited, and the two earlier ones are then expected to have
            // already failed.
            Assert.True(waitFor(() => d3.m_strStatus == "Done", 10000), d3.m_strStatus);
            Assert.Equal("Failed", d1.m_strStatus);
            Assert.Equal("Failed", d2.m_strStatus);
            // Neither failed request may leave a file in the download folder.
            Assert.False(File.Exists(Path.Combine(main.m_Options.TheDownloadFolder, "stranger.mp3")));
            Assert.False(File.Exists(Path.Combine(main.m_Options.TheDownloadFolder, "song 0.mp3")));
        }
    }
}
