/*
 * Exercises the video window with mediaplayer, directshowplayer2 and the burn dialog. The
 * constructor builds the main window, video window and a playlist on a single-threaded UI thread
 * with a bare message loop, without showing the main window; the tests run on their own thread and
 * reach those controls only through ui, which invokes on the video window. Input files are
 * generated per instance: silent WAVs through MainFormFixture and AVI files that hold headers and
 * one small frame chunk. Media are added the way an import does, and the loop is started from the
 * UI thread. Dispose stops playback, restores the saved player, crossfade setting and main form,
 * ends the message loop and deletes the folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// The video window, mediaplayer and the burn dialog. As in the program, the video window and
    /// the playlist are made on a UI thread with a message loop; the player's threads call into it.
    /// </summary>
    public class VideoTests : IDisposable
    {
        private Thread m_UI;
        private main m_Main;
        /// <summary>
        /// An exception during setup is caught on the UI thread and kept here, since it would not
        /// reach the test thread otherwise.
        /// </summary>
        private Exception m_SetupError;
        /// <summary>
        /// The previous main form, player and crossfade setting are kept so Dispose can put the
        /// shared static state back.
        /// </summary>
        private main m_SavedMainForm;
        private forms.video m_Video;
        private mycontrol.playlist m_Playlist;
        private player m_SavedPlayer;
        private bool m_bSavedCrossfade;
        private string m_strFolder = Path.Combine(Path.GetTempPath(), "partydj_video_" + Guid.NewGuid().ToString("N"));

        public VideoTests()
        {
            Directory.CreateDirectory(m_strFolder);
            m_SavedMainForm = Program.m_MainForm;
            m_bSavedCrossfade = settings.m_bUseCrossfade;
            // Crossfade is turned off for these tests and restored in Dispose.
            settings.m_bUseCrossfade = false;
            ManualResetEvent ready = new ManualResetEvent(false);
            m_UI = new Thread(delegate ()
            {
                try
                {
                // As Program.Main and main's Load do it, without showing the main window.
                m_Main = new main();
                // Reading Handle forces the window handle to be created, so Invoke works without
                // the window ever being shown.
                IntPtr hMain = m_Main.Handle;
                Program.m_MainForm = m_Main;
                m_SavedPlayer = staticplayer.m_Player;
                staticplayer.m_Player = new mediaplayer();
                m_Main.setPlaylistGroupIcon((ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup)field(m_Main, "kryptonHeaderGroup1"));
                m_Main.populate();
                m_Video = m_Main.m_VideoForm;
                m_Playlist = m_Main.createNewForm("", "video test");
                // Same for the playlist, which the player's threads call into.
                IntPtr hPlaylist = m_Playlist.Handle;
                m_Playlist.listView.m_Medias.m_PlaylistControl = m_Playlist;
                }
                catch (Exception ex) { m_SetupError = ex; }
                // Set even after a setup failure, so the constructor does not wait the full 20
                // seconds before reporting it.
                ready.Set();
                // A message loop with no form; it runs until Dispose posts ExitThread.
                Application.Run();
            });
            m_UI.SetApartmentState(ApartmentState.STA);
            m_UI.IsBackground = true;
            m_UI.Start();
            Assert.True(ready.WaitOne(20000));
            Assert.Null(m_SetupError);
        }

        public void Dispose()
        {
            staticplayer.stopLoop();
            staticplayer.stop();
            // Gives the player's threads half a second to settle before the player is swapped
            // back.
            Thread.Sleep(500);
            staticplayer.m_Player = m_SavedPlayer;
            settings.m_bUseCrossfade = m_bSavedCrossfade;
            // ExitThread is posted to the UI thread through the video window, ending its
            // Application.Run; the join waits up to 5 seconds.
            m_Video.BeginInvoke(new MethodInvoker(Application.ExitThread));
            m_UI.Join(5000);
            Program.m_MainForm = m_SavedMainForm;
            // Failures deleting the folder are ignored.
            try { Directory.Delete(m_strFolder, true); } catch { }
        }

        private T ui<T>(Func<T> f)
        {
            // Invoke on the video window runs f on the UI thread and blocks until it returns.
            return (T)m_Video.Invoke(f);
        }

        private static bool waitFor(Func<bool> f, int nMilliseconds)
        {
            DateTime dtmEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
            // Polls every 50 ms; returns false once the deadline has passed with f still false.
            while (!f())
            {
                if (DateTime.Now > dtmEnd)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>A silent WAV in the test's folder.</summary>
        private string makeWav(string strName, int nSeconds)
        {
            return MainFormFixture.makeWav(Path.Combine(m_strFolder, strName), nSeconds);
        }

        /// <summary>An AVI holding only its headers: a 320x240 picture (or the size given), 10 frames a second.</summary>
        private string makeAvi(string strName, int nSeconds, int nWidth = 320, int nHeight = 240)
        {
            string strPath = Path.Combine(m_strFolder, strName);
            // 10 frames a second, so 4 seconds gives 40 frames, written into both the main and the
            // stream header.
            int nFrames = 10 * nSeconds;
            MemoryStream avih = new MemoryStream();
            BinaryWriter a = new BinaryWriter(avih);
            // The avih, strh and strf blocks follow the AVI main header, stream header and bitmap
            // info header layouts, with the width and height filled in from the arguments.
            foreach (int n in new int[] { 100000, 0, 0, 0x10, nFrames, 0, 1, 0, nWidth, nHeight, 0, 0, 0, 0 }) a.Write(n);
            MemoryStream strh = new MemoryStream();
            BinaryWriter h = new BinaryWriter(strh);
            h.Write("vidsDIB ".ToCharArray());
            foreach (int n in new int[] { 0, 0, 0, 1, 10, 0, nFrames, 0, -1, 0 }) h.Write(n);
            h.Write((short)0); h.Write((short)0); h.Write((short)nWidth); h.Write((short)nHeight);
            MemoryStream strf = new MemoryStream();
            BinaryWriter b = new BinaryWriter(strf);
            b.Write(40); b.Write(nWidth); b.Write(nHeight); b.Write((short)1); b.Write((short)8);
            foreach (int n in new int[] { 0, 0, 0, 0, 0, 0 }) b.Write(n);
            // Nesting: RIFF "AVI " holds LIST hdrl, which holds avih and LIST strl, which holds
            // strh and strf, followed by LIST movi with a single 64-byte 00db chunk.
            byte[] strl = list("strl", concat(chunk("strh", strh.ToArray()), chunk("strf", strf.ToArray())));
            byte[] hdrl = list("hdrl", concat(chunk("avih", avih.ToArray()), strl));
            byte[] movi = list("movi", chunk("00db", new byte[64]));
            File.WriteAllBytes(strPath, chunk("RIFF", concat(System.Text.Encoding.ASCII.GetBytes("AVI "), concat(hdrl, movi))));
            return strPath;
        }

        private static byte[] concat(byte[] x, byte[] y)
        {
            byte[] r = new byte[x.Length + y.Length];
            x.CopyTo(r, 0);
            y.CopyTo(r, x.Length);
            return r;
        }

        private static byte[] chunk(string strId, byte[] data)
        {
            // A RIFF chunk: the four-character id, the data length as a 4-byte integer, then the
            // data, with no padding.
            return concat(concat(System.Text.Encoding.ASCII.GetBytes(strId), BitConverter.GetBytes(data.Length)), data);
        }

        private static byte[] list(string strType, byte[] data)
        {
            // A LIST chunk is a chunk whose data starts with its four-character type, e.g. "strl"
            // followed by the strh and strf chunks.
            return chunk("LIST", concat(System.Text.Encoding.ASCII.GetBytes(strType), data));
        }

        /// <summary>Adds the files to the playlist the way an import does: read, then added.</summary>
        private medias add(params string[] arrPaths)
        {
            return ui(delegate ()
            {
                foreach (string s in arrPaths)
                {
                    media m = new media();
                    m.m_strPath = s;
                    // Reads the file's duration, quality and video flag into the media before it
                    // is added, so the playlist shows them.
                    m.populateFromPath();
                    staticplayer.getInfo(s, ref m.m_lDuration, ref m.m_strQuality, ref m.m_bIsVideo);
                    m_Playlist.add(m, false, false, false);
                }
                return m_Playlist.listView.m_Medias;
            });
        }

        /// <summary>Starts the loop from the UI thread, as the playlist's Loop does.</summary>
        private void loop(medias ms)
        {
            // The return value only fits ui's Func signature.
            ui(delegate () { staticplayer.play(ms, 0); return 0; });
        }

        private string videoText()
        {
            return ui(() => m_Video.Text);
        }

        private static object field(object o, string strName)
        {
            return o.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void wavPlaysThroughMediaPlayerToItsEndAndTheLoopMovesOn()
        {
            medias ms = add(makeWav("one.wav", 2), makeWav("two.wav", 2));
            loop(ms);

            // The video window's title shows the name of the playing file, which is how the tests
            // tell which media is current.
            Assert.True(waitFor(() => staticplayer.isPlaying() && videoText() == "one.wav", 5000));
            DateTime dtmStart = DateTime.Now;
            Assert.True(waitFor(() => staticplayer.getDuration() == 2, 3000));
            Assert.True(ui(() => m_Video.Visible));

            Assert.True(waitFor(() => staticplayer.getLoopIndex() == 1 && videoText() == "two.wav", 8000));
            // More than 1.5 seconds between the first file starting and the second showing proves
            // the 2-second file played nearly through rather than being skipped.
            Assert.True((DateTime.Now - dtmStart).TotalSeconds > 1.5);
            Assert.True(waitFor(() => staticplayer.isPlaying(), 3000));
        }

        [Fact]
        public void missingFileDoesNotStopTheLoop()
        {
            // The first path is never written, so the loop must get past it to reach index 1.
            medias ms = add(Path.Combine(m_strFolder, "gone.wav"), makeWav("two.wav", 3));
            loop(ms);

            Assert.True(waitFor(() => staticplayer.getLoopIndex() == 1 && videoText() == "two.wav", 8000));
            Assert.True(waitFor(() => staticplayer.isPlaying(), 3000));
        }

        [Fact]
        public void videoPlaysInTheVideoWindowAndTheVideoMenuActs()
        {
            medias ms = add(makeAvi("clip.avi", 4));
            Assert.True(((media)ms[0]).m_bIsVideo);
            loop(ms);

            Assert.True(waitFor(() => staticplayer.isPlaying() && videoText() == "clip.avi", 5000));
            // The current player is a mediaplayer, but a different instance from
            // staticplayer.m_Player.
            Assert.True(staticplayer.getCurrentPlayer() is mediaplayer);
            Assert.NotSame(staticplayer.m_Player, staticplayer.getCurrentPlayer());

            // Video > Restore original size, Always on top, Full screen, as main's items call them.
            staticplayer.restoreVideoSize(m_Video);
            // Expected size for a 320x240 video is 352 by 240.
            Assert.True(waitFor(() => ui(() => m_Video.Size) == new System.Drawing.Size(320 + 32, 240), 3000));
            ui(() => m_Video.TopMost = true);
            Assert.True(ui(() => m_Video.TopMost));
            ui(delegate () { m_Video.toggleFullScreen(); return 0; });
            // The full-screen flag is read without ui; only the form's properties go through the
            // UI thread.
            Assert.True(m_Video.m_bFullScreen);
            Assert.Equal(FormBorderStyle.None, ui(() => m_Video.FormBorderStyle));
            ui(delegate () { m_Video.toggleFullScreen(); return 0; });
            Assert.False(m_Video.m_bFullScreen);
            Assert.Equal(FormBorderStyle.Sizable, ui(() => m_Video.FormBorderStyle));
        }

        [Fact]
        public void videoWindowKeysAndMenuDriveThePlayer()
        {
            medias ms = add(makeWav("one.wav", 6));
            loop(ms);
            Assert.True(waitFor(() => staticplayer.isPlaying() && videoText() == "one.wav", 5000));
            object ax = field(m_Video, "axWindowsMediaPlayer2");

            // F8 on the player pauses.
            MethodInfo keyDown = typeof(forms.video).GetMethod("axWindowsMediaPlayer2_KeyDownEvent", BindingFlags.Instance | BindingFlags.NonPublic);
            // Key code 119 is F8, sent through the private key-down handler of the embedded
            // player.
            ui(() => keyDown.Invoke(m_Video, new object[] { ax, new AxWMPLib._WMPOCXEvents_KeyDownEvent(119, 0) }));
            Assert.True(waitFor(() => staticplayer.isPaused(), 3000));

            // The keypad plus raises the volume by one step and stores it.
            staticplayer.setVolume(50);
            MethodInfo cmdKey = typeof(forms.video).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            Message msg = new Message();
            // ProcessCmdKey returns true, showing the key was handled by the window.
            Assert.True(ui(() => (bool)cmdKey.Invoke(m_Video, new object[] { msg, Keys.Add })));
            Assert.Equal(52, staticplayer.getVolume());
            Assert.Equal(52, settings.getVolume());
            // The embedded player's own volume follows asynchronously, hence the wait.
            Assert.True(waitFor(() => ((AxWMPLib.AxWindowsMediaPlayer)ax).settings.volume == 52, 3000));

            // The window's menu: Stop Looping ends the loop.
            ToolStripMenuItem stopLooping = (ToolStripMenuItem)field(m_Video, "stopLoopingToolStripMenuItem");
            ui(delegate () { stopLooping.PerformClick(); return 0; });
            Assert.False(staticplayer.isLooping());
        }

        [Fact]
        public void directShowPlayerSkipsAndStopsAtOnceAndKeepsAPortraitVideosShape()
        {
            // A separate player from the loop's, given the video window as owner for its picture.
            directshowplayer2 p = new directshowplayer2();
            p.setVideoOwner(m_Video);
            medias ms = add(makeWav("long.wav", 10), makeAvi("tall.avi", 4, 240, 320));
            media song = (media)ms[0];
            Assert.True(ui(() => p.play(song)));
            DateTime dtmStart = DateTime.Now;
            ui(delegate () { p.next(); return 0; });
            // next on a 10-second file must return within 3 seconds and leave the player stopped.
            Assert.True((DateTime.Now - dtmStart).TotalSeconds < 3);
            Assert.False(p.isPlaying());

            // a radio station is rendered through the graph too
            song.m_bIsRadioStation = true;
            Assert.True(ui(() => p.play(song)));
            ui(delegate () { p.stop(); return 0; });
            int nState;
            ((QuartzTypeLib.IMediaControl)field(p, "m_MediaControl")).GetState(0, out nState);
            // State 0 from IMediaControl.GetState is the stopped state.
            Assert.Equal(0, nState);

            Assert.True(ui(() => p.play((media)ms[1])));
            // The portrait 240x320 clip in an 800x600 area scales by 600/320 = 1.875 to 450x600
            // and is centred at x = (800 - 450) / 2 = 175.
            Assert.Equal(new System.Drawing.Rectangle(175, 0, 450, 600), p.getAspectRatio(800, 600));
            ui(delegate () { p.stop(); return 0; });
        }

        [Fact]
        public void stoppedRadioStationShowsAsStopped()
        {
            media radio = ui(delegate ()
            {
                media m = new media();
                // A free local port, so the address is fixed for this test.
                m.m_strPath = "http://127.0.0.1:" + MainFormFixture.freePort() + "/radio";
                m.m_bIsRadioStation = true;
                m_Playlist.add(m, false, false, false);
                return m;
            });
            // from a thread of its own, as the looper plays
            Assert.True(staticplayer.play(radio));
            Assert.True(waitFor(() => staticplayer.isPlaying(), 3000), "playing");
            staticplayer.stop();
            // After stop the status must read "Ready."; the actual status is shown if the wait
            // fails.
            Assert.True(waitFor(() => !staticplayer.isPlaying() && staticplayer.getStatus() == "Ready.", 3000), "stopped: " + staticplayer.getStatus());
        }

        [Fact]
        public void burnOfTwoMediaPlaylistLeavesBothFilesOnTheDisc()
        {
            string strDisc = Path.Combine(m_strFolder, "disc");
            // With this variable set, the dialog lists the folder as its first drive, and burning
            // writes the files there.
            Environment.SetEnvironmentVariable("PARTYDJ_BURN_FOLDER", strDisc);
            string strOne = makeWav("one.wav", 2);
            string strTwo = makeWav("two.wav", 3);
            medias ms = add(strOne, strTwo);

            forms.cdburn f = ui(delegate ()
            {
                forms.cdburn d = new forms.cdburn();
                d.m_Medias = ms;
                d.Show();
                // Answers "Are you sure you want to burn an audio CD?" with Yes.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                t.Interval = 100;
                t.Tick += delegate
                {
                    System.Collections.ArrayList arrForms = new System.Collections.ArrayList(Application.OpenForms);
                    foreach (Form o in arrForms)
                        if (o.GetType().Name.Contains("MessageBox"))
                            foreach (Control c in o.Controls)
                                if (c is Button && c.Text.Replace("&", "") == "Yes")
                                    ((Button)c).PerformClick();
                };
                t.Start();
                return d;
            });
            ComboBox drives = (ComboBox)field(f, "comboBoxCDDrive");
            Assert.Equal(strDisc, ui(() => drives.Items[0]));

            Button burn = (Button)field(f, "btnBurn");
            ui(delegate () { burn.PerformClick(); return 0; });
            Label status = (Label)field(f, "lblStatus");
            Assert.True(waitFor(() => ui(() => status.Text) == "Stopped.", 10000));

            // Each file lands in the folder with a two-digit track number and a space before its
            // name, and keeps its size.
            Assert.Equal(new FileInfo(strOne).Length, new FileInfo(Path.Combine(strDisc, "01 one.wav")).Length);
            Assert.Equal(new FileInfo(strTwo).Length, new FileInfo(Path.Combine(strDisc, "02 two.wav")).Length);
            // Once closed, the dialog's status is no longer polled.
            ui(delegate () { f.Close(); status.Text = ""; return 0; });
            Thread.Sleep(1000);
            Assert.Equal("", ui(() => status.Text));
        }
    }
}
