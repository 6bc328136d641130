/*
 * Starts the main window with the same steps as Program.Main, runs its message loop on the test
 * thread until a timer has read the window's state, created one more playlist tab and closed the
 * window, then checks what was gathered. The config file is deleted at the start, so its existence
 * after Application.Run returns shows that closing the window stored the settings.
 */
using System.IO;
using System.Windows.Forms;
using partydj.myclass;
using syvovio.myclass;
using Xunit;

namespace partydj.tests
{
    public class StartTests
    {
        [Fact]
        public void mainWindowStartsAsProgramMainDoesAndClosingStoresSettings()
        {
            string strConfig = Path.Combine(Application.StartupPath, "partydj.config");
            File.Delete(strConfig);

            // The same steps as Program.Main.
            myutility.initializeEvaluation();
            settings.restore();
            // Built before any player is set, in the order Program.Main uses.
            main m = new main();
            Program.m_MainForm = m;
            settings.m_strPlayer = "internal";
            staticplayer.m_Player = new bassplayer();
            staticplayer.setVolume(settings.getVolume());

            string strTitle = null;
            int nTabs = 0, nTabsAfterNew = 0, nMenus = 0;
            object tag = null;
            partydj.mycontrol.playlist newPlaylist = null;
            Timer t = new Timer();
            t.Interval = 250;
            System.DateTime start = System.DateTime.Now;
            // Every 250 ms the tick returns until the title ends with "]" or 20 seconds have
            // passed; the asserts then report a title that never got its suffix.
            t.Tick += delegate
            {
                // The title is set once idle processing has seen the player's status.
                if (!m.Text.EndsWith("]") && (System.DateTime.Now - start).TotalSeconds < 20)
                {
                    return;
                }
                t.Stop();
                strTitle = m.Text;
                nTabs = m.TabControl.TabPages.Count;
                tag = m.TabControl.TabPages[0].Tag;
                nMenus = m.menuStrip.Items.Count;
                // The New menu item is a private field, read through reflection.
                ToolStripMenuItem newMenu = (ToolStripMenuItem)typeof(main).GetField("newToolStripMenuItem",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m);
                newMenu.PerformClick();
                nTabsAfterNew = m.TabControl.TabPages.Count;
                newPlaylist = (partydj.mycontrol.playlist)m.TabControl.SelectedTab.Tag;
                // Closing the window ends Application.Run, so the asserts below run after the
                // message loop.
                m.Close();
            };
            t.Start();
            Application.Run(m);

            Assert.StartsWith("PartyDJ Shareware [", strTitle);
            Assert.EndsWith(" days left]", strTitle);
            Assert.True(nTabs >= 1, "tabs");
            Assert.IsType<partydj.mycontrol.playlist>(tag);
            // The menu strip is expected to hold exactly 8 top-level items.
            Assert.Equal(8, nMenus);
            Assert.Equal(nTabs + 1, nTabsAfterNew);
            Assert.True(File.Exists(strConfig), "config");
            // the new list's tag scanner ends with the window, so the process can end
            Assert.True(newPlaylist.m_bInfoScannerShouldDie, "tag scanner stopped");
        }
    }
}
