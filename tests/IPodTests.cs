/*
 * Drives the main window through its device export and device playlist jobs, with the
 * PARTYDJ_IPOD_FOLDER variable pointing at a temp folder that each test makes. start() deletes the
 * stored config and playlists and sets up the player as Program.Main would. run() then pumps the
 * window's message loop while a WinForms timer calls a list of step delegates in order. A step
 * that returns false is retried on the next tick, so a step can wait for a window to appear or
 * close. Menu clicks that open windows are posted with BeginInvoke so the current step returns and
 * a later step can act on the new window. Results are kept in locals and asserted only after the
 * window has closed and run has returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using partydj.myclass;
using syvovio.myclass;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// The iPod jobs as the main window runs them: Export playlist to iPod and Open iPod playlist,
    /// on the stand-in iPod folder named by PARTYDJ_IPOD_FOLDER.
    /// </summary>
    public class IPodTests
    {
        /// <summary>
        /// Including NonPublic lets field() reach the designer's private fields, such as menu items
        /// and dialog controls.
        /// </summary>
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// GetField returns null for a name that is not there, so a wrong name ends in a
        /// NullReferenceException at GetValue.
        /// </summary>
        static object field(object o, string strName)
        {
            return o.GetType().GetField(strName, ANY).GetValue(o);
        }

        /// <summary>
        /// The field must hold a ToolStripItem. PerformClick runs the handler at once, so a handler
        /// that shows a modal window does not return until that window closes.
        /// </summary>
        static void click(object o, string strName)
        {
            ((ToolStripItem)field(o, strName)).PerformClick();
        }

        /// <summary>
        /// A silent WAV of the given length in strFolder.
        /// </summary>
        static string wav(string strFolder, string strName, int nSeconds)
        {
            // makeWav returns the path of the file it wrote, and that path is passed straight
            // back.
            return MainFormFixture.makeWav(Path.Combine(strFolder, strName), nSeconds);
        }

        /// <summary>
        /// The folder is deleted with its contents and made again, so each test starts from an
        /// empty folder. Both tests use the partydj_ipod_device name, so each run wipes what the
        /// previous one left.
        /// </summary>
        static string folder(string strName)
        {
            string strFolder = Path.Combine(Path.GetTempPath(), strName);
            if (Directory.Exists(strFolder))
            {
                Directory.Delete(strFolder, true);
            }
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        /// <summary>
        /// Starts the main window as Program.Main does and runs the steps, one per timer tick once
        /// the window is up; a step returning false is tried again at the next tick. The window is
        /// closed after the last step or after 60 seconds.
        /// </summary>
        static void run(main m, List<Func<bool>> steps)
        {
            // This is the System.Windows.Forms Timer, so its ticks run on the thread that calls
            // Application.Run below. Steps can therefore touch controls directly.
            Timer t = new Timer();
            t.Interval = 300;
            DateTime start = DateTime.Now;
            int nStep = 0;
            // A step that pumps messages can let the timer fire again inside it. bBusy makes that
            // nested tick return at once, so a step never runs twice at the same time.
            bool bBusy = false;
            t.Tick += delegate
            {
                if (bBusy)
                {
                    return;
                }
                bBusy = true;
                if ((DateTime.Now - start).TotalSeconds > 60)
                {
                    // After 60 seconds the step index jumps to the end, so the window closes and
                    // the asserts report whatever was gathered by then.
                    nStep = steps.Count;
                }
                else if (m.Text.EndsWith("]") && nStep < steps.Count && steps[nStep]())
                {
                    // This line is reached only when the title ends with "]", which the test takes
                    // to mean the window is ready, and the current step returned true. At most one
                    // step advances per 300 ms tick.
                    nStep++;
                }
                if (nStep >= steps.Count)
                {
                    t.Stop();
                    // The open forms are copied first because closing a form changes
                    // Application.OpenForms during the loop. Other windows are closed before the
                    // main one.
                    foreach (Form f in new List<Form>(openForms()))
                    {
                        if (f != m)
                        {
                            f.Close();
                        }
                    }
                    // Closing m ends Application.Run below, and control goes back to the test.
                    m.Close();
                }
                bBusy = false;
            };
            t.Start();
            // Blocks until m closes, so the test's own thread is the UI thread for the whole run.
            Application.Run(m);
        }

        static List<Form> openForms()
        {
            // A copy is returned so callers can close forms while looping over it.
            List<Form> forms = new List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                forms.Add(f);
            }
            return forms;
        }

        /// <summary>
        /// Matches on the bare type name, without the namespace, and skips hidden forms. Null means
        /// the window is not shown yet, and the steps retry on null.
        /// </summary>
        static Form find(string strType)
        {
            foreach (Form f in openForms())
            {
                if (f.GetType().Name == strType && f.Visible)
                {
                    return f;
                }
            }
            return null;
        }

        static main start()
        {
            // With both files gone, settings.restore starts from defaults and the window opens no
            // saved playlists. File.Delete does nothing when a file is missing.
            File.Delete(Path.Combine(Application.StartupPath, "partydj.config"));
            File.Delete(Path.Combine(Application.StartupPath, "partydj.playlists"));
            myutility.initializeEvaluation();
            settings.restore();
            main m = new main();
            // Code that reads Program.m_MainForm gets this window.
            Program.m_MainForm = m;
            settings.m_strPlayer = "internal";
            // The internal BASS player is always used, whatever the restored settings name, and
            // the restored volume is applied to it.
            staticplayer.m_Player = new bassplayer();
            staticplayer.setVolume(settings.getVolume());
            return m;
        }

        [Fact]
        public void exportedPlaylistIsOfferedBackAndOpensWithSameMedia()
        {
            string strMusic = folder("partydj_ipod_music");
            string strIPod = folder("partydj_ipod_device");
            // The second file is 65 seconds long, which is why the duration check at the end
            // expects "01:05".
            string[] arrFiles = { wav(strMusic, "first.wav", 2), wav(strMusic, "second.wav", 65) };
            // The variable is set before the window starts, so the device jobs see the temp
            // folder.
            Environment.SetEnvironmentVariable("PARTYDJ_IPOD_FOLDER", strIPod);

            main m = start();
            partydj.mycontrol.playlist source = null;
            List<string> offered = new List<string>();
            partydj.mycontrol.playlist opened = null;
            List<Func<bool>> steps = new List<Func<bool>>();
            steps.Add(delegate
            {
                click(m, "newToolStripMenuItem");
                source = m.getActivePlaylist();
                // The title "Party" is the name that must later be offered back from the device.
                source.listView.m_Medias.m_strTitle = "Party";
                foreach (string strFile in arrFiles)
                {
                    media x = new media();
                    x.m_strPath = strFile;
                    source.listView.m_Medias.Add(x);
                    x.populate();
                    // VirtualListSize is raised once per added media, so it stays equal to
                    // m_Medias.Count.
                    source.listView.VirtualListSize++;
                }
                // The export opens the ipodtransfer window. Posting the click lets this step
                // return so the next step can find that window.
                m.BeginInvoke((MethodInvoker)delegate { click(m, "exportPlaylistToIPodToolStripMenuItem"); });
                return true;
            });
            steps.Add(delegate
            {
                // Returns false on every tick until the transfer window is visible.
                Form f = find("ipodtransfer");
                if (f == null)
                {
                    return false;
                }
                ((Button)field(f, "btnTransfer")).PerformClick();
                // The window is closed straight after the click. The byte comparison at the end
                // checks that the copy was finished by then.
                f.Close();
                return true;
            });
            steps.Add(delegate
            {
                // Posted for the same reason as the export click: it opens the ipodplaylists
                // window that the next step works on.
                m.BeginInvoke((MethodInvoker)delegate { click(m, "iPodPlaylistToolStripMenuItem"); });
                return true;
            });
            steps.Add(delegate
            {
                Form f = find("ipodplaylists");
                if (f == null)
                {
                    return false;
                }
                ListView lv = (ListView)field(f, "listViewPlaylists");
                foreach (ListViewItem item in lv.Items)
                {
                    // Every offered name is kept, so the assert can check that "Party" is the only
                    // one.
                    offered.Add(item.Text);
                }
                // "Party" must be among the names. Otherwise IndexOf gives -1 and the indexer
                // throws.
                lv.Items[offered.IndexOf("Party")].Selected = true;
                ((Button)field(f, "btnOpen")).PerformClick();
                return true;
            });
            steps.Add(delegate
            {
                // Waits until Open has closed the playlists window. The active playlist is then
                // the one that was opened.
                if (find("ipodplaylists") != null)
                {
                    return false;
                }
                opened = m.getActivePlaylist();
                return true;
            });
            run(m, steps);
            // Cleared so that later tests do not pick up the temp folder.
            Environment.SetEnvironmentVariable("PARTYDJ_IPOD_FOLDER", null);

            Assert.Equal(new[] { "Party" }, offered.ToArray());
            Assert.NotNull(opened);
            // The opened list must be a new tab, not the source playlist made active again.
            Assert.NotSame(source, opened);
            medias r = opened.listView.m_Medias;
            Assert.True(r.m_bIsIPod);
            Assert.Equal("Party", r.m_strTitle);
            Assert.Equal(2, r.Count);
            Assert.Equal(2, opened.listView.VirtualListSize);
            for (int i = 0; i < 2; i++)
            {
                media a = (media)source.listView.m_Medias[i];
                media b = (media)r[i];
                // Each opened media must point into the device folder and hold the same bytes as
                // its source file.
                Assert.StartsWith(strIPod, b.m_strPath);
                Assert.Equal(File.ReadAllBytes(a.m_strPath), File.ReadAllBytes(b.m_strPath));
                Assert.Equal(a.m_strTitle, b.m_strTitle);
                // The opened copy's duration equals the source duration rounded down. For example,
                // a source of 65.x seconds gives 65.
                Assert.Equal(Math.Floor(a.m_lDuration), b.m_lDuration);
                Assert.Equal(a.m_strDuration, b.m_strDuration);
            }
            // 65 seconds is shown as minutes and seconds, 01:05.
            Assert.Equal("01:05", ((media)r[1]).m_strDuration);
        }

        [Fact]
        public void noIPodOrCancelOpensNoPlaylist()
        {
            string strIPod = folder("partydj_ipod_device");
            // The device list file holds one tab-separated entry, a playlist named Empty. Later
            // the test expects exactly one item to be offered.
            File.WriteAllText(Path.Combine(strIPod, "ipod.txt"), "playlist\tEmpty\t\n");
            // Points at a subfolder that does not exist, so the first open finds no device.
            Environment.SetEnvironmentVariable("PARTYDJ_IPOD_FOLDER", Path.Combine(strIPod, "absent"));

            main m = start();
            int nTabs = -1, nTabsAfterNoIPod = -1, nTabsAfterCancel = -1;
            bool bMessage = false, bOffered = false;
            List<Func<bool>> steps = new List<Func<bool>>();
            steps.Add(delegate
            {
                // The tab count before any device job runs. Both later counts must equal it.
                nTabs = m.TabControl.TabPages.Count;
                m.BeginInvoke((MethodInvoker)delegate { click(m, "iPodPlaylistToolStripMenuItem"); });
                return true;
            });
            steps.Add(delegate
            {
                // The message box is the one form besides the main window.
                foreach (Form f in openForms())
                {
                    if (f != m && f.Visible)
                    {
                        bMessage = true;
                        f.Close();
                    }
                }
                // Keeps retrying until a window other than main has been seen and closed.
                return bMessage;
            });
            steps.Add(delegate
            {
                // Waits until the message window is really gone and only the main window is left.
                if (openForms().Count > 1)
                {
                    return false;
                }
                nTabsAfterNoIPod = m.TabControl.TabPages.Count;
                // The variable is switched to the real folder while the window is running. It is
                // read when the menu is clicked, so the manage command then finds the list file.
                Environment.SetEnvironmentVariable("PARTYDJ_IPOD_FOLDER", strIPod);
                m.BeginInvoke((MethodInvoker)delegate { click(m, "manageIPodPlaylistsToolStripMenuItem"); });
                return true;
            });
            steps.Add(delegate
            {
                Form f = find("ipodplaylists");
                if (f == null)
                {
                    return false;
                }
                bOffered = ((ListView)field(f, "listViewPlaylists")).Items.Count == 1;
                ((Button)field(f, "btnCancel")).PerformClick();
                return true;
            });
            steps.Add(delegate
            {
                if (find("ipodplaylists") != null)
                {
                    return false;
                }
                nTabsAfterCancel = m.TabControl.TabPages.Count;
                return true;
            });
            run(m, steps);
            Environment.SetEnvironmentVariable("PARTYDJ_IPOD_FOLDER", null);

            Assert.True(bMessage, "no iPod message");
            Assert.True(bOffered, "playlist offered");
            // Neither the missing device nor Cancel may add a tab.
            Assert.True(nTabs >= 1);
            Assert.Equal(nTabs, nTabsAfterNoIPod);
            Assert.Equal(nTabs, nTabsAfterCancel);
        }
    }
}
