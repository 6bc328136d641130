using System;
using System.Reflection;
using System.Windows.Forms;
using partydj.forms;
using partydj.myclass;
using stubs.servers.central;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// The central service (presence, World Central, chat, update check) through the program's own
    /// main form, World Central and chat windows, against the stand-in server on a loopback port.
    /// </summary>
    public class CentralTests : IDisposable
    {
        centralserver m_Server;
        main m_Main;

        static object call(object o, string strMethod, params object[] args)
        {
            // The method is looked up by name alone, so an overloaded name throws
            // AmbiguousMatchException and a missing one gives null and a NullReferenceException.
            return o.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        static object field(object o, string strField)
        {
            return o.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        void start(string strVersion)
        {
            m_Server = new centralserver(MainFormFixture.freePort(), strVersion);
            m_Main = new main();
            m_Main.m_pc.Url = m_Server.Url;
            m_Main.m_pc.Timeout = 5000;
            Program.m_MainForm = m_Main;
            main.m_Options.TheCentralNickName = "Alice";
            main.m_Options.TheCentralCountryCity = "Zagreb";
        }

        public void Dispose()
        {
            // The static is cleared first so later tests never reach this disposed form.
            Program.m_MainForm = null;
            if (m_Main != null)
            {
                m_Main.Dispose();
            }
            if (m_Server != null)
            {
                m_Server.stop();
            }
        }

        [Fact]
        public void announcedUserAndItsMediaAppearInWorldCentral()
        {
            start("9.3.0.1");
            // The announcement at start, then the report of the media being played.
            m_Main.m_pc.addCurrentMedia3("other-uid", "Relaxing...", "Bob", "Split", "", "9001");
            media m = new media();
            m.m_strDisplay = "Artist - Song";
            m.m_bProcessed = true;
            // The private static last-played media is set so that
            // setCurrentPlayingMediaToTheCentral has something to report. It is cleared again
            // before the asserts, so a failure does not leave it set for other tests.
            typeof(staticplayer).GetField("m_LastPlayedMedia", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, m);
            main.m_Options.TheCentralShowAudio = true;
            call(m_Main, "setCurrentPlayingMediaToTheCentral");

            worldcentral wc = new worldcentral();
            ListView lv = (ListView)field(wc, "listViewUsers");
            ListViewItem mine = null;
            // The check retries for up to 50 × 100 ms = 5 s, re-reading the list each time. It
            // stops as soon as this program's UID row shows the song.
            for (int i = 0; i < 50 && mine == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
                wc.populate();
                foreach (ListViewItem item in lv.Items)
                {
                    // Rows carry the user's UID in Tag. SubItems[2] holds the media text.
                    if ((string)item.Tag == Program.m_UID.ToString() && item.SubItems[2].Text == "Artist - Song")
                    {
                        mine = item;
                    }
                }
            }
            typeof(staticplayer).GetField("m_LastPlayedMedia", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Assert.NotNull(mine);
            Assert.Equal("Alice", mine.Text);
            Assert.Equal("Zagreb", mine.SubItems[1].Text);
            Assert.Equal(2, lv.Items.Count);
            wc.Dispose();
        }

        [Fact]
        public void chatMessageToUidIsWhatThatUidsPollReturns()
        {
            start("9.3.0.1");
            chat c = new chat();
            c.m_strChattingWithPartyDJUID = "other-uid";
            ((TextBox)field(c, "textBoxMessage")).Text = "hello there";
            // The message is sent as this program's UID to "other-uid".
            call(c, "sendMessage");

            string strFromUID = "", strFromNickname = "", strFromLocation = "";
            // Polling as "other-uid" returns the text, and the ref arguments receive the sender's
            // UID, nickname and location.
            string strMessage = m_Main.m_pc.getChatMessage("other-uid", ref strFromUID, ref strFromNickname, ref strFromLocation);
            Assert.Equal("hello there", strMessage);
            Assert.Equal(Program.m_UID.ToString(), strFromUID);
            Assert.Equal("Alice", strFromNickname);
            Assert.Equal("Zagreb", strFromLocation);
            // Nothing more waiting: an empty message, which the chat poll takes as none.
            Assert.Equal("", m_Main.m_pc.getChatMessage("other-uid", ref strFromUID, ref strFromNickname, ref strFromLocation));
            c.Dispose();
        }

        /// <summary>
        /// Runs Help>Check for update and gives the text of the message box it shows, closed with
        /// its last button (No on the download question).
        /// </summary>
        string checkForUpdateMessage()
        {
            // strShown stays null if no box ever opens, and the Contains asserts then fail.
            string strShown = null;
            Timer t = new Timer();
            t.Interval = 200;
            // The timer ticks inside the message box's modal loop. Any open form other than the
            // main form is taken as the box, and all its non-public string fields are joined with
            // newlines so callers can search the text.
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f == m_Main)
                    {
                        continue;
                    }
                    strShown = "";
                    foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    {
                        if (fi.FieldType == typeof(string))
                        {
                            strShown += fi.GetValue(f) + "\n";
                        }
                    }
                    // The timer is stopped before the click so the closing box cannot be handled
                    // twice.
                    t.Stop();
                    Button last = null;
                    foreach (Control b in f.Controls)
                    {
                        if (b is Button)
                        {
                            last = (Button)b;
                        }
                    }
                    // If the form has no Button, last stays null and this throws.
                    last.PerformClick();
                    return;
                }
            };
            t.Start();
            // checkForUpdate runs on this thread and returns only after the box has been answered.
            call(m_Main, "checkForUpdate", false);
            t.Stop();
            return strShown;
        }

        [Fact]
        public void updateCheckReportsNewerVersionOnlyWhenServerHasOne()
        {
            start("9.4.0.0");
            Assert.Contains("new version", checkForUpdateMessage());
            // The first server is stopped and a new one started on a fresh port, with the client
            // redirected to it.
            m_Server.stop();
            m_Server = new centralserver(MainFormFixture.freePort(), Program.m_strVersion);
            m_Main.m_pc.Url = m_Server.Url;
            Assert.Contains("up-to-date", checkForUpdateMessage());
        }
    }
}
