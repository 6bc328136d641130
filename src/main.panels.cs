/*
 * Connects the main form's menus, toolbar, tray icon, find bar and tab controls to the playlist
 * panels and the shared staticplayer. The active header group is recorded only by which of the
 * three Krypton header groups carries a header image. setPlaylistGroupIcon sets that image on one
 * group and clears the other two, getActivePlaylistGroup reads it back, and getActivePlaylist and
 * getActiveTabControl then search that group's panel. Tab selection stores a pending playlist in
 * m_FocusedPlaylist, and focusPlaylist consumes it, marks the owning group, hides sibling
 * playlists and records m_LastFocusedPlaylist for the tray loop command. The layout commands
 * collapse split panels and move playlists between groups, and closing the form signals player
 * threads, disposes helpers and stores settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web;

using AxWMPLib;
using partydj.myclass;
using syvovio.myclass;
using TagLib;
using partydj.mycontrol;
using partydj.forms;


namespace partydj
{
    public partial class main : mycontrol.shadowform
    {
       

        #region prefs
          #region file stuff
        private void btnAddFiles_Click(object sender, EventArgs e)
        {
           // These commands act on the active playlist only. With no group marked active, or no
           // visible playlist in it, getActivePlaylist returns null and the click does nothing.
           partydj.mycontrol.playlist playlist = getActivePlaylist();
           if (playlist != null) playlist.importByFile();
        }

        private void btnAddFolders_Click(object sender, EventArgs e)
        {
            partydj.mycontrol.playlist playlist = getActivePlaylist();
            if (playlist !=null) playlist.importByFolder();
        }

        #endregion
        #region video
        private void videoAlwaysOnTopToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the menu check state to the video window. The Click handler further down does
            // the same, so either event keeps the two in step.
            m_VideoForm.TopMost = videoAlwaysOnTopToolStripMenuItem.Checked;
        }
        #endregion

        /// <summary>
        /// The search runs synchronously on the UI thread, so the wait cursor is shown only while
        /// playlist.find runs and is reset right after it.
        /// </summary>
        private void find()
        {
            partydj.mycontrol.playlist playlist = getActivePlaylist();
            if (playlist != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                playlist.find(txtFindText.Text);
                Cursor.Current = Cursors.Default;
            }
        }
        private void btnFind_Click(object sender, EventArgs e)
        {
            find();
        }

        private void findBarToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        #endregion

       /// <summary>
       /// Finds the tab page whose Tag holds the given playlist in the active group's tab control
       /// and selects it, stopping at the first match; with no match the selection is left as it
       /// was. It goes through getActivePlaylistGroup, so the right group must already be marked
       /// active.
       /// </summary>
       void selectTabPage(mycontrol.playlist pShouldSelect)
        {
            Crownwood.Magic.Controls.TabControl tcPop = this.getActiveTabControl();
            foreach (Crownwood.Magic.Controls.TabPage ctrl in tcPop.TabPages)
            {
                mycontrol.playlist p = ctrl.Tag as mycontrol.playlist;
                if (p == pShouldSelect)
                {
                    tcPop.SelectedTab = ctrl;
                    return;
                }
            }
        }

        private void findBarToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The find bar's visibility follows the menu check, which is how focusFind gets the
            // bar shown.
            FindToolStrip.Visible= findBarToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Works in two steps. While the find bar is hidden, a call only checks the menu item,
        /// whose CheckedChanged handler shows the bar, and returns. A later call puts the caret in
        /// the text box and selects its text so typing replaces the previous query.
        /// </summary>
        public void focusFind()
        {
            partydj.mycontrol.playlist playlist=getActivePlaylist();
           if (playlist == null) return;

            if (!findBarToolStripMenuItem.Checked)
            {    findBarToolStripMenuItem.Checked=true;
                return;
            }
            txtFindText.Focus();
            txtFindText.SelectAll();

        }
        #region find
        #endregion

        private void btnFilter_Click(object sender, EventArgs e)
        {
            filter();
        }

        void main_ResizeEnd(object sender, EventArgs e)
        {
            // ResizeEnd fires once when the user finishes dragging the border, so playlists are
            // laid out again once per resize rather than at every intermediate size.
            resizePlaylists();
        }

        #region tray
        private void notifyIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Shows the form again if it was hidden, restores it from minimized and raises it
            // above other windows.
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        private void loopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            loop();
        }

        /// <summary>
        /// When nothing is looping, starts looping on m_LastFocusedPlaylist, which focusPlaylist
        /// sets; if no playlist has been focused yet, nothing happens. When a loop is already
        /// running, the same item moves on to the next media instead.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (!staticplayer.isLooping())
            {
                if (m_LastFocusedPlaylist!=null)m_LastFocusedPlaylist.loop();
            }
            else
            {
                staticplayer.next();
            }
        }

        private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.pause();
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends both playback and looping, unlike stopLoopingToolStripMenuItem, which ends only
            // looping.
            staticplayer.stop();
            staticplayer.stopLoop();
        }

        private void stopLoopingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.stopLoop();
        }

        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The options dialog is modal. Only an OK result calls m_Options.restore(); any other
            // result leaves m_Options untouched.
            forms.options opt = new forms.options();
            if (opt.ShowDialog() == DialogResult.OK)
            {
                m_Options.restore();
            }
        }

        #region visual
        private void showVideoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Only shows the video window. showVideoToolStripMenuItem_Click_1 also registers the
            // window with staticplayer as video owner.
            m_VideoForm.Show();
          

        }
        #endregion

        private void FindToolStrip_Enter(object sender, EventArgs e)
        {

        }

        private void txtFindText_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must equal the whole key combination, so Enter pressed with a modifier fails
            // this test. Suppressing the key press keeps the Enter from reaching the text box as a
            // character.
            if (e.KeyData == Keys.Enter)
            {
                this.find();
                e.SuppressKeyPress = true;
            }
            // Control+Enter filters the playlist by the same text instead of searching in it.
            if (e.KeyData == (Keys.Control | Keys.Enter))
            {
                this.filter();
                e.SuppressKeyPress = true;
            }
        }
        #region find

        private void btnFindFilter_Click(object sender, EventArgs e)
        {
            this.focusFind();
        }
        #endregion
        #region video stuff
        private void restoreOriginalVideoSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.restoreVideoSize(m_VideoForm);
        }

        private void videoAlwaysOnTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_VideoForm.TopMost = videoAlwaysOnTopToolStripMenuItem.Checked;
        }
        #endregion
        #region visual
        private void showVideoToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // After showing the window, registers it with staticplayer through setVideoOwner. The
            // plain Show handler above skips this step.
            m_VideoForm.Show();
            staticplayer.setVideoOwner(m_VideoForm);
        }
        #endregion
        #region tray
        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the tray double-click handler, this does not call BringToFront.
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }
        #endregion

        #region visual
        private void switchToFullscreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The video window handles the toggle itself, so the same item switches both into and
            // out of fullscreen.
            m_VideoForm.toggleFullScreen();
        }
        #endregion
        #region vol

        /// <summary>
        /// Fixed volume presets are passed straight to staticplayer.setVolume, from 100 down to 0
        /// for mute. Mute is the 0 preset, not a toggle, so picking another preset is how sound
        /// comes back.
        /// </summary>
        private void menu100_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(100);
        }

        private void menu80_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(80);
        }

        private void menu50_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(50);
        }

        private void menu20_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(20);
        }

        private void menu10_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(10);
        }

        private void menuMute_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(0);
        }
        #endregion

        private void downloadMediaDriversToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a web page through the shell. With UseShellExecute and the "open" verb,
                // the URL goes to the default handler. Any exception is swallowed, and in that
                // case the cursor reset below is skipped.
                Cursor.Current = Cursors.WaitCursor;
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.EnableRaisingEvents = false;

                string targetURI = "http://www.illiminable.com/ogg/downloads.html#stable";
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.Arguments = "";
                p.StartInfo.FileName = targetURI;
                p.StartInfo.Verb = "open";
                p.Start();

                Cursor.Current = Cursors.Default;
            }
            catch { }
        }

        public void buyPartyDJ()
        {
            myutility.openWebPage("http://store.example/order.php");
        }
        private void downloadSupportForWMAFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myutility.openWebPage("http://www.free-codecs.com/Windows_Media_Format_11_download.htm");
        }
        private void internetRadioToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shutdown order: the player threads are told to stop first, then helpers are released,
        /// then settings are saved, and playback is stopped last.
        /// </summary>
        private void main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Signals staticplayer's worker threads to finish before the objects below are
            // disposed.
            partydj.myclass.staticplayer.setThreadsShouldDie(true);
            // m_kh is disposed and set to null so that nothing later in shutdown reaches a
            // disposed instance through this field.
            if (m_kh != null)
            {
                m_kh.Dispose();
                m_kh = null;
            }
            if (m_AddSongPipe != null)
            {
                m_AddSongPipe.Dispose();
            }
            // Records whether the window was minimized when it closed. settings.store below
            // persists this as m_bStartMinimized.
            if (this.WindowState == FormWindowState.Minimized)
            {
                settings.m_bStartMinimized = true;
            }
            else
            {
                settings.m_bStartMinimized = false;
            }

            settings.store();

            // Clears any now-playing text set earlier by setCurrentPlayingMediaToMSN.
            myclass.MSNLive MSN = new myclass.MSNLive();
            MSN.removeMSNMessage();
           // Clears the current media entry published under this instance's Program.m_UID by
           // setCurrentPlayingMediaToTheCentral. Any exception is ignored so that closing
           // continues.
           try
            {
                Program.m_MainForm.m_pc.clearCurrentMedia(Program.m_UID.ToString());
                
            }
            catch
            {
            }

            // Runs a full collection, waits for finalizers, then collects again so that objects
            // released by those finalizers are reclaimed as well.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            staticplayer.stop();
        }

        private void statusStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }




        private void openLibraryPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openLibrary();
        }

        /// <summary>
        /// Keeps a single library playlist. If an entry in m_arrMedias is already flagged as the
        /// library, its playlist control is focused and no file is opened.
        /// </summary>
        public void openLibrary()
        {


            string file = Application.StartupPath  + "\\library.pdj";
            foreach (medias media in m_arrMedias)
            {
                if (media.m_bIsLibrary)
                {
                    this.focusPlaylist(media.m_PlaylistControl);
                    return;
                }
            }
            {
                // Otherwise a playlist is created from library.pdj in the application folder and
                // flagged as the library. setPlaylistGroupTitle reads that flag to show the
                // heading "Library".
                partydj.mycontrol.playlist p=this.createNewForm(file);
                p.listView.m_Medias.m_bIsLibrary = true;        
                resizePlaylists();
          
            }

        }


        #region playback
        #endregion




        private void btnMediaWalker_Click(object sender, EventArgs e)
        {
            partydj.mycontrol.playlist playlist = getActivePlaylist();
            if (playlist != null) playlist.showMediaWalker();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            
            createNewForm("", "");
        }

        #region other media
        #endregion
        private void btnFind_Click_1(object sender, EventArgs e)
        {
            find();
        }

        private void btnFilter_Click_1(object sender, EventArgs e)
        {
            filter();
        }

        /// <summary>
        /// Unlike find, no wait cursor is set around the filter call.
        /// </summary>
        private void filter()
        {
            partydj.mycontrol.playlist playlist = getActivePlaylist();
            if (playlist != null)
            {
                playlist.filter(txtFindText.Text);
            }
        }

        /// <summary>
        /// A second key handler for the same box: Enter searches and Shift+Enter filters, and
        /// neither suppresses the key press. txtFindText_KeyDown above maps filtering to
        /// Control+Enter instead.
        /// </summary>
        private void txtFindText_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                this.find();
            }
            if (e.KeyData == (Keys.Shift | Keys.Enter))
            {
                this.filter(); ;
            }
        }


        private void main_Move(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Publishes the last played media through m_pc. It returns without doing anything when
        /// there is no last media, when that media is not yet processed, or when the option for its
        /// kind (video or audio) is off.
        /// </summary>
        private void setCurrentPlayingMediaToTheCentral()
        {
            
            partydj.myclass.media m = staticplayer.getLastPlayedMedia();
            if (m == null) return;
            if (m.m_bProcessed == false) return;
            // Exceptions from the option checks or from the async call are ignored.
            try
            {
                if (m.m_bIsVideo)
                {
                    if (!m_Options.TheCentralShowVideo) return;
                }
                else
                {
                    if (!m_Options.TheCentralShowAudio) return;
                }

                // The broadcasting flag is read only when the current player is a bassplayer; for
                // any other player, false is sent.
                if (staticplayer.getCurrentPlayer() is bassplayer)
                {
                    bassplayer p = staticplayer.getCurrentPlayer() as bassplayer;                    
                    Program.m_MainForm.m_pc.addCurrentMedia4Async(Program.m_UID.ToString(), m.m_strDisplay, m_Options.TheCentralNickName, m_Options.TheCentralCountryCity, settings.m_strRegUsername, m_Options.TheBrowsePort, settings.m_strRadioStationPort, p.isBroadcasting());
                }
                else
                {
                    Program.m_MainForm.m_pc.addCurrentMedia4Async(Program.m_UID.ToString(), m.m_strDisplay, m_Options.TheCentralNickName, m_Options.TheCentralCountryCity, settings.m_strRegUsername, m_Options.TheBrowsePort, settings.m_strRadioStationPort, false);
                }

            }
            catch (Exception)
            {
            }




            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Updates the now-playing text through MSNLive. A disabled audio option clears the text,
        /// but a disabled video option returns without clearing it, so earlier text stays shown
        /// while a video plays. During playback the text is "Artist - Title": artist "A" and title
        /// "B" give "A - B". Otherwise the text is removed. With no last media, nothing changes.
        /// </summary>
        private void setCurrentPlayingMediaToMSN()
        {
            partydj.myclass.media m = staticplayer.getLastPlayedMedia();
            partydj.myclass.MSNLive msn = new myclass.MSNLive();
            if (m != null)
            {
                if (m.m_bProcessed == false) return;
                if (m.m_bIsVideo)
                {
                    if (!m_Options.ShowVideoInMSN) return;
                }
                else
                {
                    if (!m_Options.ShowSongInMSN)
                    {
                        msn.removeMSNMessage();
                        return;
                    }
                }
                if (staticplayer.isPlaying())
                {
                    msn.setMSNMusic(m.m_strArtist + " - " + m.m_strTitle);
                }
                else
                {
                    msn.removeMSNMessage();
                }
            }
        }

        #region other media

        #endregion

        private void downloadDriversForAPEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.EnableRaisingEvents = false;

                string targetURI = "http://www.free-codecs.com/download/RadLight_APE_DirectShow_Filter.htm";
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.Arguments = "";
                p.StartInfo.FileName = targetURI;
                p.StartInfo.Verb = "open";
                p.Start();

                Cursor.Current = Cursors.Default;
            }
            catch { }
        }

        private void theWorldCentralToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The worldcentral window is created once and reused. populate runs on every open, so
            // the contents are refreshed before the window is shown.
            if (m_wc == null) m_wc = new worldcentral();
            m_wc.populate();
            m_wc.Show();
            m_wc.BringToFront();
        }

        private void openSharedPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Soon, you'll be able to share your music");
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // resizePlaylists runs after openFile so the newly opened playlist gets laid out.
            openFile();
            resizePlaylists();
        }

        private void openLibraryPlaylistToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            openLibrary();
        }

        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            register reg = new register();
            reg.ShowDialog();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (m_wc == null) m_wc = new worldcentral();
            m_wc.populate();
            m_wc.Show();
            m_wc.BringToFront();
        }

        /// <summary>
        /// Applies the view to the active playlist only and persists the choice. With no active
        /// playlist it returns before settings.m_bShowBigIconsInPlaylist is written.
        /// </summary>
        private void bigIconsInPlaylistToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            playlist playlist = getActivePlaylist();
            if (playlist == null)
            {

                return;
            }



            if (bigIconsInPlaylistToolStripMenuItem.Checked)
            {
                // Large icons use plain tooltips. The details view uses balloon tooltips and
                // autosizes its columns, since columns are shown only in that view.
                playlist.listView.View = View.LargeIcon;
                playlist.toolTip.IsBalloon = false;
                settings.m_bShowBigIconsInPlaylist = true;
            }
            else
            {
                playlist.listView.View = View.Details;
                playlist.autosizeColumns();
                playlist.toolTip.IsBalloon = true;
                settings.m_bShowBigIconsInPlaylist = false;
            }
            settings.store();
        }

        private void FindToolStrip_Enter_1(object sender, EventArgs e)
        {

        }

        private void StatusBarControl_Load(object sender, EventArgs e)
        {

        }

        private void downloadDriversForMp3mpegMediaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.EnableRaisingEvents = false;

                string targetURI = "http://www.free-codecs.com/MPEG_Layer_3_Codec_download.htm";
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.Arguments = "";
                p.StartInfo.FileName = targetURI;
                p.StartInfo.Verb = "open";
                p.Start();

                Cursor.Current = Cursors.Default;
            }
            catch { }
        }


        private void kryptonHeaderGroup2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void winampPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Vista_Api.OpenFileDialog open = new Vista_Api.OpenFileDialog();
            open.Filter = "Winamp Playlist (*.m3u, *.pls)|*.m3u;*.pls|All Files (*.*)|*.*";
            // The file dialog is shown before the active playlist is checked, so with no active
            // playlist the chosen .m3u or .pls file is dropped. Otherwise the playlist's
            // importWinAmpList reads it.
            if (open.ShowDialog(this) == DialogResult.OK)
            {
                string fn = open.FileName;
                if (getActivePlaylist() == null) return;
                getActivePlaylist().importWinAmpList(fn);
            }
        }

        private void splitContainer1_Panel1_Resize(object sender, EventArgs e)
        {

        }

        private void splitContainer1_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            splitContainer1_Panel1_Resize(sender, e);
        }

        private void splitContainer1_Panel1_SizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Requires p to sit in a KryptonGroupPanel whose parent is a KryptonHeaderGroup; otherwise
        /// nothing changes. The library flag wins over the scheduler flag, and any other playlist
        /// shows its own m_strTitle.
        /// </summary>
        void setPlaylistGroupTitle(partydj.mycontrol.playlist p)
        {
            if (p.Parent as ComponentFactory.Krypton.Toolkit.KryptonGroupPanel == null) return;
            if (p.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup == null) return;
            ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup khg = (p.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup);
            if (p.listView.m_Medias.m_bIsLibrary)
            {
                khg.ValuesPrimary.Heading = "Library";
            }
            else if (p.listView.m_Medias.m_bIsScheduler)
            {
                khg.ValuesPrimary.Heading = "Schedule";
            }
            else
            {
                khg.ValuesPrimary.Heading = p.listView.m_Medias.m_strTitle;
            }
        }

        /// <summary>
        /// The header image marks the active group. It is set here and cleared on the other two
        /// groups, and getActivePlaylistGroup finds the active group by looking for a non-null
        /// image.
        /// </summary>
        public void setPlaylistGroupIcon(ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup khg)
        {
            khg.ValuesPrimary.Image = m_DownArrowImage;
            // Magenta pixels in m_DownArrowImage are drawn transparent.
            khg.ValuesPrimary.ImageTransparentColor = Color.Magenta;

            if (khg != kryptonHeaderGroup2) kryptonHeaderGroup2.ValuesPrimary.Image = null;
            if (khg != kryptonHeaderGroup3) kryptonHeaderGroup3.ValuesPrimary.Image = null;
            if (khg != kryptonHeaderGroup1) kryptonHeaderGroup1.ValuesPrimary.Image = null;

            // Moves keyboard focus to the first visible playlist in the newly marked group.
            if (getActivePlaylist() != null) getActivePlaylist().Focus();
        }

        private void turnSplitOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setOnePanelOnly();
        }

        private void splitVerticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setHorizontalPanels();
        }

        private void splitHorizontalyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts as a toggle. With the second panel of kryptonSplitContainer1 shown, it
            // collapses to one panel; otherwise it applies setVerticalPanels.
            if (!kryptonSplitContainer1.Panel2Collapsed) setOnePanelOnly();
            else setVerticalPanels();

        }

        /// <summary>
        /// Moves every playlist from fromGroup to toGroup, while other controls such as tab
        /// controls stay put. It runs from the last index down, so if a move takes a control out of
        /// fromGroup's panel, the indexes still to be visited do not shift.
        /// </summary>
        private void moveAllToPlaylistGroup(ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup fromGroup, ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup toGroup)
        {
            for (int i = fromGroup.Panel.Controls.Count - 1; i >= 0; i--)
            {
                Control c = fromGroup.Panel.Controls[i];
                // Matches on the exact runtime type name, so a control whose type derives from
                // playlist is not moved. The same test is used in getActivePlaylist and
                // hideAllOtherGroupPlaylists.
                if (c.GetType().ToString() == "partydj.mycontrol.playlist")
                {

                    partydj.mycontrol.playlist p = c as partydj.mycontrol.playlist;
                    movePlaylistToPlaylistGroup(p, fromGroup, toGroup);
                }
            }
        }



        /// <summary>
        /// Collapses the second panel of kryptonSplitContainer1 and gathers the playlists of groups
        /// 3 and 2 into group 1, so none are left in a hidden group. Button spec 0 of group 1 is
        /// hidden in this layout.
        /// </summary>
        private void setOnePanelOnly()
        {
            kryptonSplitContainer1.Panel2Collapsed = true;
            moveAllToPlaylistGroup(kryptonHeaderGroup3, kryptonHeaderGroup1);
            moveAllToPlaylistGroup(kryptonHeaderGroup2, kryptonHeaderGroup1);
            kryptonHeaderGroup1.ButtonSpecs[0].Visible = false;
            resizeTabControl();
        }
        /// <summary>
        /// Hides the first panel of kryptonSplitContainer1, shows both panels of
        /// kryptonSplitContainer2 and moves group 1's playlists into group 2. Of the button specs
        /// touched here, only spec 1 of group 2 ends up visible.
        /// </summary>
        private void setHorizontalPanels()
        {
            kryptonHeaderGroup1.HeaderVisiblePrimary = true;
            kryptonSplitContainer1.Panel1Collapsed = true;
            kryptonSplitContainer1.Panel2Collapsed = false;
            kryptonSplitContainer2.Panel1Collapsed = false;
            kryptonSplitContainer2.Panel2Collapsed = false;
            moveAllToPlaylistGroup(kryptonHeaderGroup1, kryptonHeaderGroup2);
            kryptonHeaderGroup1.ButtonSpecs[0].Visible = false;
            kryptonHeaderGroup2.ButtonSpecs[0].Visible = false;
            kryptonHeaderGroup2.ButtonSpecs[1].Visible = true;
            resizeTabControl();
        }
        /// <summary>
        /// Shows both panels of kryptonSplitContainer1 and only the first panel of
        /// kryptonSplitContainer2. No playlists are moved, so each group keeps its contents, and
        /// button spec 0 is shown on groups 1 and 2.
        /// </summary>
        private void setVerticalPanels()
        {
            kryptonHeaderGroup1.HeaderVisiblePrimary = true;
            kryptonSplitContainer1.Panel1Collapsed = false;
            kryptonSplitContainer1.Panel2Collapsed = false;
            kryptonSplitContainer2.Panel1Collapsed = false;
            kryptonSplitContainer2.Panel2Collapsed = true;
            kryptonHeaderGroup1.ButtonSpecs[0].Visible = true;
            kryptonHeaderGroup2.ButtonSpecs[0].Visible = true;
            kryptonHeaderGroup2.ButtonSpecs[1].Visible = false;
            resizeTabControl();
        }


        private void kryptonHeaderGroup3_Click(object sender, EventArgs e)
        {
            // Clicking a group's header or its panel makes that group the active one.
            setPlaylistGroupIcon(kryptonHeaderGroup3);
        }

        private void kryptonHeaderGroup3_Panel_Click(object sender, EventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup3);
        }

        private void kryptonHeaderGroup2_Click(object sender, EventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup2);
        }

        private void kryptonHeaderGroup2_Panel_Click(object sender, EventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup2);
        }

        private void kryptonHeaderGroup1_Panel_Click(object sender, EventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup1);
        }

        private void kryptonHeaderGroup1_Click(object sender, EventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup1);
        }

        /// <summary>
        /// Returns the first group, checked in the order 1, 2, 3, whose header image is set.
        /// setPlaylistGroupIcon clears the other two when it marks one, and null means no group is
        /// marked.
        /// </summary>
        public ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup getActivePlaylistGroup()
        {
           
            if (kryptonHeaderGroup1.ValuesPrimary.Image != null) return kryptonHeaderGroup1;
            if (kryptonHeaderGroup2.ValuesPrimary.Image != null) return kryptonHeaderGroup2;
            if (kryptonHeaderGroup3.ValuesPrimary.Image != null) return kryptonHeaderGroup3;
            return null;
        }

        /// <summary>
        /// Returns the first visible playlist in the active group's panel. Playlists hidden by
        /// hideAllOtherGroupPlaylists are skipped, and the result is null when no group is marked
        /// or none of its playlists is visible.
        /// </summary>
        public partydj.mycontrol.playlist getActivePlaylist()
        {
            ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup khg = getActivePlaylistGroup();
            if (khg == null) return null;
            foreach (Control c in khg.Panel.Controls)
            {
                if (c.GetType().ToString() == "partydj.mycontrol.playlist")
                {
                    partydj.mycontrol.playlist p = c as partydj.mycontrol.playlist;
                    if (p.Visible) return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first control in the active group's panel whose exact type is the Crownwood
        /// TabControl, or null.
        /// </summary>
        public Crownwood.Magic.Controls.TabControl getActiveTabControl()
        {
            ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup khg = getActivePlaylistGroup();
            if (khg == null) return null;
            foreach (Control c in khg.Panel.Controls)
            {
                if (c.GetType().ToString() == "Crownwood.Magic.Controls.TabControl")
                {
                    Crownwood.Magic.Controls.TabControl p = c as Crownwood.Magic.Controls.TabControl;
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Hides every playlist in the group except p. p's own visibility is not changed here;
        /// focusPlaylist makes it visible first.
        /// </summary>
        public void hideAllOtherGroupPlaylists(ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup khg, playlist p)
        {
            foreach (Control c in khg.Panel.Controls)
            {
                if (c.GetType().ToString() == "partydj.mycontrol.playlist")
                {
                    partydj.mycontrol.playlist pp = c as partydj.mycontrol.playlist;
                    if (pp != p)
                    {
                        pp.Hide();
                    }
                }
            }

        }




        private void TabControl_ClosePressed(object sender, EventArgs e)
        {
            // Marks group 1 active before closePlaylist, so any getActivePlaylist lookup made
            // during the close resolves in group 1. tabControl1's handler does the same for group
            // 2.
            setPlaylistGroupIcon(kryptonHeaderGroup1);
            this.closePlaylist();
        }

        private void tabControl1_ClosePressed(object sender, EventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup2);
            this.closePlaylist();
        }

        private void TabControl_SelectionChanged(object sender, EventArgs e)
        {
            // Each tab page's Tag holds its playlist, and pages without a Tag are ignored. The
            // playlist becomes the pending m_FocusedPlaylist and is focused right away.
            Crownwood.Magic.Controls.TabPage tp = TabControl.SelectedTab;
            if (tp == null) return;
            if (tp.Tag == null) return;
            partydj.mycontrol.playlist playlist = tp.Tag as partydj.mycontrol.playlist;
            setPlaylistGroupTitle(playlist);
            m_FocusedPlaylist = playlist;
            focusPlaylist();
        }

        private void m_FocusPlaylistTimer_Tick(object sender, EventArgs e)
        {
            
            // One-shot timer: it stops itself before focusing, so each start handles the pending
            // m_FocusedPlaylist once.
            m_FocusPlaylistTimer.Stop();
            m_FocusPlaylistTimer.Enabled = false;
            focusPlaylist();


        }

        /// <summary>
        /// Consumes the pending m_FocusedPlaylist. It focuses that playlist, stores it as
        /// m_LastFocusedPlaylist for the tray loop command, and clears the pending value so that a
        /// repeat call does nothing. Exceptions are swallowed, and if one occurs the pending value
        /// stays set.
        /// </summary>
        private void focusPlaylist()
        {
            try
            {
                if (m_FocusedPlaylist != null)
                {

                    focusPlaylist(m_FocusedPlaylist);
                    
                    m_LastFocusedPlaylist = m_FocusedPlaylist;
                    m_FocusedPlaylist = null;
                    FindToolStrip.Refresh();

                }
            }
            catch { }
          

        }

        /// <summary>
        /// Does nothing if p already has focus. Otherwise it shows and focuses p. If p sits in a
        /// KryptonGroupPanel, its header group is marked active before the siblings are hidden and
        /// the tab is selected, because selectTabPage finds the tab control through the active
        /// group.
        /// </summary>
        public void focusPlaylist(partydj.mycontrol.playlist p)
        {
            if (!p.Focused)
            {
                p.Visible = true;
                p.BringToFront();
                p.Focus();

                if (p.Parent as ComponentFactory.Krypton.Toolkit.KryptonGroupPanel == null) return;

                ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup khg = (p.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup);

                setPlaylistGroupIcon(khg);

                hideAllOtherGroupPlaylists(khg, p);
                selectTabPage(p);
            }
        }




        private void tabControl2_SelectionChanged(object sender, EventArgs e)
        {
            Crownwood.Magic.Controls.TabPage tp = tabControl2.SelectedTab;
            if (tp == null) return;
            if (tp.Tag == null) return;
            partydj.mycontrol.playlist playlist = tp.Tag as partydj.mycontrol.playlist;
            setPlaylistGroupTitle(playlist);
            partydj.myclass.myutility.log("selchanged?");
            m_FocusedPlaylist = playlist;
            focusPlaylist();
        }

        private void tabControl1_SelectionChanged(object sender, EventArgs e)
        {
            Crownwood.Magic.Controls.TabPage tp = tabControl1.SelectedTab;
            if (tp == null) return;
            if (tp.Tag == null) return;
            partydj.mycontrol.playlist playlist = tp.Tag as partydj.mycontrol.playlist;
            setPlaylistGroupTitle(playlist);
            partydj.myclass.myutility.log("selchanged?");
            m_FocusedPlaylist = playlist;
            focusPlaylist();
        }

        private void TabControl_MouseDown_1(object sender, MouseEventArgs e)
        {
            // Pressing the mouse on this tab control marks group 1 active; tabControl1 marks group
            // 2 in the same way.
            setPlaylistGroupIcon(kryptonHeaderGroup1);
        }

        private void tabControl1_MouseDown(object sender, MouseEventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup2);
        }
    }

}
