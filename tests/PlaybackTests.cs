/*
 * runningprogram starts Program.Main once, on a background STA thread, and every test here shares
 * that one window and the static player state. Its helpers run code on the window's thread with
 * Invoke, poll conditions with waitFor, and reset playback with quiet(). The PlaybackTests cover
 * looping, volume, the equalizer, scheduled regions, asx radio entries, player mutex contention
 * and missing files. Because state is shared, each test calls start() and quiet() first, and most
 * call quiet() again at the end.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using partydj.myclass;
using partydj.mycontrol;
using syvovio.myclass;
using Un4seen.Bass.AddOn.Fx;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// The program started as Program.Main starts it (once per test run), with helpers to act on
    /// its UI thread.
    /// </summary>
    internal static class runningprogram
    {
        /// <summary>
        /// Set if Main throws on its thread, so start()'s wait ends early and Assert.Null reports
        /// the error.
        /// </summary>
        static Exception m_StartError;

        public static main start()
        {
            // The check and the start happen under one lock, so callers that arrive together start
            // Main only once.
            lock (typeof(runningprogram))
            {
                // Only the first call starts Main. Later calls skip straight to waiting for the
                // same window.
                if (Program.m_MainForm == null)
                {
                    // started as a fresh install: no equalizer stored yet
                    File.Delete(Path.Combine(Application.StartupPath, "partydj.eq"));
                    // WinForms needs an STA thread. Making it a background thread means the
                    // message loop does not keep the test process alive.
                    Thread t = new Thread(delegate ()
                    {
                        try
                        {
                            // Main is private and static, so it is called by reflection with an
                            // empty argument array.
                            typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
                        }
                        catch (Exception e)
                        {
                            m_StartError = e;
                        }
                    });
                    t.SetApartmentState(ApartmentState.STA);
                    t.IsBackground = true;
                    t.Start();
                }
                // Waits up to 60 seconds for a created, visible window, or for a start error.
                Assert.True(waitFor(() => m_StartError != null || (Program.m_MainForm != null && Program.m_MainForm.IsHandleCreated && Program.m_MainForm.Visible), 60000), "main window not shown");
                Assert.Null(m_StartError);
                return Program.m_MainForm;
            }
        }

        /// <summary>
        /// Invoke runs f on the window's thread and blocks until it finishes. start() must have set
        /// Program.m_MainForm first.
        /// </summary>
        public static T ui<T>(Func<T> f)
        {
            return (T)Program.m_MainForm.Invoke(f);
        }

        public static void ui(Action a)
        {
            Program.m_MainForm.Invoke(a);
        }

        /// <summary>
        /// The condition is tested before the deadline, so a condition that is already true returns
        /// true at once. Otherwise it polls every 50 ms.
        /// </summary>
        public static bool waitFor(Func<bool> condition, int nMs)
        {
            DateTime dtmEnd = DateTime.Now.AddMilliseconds(nMs);
            while (!condition())
            {
                if (DateTime.Now > dtmEnd)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public static object field(object o, string strName)
        {
            return o.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Clicks a menu item or button held in a field of o, on the UI thread.
        /// </summary>
        public static void click(object o, string strField)
        {
            // Posts the click and waits up to 10 seconds for the handler to finish. The assert
            // fails if the handler blocks, for example behind a modal window.
            IAsyncResult r = Program.m_MainForm.BeginInvoke((MethodInvoker)delegate { ((ToolStripItem)field(o, strField)).PerformClick(); });
            Assert.True(r.AsyncWaitHandle.WaitOne(10000));
        }

        /// <summary>
        /// File>New, then the files added to the new playlist and read as the program reads them.
        /// </summary>
        public static playlist newPlaylist(params string[] arrPaths)
        {
            // File>New makes the new playlist the active one, which the UI-thread callback then
            // fetches.
            click(Program.m_MainForm, "newToolStripMenuItem");
            return ui(() =>
            {
                playlist pl = Program.m_MainForm.getActivePlaylist();
                foreach (string s in arrPaths)
                {
                    media m = new media();
                    m.m_strPath = s;
                    pl.add(m, false, false, false);
                    // Only existing files are read, so a missing path stays in the list as an
                    // unread entry. The missing-file test relies on this.
                    if (File.Exists(s))
                        m.populate();
                }
                return pl;
            });
        }

        /// <summary>
        /// A silent WAV file of the given length in the temp folder.
        /// </summary>
        public static string wav(string strName, int nSeconds)
        {
            return MainFormFixture.makeWav(Path.Combine(Path.GetTempPath(), strName), nSeconds);
        }

        /// <summary>
        /// Stops a running loop and playback, and turns crossfading off so a media plays to its end.
        /// </summary>
        public static void quiet()
        {
            staticplayer.stopLoop();
            staticplayer.stop();
            settings.m_bUseCrossfade = false;
            // Waits up to 3 seconds for playback to really end.
            Assert.True(waitFor(() => !staticplayer.isPlaying(), 3000));
        }
    }

    public class PlaybackTests
    {
        [Fact]
        public void loopPlaysFirstThenSecondAndStopsWhenLoopingIsStopped()
        {
            runningprogram.start();
            runningprogram.quiet();
            playlist pl = runningprogram.newPlaylist(runningprogram.wav("pb_first.wav", 2), runningprogram.wav("pb_second.wav", 3));
            media first = (media)pl.listView.m_Medias[0];
            media second = (media)pl.listView.m_Medias[1];
            // The 2- and 3-second files are read as "00:02" and "00:03".
            Assert.Equal("00:02", first.m_strDuration);
            Assert.Equal("00:03", second.m_strDuration);

            runningprogram.click(Program.m_MainForm, "loopToolStripMenuItem");
            Assert.True(runningprogram.waitFor(() => staticplayer.getLastPlayedMedia() == first && staticplayer.isPlaying(), 3000));
            Assert.StartsWith("Looping ", staticplayer.getStatus());
            Assert.True(runningprogram.waitFor(() => staticplayer.getLastPlayedMedia() == second && staticplayer.isPlaying(), 5000));
            // The second file is 3 seconds long, so a position under 3 shows that it is still the
            // second one playing.
            Assert.True(staticplayer.getPosition() < 3);

            staticplayer.stopLoop();
            Assert.True(runningprogram.waitFor(() => !staticplayer.isPlaying(), 5000));
            // After a further second, nothing new may have started once the loop was stopped.
            Thread.Sleep(1000);
            Assert.Same(second, staticplayer.getLastPlayedMedia());
            Assert.False(staticplayer.isPlaying());
            Assert.False(staticplayer.isLooping());
        }

        [Fact]
        public void volumePresetsAndStepsAreKeptAndStored()
        {
            main f = runningprogram.start();
            runningprogram.click(f, "menu50");
            Assert.Equal(50, staticplayer.getVolume());
            // the Max item's handler (on no menu today) raises the volume to the top
            runningprogram.ui(() => typeof(main).GetMethod("maxToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty }));
            Assert.Equal(100, staticplayer.getVolume());
            runningprogram.click(f, "menuMute");
            Assert.Equal(0, staticplayer.getVolume());
            staticplayer.upVolume();
            int nVolume = staticplayer.getVolume();
            Assert.True(nVolume > 0);

            // Reloads the stored settings. The volume that upVolume set must be the one stored.
            settings.restore();
            Assert.Equal(nVolume, settings.getVolume());
            // Sets the volume back to 100 so later tests hear playback at full volume.
            runningprogram.click(f, "menu100");
        }

        [Fact]
        public void equalizerSliderReachesThePlayingStreamAndIsStored()
        {
            runningprogram.start();
            runningprogram.quiet();
            playlist pl = runningprogram.newPlaylist(runningprogram.wav("pb_eq.wav", 3));
            runningprogram.ui(() => pl.loop());
            Assert.True(runningprogram.waitFor(() => staticplayer.isPlaying(), 3000));

            runningprogram.ui(() =>
            {
                // Moving band 3's slider on an eq form must reach the playing stream and be
                // stored. Both are read back below.
                partydj.forms.eq e = new partydj.forms.eq();
                ((TrackBar[])runningprogram.field(e, "m_TrackBars"))[3].Value = 6;
                e.Dispose();
            });
            BASS_FX_DSPPEAKEQ par = new BASS_FX_DSPPEAKEQ();
            par.lBand = 3;
            // Reads band 3's peak-EQ gain from the handle of the stream that is playing now.
            Assert.True(BassFx.BASS_FX_DSP_GetParameters(((bassplayer)staticplayer.m_Player).getCurrentStream().nHandle, par));
            Assert.Equal(6f, par.fGain);

            ArrayList arrStored = new ArrayList();
            settings.restoreEqualizerValues(ref arrStored);
            // Eleven band values are stored, and band 3 holds the slider's 6.
            Assert.Equal(11, arrStored.Count);
            Assert.Equal(6, arrStored[3]);
            // Both the live and the stored values are reset to zeros, so later tests and starts
            // begin flat.
            staticplayer.setEqualizer(new ArrayList(new int[11]));
            settings.storeEqualizerValues(new ArrayList(new int[11]));
            runningprogram.quiet();
        }

        [Fact]
        public void loopStartedTwiceAtOnceRunsOnceFromTheSecondIndex()
        {
            runningprogram.start();
            runningprogram.quiet();
            playlist pl = runningprogram.newPlaylist(runningprogram.wav("pb_twice_a.wav", 3), runningprogram.wav("pb_twice_b.wav", 3));
            // Both play calls run in one UI-thread callback, so nothing happens between them. The
            // first must already be looping, and the second must end up playing index 1.
            Assert.True(runningprogram.ui(() =>
            {
                staticplayer.play(pl.listView.m_Medias, 0);
                bool bLooping = staticplayer.isLooping();
                staticplayer.play(pl.listView.m_Medias, 1);
                return bLooping;
            }));
            Assert.True(runningprogram.waitFor(() => staticplayer.getLastPlayedMedia() == pl.listView.m_Medias[1] && staticplayer.isPlaying(), 3000));
            runningprogram.quiet();
        }

        [Fact]
        public void scheduledRegionAfterAnOrdinaryTrackPlaysItsOwnTrack()
        {
            runningprogram.start();
            runningprogram.quiet();
            playlist pl = runningprogram.newPlaylist(runningprogram.wav("pb_before.wav", 2), runningprogram.wav("pb_block.wav", 2));
            media region = new media();
            region.m_bIsRegion = true;
            region.m_bRegionEnabled = true;
            // The region starts 2 seconds from now. It is inserted at index 1, so index 2 is the
            // track that follows the region.
            region.m_dtmRegionStart = DateTime.Now.AddSeconds(2);
            pl.listView.m_Medias.m_bIsScheduler = true;
            runningprogram.ui(() => pl.listView.m_Medias.Insert(1, region));
            // The playlist is made the scheduler list and the scheduler is turned on. Both are
            // undone in finally so other tests see no scheduler.
            staticplayer.m_SchedulerMedias = pl.listView.m_Medias;
            settings.m_bSchedulerEnabled = true;
            try
            {
                Assert.True(runningprogram.waitFor(() => staticplayer.getLastPlayedMedia() == pl.listView.m_Medias[2], 5000));
            }
            finally
            {
                settings.m_bSchedulerEnabled = false;
                staticplayer.m_SchedulerMedias = null;
                runningprogram.quiet();
            }
        }

        [Fact]
        public void asxRadioEntryWithoutAuthorPlaysItsLink()
        {
            runningprogram.start();
            runningprogram.quiet();
            string strAsx = Path.Combine(Path.GetTempPath(), "pb_radio.asx");
            // An asx with one entry that has a Title and a ref to a real WAV, but no author
            // element.
            File.WriteAllText(strAsx, "<asx version=\"3.0\"><entry><Title>Party FM</Title><ref href=\"" + runningprogram.wav("pb_radio.wav", 5) + "\"/></entry></asx>");
            // The entry is added under a path with no file, so it is not read. Its path is then
            // replaced with the asx and it is marked as a radio station.
            playlist pl = runningprogram.newPlaylist(Path.Combine(Path.GetTempPath(), "pb_radio_station"));
            media radio = (media)pl.listView.m_Medias[0];
            radio.m_strPath = strAsx;
            radio.m_bIsRadioStation = true;
            Assert.True(staticplayer.play(radio));
            Assert.True(runningprogram.waitFor(() => staticplayer.isPlaying(), 3000));
            runningprogram.quiet();
        }

        [Fact]
        public void callsThatFindThePlayerMutexHeldElsewhereGiveUpWithoutThrowing()
        {
            runningprogram.start();
            runningprogram.quiet();
            playlist pl = runningprogram.newPlaylist(runningprogram.wav("pb_held.wav", 2));
            media before = staticplayer.getLastPlayedMedia();
            // With staticplayer's mutex held on another thread, each call must return without
            // throwing: no loop list, play gives false, and the last played media stays the same.
            holding(typeof(staticplayer), () =>
            {
                Assert.Null(staticplayer.getLastLoopMedias());
                staticplayer.forceNext();
                staticplayer.incLastLoopIndex();
                staticplayer.decLastLoopIndex();
                Assert.False(staticplayer.play((media)pl.listView.m_Medias[0]));
                Assert.Same(before, staticplayer.getLastPlayedMedia());
            });
            // The same check is made against bassplayer's own mutex.
            bassplayer b = (bassplayer)staticplayer.m_Player;
            holding(typeof(bassplayer), () =>
            {
                b.fillStatusVariables();
                b.cleanAudioVideo();
            });
        }

        /// <summary>
        /// Runs a while another thread holds the static m_PlayerMutex of t.
        /// </summary>
        static void holding(Type t, Action a)
        {
            // Reads the type's private static m_PlayerMutex. The type must declare it.
            Mutex held = (Mutex)t.GetField("m_PlayerMutex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            ManualResetEvent taken = new ManualResetEvent(false);
            ManualResetEvent done = new ManualResetEvent(false);
            // A mutex must be released by the thread that took it, so thread h both takes and
            // releases it. It holds the mutex between the two events.
            Thread h = new Thread(() => { held.WaitOne(); taken.Set(); done.WaitOne(); held.ReleaseMutex(); });
            h.Start();
            // Waits up to 5 seconds until h really holds the mutex before running a.
            Assert.True(taken.WaitOne(5000));
            try
            {
                a();
            }
            finally
            {
                // Set in finally so h always releases the mutex and Join cannot hang.
                done.Set();
                h.Join();
            }
        }

        [Fact]
        public void missingFileEndsTheLoopAndANewLoopPlaysAgain()
        {
            runningprogram.start();
            runningprogram.quiet();
            string strMissing = Path.Combine(Path.GetTempPath(), "pb_missing.wav");
            // Makes sure the first entry's file really is missing.
            File.Delete(strMissing);
            playlist pl = runningprogram.newPlaylist(strMissing, runningprogram.wav("pb_present.wav", 2));

            runningprogram.ui(() => pl.loop());
            Assert.True(runningprogram.waitFor(() => staticplayer.isLooping(), 2000));
            // The loop starts and then ends by itself within 3 seconds, because its first media
            // has no file.
            Assert.True(runningprogram.waitFor(() => !staticplayer.isLooping(), 3000));
            Assert.False(staticplayer.isPlaying());

            runningprogram.ui(() =>
            {
                // Focusing the second item makes the new loop start there, and that entry does
                // play.
                pl.listView.Items[1].Focused = true;
                pl.loop();
            });
            Assert.True(runningprogram.waitFor(() => staticplayer.isPlaying() && staticplayer.getLastPlayedMedia() == pl.listView.m_Medias[1], 3000));
            runningprogram.quiet();
        }
    }
}
