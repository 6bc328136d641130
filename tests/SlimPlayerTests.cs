/*
 * Runs the program's main window against a local server on its own UI thread and checks that
 * staticplayer, driving a slimplayer, plays through a generated playlist, reads position and
 * volume back from the server, and writes settings only when the volume changes. The constructor
 * points the settings at the server's port before the window exists, because the player is built
 * inside the UI thread from those settings. Each test builds its playlist on the UI thread through
 * makePlaylist, starts the loop there, then polls the shared static player state from the test
 * thread with waitFor. Dispose closes the window, sets the player setting back to "internal",
 * stores the settings and stops the server.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// The "slim" player (slimplayer over the telnet client) against the SlimServer stand-in,
    /// driven by staticplayer's loop in a main window started as Program.Main starts it.
    /// </summary>
    public class SlimPlayerTests : IDisposable
    {
        /// <summary>
        /// The server is started in the constructor; its port, read with getPort, is what the
        /// settings and the raw socket in the volume test connect to.
        /// </summary>
        slimserver.server m_Server = new slimserver.server();
        main m_Main;
        /// <summary>
        /// A fresh folder per test instance, named with a GUID without dashes, so generated WAV
        /// files never collide between instances.
        /// </summary>
        string m_strFolder = Path.Combine(Path.GetTempPath(), "partydj_slim_" + Guid.NewGuid().ToString("N"));

        public SlimPlayerTests()
        {
            Directory.CreateDirectory(m_strFolder);
            // Started before the settings are filled, since getPort is only read after start.
            m_Server.start(0);
            myutility.initializeEvaluation();
            // Restored first so the slim values set just after override whatever the stored
            // settings held.
            settings.restore();
            settings.m_strPlayer = "slim";
            settings.m_strSlimServer = "127.0.0.1";
            settings.m_strSlimPort = m_Server.getPort().ToString();
            settings.setVolume(80);

            ManualResetEvent shown = new ManualResetEvent(false);
            // The window gets a thread of its own with a message loop, so the test thread stays
            // free to poll; Invoke calls from the tests are marshalled to this thread.
            Thread t = new Thread(() =>
            {
                m_Main = new main();
                Program.m_MainForm = m_Main;
                // The player is swapped in on the UI thread before Application.Run, so the loop
                // never sees any other player for this window.
                staticplayer.m_Player = new slimplayer();
                staticplayer.setVolume(settings.getVolume());
                m_Main.Shown += (s, e) => shown.Set();
                Application.Run(m_Main);
            });
            // Windows Forms needs a single-threaded apartment; the background flag keeps this
            // thread from holding the test process open.
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            // Blocks until the Shown event fires, or fails after 60 seconds.
            Assert.True(shown.WaitOne(60000), "main window did not open");
        }

        public void Dispose()
        {
            // Any exception from Invoke is swallowed so the restore steps after it always run.
            try
            {
                m_Main.Invoke(new MethodInvoker(m_Main.Close));
            }
            catch
            {
            }
            Program.m_MainForm = null;
            // Storing with "internal" leaves the settings file naming the internal player for
            // later runs.
            settings.m_strPlayer = "internal";
            settings.store();
            m_Server.stop();
        }

        /// <summary>
        /// A mono 8 kHz 8-bit WAV of the given length.
        /// </summary>
        static void writeWav(string strPath, double lSeconds)
        {
            // One byte per sample at 8000 samples a second, so 3 seconds gives 24000 data bytes.
            int nData = (int)(8000 * lSeconds);
            using (BinaryWriter w = new BinaryWriter(File.Create(strPath)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // RIFF chunk size: the 36 header bytes after this field plus the data, e.g. 36 +
                // 24000 = 24036.
                w.Write(36 + nData);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // The fmt chunk is 16 bytes: PCM format 1, 1 channel, 8000 samples/s, 8000
                // bytes/s, block align 1, 8 bits per sample.
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                w.Write(8000);
                w.Write((short)1);
                w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(nData);
                // All-zero samples; the tests only need a length the player can read.
                w.Write(new byte[nData]);
            }
        }

        partydj.mycontrol.playlist makePlaylist(params double[] arrSeconds)
        {
            return (partydj.mycontrol.playlist)m_Main.Invoke(new Func<partydj.mycontrol.playlist>(() =>
            {
                // Runs inside Invoke because the playlist and its controls belong to the UI
                // thread.
                partydj.mycontrol.playlist p = m_Main.createNewForm("", "slim test");
                for (int i = 0; i < arrSeconds.Length; i++)
                {
                    media m = new media();
                    m.m_strPath = Path.Combine(m_strFolder, "track " + i + ".wav");
                    writeWav(m.m_strPath, arrSeconds[i]);
                    // Added before populate, so the media is in the list when its length and tags
                    // are read from the written file.
                    p.add(m, false, false, false);
                    m.populate();
                }
                return p;
            }));
        }

        /// <summary>
        /// Polls every 100 ms until f is true or the time is up, then checks once more, so a
        /// condition that turns true at the deadline still passes.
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
                Thread.Sleep(100);
            }
            return f();
        }

        [Fact]
        public void loopPlaysOnTheSlimServerAndMovesOnAtTheEnd()
        {
            partydj.mycontrol.playlist p = makePlaylist(3, 3);
            m_Main.Invoke(new MethodInvoker(() => staticplayer.play(p.listView.m_Medias, 0)));

            // A position of at least 1 second shows the server is reporting progress, not only
            // that playback started.
            Assert.True(waitFor(() => staticplayer.getLoopIndex() == 0 && staticplayer.getPosition() >= 1, 5000));
            Assert.True(staticplayer.isPlaying());
            // The third argument is decimal precision: the duration must round to 3 at one decimal
            // place.
            Assert.Equal(3, staticplayer.getDuration(), 1);
            Assert.Same(p.listView.m_Medias[0], staticplayer.getLastPlayedMedia());

            // At the end the server's mode turns to stop and the loop plays the next media.
            Assert.True(waitFor(() => staticplayer.getLoopIndex() == 1 && staticplayer.getLastPlayedMedia() == p.listView.m_Medias[1] && staticplayer.isPlaying(), 8000));
            // Ends the loop so the next test starts without one running.
            staticplayer.stopLoop();
        }

        [Fact]
        public void seekAndPositionHoldInALocaleWithADecimalComma()
        {
            partydj.mycontrol.playlist p = makePlaylist(6);
            m_Main.Invoke(new MethodInvoker(() => staticplayer.play(p.listView.m_Medias, 0)));
            Assert.True(waitFor(() => staticplayer.getLoopIndex() == 0 && staticplayer.isPlaying(), 5000));
            System.Globalization.CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // de-DE formats 2.5 as "2,5"; the check is that the position sent and the one parsed
            // back still round-trip.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // A separate slimplayer sends the seek and reads the status, both on this thread,
                // so they run under the changed culture.
                slimplayer s = new slimplayer();
                s.setPosition(2.5);
                // Gives the server time to apply the seek before fillStatusVariables asks for the
                // status.
                Thread.Sleep(500);
                s.fillStatusVariables();
                // From 2.5 upward, allowing for the half second and some playback since the seek.
                Assert.InRange(s.getPosition(), 2.5, 4);
            }
            finally
            {
                // Restored in finally so a failed assert cannot leave the test thread in the
                // German culture.
                Thread.CurrentThread.CurrentCulture = saved;
            }
            staticplayer.stopLoop();
        }

        [Fact]
        public void pauseHoldsTheLoopAndOnlyAChangedVolumeIsStored()
        {
            partydj.mycontrol.playlist p = makePlaylist(4, 4);
            m_Main.Invoke(new MethodInvoker(() => staticplayer.play(p.listView.m_Medias, 0)));
            Assert.True(waitFor(() => staticplayer.getLoopIndex() == 0 && staticplayer.isPlaying(), 5000));

            // Status polls with the volume unchanged write no settings file.
            string strSettings = Path.Combine(Application.StartupPath, "partydj.config");
            // The file is removed so its reappearance shows exactly when settings were stored.
            File.Delete(strSettings);
            // About 1.5 seconds of status polls at an unchanged volume of 80.
            Thread.Sleep(1500);
            Assert.False(File.Exists(strSettings));

            // Paused past the media's length, the loop stays on it.
            staticplayer.pause();
            Assert.True(waitFor(() => staticplayer.isPaused(), 3000));
            // 4.5 seconds outlasts the 4-second media, so an end-of-media check would already have
            // moved the loop on if a pause did not hold it.
            Thread.Sleep(4500);
            Assert.Equal(0, staticplayer.getLoopIndex());
            Assert.True(staticplayer.isPlaying());

            // A volume set on the server (another remote) is taken over and stored once.
            using (TcpClient c = new TcpClient("127.0.0.1", m_Server.getPort()))
            {
                // A raw command on a second connection changes the server's volume without going
                // through the player.
                byte[] arr = Encoding.ASCII.GetBytes("mixer volume 30\n");
                c.GetStream().Write(arr, 0, arr.Length);
                // Waits for one byte of the reply so the command is processed before the socket
                // closes.
                c.GetStream().ReadByte();
            }
            Assert.True(waitFor(() => staticplayer.getVolume() == 30 && File.Exists(strSettings), 3000));
            Assert.Equal(30, settings.getVolume());
            staticplayer.stopLoop();
        }
    }
}
