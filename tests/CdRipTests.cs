using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using partydj.myclass;
using stubs.servers.freedb;
using Un4seen.Bass.AddOn.Cd;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// File > Rip audio CD (forms.cdrip) on a stand-in disc (a folder of WAV tracks) looked up on
    /// the freedb stand-in server.
    /// </summary>
    public class CdRipTests : IDisposable
    {
        private string m_strDir;
        private freedbserver m_Server;
        /// <summary>
        /// This field is static because the timer delegate in the static open counts the message
        /// boxes it closes. Tests reset it to 0 before relying on it.
        /// </summary>
        private static int m_nMessages;

        public CdRipTests()
        {
            // The "N" GUID gives each test instance its own folder, so tests share no tracks or
            // database entries.
            m_strDir = Path.Combine(Path.GetTempPath(), "partydj_cdrip_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_strDir, "disc"));
            Directory.CreateDirectory(Path.Combine(m_strDir, "db"));
            Directory.CreateDirectory(Path.Combine(m_strDir, "rip"));
            Environment.SetEnvironmentVariable(BassCd.FOLDER_VARIABLE, Path.Combine(m_strDir, "disc"));

            int nPort = MainFormFixture.freePort();
            m_Server = new freedbserver(nPort, Path.Combine(m_strDir, "db"));
            m_Server.start();

            // as Program.Main: the main window, then the player (which sets BASS up)
            if (Program.m_MainForm == null)
            {
                // The main window is built only by the first instance in the process; later
                // instances reuse it. Reading Handle creates the window handle before the player
                // is made, in the order the comment above gives for Program.Main.
                Program.m_MainForm = new main();
                IntPtr h = Program.m_MainForm.Handle;
                staticplayer.m_Player = new syvovio.myclass.bassplayer();
                Program.m_MainForm.Show();
                Application.DoEvents();
            }
            // This is set on every construction because each instance's server has a new port.
            main.m_Options.FreeDBServer = "127.0.0.1:" + nPort;
        }

        public void Dispose()
        {
            // Errors from the delete are swallowed, for example a file still in use, so a failed
            // cleanup never fails a test.
            m_Server.stop();
            Environment.SetEnvironmentVariable(BassCd.FOLDER_VARIABLE, null);
            try
            {
                Directory.Delete(m_strDir, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A 44.1 kHz 16-bit stereo track of the given number of CD frames (1/75 s).
        /// </summary>
        void writeTrack(string strName, int nFrames)
        {
            // 2352 bytes per frame is 176400 bytes/s (44100 × 2 channels × 2 bytes) divided by 75.
            // For example, 150 frames give 352800 bytes, which is 2 s.
            int nBytes = nFrames * 2352;
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(m_strDir, "disc", strName))))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts what follows it: 4 bytes of "WAVE", 24 bytes of fmt chunk
                // (8 header + 16 body) and 8 bytes of data header, so 36 plus the samples.
                w.Write(36 + nBytes);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // The fmt body is PCM (1), 2 channels, 44100 Hz, 176400 bytes/s, block align 4 and
                // 16 bits, which matches the 2352-byte frames above.
                w.Write(16);
                w.Write((short)1);
                w.Write((short)2);
                w.Write(44100);
                w.Write(44100 * 4);
                w.Write((short)4);
                w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(nBytes);
                byte[] data = new byte[nBytes];
                // The samples follow a repeating byte pattern, (i * 7) truncated to a byte, rather
                // than all zeros.
                for (int i = 0; i < nBytes; i++)
                    data[i] = (byte)(i * 7);
                w.Write(data);
            }
        }

        void writeEntry(string strCategory, string strId, string strTitle, params string[] arrTracks)
        {
            // Each entry is one file named by the disc ID inside its category folder. The same ID
            // written in two categories gives two matches, as
            // severalMatchesFillTheListFromTheChosenEntry relies on.
            Directory.CreateDirectory(Path.Combine(m_strDir, "db", strCategory));
            // The tests expect DTITLE to be split at " / " into artist and album, and DYEAR and
            // DGENRE to end up in the ripped files' tags.
            StringBuilder sb = new StringBuilder("# xmcd\n#\nDISCID=" + strId + "\nDTITLE=" + strTitle + "\nDYEAR=1999\nDGENRE=Jazz\n");
            for (int i = 0; i < arrTracks.Length; i++)
                sb.Append("TTITLE" + i + "=" + arrTracks[i] + "\n");
            File.WriteAllText(Path.Combine(m_strDir, "db", strCategory, strId), sb.ToString());
        }

        static T field<T>(object o, string strName)
        {
            // Only non-public instance fields are searched. If the name is not found, GetField
            // returns null and the call throws NullReferenceException.
            return (T)o.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Shows the rip dialog as the menu does (but not modal), answering the dialogs it opens:
        /// message boxes are closed, the choice dialog gets its row nChoice (then chosen runs).
        /// </summary>
        static forms.cdrip open(int nChoice, Action<forms.cdrip> work, Action chosen = null)
        {
            // This is a Windows Forms timer, so it ticks on the UI thread, including inside the
            // modal loops of the dialogs that cdrip opens.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // Only one form is handled per tick, followed by an immediate return. A second
                // pop-up is handled 100 ms later, and closing a form never changes OpenForms while
                // it is being enumerated.
                foreach (Form f in Application.OpenForms)
                {
                    if (f is DLGSelectQueryResult)
                    {
                        ListBox lb = field<ListBox>(f, "listBoxResults");
                        lb.SelectedIndex = nChoice;
                        // chosen runs after the row is picked but before OK, so a test can change
                        // the database between the listing and the read of the chosen entry.
                        chosen?.Invoke();
                        field<Button>(f, "buttonOK").PerformClick();
                        return;
                    }
                    // Message boxes are recognised only by their type name containing
                    // "MessageBox".
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        m_nMessages++;
                        f.Close();
                        return;
                    }
                }
            };
            t.Start();
            // The form is shown without being modal, so work runs on this thread right after Show
            // and DoEvents.
            forms.cdrip form = new forms.cdrip();
            try
            {
                form.Show();
                Application.DoEvents();
                work(form);
            }
            finally
            {
                // The timer is stopped and the form closed even if work throws. The returned form
                // is therefore already disposed, and callers only read its fields.
                t.Stop();
                form.Close();
                form.Dispose();
            }
            return form;
        }

        [Fact]
        public void rippingTwoTrackDiscWritesTaggedFilesInChosenLayout()
        {
            // 2 s and 1 s: starts 150 and 300, lead-out 375 frames (5 s)
            writeTrack("01.wav", 150);
            writeTrack("02.wav", 75);
            // The ID follows from the tracks above: start seconds 2 and 4 have digit sums adding
            // to 6 (06). Playing time is lead-out 5 s minus first start 2 s = 3 s (0003), with 2
            // tracks (02).
            writeEntry("jazz", "06000302", "Some Band / First: Album", "Intro", "Outro/\"Reprise\"*");
            settings.m_strRipFolder = Path.Combine(m_strDir, "rip");
            settings.m_bRipCreateFolders = true;

            open(0, delegate(forms.cdrip form)
            {
                ListView lv = field<ListView>(form, "listView");
                Assert.Equal(2, lv.Items.Count);
                Assert.Equal("Intro", lv.Items[0].SubItems[1].Text);
                Assert.Equal("Some Band", lv.Items[0].SubItems[3].Text);
                // 150 frames / 75 = 2 s, shown as 00:02.
                Assert.Equal("00:02", lv.Items[0].SubItems[4].Text);
                field<Button>(form, "btnBurn").PerformClick();
            });

            // m_bRipCreateFolders gives the rip/artist/album layout. Characters not allowed in
            // file names become '-', so "First: Album" becomes "First- Album". In the second title
            // the '/', both '"' and the '*' each become '-', giving "Outro--Reprise--".
            string strAlbum = Path.Combine(m_strDir, "rip", "Some Band", "First- Album");
            string[] arrTitles = { "Intro", "Outro--Reprise--" };
            for (int i = 0; i < 2; i++)
            {
                string strFile = Path.Combine(strAlbum, arrTitles[i] + ".wma");
                Assert.True(File.Exists(strFile), strFile);
                using (TagLib.File f = TagLib.File.Create(strFile))
                {
                    // Tags keep the raw title; only the file name is changed.
                    Assert.Equal(i == 0 ? "Intro" : "Outro/\"Reprise\"*", f.Tag.Title);
                    Assert.Equal("First: Album", f.Tag.Album);
                    Assert.Equal("Some Band", f.Tag.FirstPerformer);
                    Assert.Equal("Jazz", f.Tag.FirstGenre);
                    Assert.Equal(1999u, f.Tag.Year);
                }
            }
            // The ripped tracks also land in the active playlist, which is titled with the artist.
            mycontrol.playlist p = Program.m_MainForm.getActivePlaylist();
            Assert.Equal("Some Band", p.listView.m_Medias.m_strTitle);
            Assert.Equal(2, p.listView.m_Medias.Count);
        }

        /// <summary>
        /// Lets the dialog's status timer (1 s) run for a while.
        /// </summary>
        static void wait(int nMilliseconds)
        {
            // Polling with DoEvents keeps both the dialog's timer and open's answering timer
            // ticking while the test waits.
            DateTime dtmEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
            while (DateTime.Now < dtmEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void ejectAsksForADiscOnceAndClosingTheDoorReloads()
        {
            writeTrack("01.wav", 75);
            writeEntry("rock", "02000101", "Solo / Single", "Only");
            open(0, delegate(forms.cdrip form)
            {
                Button eject = field<Button>(form, "btnEject");
                m_nMessages = 0;
                eject.PerformClick();
                // 3.5 s covers several ticks of the 1 s status timer, yet exactly one message box
                // asking for a disc is expected.
                wait(3500);
                Assert.True(BassCd.BASS_CD_DoorIsOpen(0));
                Assert.Equal(1, m_nMessages);

                // The list is emptied so that the single row expected after the second click must
                // come from the reload when the door closes.
                field<ListView>(form, "listView").Items.Clear();
                eject.PerformClick();
                wait(2500);
                Assert.False(BassCd.BASS_CD_DoorIsOpen(0));
                Assert.Single(field<ListView>(form, "listView").Items);
            });
        }

        [Fact]
        public void discIdOfKnownTrackLengthsIsTheCddbOne()
        {
            // 10 s and 5 s: starts 150 (2 s) and 900 (12 s), lead-out 1275 frames (17 s);
            // digit sums 2 + 3, 15 s played, 2 tracks
            writeTrack("a.wav", 750);
            writeTrack("b.wav", 375);
            open(0, delegate(forms.cdrip form)
            {
                // The expected text is the ID, then the track count, then the start frames, then
                // the lead-out in seconds. 0x0f is the 15 s played.
                Assert.Equal("05000f02 2 150 900 17", field<string>(form, "m_strLastID"));
            });
        }

        [Fact]
        public void oneTrackDiscIsListed()
        {
            writeTrack("01.wav", 75);
            writeEntry("rock", "02000101", "Solo / Single", "Only");
            forms.cdrip closed = open(0, delegate(forms.cdrip form)
            {
                ListView lv = field<ListView>(form, "listView");
                Assert.Single(lv.Items);
                Assert.Equal("Only", lv.Items[0].SubItems[1].Text);
            });
            // Once closed, the drive is no longer polled.
            Label status = field<Label>(closed, "lblStatus");
            // The label is blanked and left for more than one 1 s tick; it must still be blank, so
            // no poll wrote to it after the dialog closed.
            status.Text = "";
            wait(1500);
            Assert.Equal("", status.Text);
        }

        [Fact]
        public void discMissingFromTheDatabaseListsNoRows()
        {
            // No entry is written, so the lookup finds no match for this disc.
            writeTrack("01.wav", 75);
            open(0, form => Assert.Empty(field<ListView>(form, "listView").Items));
        }

        [Fact]
        public void severalMatchesFillTheListFromTheChosenEntry()
        {
            writeTrack("01.wav", 75);
            writeEntry("misc", "02000101", "Wrong / Pick", "No");
            writeEntry("rock", "02000101", "Solo / Single", "Only");
            // Row 1 of the choice dialog is expected to be the rock entry, whose album and track
            // fill the list.
            open(1, delegate(forms.cdrip form)
            {
                ListView lv = field<ListView>(form, "listView");
                Assert.Equal("Only", lv.Items[0].SubItems[1].Text);
                Assert.Equal("Single", lv.Items[0].SubItems[2].Text);
            });
        }

        [Fact]
        public void entryGoneWhenReadIsReportedOnceAndTheDialogStaysOpen()
        {
            writeTrack("01.wav", 75);
            writeEntry("misc", "02000101", "Wrong / Pick", "No");
            writeEntry("rock", "02000101", "Solo / Single", "Only");
            m_nMessages = 0;
            // The rock entry is deleted after it is chosen and before OK, so reading it fails. One
            // message box is expected, the dialog stays visible and the list stays empty.
            open(1, delegate(forms.cdrip form)
            {
                Assert.Equal(1, m_nMessages);
                Assert.True(form.Visible);
                Assert.Empty(field<ListView>(form, "listView").Items);
            }, () => File.Delete(Path.Combine(m_strDir, "db", "rock", "02000101")));
        }
    }
}
