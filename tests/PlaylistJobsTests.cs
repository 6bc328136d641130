/*
 * Each test opens the main window through MainFormFixture in a using block, which is disposed at
 * the end. It makes its files in folders from MainFormFixture.makeFolder, then runs menu commands
 * by their private field names with click(). Windows the commands open are answered by callbacks
 * given to MainFormFixture.whenShown before the click, and file dialogs by answerFileDialog.
 * Results are read from playlist.listView.m_Medias and VirtualListSize, and from the header groups
 * that hold each list. Settings such as patterns and folders are static, so a value one test sets
 * stays set.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using partydj.mycontrol;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// The playlist jobs (playlists, adding media, import and export, editing, finding, the
    /// library, the scheduler and the media tools) run through the main form's menus and the
    /// playlist control, on files the tests make.
    /// </summary>
    public class PlaylistJobsTests
    {
        static void click(main f, string strField)
        {
            // The field is looked up on main's type, so the menu item must be declared there.
            FieldInfo fi = typeof(main).GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            ((ToolStripItem)fi.GetValue(f)).PerformClick();
            // Processes queued messages, so work the handler posted is done before the asserts
            // run.
            Application.DoEvents();
        }

        static media addWav(playlist p, string strPath)
        {
            media m = new media();
            // Each call writes a 2-second WAV at the given path and reads it before adding it to
            // the playlist.
            m.m_strPath = MainFormFixture.makeWav(strPath, 2);
            m.populateFromPath();
            p.add(m, false, false, false);
            return m;
        }

        [Fact]
        public void savedPlaylistIsReopenedAtNextStartAndCloseAllLetsLibraryReopen()
        {
            string strDir = MainFormFixture.makeFolder("j02");
            string strPdj = Path.Combine(strDir, "party.pdj");
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                addWav(p, Path.Combine(strDir, "a.wav"));
                // store returns true when the playlist has been written to the .pdj file.
                Assert.True(p.store(strPdj));
            }
            // A second fixture, built with false, acts as the next start. The saved playlist must
            // come back as the active one, with its path and its single media.
            using (MainFormFixture fx = new MainFormFixture(false))
            {
                playlist p = fx.m_Main.getActivePlaylist();
                Assert.Equal(strPdj, p.getPath());
                Assert.Single(p.listView.m_Medias);

                click(fx.m_Main, "closeAllToolStripMenuItem");
                // Close All leaves no active playlist and an empty m_arrMedias.
                Assert.Null(fx.m_Main.getActivePlaylist());
                Assert.Empty(fx.m_Main.m_arrMedias);

                click(fx.m_Main, "openLibraryPlaylistToolStripMenuItem");
                // The library can be opened again after everything has been closed.
                Assert.True(fx.m_Main.getActivePlaylist().listView.m_Medias.m_bIsLibrary);
            }
        }

        [Fact]
        public void saveCommandsWithNoPlaylistOpenAndSaveAllOverSeveralGroups()
        {
            string strDir = MainFormFixture.makeFolder("saveall");
            using (MainFormFixture fx = new MainFormFixture())
            {
                click(fx.m_Main, "closeAllToolStripMenuItem");
                // With no playlist open, these commands must simply return.
                foreach (string strItem in new string[] { "saveAsToolStripMenuItem", "rescanInfoToolStripMenuItem", "saveAllToolStripMenuItem" })
                    click(fx.m_Main, strItem);

                // groups 2 and 3 hold a list each, group 1 none; each header shows its own list
                Control[] arrGroups = new Control[] { null, MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup1"), MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup2"), MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup3") };
                // Two lands in group 2 once the split is turned on. Group 3 is then made current,
                // so Three is created there.
                playlist p2 = fx.m_Main.createNewForm("", "Two");
                click(fx.m_Main, "splitVerticallyToolStripMenuItem");
                fx.m_Main.setPlaylistGroupIcon((ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup)arrGroups[3]);
                playlist p3 = fx.m_Main.createNewForm("", "Three");
                Assert.True(p2.store(Path.Combine(strDir, "two.pdj")) && p3.store(Path.Combine(strDir, "three.pdj")));
                // Group 1's header text while it holds no list.
                string strEmpty = arrGroups[1].Text;
                fx.m_Main.setPlaylistGroupIcon((ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup)arrGroups[2]);
                click(fx.m_Main, "saveAllToolStripMenuItem");
                // After Save All, group 1 keeps its empty text and groups 2 and 3 show their own
                // titles, not the active list's title.
                Assert.Equal(new string[] { strEmpty, p2.listView.m_Medias.m_strTitle, p3.listView.m_Medias.m_strTitle }, new string[] { arrGroups[1].Text, arrGroups[2].Text, arrGroups[3].Text });
            }
        }

        [Fact]
        public void playlistMovesBetweenPanelsInEachLayout()
        {
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                click(fx.m_Main, "splitVerticallyToolStripMenuItem");
                // A playlist sits in a panel inside its header group, so its grandparent shows
                // which group holds it.
                Assert.Same(MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup2"), p.Parent.Parent);

                fx.m_Main.focusPlaylist(p);
                // moveActivePlaylist is private and moves the focused playlist to the other group.
                typeof(main).GetMethod("moveActivePlaylist", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fx.m_Main, null);
                Assert.Same(MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup3"), p.Parent.Parent);

                click(fx.m_Main, "turnSplitOffToolStripMenuItem");
                // Turning the split off brings the list back into group 1.
                Assert.Same(MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup1"), p.Parent.Parent);

                // one panel after either two-panel layout shows the lists (and their menus)
                foreach (string strLayout in new string[] { "splitVerticallyToolStripMenuItem", "splitHorizontalyToolStripMenuItem" })
                {
                    click(fx.m_Main, strLayout);
                    click(fx.m_Main, "turnSplitOffToolStripMenuItem");
                    Assert.NotNull(fx.m_Main.getActivePlaylist());
                }
            }
        }

        /// <summary>
        /// Clicks group n's "create a new playlist" link where its text is drawn, after checking
        /// that nothing in the group covers that spot.
        /// </summary>
        static void clickNewPlaylistLink(main f, int n)
        {
            // Each group has its own link field, named kryptonLinkLabel followed by the group
            // number.
            LinkLabel link = MainFormFixture.field<LinkLabel>(f, "kryptonLinkLabel" + n);
            // A point 4 pixels in and half a font height down, which is on the link's text.
            Point pt = new Point(4, link.Font.Height / 2);
            // GetChildAtPoint uses the parent's coordinates. It must return the link itself, so
            // this fails when another control covers that spot.
            Assert.Same(link, link.Parent.GetChildAtPoint(new Point(link.Left + pt.X, link.Top + pt.Y)));
            foreach (string strEvent in new string[] { "OnMouseDown", "OnMouseUp" })
                typeof(LinkLabel).GetMethod(strEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
            Application.DoEvents();
        }

        [Fact]
        public void emptiedGroupShowsItsLinkAndTheLinkCreatesAPlaylistThere()
        {
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                click(fx.m_Main, "splitHorizontalyToolStripMenuItem");
                fx.m_Main.focusPlaylist(p);
                MethodInfo move = typeof(main).GetMethod("moveActivePlaylist", BindingFlags.Instance | BindingFlags.NonPublic);
                // over to group 2 and back: group 2 is emptied, and group 1's link was sent to the back
                move.Invoke(fx.m_Main, null);
                move.Invoke(fx.m_Main, null);
                Assert.Same(MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup1"), p.Parent.Parent);
                // Group 2's link must create the new playlist in group 2.
                clickNewPlaylistLink(fx.m_Main, 2);
                Assert.Same(MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup2"), fx.m_Main.getActivePlaylist().Parent.Parent);

                click(fx.m_Main, "turnSplitOffToolStripMenuItem");
                click(fx.m_Main, "closeAllToolStripMenuItem");
                // After Close All in the one-panel layout, group 1's link creates the list in
                // group 1.
                clickNewPlaylistLink(fx.m_Main, 1);
                Assert.Same(MainFormFixture.field<Control>(fx.m_Main, "kryptonHeaderGroup1"), fx.m_Main.getActivePlaylist().Parent.Parent);
            }
        }

        [Fact]
        public void folderImportExpandsCueSheetAndRadioStationComesFromLocationForm()
        {
            string strDir = MainFormFixture.makeFolder("j03");
            MainFormFixture.makeWav(Path.Combine(strDir, "Band", "Record", "01 - One.wav"), 1);
            MainFormFixture.makeWav(Path.Combine(strDir, "live.wav"), 300);
            // The cue's INDEX values are minutes:seconds:frames. Song starts at 01:40:00, which is
            // 100 seconds into the 300-second file.
            File.WriteAllText(Path.Combine(strDir, "live.cue"),
                "TITLE \"Live\"\r\nFILE \"live.wav\" WAVE\r\n  TRACK 01 AUDIO\r\n    TITLE \"Intro\"\r\n    PERFORMER \"Band\"\r\n    INDEX 01 00:00:00\r\n" +
                "  TRACK 02 AUDIO\r\n    TITLE \"Song\"\r\n    PERFORMER \"Band\"\r\n    INDEX 01 01:40:00\r\n");
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                // Only .wav and .cue files are imported.
                settings.m_strPatterns = "*.wav;*.cue";
                p.importFolder(strDir);
                medias ms = p.listView.m_Medias;
                // The folder import yields four entries in all, and VirtualListSize must match.
                Assert.Equal(4, ms.Count);
                Assert.Equal(4, p.listView.VirtualListSize);
                media intro = ms.Cast<media>().Single(x => x.m_strTitle == "Intro");
                media song = ms.Cast<media>().Single(x => x.m_strTitle == "Song");
                Assert.Equal(100, intro.m_lDuration);
                Assert.Equal(100, song.m_lStartPosition);
                // Intro runs from 0 to 100 seconds, giving a duration of 100. Song starts at 100
                // and runs to the file's end at 300, giving a duration of 200.
                Assert.Equal(200, song.m_lDuration);

                // Registered before the click. The callback fills the location form and returns
                // false for any other form.
                MainFormFixture.whenShown(delegate(Form f)
                {
                    if (!(f is partydj.forms.location))
                        return false;
                    MainFormFixture.field<TextBox>(f, "txtUrl").Text = "http://127.0.0.1:1/stream";
                    MainFormFixture.field<TextBox>(f, "txtName").Text = "Party FM";
                    MainFormFixture.field<Button>(f, "btnOK").PerformClick();
                    return true;
                });
                click(fx.m_Main, "internetRadioStationToolStripMenuItem");
                // The station is appended after the four imported entries, so it sits at index 4.
                media radio = ms[4] as media;
                Assert.True(radio.m_bIsRadioStation);
                Assert.Equal("Party FM", radio.m_strRadioStation);
            }
        }

        [Fact]
        public void winampListsImportAndPlaylistExportsToHtmlAndMail()
        {
            string strDir = MainFormFixture.makeFolder("j04");
            MainFormFixture.makeWav(Path.Combine(strDir, "a.wav"), 1);
            MainFormFixture.makeWav(Path.Combine(strDir, "b.wav"), 1);
            // The m3u holds one relative file and one URL, and the pls holds one absolute file, so
            // three entries are expected.
            File.WriteAllText(Path.Combine(strDir, "list.m3u"), "#EXTM3U\r\n#EXTINF:1,A\r\na.wav\r\nhttp://127.0.0.1:1/radio\r\n");
            File.WriteAllText(Path.Combine(strDir, "list.pls"), "[playlist]\r\nFile1=" + Path.Combine(strDir, "b.wav") + "\r\nTitle1=B\r\nNumberOfEntries=1\r\n");
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                Assert.True(p.importWinAmpList(Path.Combine(strDir, "list.m3u")));
                Assert.True(p.importWinAmpList(Path.Combine(strDir, "list.pls")));
                medias ms = p.listView.m_Medias;
                Assert.Equal(3, ms.Count);
                // The URL line becomes a radio station entry.
                Assert.True(((media)ms[1]).m_bIsRadioStation);
                Assert.Equal(Path.Combine(strDir, "b.wav"), ((media)ms[2]).m_strPath);

                // The file answer is set before the click, so the save dialog the export opens
                // gets the .htm path.
                MainFormFixture.answerFileDialog(Path.Combine(strDir, "party.htm"));
                click(fx.m_Main, "exportPlaylistToolStripMenuItem");
                string strHtml = File.ReadAllText(Path.Combine(strDir, "party.htm"));
                // The page must contain a cell holding 3 and a cell reading radio.
                Assert.Contains("<td>3</td>", strHtml);
                Assert.Contains("<td>radio</td>", strHtml);

                // The focused first media is the one the mail is about, so a.wav must appear in
                // it.
                p.listView.Items[0].Focused = true;
                MainFormFixture.whenShown(delegate(Form f)
                {
                    if (!(f is partydj.forms.sendemail))
                        return false;
                    MainFormFixture.field<TextBox>(f, "txtFrom").Text = "dj@example.com";
                    MainFormFixture.field<TextBox>(f, "txtTo").Text = "guest@example.com";
                    // Set inside the callback, before btnSave, so the file dialog that Save opens
                    // receives the .eml path.
                    MainFormFixture.answerFileDialog(Path.Combine(strDir, "a.eml"));
                    MainFormFixture.field<Button>(f, "btnSave").PerformClick();
                    return true;
                });
                click(fx.m_Main, "sendByEmailToolStripMenuItem");
                string strMail = File.ReadAllText(Path.Combine(strDir, "a.eml"));
                Assert.Contains("guest@example.com", strMail);
                Assert.Contains("a.wav", strMail);
            }
        }

        [Fact]
        public void editCommandsCopyPasteRemoveSortAndRandomize()
        {
            string strDir = MainFormFixture.makeFolder("j05");
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                media c = addWav(p, Path.Combine(strDir, "c", "3 - c.wav"));
                media a = addWav(p, Path.Combine(strDir, "a", "1 - a.wav"));
                media b = addWav(p, Path.Combine(strDir, "b", "2 - b.wav"));
                File.SetLastWriteTime(a.m_strPath, new System.DateTime(2001, 1, 1));
                File.SetLastWriteTime(b.m_strPath, new System.DateTime(2002, 1, 1));
                // Folder names, numbered file names and write times all agree on a, b, c, so the
                // expected order holds whatever key the sort uses.
                File.SetLastWriteTime(c.m_strPath, new System.DateTime(2003, 1, 1));
                medias ms = p.listView.m_Medias;

                // The media were added as c, a, b, and this item puts them in a, b, c order.
                click(fx.m_Main, "toolStripMenuItem18");
                Assert.Equal(new object[] { a, b, c }, ms.ToArray());
                // The first click of this item leaves a, b, c. The second reverses it to c, b, a.
                click(fx.m_Main, "toolStripMenuItem20");
                Assert.Equal(new object[] { a, b, c }, ms.ToArray());
                click(fx.m_Main, "toolStripMenuItem20");
                Assert.Equal(new object[] { c, b, a }, ms.ToArray());
                click(fx.m_Main, "toolStripMenuItem19");
                Assert.Equal(new object[] { a, b, c }, ms.ToArray());
                // The last item keeps all three media.
                click(fx.m_Main, "toolStripMenuItem21");
                Assert.Equal(3, ms.Count);

                click(fx.m_Main, "selectAllToolStripMenuItem");
                click(fx.m_Main, "copyToolStripMenuItem");
                playlist q = fx.m_Main.createNewForm("", "Copy");
                click(fx.m_Main, "pasteToolStripMenuItem");
                Assert.Equal(3, q.listView.m_Medias.Count);
                Assert.Equal(3, q.listView.VirtualListSize);

                q.listView.SelectedIndices.Clear();
                q.listView.Items[0].Selected = true;
                // Cut removes the one selected item, leaving two. Remove then takes the item
                // selected at index 1, leaving one.
                click(fx.m_Main, "cutToolStripMenuItem");
                Assert.Equal(2, q.listView.m_Medias.Count);
                q.listView.SelectedIndices.Clear();
                q.listView.Items[1].Selected = true;
                click(fx.m_Main, "removeFromPlaylistToolStripMenuItem");
                Assert.Single(q.listView.m_Medias);
                q.listView.m_Medias.Clear();

                // With q looping, set next to play puts the chosen media after the playing one.
                q.paste(ms.select(""));
                q.loop();
                q.listView.Items[2].Focused = true;
                media next = q.listView.m_Medias[2] as media;
                click(fx.m_Main, "setAsNextToBePlayedToolStripMenuItem");
                // The path held at index 1 must be the same string as the chosen media's path.
                Assert.Same(next.m_strPath, ((media)q.listView.m_Medias[1]).m_strPath);
                // Stops the loop and playback so later tests start with nothing playing.
                staticplayer.stopLoop();
                staticplayer.stop();
            }
        }

        [Fact]
        public void findBarFindsAndFilters()
        {
            string strDir = MainFormFixture.makeFolder("j06");
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                addWav(p, Path.Combine(strDir, "Rock", "Band", "Album", "1 - Storm.wav"));
                addWav(p, Path.Combine(strDir, "Jazz", "Trio", "Night", "2 - Calm.wav"));
                addWav(p, Path.Combine(strDir, "Rock", "Band", "Album", "3 - Thunder.wav"));
                MethodInfo keyDown = typeof(main).GetMethod("txtFindText_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);

                // Filter by genre matches the focused media's genre, which the display does not hold.
                Assert.True(MainFormFixture.waitFor(() => p.listView.m_Medias.m_lProcessed == p.listView.m_Medias.Count, 5000));
                for (int i = 0; i < 3; i++)
                {
                    ((media)p.listView.m_Medias[i]).m_strGenre = i == 1 ? "Jazz" : "Rock";
                }
                p.listView.Items[0].Focused = true;
                // The genre filter opens a new list titled "$ " plus the focused media's genre,
                // holding the two Rock entries.
                click(fx.m_Main, "genreToolStripMenuItem");
                Assert.Equal("$ Rock", fx.m_Main.getActivePlaylist().listView.m_Medias.m_strTitle);
                Assert.Equal(2, fx.m_Main.getActivePlaylist().listView.m_Medias.Count);
                // Focus returns to the original list for the find steps.
                fx.m_Main.focusPlaylist(p);

                fx.m_Main.txtFindText.Text = "calm";
                // Enter on the find box focuses the first match, ignoring case, so "calm" lands on
                // index 1.
                keyDown.Invoke(fx.m_Main, new object[] { fx.m_Main.txtFindText, new KeyEventArgs(Keys.Enter) });
                Assert.Equal(1, p.getFocusedIndex());
                fx.m_Main.txtFindText.Text = ".wav";
                click(fx.m_Main, "findNextToolStripMenuItem");
                // Find Next searches on from index 1, so ".wav" lands on index 2.
                Assert.Equal(2, p.getFocusedIndex());

                // Ctrl+Enter filters into a new playlist named after the text.
                fx.m_Main.txtFindText.Text = "band";
                keyDown.Invoke(fx.m_Main, new object[] { fx.m_Main.txtFindText, new KeyEventArgs(Keys.Control | Keys.Enter) });
                playlist filtered = fx.m_Main.getActivePlaylist();
                Assert.Equal("$ band", filtered.listView.m_Medias.m_strTitle);
                // Both entries under the Band folder match, so the filtered list holds two.
                Assert.Equal(2, filtered.listView.m_Medias.Count);

                filtered.listView.Items[0].Focused = true;
                click(fx.m_Main, "albumToolStripMenuItem");
                // The album filter on the filtered list makes a list titled "$ Album" with the
                // same two entries.
                Assert.Equal("$ Album", fx.m_Main.getActivePlaylist().listView.m_Medias.m_strTitle);
                Assert.Equal(2, fx.m_Main.getActivePlaylist().listView.m_Medias.Count);
            }
        }

        [Fact]
        public void displayOnlyModeComesBackAndWalkerRootImportShowsTheWholeList()
        {
            string strDir = MainFormFixture.makeFolder("walker");
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                p.setDisplayOnly(true);
                // In display-only mode, column 6 is shown first. The mode is then turned back off.
                Assert.Equal(0, p.listView.Columns[6].DisplayIndex);
                p.setDisplayOnly(false);

                addWav(p, Path.Combine(strDir, "a.wav"));
                p.setPlayList(p.listView.m_Medias);
                p.populateMediaWalker();
                TreeView tree = MainFormFixture.field<TreeView>(p, "treeView");
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                // Selecting a child node and then the root makes the list show the whole playlist
                // again.
                tree.SelectedNode = tree.Nodes[0];
                // the open dialog starts in an existing folder (Mono's default, ~/Desktop, may be missing)
                settings.setLastImportedFolderPath(strDir);
                MainFormFixture.answerFileDialog(MainFormFixture.makeWav(Path.Combine(strDir, "b.wav"), 1));
                p.importByFile();
                // The file chosen in the dialog is added to the one already there.
                Assert.Equal(2, p.listView.m_Medias.Count);
            }
        }

        [Fact]
        public void watchFolderRefreshAddsOnlyNewFilesAndDownloadListWatchesDownloadFolder()
        {
            string strDir = MainFormFixture.makeFolder("j11");
            MainFormFixture.makeWav(Path.Combine(strDir, "a.wav"), 1);
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist lib = fx.m_Main.getActivePlaylist();
                Assert.True(lib.listView.m_Medias.m_bIsLibrary);
                // The folder is added to the library's watch list directly.
                lib.listView.m_Medias.m_arrWatchFolder.Add(strDir);
                MainFormFixture.whenShown(delegate(Form f)
                {
                    if (!(f is partydj.forms.watchfolders))
                        return false;
                    // The watch folder window lists the one folder and is then closed.
                    Assert.Equal(1, MainFormFixture.field<ListBox>(f, "lstFolders").Items.Count);
                    f.Close();
                    return true;
                });
                click(fx.m_Main, "listWatchFoldersToolStripMenuItem");

                click(fx.m_Main, "refreshPlaylistToolStripMenuItem");
                // Refreshing with no new files keeps the single entry.
                Assert.Single(lib.listView.m_Medias);
                MainFormFixture.makeWav(Path.Combine(strDir, "sub", "b.wav"), 1);
                click(fx.m_Main, "refreshPlaylistToolStripMenuItem");
                // A file added in a subfolder is picked up on the next refresh, and the virtual
                // size follows.
                Assert.Equal(2, lib.listView.m_Medias.Count);
                Assert.Equal(2, lib.listView.VirtualListSize);

                main.m_Options.TheDownloadFolder = strDir;
                click(fx.m_Main, "downloadPlaylistToolStripMenuItem");
                medias dl = fx.m_Main.getActivePlaylist().listView.m_Medias;
                Assert.True(dl.m_bIsDownload);
                // With the download folder set to the same directory, the download list shows both
                // files.
                Assert.Equal(2, dl.Count);
            }
        }

        [Fact]
        public void schedulerTakesRegionsFromRegionFormButStaysGated()
        {
            using (MainFormFixture fx = new MainFormFixture())
            {
                click(fx.m_Main, "schedulePlaylistToolStripMenuItem");
                playlist p = fx.m_Main.getActivePlaylist();
                Assert.True(p.listView.m_Medias.m_bIsScheduler);
                // The scheduler list becomes the active playlist and is handed to staticplayer.
                Assert.Same(p.listView.m_Medias, staticplayer.m_SchedulerMedias);

                MainFormFixture.whenShown(delegate(Form f)
                {
                    partydj.forms.region r = f as partydj.forms.region;
                    if (r == null)
                        return false;
                    r.txtTitle.Text = "Dinner";
                    r.dtmDate.Value = new System.DateTime(2030, 5, 1);
                    r.dtmTime.Value = new System.DateTime(2030, 5, 1, 20, 30, 0);
                    r.chkEnabled.Checked = true;
                    // The region form is filled with a fixed date and time and accepted through
                    // its AcceptButton.
                    r.AcceptButton.PerformClick();
                    return true;
                });
                click(fx.m_Main, "regionToolStripMenuItem");
                media m = p.listView.m_Medias[0] as media;
                Assert.True(m.m_bIsRegion);
                // The region's start combines the date picker's day with the time picker's hour
                // and minute.
                Assert.Equal(new System.DateTime(2030, 5, 1, 20, 30, 0), m.m_dtmRegionStart);
                Assert.Equal(1, p.listView.VirtualListSize);

                // Closes the next window shown that is neither the main window nor from
                // partydj.forms.
                MainFormFixture.whenShown(delegate(Form f)
                {
                    if (f == fx.m_Main || f.GetType().Namespace == "partydj.forms")
                        return false;
                    f.Close();
                    return true;
                });
                ToolStripMenuItem gate = MainFormFixture.field<ToolStripMenuItem>(fx.m_Main, "schedulerEnabledToolStripMenuItem");
                // Checking the gate does not stick: the item unchecks itself and the scheduler
                // setting stays off.
                gate.Checked = true;
                Assert.False(gate.Checked);
                Assert.False(settings.m_bSchedulerEnabled);
            }
        }

        [Fact]
        public void tagFormWritesTagsThatRescanReadsAndWalkerAndArtOpen()
        {
            string strWav = MainFormFixture.makeWav(Path.Combine(MainFormFixture.makeFolder("j13"), "x.wav"), 1);
            using (MainFormFixture fx = new MainFormFixture())
            {
                playlist p = fx.m_Main.createNewForm("", "Party");
                media m = addWav(p, strWav);
                p.listView.Items[0].Focused = true;
                p.listView.Items[0].Selected = true;
                MainFormFixture.whenShown(delegate(Form f)
                {
                    if (!(f is partydj.forms.tag))
                        return false;
                    MainFormFixture.field<TextBox>(f, "txtArtist").Text = "Band";
                    MainFormFixture.field<TextBox>(f, "txtTitle").Text = "Hymn";
                    MainFormFixture.field<TextBox>(f, "txtGenre").Text = "Rock";
                    // The tag form writes the new artist, title and genre to the file when OK is
                    // clicked.
                    MainFormFixture.field<Button>(f, "btnOK").PerformClick();
                    return true;
                });
                click(fx.m_Main, "editID3TagToolStripMenuItem");
                // The playlist's tag scanner reads the edited file again.
                MainFormFixture.pump(5000, () => m.m_bProcessed);
                Assert.Equal("Band", m.m_strArtist);
                Assert.Equal("Rock", m.m_strGenre);
                // A select on genre = 'Rock' finds exactly that one media.
                Assert.Single(p.listView.m_Medias.select("genre = 'Rock'"));

                m.m_strGenre = "";
                // With the genre cleared in memory, a rescan reads "Rock" back from the file's
                // tag.
                click(fx.m_Main, "rescanInfoToolStripMenuItem");
                MainFormFixture.pump(5000, () => m.m_strGenre == "Rock");
                Assert.Equal("Rock", m.m_strGenre);

                click(fx.m_Main, "mediaWalkerToolStripMenuItem");
                click(fx.m_Main, "mediaArtAndLyricsToolStripMenuItem");
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is partydj.forms.mediawalker);
                // Both windows are open, and the art window's title shows the new title Hymn.
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is partydj.forms.currentsonginfo && f.Text.Contains("Hymn"));
            }
        }
    }
}
