/*
 * Runs the main window's side of the player: it opens playlists as tabs, feeds files handed in
 * from outside into a playlist, maps hardware media keys and shortcut keys onto the shared static
 * player, and saves and restores playback state across runs. Files from a second start arrive
 * either as the WM_ADDSONG message or through a named pipe read on a worker thread, and both
 * routes end in addAndPlayFile on the UI thread. processIdle runs on every Application.Idle and
 * compares the player's state with the m_strLast*, m_bLast* and m_nLast* fields, so labels,
 * buttons, menus and the tray icon are only touched when something changed. main_FormClosing
 * writes the last played media's UID and its loop list's path into settings, and
 * automaticallyPlayLoop reads those two values back to resume.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Web;
using partydj.mycontrol;
using partydj.myclass;
using syvovio.myclass;
using partydj.forms;
using ShellDll;
using System.Security.Principal;
using System.Data;
using ThreadState = System.Threading.ThreadState;
using Thread = System.Threading.Thread;
using System.Collections;

namespace partydj
{
    public partial class main : shadowform
    {
        /// <summary>
        /// Adds one file to the active playlist and starts it. A playlist file is opened as its own
        /// tab instead of being added. When no playlist is active, a new numbered one is created
        /// first.
        /// </summary>
        private void addAndPlayFile(string strPath)
        {
            // An empty or whitespace-only path is ignored, because FileInfo cannot be built from
            // it.
            if (strPath.Trim().Length == 0)
                return;
            
            FileInfo fInfo = new FileInfo(strPath);
            
            // The extension is lower-cased, so "song.PDJ" also opens as a playlist rather than
            // being added as a track.
            if (fInfo.Extension.ToLower() == ".pdj")
            {
                createNewForm(strPath);
                return;
            }

            playlist lst = getActivePlaylist();

            if (lst == null)
            {
                lst = createNewForm();
            }

            media m = new media();
            m.m_strPath = strPath;
            // The media is added to the list's collection before it is populated and before the
            // count is raised, so the item index read below exists.
            lst.listView.m_Medias.Add(m);
            m.populate();

            // The list view is virtual, so its item count must be raised by hand to match
            // m_Medias; without this the new entry would not be shown, and Items[Count - 1] below
            // would fall outside the list.
            lst.listView.VirtualListSize++;

            // While a loop is running, the file is queued as the next media and the player skips
            // to it, so the loop carries on from the new file. Otherwise the new last row is
            // focused and played directly.
            if (staticplayer.isLooping())
            {
                lst.setNextToPlay(m);
                staticplayer.next();                
            }
            else
            {
                lst.listView.Items[lst.listView.m_Medias.Count - 1].Focused = true;
                lst.play();
            }
            
            lst.ensureVisible(m);
        }

        /// <summary>
        /// One-shot timer: it stops itself before hiding the window, so it fires a single time per
        /// Start.
        /// </summary>
        private void m_MinimizeTimer_Tick(object sender, EventArgs e)
        {
            m_MinimizeTimer.Stop();
            Hide();
        }

        /// <summary>
        /// Resumes what was playing when the application last closed, using the UID and loop path
        /// that main_FormClosing stored. An empty UID means nothing was playing, so it returns at
        /// once.
        /// </summary>
        private void automaticallyPlayLoop()
        {
            if (settings.m_strLastPlayedMediaUID == "")
                return;

            // First pass: looks only at the tab whose list path equals the saved loop path, and
            // resumes looping there. This keeps the media in the list it was looped from when the
            // same UID appears in more than one open list.
            foreach (Crownwood.Magic.Controls.TabPage pg in TabControl.TabPages)
            {
                playlist lst = pg.Tag as playlist;

                if (lst.listView.m_Medias.m_strPath == settings.m_strLastLoopedMediaPath)
                {
                    media m = lst.listView.m_Medias.getMediaByUID(settings.m_strLastPlayedMediaUID);
                    if (m != null)
                    {
                        // The row is found through the media's index in m_Medias, because in the
                        // virtual list view row i shows m_Medias[i].
                        ListViewItem item = lst.listView.Items[lst.listView.m_Medias.IndexOf(m)];
                        item.Focused = true;
                        setPlaylistGroupTitle(lst);
                        m_FocusedPlaylist = lst;
                        focusPlaylist();
                        lst.loop();
                        staticplayer.showLastPlayedMedia();
                        return;
                    }
                }
            }

            // Second pass: any open list that holds the UID is used, and that media is played once
            // instead of looped.
            foreach (Crownwood.Magic.Controls.TabPage pg in TabControl.TabPages)
            {
                playlist lst = pg.Tag as playlist;
                media m = lst.listView.m_Medias.getMediaByUID(settings.m_strLastPlayedMediaUID);
                if (m != null)
                {
                    ListViewItem item = lst.listView.Items[lst.listView.m_Medias.IndexOf(m)];
                    item.Focused = true;
                    setPlaylistGroupTitle(lst);
                    m_FocusedPlaylist = lst;
                    focusPlaylist();
                    lst.play();
                    staticplayer.showLastPlayedMedia();
                    return;
                }
            }

            // Neither pass found the media, so the saved state is cleared and stored. The next
            // start then does not search again.
            settings.m_strLastPlayedMediaUID = "";
            settings.m_strLastLoopedMediaPath = "";
            settings.store();
        }

        /// <summary>
        /// Handles media keys from the keyboard hook, which can arrive while the window does not
        /// have focus. Stop calls stopLoop before stop, as btnStop_Click does.
        /// </summary>
        private void m_kh_KeyIntercepted(KeyboardHook.KeyboardHookEventArgs e)
        {
            switch (e.KeyCode)
            {
                case (int)Keys.MediaNextTrack:
                    // next() moves a running loop on, as the Next button does; forceNext alone only
                    // ends a loop's wait for a media it did not start.
                    staticplayer.next();
                    staticplayer.forceNext();
                    // Setting PassThrough to false consumes the key, so other programs do not also
                    // react to it. The previous-track key leaves it unset and lets it pass through.
                    e.PassThrough = false;
                    break;

                case (int)Keys.MediaPlayPause:
                    // A second Play/Pause press within 500 ms of the one before counts as "next".
                    // For example, presses 300 ms apart: the first one pauses or starts playback,
                    // and the second one skips to the next media. The time is stored again here,
                    // so a third quick press skips once more.
                    TimeSpan ts = DateTime.Now - m_dtmLastPlayPause;
                    if (ts.TotalMilliseconds <= 500)
                    {
                        //next!
                        staticplayer.next();
                        staticplayer.forceNext();
                        e.PassThrough = false;
                        m_dtmLastPlayPause = DateTime.Now;
                        return;
                    }

                    //play/pause
                    m_dtmLastPlayPause = DateTime.Now;

                    // While a media is playing, whether paused or not, the key goes to pause().
                    // Only when nothing is playing does it start something.
                    if (!staticplayer.isPaused() && staticplayer.isPlaying())
                    {
                        staticplayer.pause();
                    }
                    else if (staticplayer.isPaused() && staticplayer.isPlaying())
                    {
                        staticplayer.pause();
                    }
                    else
                    {
                        // Fallback order when nothing plays: loop the active playlist; else replay
                        // the previously played media in its own list at its own index; else loop
                        // the playlist that last had focus. If none of these exist, the key does
                        // nothing.
                        playlist pl = getActivePlaylist();

                        if (pl != null)
                        {
                            pl.loop();
                        }
                        else
                        {
                            media m = staticplayer.getPreviouslyPlayedMedia();

                            if (m != null)
                            {
                                staticplayer.play(m.m_Medias, m.m_Medias.IndexOf(m));
                            }
                            else if (m_LastFocusedPlaylist != null)
                            {
                                m_LastFocusedPlaylist.loop();
                            }
                        }                        
                    }
                    e.PassThrough = false;
                    break;

                case (int)Keys.MediaStop:
                    staticplayer.stopLoop();
                    staticplayer.stop();
                    e.PassThrough = false;
                    break;
                // The previous-track key is matched but not handled, and PassThrough stays unset.
                case (int)Keys.MediaPreviousTrack:
                    break;
            }
        }

        /// <summary>
        /// Application.Idle fires each time the message queue empties, so processIdle runs very
        /// often; that is why it works by comparing values with the last ones seen.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            processIdle();
        }

        private void t_Tick(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// Builds the main window's content at start. The video window is created and handed to the
        /// player first, then the saved playlists are reopened, and the scheduler is opened last if
        /// it is enabled.
        /// </summary>
        public void populate()
        {
            Cursor.Current = Cursors.WaitCursor;
            m_VideoForm = new forms.video();
            // The window's handle is made here, on the UI thread, so calls from the player's
            // threads are invoked onto this thread's message loop.
            IntPtr hVideo = m_VideoForm.Handle;
            staticplayer.setVideoOwner(m_VideoForm);

            // The saved path list is cloned because it is cleared in the next step. Without the
            // clone, the loop would iterate a list that had just been emptied.
            ArrayList arrPaths = myclass.settings.getPlaylistPaths().Clone() as ArrayList;
            playlist pl = null;

            if (arrPaths.Count > 0)
            {
                myclass.settings.clearPlaylistPaths();
                // The paths are opened from last to first. Each reopened list gets its path set
                // again after createNewForm has returned.
                for (int i = arrPaths.Count - 1; i >= 0; i--)
                {
                    pl = createNewForm(arrPaths[i].ToString());
                    pl.listView.m_Medias.m_strPath = arrPaths[i].ToString();
                }
            }
            else
                openLibrary();

            if (myclass.settings.m_bSchedulerEnabled)
                openScheduler();
        }

        /// <summary>
        /// Brings the window's controls into line with the player's state. Each block compares a
        /// value with the one remembered from the last idle pass and only writes to controls on a
        /// change. Exceptions are caught, so one failing pass does not stop later ones.
        /// </summary>
        private void processIdle()
        {
            StatusBarControl.processIdle();

            playlist pl = getActivePlaylist();

            /*** process menus ***/
            try
            {
                if (pl != null)
                {
                    // The playlist menu is merged into the main menu strip once when a playlist
                    // becomes active, and the merge is reverted when none is. m_bMenusMerged keeps
                    // Merge and RevertMerge from being called twice in a row. Four main menu items
                    // are hidden while merged and shown again after the revert.
                    if (m_bMenusMerged == false)
                    {
                        ToolStripManager.Merge(this.menuStripPlaylist, this.menuStrip);

                        this.ripToolStripMenuItem.Visible = false;
                        this.jijiToolStripMenuItem.Visible = false;
                        this.toolStripMenuItem35.Visible = false;
                        this.toolStripMenuItem36.Visible = false;


                        m_bMenusMerged = true;
                    }
                }
                else
                {
                    if (m_bMenusMerged)
                    {
                        ToolStripManager.RevertMerge(menuStrip);

                        this.ripToolStripMenuItem.Visible = true;
                        this.jijiToolStripMenuItem.Visible = true;
                        this.toolStripMenuItem35.Visible = true;
                        this.toolStripMenuItem36.Visible = true;

                        m_bMenusMerged = false;
                    }
                }
            }
            catch { }

            try
            {
                string strVolume = staticplayer.getVolumePercentString();
                if (m_strLastVolume != strVolume)
                {
                    menuVolume.Text = "Volume " + strVolume;
                    m_strLastVolume = strVolume;
                }


                string strStatus = staticplayer.getStatus();

                // The tray icon is shown only while the window is hidden, for example after
                // main_Resize hides it on minimize to tray.
                if (Visible == true)
                    notifyIcon.Visible = false;
                else
                    notifyIcon.Visible = true;

                // The loop buttons follow the UsePartyDJPlay option. The last value seen is kept,
                // so they are only toggled when the option changes.
                if (m_bLastUsePartyDJPlay != m_Options.UsePartyDJPlay)
                {
                    if (m_Options.UsePartyDJPlay == false)
                    {
                        btnLoop.Visible = false;
                        btnStopLooping.Visible = false;
                    }
                    else
                    {
                        btnLoop.Visible = true;
                        btnStopLooping.Visible = true;
                    }

                    m_bLastUsePartyDJPlay = m_Options.UsePartyDJPlay;
                }


                // Everything inside this block runs only when the player's status string changes:
                // window title, tray balloon, outside status updates, the info panel and the
                // labels.
                if (m_strLastStatus != strStatus)
                {
                    Text = "PartyDJ Shareware";

                    // When the copy is not registered, the title shows the evaluation days left,
                    // rounded to whole days; for example, 4.6 days shows as "5 days left".
                    if (myutility.isRegistered() == false)
                        Text += " [" + Math.Round(myutility.getEvaluationDaysLeft(), 0).ToString() + " days left]";


                    try
                    {
                        // The balloon and the title suffix are only set for a status that does not
                        // contain "Ready".
                        if (strStatus.IndexOf("Ready") < 0)
                        {

                            if (notifyIcon.Visible == true)
                            {
                                notifyIcon.BalloonTipTitle = "PartyDJ";
                                notifyIcon.BalloonTipText = strStatus + " " + staticplayer.getDurationString();

                                try
                                {
                                    notifyIcon.Text = strStatus + " " + staticplayer.getDurationString();
                                }
                                catch { }

                                notifyIcon.BalloonTipIcon = ToolTipIcon.None;

                                if (settings.m_bShowTooltip)
                                    notifyIcon.ShowBalloonTip(350);

                                string strTooltip = String.Format("PartyDJ {0}", strStatus);
                                // The tray text is cut to 60 characters to stay within
                                // NotifyIcon's length limit for Text, which throws on longer
                                // strings. The assignment above sits in its own try for the same
                                // reason, and this line then replaces what it set.
                                if (strTooltip.Length > 60)
                                    strTooltip = strTooltip.Substring(0, 60);

                                notifyIcon.Text = strTooltip;
                            }

                            // When no media has been played, getLastPlayedMedia returns null here;
                            // the catch then leaves the title without a media name.
                            Text += " " + staticplayer.getLastPlayedMedia().m_strDisplay;
                        }
                    }
                    catch { }

                    setCurrentPlayingMediaToMSN();

                    setCurrentPlayingMediaToTheCentral();

                    if (pl != null)
                        pl.Refresh();

                    media m = staticplayer.getLastPlayedMedia();

                    // The info panel is rebuilt only when the last played media changes, not every
                    // time the status changes.
                    if (m != m_LastPaintedMedia)
                    {
                        m_LastPaintedMedia = m;
                        populateInfoPanel(m);
                    }

                    if (m == null)
                    {
                        lblArtist.Text = "No Artist";
                        lblAlbum.Text = "No Album";
                        lblTitle.Text = "No Title";
                        lblQuality.Text = "0 Kbps";
                        lblDuration.Text = "00:00";
                    }
                    else
                    {
                        lblArtist.Text = m.m_strArtist;
                        lblAlbum.Text = m.m_strAlbum;
                        lblTitle.Text = m.m_strTitle;
                        lblQuality.Text = m.m_strQuality;
                        lblDuration.Text = m.m_strDuration;
                    }

                    m_strLastStatus = strStatus;
                }

                // The lookup worker may change the lyrics and art while they are shown, so each is
                // read once: what is shown is what is remembered as shown.
                string strLyrics = m_strLyrics;
                if (m_strLastLyrics != strLyrics)
                {
                    richTextBoxLyrics.Text = strLyrics;
                    richTextBoxLyrics.SelectionStart = 0;
                    richTextBoxLyrics.ScrollToCaret();

                    m_strLastLyrics = strLyrics;
                }

                string strAlbumArtUrl = m_strAlbumArtUrl;
                // An empty URL hides the picture box. Any other value is loaded through
                // ImageLocation and shown.
                if (m_strLastAlbumArtUrl != strAlbumArtUrl)
                {
                    pictureBoxAlbum.ImageLocation = strAlbumArtUrl;
                    if (strAlbumArtUrl == "")
                    {
                        pictureBoxAlbum.ImageLocation = "";
                        pictureBoxAlbum.Visible = false;
                    }
                    else
                        pictureBoxAlbum.Visible = true;

                    m_strLastAlbumArtUrl = strAlbumArtUrl;
                    pictureBoxAlbum.Refresh();
                }

                // Play and Loop are enabled only when the active playlist has a focused media, so
                // the btnPlay_Click and loop handlers have something to start.
                if (pl != null)
                {
                    if (pl.getFocusedMedia() != null)
                    {
                        btnPlay.Enabled = true;
                        btnLoop.Enabled = true;
                    }
                    else
                    {
                        btnPlay.Enabled = false;
                        btnLoop.Enabled = false;
                    }
                }
                else
                {
                    btnPlay.Enabled = false;
                    btnLoop.Enabled = false;
                }

                if (staticplayer.isLooping() == true)
                {
                    btnSkipNext.Enabled = true;
                    btnStopLooping.Enabled = true;
                    btnSetNextToPlay.Enabled = true;

                    // The playlist is redrawn, and the next media optionally scrolled into view,
                    // when a loop starts or when the player's possible next index moves. It is not
                    // redrawn on every idle pass while looping.
                    if (m_bLastLooping == false || staticplayer.getPossibleLoopIndex() != m_nLastPossibleLoopIndex)
                    {
                        if (pl != null)
                            pl.Refresh();

                        m_nLastPossibleLoopIndex = staticplayer.getPossibleLoopIndex();

                        if (m_Options.ShowNextToPlayAutomatically == true && pl != null)
                        {
                            pl.showNextToPlay();
                        }
                    }

                    m_bLastLooping = true;
                }
                else
                {
                    btnSkipNext.Enabled = false;
                    btnStopLooping.Enabled = false;
                    btnSetNextToPlay.Enabled = false;

                    if (m_bLastLooping == true)
                        if (pl != null)
                            pl.Refresh();

                    m_bLastLooping = false;
                }

                // Stop and Pause are enabled on the change to playing. When not playing, they are
                // disabled on every pass.
                if (staticplayer.isPlaying() == true)
                {
                    if (m_bLastPlaying == false)
                    {
                        btnStop.Enabled = true;
                        btnPause.Enabled = true;
                    }

                    m_bLastPlaying = true;
                }
                else
                {
                    btnStop.Enabled = false;
                    btnPause.Enabled = false;

                    // On the change from playing to stopped, the playing icons are cleared from
                    // every tab (null matches no playlist), and the labels, lyrics and album art
                    // are reset to their empty texts.
                    if (m_bLastPlaying == true)
                    {
                        setTabPlayingControlIcon(null);

                        if (pl != null)
                        {                            
                            pl.Refresh();
                        }
                        lblArtist.Text = "No Artist";
                        lblAlbum.Text = "No Album";
                        lblTitle.Text = "No Title";
                        lblQuality.Text = "0 Kbps";
                        lblDuration.Text = "00:00";
                        richTextBoxLyrics.Text = "No lyrics...";
                        pictureBoxAlbum.Visible = false;
                    }

                    m_bLastPlaying = false;
                }
            }
            catch (Exception exc)
            {
                string strError = exc.Message;
            }
        }

        /// <summary>
        /// Menu and toolbar handler that opens an empty, numbered playlist.
        /// </summary>
        private void ShowNewForm(object sender, EventArgs e)
        {
            createNewForm();
        }

        /// <summary>
        /// Makes an empty playlist with a numbered name. For example, with m_nNewWindowIndex at 3
        /// the tab is "Playlist 3" and the next new one is "Playlist 4".
        /// </summary>
        private playlist createNewForm()
        {
            string wndName = "Playlist " + m_nNewWindowIndex.ToString();
            m_nNewWindowIndex++;

            playlist newPlaylist = createNewForm("", wndName);

            resizePlaylists();

            return newPlaylist;
        }

        private playlist createNewForm(string strPath)
        {
            return createNewForm(strPath, "");
        }

        /// <summary>
        /// Creates a playlist control, fills it from strPath when one is given, and adds it as a
        /// selected tab in the active tab control. A successful restore titles the list with the
        /// file's name, and a non-empty strTitle overrides that title. The list's media collection
        /// is added to m_arrMedias, which main_FormClosing walks to store the libraries.
        /// </summary>
        public playlist createNewForm(string strPath, string strTitle)
        {
            playlist newPlaylist = new playlist();



            newPlaylist.Parent = getActivePlaylistGroup().Panel;
            newPlaylist.setDisplayOnly(false);

            if (strPath != "")
            {
                if (newPlaylist.restore(strPath))
                {
                    FileInfo info = new FileInfo(strPath);

                    newPlaylist.listView.m_Medias.m_strTitle = info.Name;
                }
            }

            if (strTitle != "")
            {
                newPlaylist.listView.m_Medias.m_strTitle = strTitle;
            }

            Crownwood.Magic.Controls.TabPage tagPage = new Crownwood.Magic.Controls.TabPage(newPlaylist.listView.m_Medias.m_strTitle);

            tagPage.Tag = newPlaylist;

            // The tab's icon and title follow the list kind, tested in this order: library,
            // download, shared, scheduler, then an ordinary playlist. A list flagged as more than
            // one kind takes the first match. An ordinary playlist keeps the title taken from the
            // file name or from strTitle.
            if (newPlaylist.listView.m_Medias.m_bIsLibrary == true)
            {
                Bitmap bmpPlaylist = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.InsertTabControlHS.png");
                IconConverter ic = new IconConverter();
                Icon icoPlaylist = Icon.FromHandle(bmpPlaylist.GetHicon());
                tagPage.Icon = icoPlaylist;
                tagPage.Title = "Library";
            }
            else if (newPlaylist.listView.m_Medias.m_bIsDownload == true)
            {
                Bitmap bmpPlaylist = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.InsertTabControlHS.png");
                IconConverter ic = new IconConverter();
                Icon icoPlaylist = Icon.FromHandle(bmpPlaylist.GetHicon());
                tagPage.Icon = icoPlaylist;
                tagPage.Title = "Download";
            }
            else if (newPlaylist.listView.m_Medias.m_bIsShared == true)
            {
                Bitmap bmpPlaylist = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.InsertTabControlHS.png");
                IconConverter ic = new IconConverter();
                Icon icoPlaylist = Icon.FromHandle(bmpPlaylist.GetHicon());
                tagPage.Icon = icoPlaylist;
                tagPage.Title = "Shared";
            }
            else if (newPlaylist.listView.m_Medias.m_bIsScheduler == true)
            {
                Bitmap bmpPlaylist = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.OrgChartHS.png");
                IconConverter ic = new IconConverter();
                Icon icoPlaylist = Icon.FromHandle(bmpPlaylist.GetHicon());
                tagPage.Icon = icoPlaylist;
                tagPage.Title = "Schedule";
            }
            else
            {
                Bitmap bmpPlaylist = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.playlist.png");
                IconConverter ic = new IconConverter();
                Icon icoPlaylist = Icon.FromHandle(bmpPlaylist.GetHicon());
                tagPage.Icon = icoPlaylist;
            }

            newPlaylist.Dock = DockStyle.Fill;
            newPlaylist.Show();

            getActiveTabControl().TabPages.Add(tagPage);
            getActiveTabControl().SelectedTab = tagPage;
            tagPage.Select();
            setPlaylistGroupTitle(newPlaylist);

            // The new list becomes the focused playlist before populate runs. DoEvents then lets
            // the new tab paint before the method returns.
            m_FocusedPlaylist = newPlaylist;
            focusPlaylist();
            resizeTabControl();

            m_arrMedias.Add(newPlaylist.listView.m_Medias);

            newPlaylist.populate();
            Application.DoEvents();

            return newPlaylist;
        }

        /// <summary>
        /// Sets tab icons in all three tab controls: pSelect gets its looping variant, and every
        /// other tab gets its normal icon. Passing null gives every tab its normal icon.
        /// </summary>
        public void setTabPlayingControlIcon(playlist pSelect)
        {
            try
            {
                setTabPlayingControlIcon(TabControl.TabPages, pSelect);
                setTabPlayingControlIcon(tabControl1.TabPages, pSelect);
                setTabPlayingControlIcon(tabControl2.TabPages, pSelect);
            }
            catch { }
        }

        public void setTabPlayingControlIcon(Crownwood.Magic.Collections.TabPageCollection TabPages, playlist pSelect)
        {
            foreach (Crownwood.Magic.Controls.TabPage pg in TabPages)
            {
                playlist lst = pg.Tag as playlist;

                if (lst != pSelect)
                {
                    // Library, download and shared lists share one icon; the scheduler has its
                    // own; anything else gets the playlist icon.
                    if (lst.listView.m_Medias.m_bIsLibrary == true || lst.listView.m_Medias.m_bIsDownload == true || lst.listView.m_Medias.m_bIsShared == true)
                        pg.Icon = m_iconInsertTabControlsHS;
                    else if (lst.listView.m_Medias.m_bIsScheduler == true)
                    {
                        pg.Icon = m_iconOrgChartsHS;
                    }
                    else
                        pg.Icon = m_iconPlaylist;
                }
                else
                {
                    if (lst.listView.m_Medias.m_bIsLibrary == true || lst.listView.m_Medias.m_bIsShared == true || lst.listView.m_Medias.m_bIsDownload == true)
                        pg.Icon = m_iconLoopingLibrary;
                    else if (lst.listView.m_Medias.m_bIsScheduler == true)
                        pg.Icon = m_iconLoopingSchedule;
                    else
                        pg.Icon = m_iconLoopingPlaylist;
                }
            }
        }

        /// <summary>
        /// Marks the tab of pSelect by wrapping its title in "››" and "‹‹" and puts the plain title
        /// back on the other tabs. Errors are swallowed.
        /// </summary>
        public void setTabPlayingControlIconNew(Crownwood.Magic.Collections.TabPageCollection TabPages, playlist pSelect)
        {
            try
            {
                foreach (Crownwood.Magic.Controls.TabPage pg in TabPages)
                {
                    playlist lst = pg.Tag as playlist;

                    if (lst != pSelect)
                    {
                        pg.Title = lst.listView.m_Medias.m_strTitle;
                    }
                    else
                    {
                        pg.Title = "››" + lst.listView.m_Medias.m_strTitle + "‹‹";
                    }
                }
            }
            catch { }
        }

        private void OpenFile(object sender, EventArgs e)
        {
            openFile();
            resizePlaylists();
            Application.DoEvents();
        }

        /// <summary>
        /// Lets the user pick a playlist file and opens it as a new tab. Cancelling the dialog does
        /// nothing.
        /// </summary>
        private void openFile()
        {
            var openFileDialog1 = new Vista_Api.OpenFileDialog();

            openFileDialog1.Filter = "PartyDJ Playlist (*.pdj)|*.pdj" + "|All Files (*.*)|*.*";

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                string strPath = openFileDialog1.FileName;
                createNewForm(strPath);
            }
        }

        private void ExitToolsStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void ToolBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolAudioControls.Visible = toolBarToolStripMenuItem.Checked;
        }

        private void StatusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StatusBarControl.Visible = statusBarToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Closes every tab in the active tab control. Each closed list's path is removed from the
        /// saved paths, so it is not reopened at the next start, and a loop playing that list is
        /// stopped. The pages are cleared only after the loop, so the collection is not changed
        /// while it is being walked.
        /// </summary>
        private void CloseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActiveTabControl() == null)
                return;

            foreach (Crownwood.Magic.Controls.TabPage pg in getActiveTabControl().TabPages)
            {
                playlist lst = pg.Tag as playlist;

                lst.Hide();

                settings.removePlaylistPath(lst.getPath());

                if (staticplayer.getLoopMedias() == lst.listView.m_Medias)
                    staticplayer.stopLoop();

                // As in closePlaylist: the list leaves m_arrMedias, and a library is saved first.
                m_arrMedias.Remove(lst.listView.m_Medias);
                if (lst.listView.m_Medias.m_bIsLibrary)
                    lst.save(false);

                lst.Dispose();
            }

            getActiveTabControl().TabPages.Clear();
            resizeTabControl();
        }

        /// <summary>
        /// processIdle disables this button when there is no active playlist with a focused media,
        /// so pl is expected to be non-null here.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            playlist pl = getActivePlaylist();
            pl.play();
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            staticplayer.pause();
        }

        /// <summary>
        /// stopLoop is called before stop, so the loop does not move on to the next media when
        /// playback stops.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            staticplayer.stopLoop();
            staticplayer.stop();

            playlist pl = getActivePlaylist();
            if (pl != null)
                pl.Refresh();
        }

        private void resizePlaylists()
        {
            resizeTabControl();
        }

        /// <summary>
        /// When minimize to tray is on, minimizing hides the window; processIdle then makes the
        /// tray icon visible.
        /// </summary>
        private void main_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == WindowState && m_Options.MinimizeToTray == true)
            {
                Hide();
            }
        }

        /// <summary>
        /// Starts a 3-second, one-shot timer that brings the window to the front and checks for an
        /// update once startup has settled.
        /// </summary>
        private void main_Load(object sender, EventArgs e)
        {
            m_ShowTimer.Interval = 3000;
            m_ShowTimer.Tick += new EventHandler(m_ShowTimer_Tick);
            m_ShowTimer.Start();
            schedulerEnabledToolStripMenuItem.Checked = settings.m_bSchedulerEnabled;
        }

        /// <summary>
        /// The timer is stopped first, so the update check runs only once.
        /// </summary>
        private void m_ShowTimer_Tick(object sender, EventArgs e)
        {
            m_ShowTimer.Stop();
            BringToFront();
            checkForUpdate(true);
        }

        private void TabControl_ControlAdded(object sender, ControlEventArgs e)
        {
            resizePlaylists();
        }

        private void resizeTabControl()
        {
            doResizeTabControl();
        }

        private void m_ResizeTabsTimer_Tick(object sender, EventArgs e)
        {
        }

        private void doResizeTabControl()
        {
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox about = new partydj.forms.AboutBox();
            about.ShowDialog();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A right click on a tab selects it, so any menu that follows acts on that tab.
        /// </summary>
        private void TabControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                TabPage pg = TabControl.GetChildAtPoint(e.Location) as TabPage;
                pg = GetChildAtPoint(e.Location) as TabPage;

                if (pg != null)
                {
                    pg.Select();
                }
            }
        }

        /// <summary>
        /// WM_ADDSONG carries no data of its own; the path is read from the clipboard under the
        /// format name that addSong writes. Every message, including this one, is then passed on to
        /// base.WndProc. Exceptions are swallowed, so one bad path does not take down the window's
        /// message handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == ShellDll.Win32.WM_ADDSONG)
                {
                    BringToFront();
                    string strPath = Clipboard.GetData("stringbajo") as string;

                    if (strPath != null && strPath.Trim().Length > 0)
                    {
                        addAndPlayFile(strPath);
                    }
                }

                base.WndProc(ref m);

            }
            catch { }
        }

        /// <summary>
        /// Pipe on which a running instance takes the path a second start hands it where WM_ADDSONG
        /// cannot be sent (under Mono there is no user32, and the running instance is not found by
        /// its process name).
        /// </summary>
        private const string m_strAddSongPipe = "partydj.addsong";
        /// <summary>
        /// The server end for the connection being awaited. The worker replaces it with a new one
        /// for each connection.
        /// </summary>
        private System.IO.Pipes.NamedPipeServerStream m_AddSongPipe = null;
        /// <summary>
        /// Lets the worker thread pass a path to addSong through BeginInvoke.
        /// </summary>
        private delegate void addSongDelegate(string strPath);

        /// <summary>
        /// Hands strPath to the running instance over the pipe; false when none is listening.
        /// </summary>
        public static bool sendAddSong(string strPath)
        {
            try
            {
                // Connect waits at most 300 ms. When no instance is listening it throws, and the
                // catch turns that into false.
                using (System.IO.Pipes.NamedPipeClientStream c = new System.IO.Pipes.NamedPipeClientStream(".", m_strAddSongPipe, System.IO.Pipes.PipeDirection.Out))
                {
                    c.Connect(300);
                    StreamWriter w = new StreamWriter(c);
                    // The protocol is one path per connection, ended by a newline, which the
                    // worker reads with ReadLine.
                    w.WriteLine(strPath);
                    w.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Worker thread: reads each handed path from the pipe until the form closes it.
        /// </summary>
        private void addSongWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Each round waits for one client, reads one line and disposes the stream before
                // waiting again, so connections are served one after another. An exception, for
                // example from the stream being closed while waiting, ends the loop quietly.
                while (!IsDisposed)
                {
                    m_AddSongPipe = new System.IO.Pipes.NamedPipeServerStream(m_strAddSongPipe, System.IO.Pipes.PipeDirection.In);
                    m_AddSongPipe.WaitForConnection();
                    string strPath = new StreamReader(m_AddSongPipe).ReadLine();
                    m_AddSongPipe.Dispose();
                    // ReadLine returns null when the client disconnects without writing, and such
                    // a connection is skipped.
                    if (strPath != null)
                    {
                        // BeginInvoke moves the work onto the UI thread without blocking, so this
                        // thread can go back to waiting for the next client at once.
                        BeginInvoke(new addSongDelegate(addSong), strPath);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Does on the UI thread what a second start does on Windows: the path on the clipboard and
        /// WM_ADDSONG to this window.
        /// </summary>
        private void addSong(string strPath)
        {
            // The path goes onto the clipboard before the message is handled, because WndProc
            // reads it from there. WndProc is called directly, so it runs right away on this
            // thread.
            Clipboard.SetData("stringbajo", strPath);
            Message m = Message.Create(Handle, ShellDll.Win32.WM_ADDSONG, IntPtr.Zero, IntPtr.Zero);
            WndProc(ref m);
        }

        /// <summary>
        /// When the tab control has no tab rectangles left, nothing is resized.
        /// </summary>
        private void TabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (TabControl._tabRects.Count == 0)
                return;
            resizePlaylists();
        }

        private void ProgressBar_Click(object sender, EventArgs e)
        {
        }

        private void aboutToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            AboutBox about = new partydj.forms.AboutBox();
            about.ShowDialog();
        }

        /// <summary>
        /// Asks for confirmation while the scheduler is enabled or files are being transferred; a
        /// No cancels the close. Otherwise it saves the resume state and settings, stores the
        /// library, shared and download lists, and shuts down playback, recording, player threads
        /// and transfers. An exception skips the remaining steps, and the close still goes ahead.
        /// </summary>
        private void main_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (settings.m_bSchedulerEnabled == true)
                {
                    if (MessageBox.Show(this, "Scheduler is running. Are you sure you want to close application?", "PartyDJ",
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        Cursor.Current = Cursors.Default;

                        e.Cancel = true;
                        return;
                    }
                }

                if (myclass.filetransfer.manager.hasRunningUploads() == true || myclass.filetransfer.manager.hasRunningDownloads() == true)
                {
                    if (MessageBox.Show(this, "There currently files being transfered. If you close PartyDJ file transfers will be broken!\r\n\r\nAre you sure you want to close PartyDJ?",
                        "PartyDJ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        Cursor.Current = Cursors.Default;

                        e.Cancel = true;
                        return;
                    }
                }

                // The media's UID, and the path of its loop list if there is one, are saved only
                // while something is playing; in every other case both are cleared.
                // automaticallyPlayLoop reads these at the next start.
                if (staticplayer.isPlaying())
                {
                    partydj.myclass.media m = staticplayer.m_Player.getLastPlayedMedia();
                    if (m != null)
                    {
                        settings.m_strLastPlayedMediaUID = m.m_uid.ToString();

                        partydj.myclass.medias loop = staticplayer.getLoopMedias();

                        if (loop != null)
                        {
                            settings.m_strLastLoopedMediaPath = loop.m_strPath;
                        }
                        else
                        {
                            settings.m_strLastLoopedMediaPath = "";
                        }
                    }
                    else
                    {
                        settings.m_strLastPlayedMediaUID = "";
                        settings.m_strLastLoopedMediaPath = "";
                    }
                }
                else
                {
                    settings.m_strLastPlayedMediaUID = "";
                    settings.m_strLastLoopedMediaPath = "";
                }

                settings.m_bShowFindPanel = findBarToolStripMenuItem.Checked;
                settings.m_bSchedulerEnabled = schedulerEnabledToolStripMenuItem.Checked;

                settings.store();

                // A list with more than one of these flags set is stored once for each flag.
                foreach (partydj.myclass.medias meds in m_arrMedias)
                {
                    if (meds.m_bIsLibrary == true)
                        meds.store();

                    if (meds.m_bIsShared)
                        meds.store();

                    if (meds.m_bIsDownload)
                        meds.store();
                }

                ToolStripManager.SaveSettings(this);
                m_bChatWorkerShouldDie = true;
                // Playback is paused, the loop stopped and then playback stopped before recording
                // and broadcasting end and the player's threads are told to finish.
                staticplayer.pause();
                staticplayer.stopLoop();
                staticplayer.stop();

                if (staticplayer.getCurrentPlayer() is bassplayer)
                {
                    bassplayer p = (staticplayer.getCurrentPlayer() as bassplayer);
                    p.stopRecording();
                    p.stopBroadcasting();
                }

                staticplayer.setThreadsShouldDie(true);

                partydj.myclass.filetransfer.manager.shutDownEverything();

                m_bApplicationClosing = true;
            }
            catch { }
        }

        /// <summary>
        /// Saves the active list. After a successful save, only an ordinary playlist copies its
        /// list title onto the tab and the group header; library, scheduler, download and shared
        /// tabs keep their fixed titles.
        /// </summary>
        private void saveToolStripButton_Click_1(object sender, EventArgs e)
        {
            playlist pl = getActivePlaylist();

            if (pl != null && pl.save(false))
            {
                if (pl.listView.m_Medias.m_bIsLibrary == false &&
                    pl.listView.m_Medias.m_bIsScheduler == false &&
                    pl.listView.m_Medias.m_bIsDownload == false &&
                    pl.listView.m_Medias.m_bIsShared == false)
                {
                    getActiveTabControl().SelectedTab.Title = pl.listView.m_Medias.m_strTitle;
                    getActivePlaylistGroup().Text = getActiveTabControl().SelectedTab.Title;
                }
            }
        }

        private void muteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(0);
        }

        private void volumeUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.upVolume();
        }

        private void volumeDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.downVolume();
        }

        private void maxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.setVolume(100);
        }

        /// <summary>
        /// Numpad plus raises the volume and minus lowers it; returning true consumes the key, so
        /// it does not also reach the focused control.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (keyData == Keys.Add)
            {
                staticplayer.upVolume();
                return true;
            }
            else if (keyData == Keys.Subtract || keyData == Keys.OemMinus)
            {
                staticplayer.downVolume();
                return true;
            }

            // Ctrl+Tab. The branch does not return true, so the key also reaches
            // base.ProcessCmdKey.
            if (keyData == (Keys.Tab | Keys.Control))
            {
                //skip to next tab
                Crownwood.Magic.Controls.TabControl ctrl = getActiveTabControl();
                // Moves to the next tab and wraps around. For example, with 3 tabs, index 2 goes
                // to 0. With no tabs the selected index is -1, which also becomes 0; the count
                // check then fails and nothing changes.
                int nIndex = ctrl.SelectedIndex;

                if (nIndex == ctrl.TabPages.Count - 1)
                    nIndex = 0;
                else
                    nIndex++;

                if (nIndex < ctrl.TabPages.Count)
                {
                    ctrl.SelectedIndex = nIndex;
                }
            }

            // Ctrl+Shift+Tab, handled the same way as the Ctrl+Tab check above. Index 0 wraps to
            // the last tab.
            if (keyData == (Keys.Tab | Keys.Shift | Keys.Control))
            {
                //skip to prev tab
                Crownwood.Magic.Controls.TabControl ctrl = getActiveTabControl();
                // Moves to the previous tab; for example, with 3 tabs, index 0 goes to 2.
                int nIndex = ctrl.SelectedIndex;

                if (nIndex == 0)
                    nIndex = ctrl.TabPages.Count - 1;
                else
                    nIndex--;

                if (nIndex < ctrl.TabPages.Count)
                {
                    ctrl.SelectedIndex = nIndex;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnLoop_Click(object sender, EventArgs e)
        {
            loop();
        }

        /// <summary>
        /// Loops the active playlist; nothing happens when no playlist is active.
        /// </summary>
        private void loop()
        {
            playlist pl = getActivePlaylist();

            if (pl != null)
            {
                pl.loop();
            }
        }

        private void btnStopLooping_Click(object sender, EventArgs e)
        {
            staticplayer.stopLoop();
        }

        /// <summary>
        /// Unlike the media key, the button calls only next(), without forceNext().
        /// </summary>
        private void btnSkipNext_Click(object sender, EventArgs e)
        {
            staticplayer.next();
        }
    }
}
