/*
 * Handles the main window's menu, toolbar and link-label events for a media player that shows
 * playlists in up to three panels. Each panel is a Krypton header group holding a Crownwood tab
 * control, and each tab page carries its playlist control in Tag. Most handlers fetch the active
 * playlist, return when there is none, and pass the command to a method on it. Player commands go
 * straight to the static player. Closing, moving and saving playlists keep three things in step:
 * the tab pages, the header group text and the m_arrMedias list of loaded media sets. The
 * scheduler, shared and download playlists are found by searching m_arrMedias for their flag, and
 * each is created from a fixed file in the startup folder only when no flagged set is loaded.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;
using Un4seen.Bass;
using partydj;
using partydj.mycontrol;
using partydj.myclass;
using Freedb;

using Microsoft.Samples.MediaCatalog;
namespace partydj
{
    /// <summary>
    /// Main form class
    /// </summary>
    public partial class main : shadowform
    {
        /// <summary>
        /// Marks the third header group through setPlaylistGroupIcon whenever the mouse goes down
        /// on its tab control, the same call its close button makes before closing.
        /// </summary>
        private void tabControl2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup3);
        }

        /// <summary>
        /// import playlist:file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileByFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //create new playlist if no playlist is selected
            if (getActivePlaylist() == null)
                createNewForm();

            //import list of files
            getActivePlaylist().importByFile();
        }

        /// <summary>
        ///  import playlist:folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void folderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //create new playlist if no playlist is selected
            if (getActivePlaylist() == null)
                createNewForm();

            //import entire folder and subfolders
            getActivePlaylist().importByFolder();
        }

        /// <summary>
        ///  import playlist:internet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void internetRadioStationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //create new playlist if no playlist is selected
            if (getActivePlaylist() == null)
                createNewForm();
            
            //import internet stations list
            getActivePlaylist().importByInternet();
        }

        /// <summary>
        /// file:refresh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //create new playlist if no playlist is selected
            if (getActivePlaylist() == null)
                createNewForm();

            //search watchfolders for non-scanned medias
            getActivePlaylist().refreshFromWatchFolders();
        }

        /// <summary>
        /// file:watch folders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listWatchFoldersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //create new playlist if no playlist is selected
            if (getActivePlaylist() == null)
                createNewForm();

                //manage list of watched folders
                getActivePlaylist().manageWatchFolders();
        }

        /// <summary>
        /// file:save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //nothing is selected
            if (this.getActivePlaylist() == null)
                return;

            //save playlist 
            getActivePlaylist().save(false);
        }

        /// <summary>
        /// file:save as
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Keeps the playlist in a local so the null check, the save and the title refresh all
            // use the same instance.
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            // save(true) is the save-as path and returns a bool; only on true is the media set's
            // m_strTitle copied into the selected tab, and then the tab title into the group
            // header, so both show the same name. On false both labels stay as they were.
            if (p.save(true))
            {
                getActiveTabControl().SelectedTab.Title = p.listView.m_Medias.m_strTitle;
                getActivePlaylistGroup().Text = getActiveTabControl().SelectedTab.Title;
            }
        }

        /// <summary>
        /// file:close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
            // Closes the selected tab of the active tab control; all of the teardown lives in
            // closePlaylist so the menu, the tab close button and the context menu behave the
            // same.
            closePlaylist();
        }

        /// <summary>
        /// close selected playlist
        /// </summary>
        private void closePlaylist()
        {
            // Teardown runs in a fixed order. The loop is confirmed and stopped first. Then the
            // info scanner is told to stop and the control is hidden. The path leaves the recent
            // list and the media set leaves m_arrMedias. A library set is saved while the control
            // still exists, then the control is disposed. The tab page is removed last, so the
            // header can read Empty when no tab remains.
            Crownwood.Magic.Controls.TabPage t = getActiveTabControl().SelectedTab;
            if (t == null)
                return;
            // The tab's Tag holds its playlist control; a tab whose Tag is null is left open and
            // nothing is torn down.
            mycontrol.playlist p = t.Tag as mycontrol.playlist;
            if (t.Tag == null)
                return;

            //if looping is set at this playlist, confirm if close
            if (staticplayer.isLooping() && staticplayer.getLoopMedias() == p.listView.m_Medias)
            {
                // Closing the playlist that is being looped needs a Yes. No returns with
                // everything untouched; Yes stops looping and then continues with the close.
                if (MessageBox.Show(this, "Playist is being looped. Are you sure you want to close it?", "PartyDJ",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                else
                    staticplayer.stopLoop();
            }
            //kill infoscanner
            p.m_bInfoScannerShouldDie = true;

            //hide
            p.Hide();

            //remove from recent list
            myclass.settings.removePlaylistPath(p.getPath());
            
            //empty memory in playlist
            m_arrMedias.Remove(p.listView.m_Medias);
            
            //save playlist if its library
            if (p.listView.m_Medias.m_bIsLibrary)
                p.save(false);

            //dispose it
            p.Dispose();

            //remove it from tab
            getActiveTabControl().TabPages.Remove(t);
            
            //empty label name if no tab
            if (getActiveTabControl().TabPages.Count == 0)
                getActivePlaylistGroup().Text = "Empty";
            // Runs after the tab page is removed and the header text is set, so the layout works
            // from the remaining tabs.
            resizeTabControl();
        }

        /// <summary>
        /// edit:copy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy, cut, paste, remove, select all and find all act on the active playlist only;
            // with no playlist active each command does nothing.
            if (getActivePlaylist() == null)
                return ;
            getActivePlaylist().copy();
        }

        /// <summary>
        /// edit:cut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cut goes to the active playlist's own clipboard handling, as copy does above.
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().cut();
        }

        /// <summary>
        /// edit:paste
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Paste targets the active playlist, so pasting into another panel means activating
            // that panel first.
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().paste();
        }

        /// <summary>
        /// edit:remove from playlist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeFromPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the selected media from this playlist only.
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().removeSelectedMedia();
        }

        /// <summary>
        /// edit:select all
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selects every entry of the active playlist.
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().selectAll();
        }

        /// <summary>
        ///  edit:find
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Opens the active playlist's search; findNext further down continues the same search.
            getActivePlaylist().find();
        }

        /// <summary>
        ///  player:play
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void playToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Play starts from the active playlist, unlike pause, stop and next, which need no
            // playlist.
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().play();
        }

        /// <summary>
        ///  player:pause
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem16_Click(object sender, EventArgs e)
        {
            // Pause goes straight to the static player, so it works even when no playlist is
            // active.
            staticplayer.pause();
        }

        /// <summary>
        /// player:stop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem17_Click(object sender, EventArgs e)
        {
            // Looping is cleared before playback stops, so stop leaves the player with neither a
            // loop nor a playing track.
            staticplayer.stopLoop();
            staticplayer.stop();
        }

        /// <summary>
        /// player:loop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loopToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // A loop is started from the active playlist; the no-looping item, the stop item and
            // closing the looped playlist end it through the static player.
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().loop();
        }

        /// <summary>
        /// player:next
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Next is answered by the static player from its own queue, with no playlist needed.
            staticplayer.next();
        }

        /// <summary>
        /// player:no looping
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void noLoopingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends looping only; the current track keeps playing.
            staticplayer.stopLoop();
        }

        /// <summary>
        /// player:set as next to be played
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setAsNextToBePlayedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Marks the active playlist's selection as the next item to play; the toolbar button
            // further down does the same.
            getActivePlaylist().setAsNextToBePlayed();
        }

        /// <summary>
        /// player:show currently played song
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showCurrentlyPlayedSongToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both show commands ask the static player, which knows the last played and the next
            // media regardless of which panel is active.
            staticplayer.showLastPlayedMedia();
        }

        /// <summary>
        /// player:show next to play media
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showNextToPlayMediaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            staticplayer.showNextToPlayMedia();
        }

        /// <summary>
        /// playlist:order by track
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem18_Click(object sender, EventArgs e)
        {
            // The sort, randomize, media walker, tag and rescan commands below all act on the
            // active playlist and do nothing without one.
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().sortByTrack();
        }

        /// <summary>
        /// playlist: order by file date
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem19_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Reorders by file date.
            getActivePlaylist().sortByFileDate();
        }

        /// <summary>
        /// playlist: order by file path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem20_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Reorders by file path.
            getActivePlaylist().sortByFilePath();
        }

        /// <summary>
        /// playlist:randomize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem21_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Shuffles the active playlist's order.
            getActivePlaylist().randomize();
        }

        /// <summary>
        /// playlist: MediaWalker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mediaWalkerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Opens the media walker for the active playlist.
            getActivePlaylist().showMediaWalker();
        }

        /// <summary>
        /// playlist: edit id3 tag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editID3TagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Tag editing is shared with the ID3 toolbar button further down.
            getActivePlaylist().editTag();
        }

        /// <summary>
        /// playlist:rescan info
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rescanInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Re-reads media info for the active playlist.
            getActivePlaylist().rescan();
        }

        /// <summary>
        /// playlist:filter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem22_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// playlist:buy selected media
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buySelectedMediaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Buying uses the status bar's focused media rather than the active playlist, which is
            // why there is no playlist check here.
            StatusBarControl.buyFocusedMedia();
        }

        /// <summary>
        /// playlist: show art
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mediaArtAndLyricsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Passes the bounds of the status bar's art button along with the request.
            getActivePlaylist().showArt(StatusBarControl.btnArt.Bounds);
        }

        /// <summary>
        /// playlist: open containing folder immediately
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            getActivePlaylist().openFolder();
        }

        /// <summary>
        /// view mode: one panel only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripOnePanel_Click(object sender, EventArgs e)
        {
            // Collapses the layout to a single panel; moveActivePlaylist then has nowhere to move
            // to.
            setOnePanelOnly();
        }

        /// <summary>
        /// view mode: two panels horizontal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripHorizontalPanels_Click(object sender, EventArgs e)
        {
            // Two-panel layout through setVerticalPanels, the same method the split toolbar button
            // uses when returning from one panel.
            setVerticalPanels();
        }

        /// <summary>
        /// view mode: two panels vertical
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripVerticalPanels_Click(object sender, EventArgs e)
        {
            // Two-panel layout through setHorizontalPanels.
            setHorizontalPanels();
        }

        /// <summary>
        /// resize when splite moved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonSplitContainer1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // The tab controls are re-laid out whenever either splitter moves.
            resizeTabControl();
        }

        /// <summary>
        /// resize when splite moved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonSplitContainer2_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Same re-layout for the second split container.
            resizeTabControl();
        }

        /// <summary>
        /// create new form when clicked on kryptonlinklabel1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonLinkLabel1_LinkClicked(object sender, System.EventArgs e)
        {
            // Marks this header group before creating the playlist, the same call its MouseDown
            // handler makes.
            setPlaylistGroupIcon(kryptonHeaderGroup1);
            createNewForm();
        }

        /// <summary>
        /// create new form when clicked on kryptonlinklabel2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonLinkLabel2_LinkClicked(object sender, System.EventArgs e)
        {
            // Same order for the second group: mark it, then create.
            setPlaylistGroupIcon(kryptonHeaderGroup2);
            createNewForm();
        }

        /// <summary>
        /// create new form when clicked on kryptonlinklabel3
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonLinkLabel3_LinkClicked(object sender, System.EventArgs e)
        {
            // Same order for the third group: mark it, then create.
            setPlaylistGroupIcon(kryptonHeaderGroup3);
            createNewForm();
        }

        /// <summary>
        /// just to set m_PlaylistGroup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonLinkLabel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The mouse-down marking also covers clicks that never complete as a link click.
            setPlaylistGroupIcon(kryptonHeaderGroup1);
        }

        /// <summary>
        /// just to set m_PlaylistGroup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonLinkLabel2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Marks the second group on mouse down.
            setPlaylistGroupIcon(kryptonHeaderGroup2);

        }

        /// <summary>
        /// just to set m_PlaylistGroup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kryptonLinkLabel3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Marks the third group on mouse down.
            setPlaylistGroupIcon(kryptonHeaderGroup3);

        }

        /// <summary>
        /// move playlist to another panel
        /// </summary>
        /// <param name="p"></param>
        /// <param name="fromGroup"></param>
        /// <param name="toGroup"></param>
        private void movePlaylistToPlaylistGroup(mycontrol.playlist p, KryptonHeaderGroup fromGroup, KryptonHeaderGroup toGroup)
        {


            // Reparents the playlist control into the target group's panel and brings it to the
            // front of that panel.
            p.Parent = toGroup.Panel;
            p.BringToFront();

            //to focus on first tabpage, hide all other playlists
            hideAllOtherGroupPlaylists(toGroup, p);

            //create tabpage
            Crownwood.Magic.Controls.TabPage tp = new Crownwood.Magic.Controls.TabPage(p.listView.m_Medias.m_strTitle);
            // The Tag link is what closePlaylist and saveAll read back to find a tab's playlist.
            tp.Tag = p ;
            // Special sets get a fixed title and icon. Library, download and shared use one bitmap
            // and the scheduler another, while a plain playlist keeps its own title with the
            // playlist bitmap. The checks run in this order, so a set with several flags takes the
            // first match.
            if (p.listView.m_Medias.m_bIsLibrary)
            {
                Bitmap bitmapLibrary = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.InsertTabControlHS.png");
                IconConverter ic1 = new IconConverter();
                // Icon.FromHandle wraps the HICON returned by GetHicon, giving the tab an Icon
                // built from the embedded bitmap.
                Icon iconLib = Icon.FromHandle(bitmapLibrary.GetHicon());
                tp.Icon = iconLib ;
                tp.Title = "Library";
            }
            else if (p.listView.m_Medias.m_bIsDownload)
            {
                Bitmap bitmapLibrary = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.InsertTabControlHS.png");
                IconConverter ic1 = new IconConverter();
                Icon iconLib = Icon.FromHandle(bitmapLibrary.GetHicon());
                tp.Icon = iconLib ;
                tp.Title = "Download";
            }
            else if (p.listView.m_Medias.m_bIsShared)
            {
                Bitmap bitmapLibrary = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.InsertTabControlHS.png");
                IconConverter ic1 = new IconConverter();
                Icon iconLib = Icon.FromHandle(bitmapLibrary.GetHicon());
                tp.Icon = iconLib ;
                tp.Title = "Shared";
            }
            else if (p.listView.m_Medias.m_bIsScheduler)
            {
                Bitmap bitmapLibrary = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.OrgChartHS.png");
                IconConverter ic1 = new IconConverter();
                Icon iconLib = Icon.FromHandle(bitmapLibrary.GetHicon());
                tp.Icon = iconLib;
                tp.Title = "Schedule";
            }
            else
            {
                // A plain playlist keeps the title passed to the TabPage constructor.
                Bitmap bitmap = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(GetType(), "partydj.pics.playlist.png");
                IconConverter ic1 = new IconConverter();
                Icon icon = Icon.FromHandle(bitmap.GetHicon());
                tp.Icon = icon;
            }
            
            //remove tab page from current tab
            Crownwood.Magic.Controls.TabControl tc1 = getTabControl(fromGroup);
            // Removes fromGroup's selected tab, not a tab looked up from p, so the caller must
            // pass the playlist of that selected tab.
            int iSelectedIndex1 = tc1.SelectedIndex;
            tc1.TabPages.Remove(tc1.SelectedTab);
            if (tc1.TabPages.Count > 0)
            {
                // Steps to the tab before the removed one, clamped at 0: removing index 2 of three
                // shows index 1, and removing index 0 shows the new index 0.
                iSelectedIndex1--;
                if (iSelectedIndex1 == -1)
                    iSelectedIndex1 = 0;

                // After the group refresh, the playlist of the newly chosen tab is shown
                // explicitly.
                mycontrol.playlist p1 = tc1.TabPages[iSelectedIndex1].Tag as mycontrol.playlist;                
                fromGroup.Refresh();
                p1.Show(); //show selected tab page playlist in fromGroup
            }

            //append it to current tab
            Crownwood.Magic.Controls.TabControl tc = getTabControl(toGroup);
            // The moved playlist goes to the front of the target tab control and becomes its
            // selected tab.
            tc.TabPages.Insert(0, tp);
            tc.SelectedTab = tp;
        }

        /// <summary>
        /// Finds the tab control among a header group's panel children by comparing the exact
        /// runtime type name, so a subclass would not match. Returns the first match, or null when
        /// the panel holds none.
        /// </summary>
        private Crownwood.Magic.Controls.TabControl getTabControl(KryptonHeaderGroup khg)
        {
            Crownwood.Magic.Controls.TabControl tc = null;
            foreach (Control c in khg.Panel.Controls)
            {
                if (c.GetType().ToString() == "Crownwood.Magic.Controls.TabControl")
                {
                    tc = c as Crownwood.Magic.Controls.TabControl;
                    break;
                }
            }
            return tc;
        }

        /// <summary>
        /// movePlaylistToNextPanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            moveActivePlaylist();
        }

        /// <summary>
        /// Moves the active playlist to the other visible panel. Nothing happens without an active
        /// playlist, without an active group, or when the first split container's second panel is
        /// collapsed, since that is the one-panel layout.
        /// </summary>
        private void moveActivePlaylist()
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            KryptonHeaderGroup khg = getActivePlaylistGroup();
            if (khg == null)
                return;
            if (this.kryptonSplitContainer1.Panel2Collapsed)
                return; //nowhere to move

            // When container1's Panel1 is collapsed, a playlist in the group held by container2's
            // Panel1 goes to group 3 and any other goes to group 2. Otherwise a playlist in the
            // group held by container1's Panel1 goes to group 2 and any other goes to group 1.
            if (this.kryptonSplitContainer1.Panel2Collapsed == false) //there are two panels
            {
                if (this.kryptonSplitContainer1.Panel1Collapsed)
                {
                    if (khg == ((this.kryptonSplitContainer2.Panel1.Controls[0]) as KryptonHeaderGroup)) //if panel1
                        movePlaylistToPlaylistGroup(p, khg, this.kryptonHeaderGroup3);
                    else
                        movePlaylistToPlaylistGroup(p, khg, this.kryptonHeaderGroup2);
                }
                else
                {
                    if (khg == ((this.kryptonSplitContainer1.Panel1.Controls[0]) as KryptonHeaderGroup)) //if panel1
                        movePlaylistToPlaylistGroup(p, khg, this.kryptonHeaderGroup2);
                    else
                        movePlaylistToPlaylistGroup(p, khg, this.kryptonHeaderGroup1);
                }
            }
            // After the move, the active tab control is checked; if it has no tabs left, the
            // source header reads Empty.
            if (getActiveTabControl().TabPages.Count == 0)
                khg.Text = "Empty";

            // Sends the source group's link label behind the group's other controls.
            if (khg == kryptonHeaderGroup1)
                kryptonLinkLabel1.SendToBack();
            if (khg == kryptonHeaderGroup2)
                kryptonLinkLabel2.SendToBack();
            if (khg == kryptonHeaderGroup3)
                kryptonLinkLabel3.SendToBack();
        }

        /// <summary>
        /// purchase:partydj form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void purchasePartyDJToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buyPartyDJ();
        }

        /// <summary>
        /// check for update:form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkForUpdate(false);
        }

        /// <summary>
        /// Compares the fetched version string with Program.m_strVersion by exact equality, so any
        /// difference, older or newer, is reported as a new version. bAutomaticCheck hides the
        /// up-to-date and connection messages but not the new-version prompt.
        /// </summary>
        private void checkForUpdate(bool bAutomaticCheck)
        {
            // Lets pending UI messages run before the blocking version request.
            Application.DoEvents();

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Any exception from this request lands in the catch below, which treats it as
                // having no connection.
                string link = Program.m_MainForm.m_pc.getCurrentVersion();

                if (link == Program.m_strVersion)
                {
                    if (!bAutomaticCheck)
                    {
                        MessageBox.Show(this, "Your PartyDJ is up-to-date", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    if (MessageBox.Show(this, "There is a new version available for download.\r\n\r\nDo you want to get the latest version?", "PartyDJ", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // Opens the download page in the browser only when the user answers Yes.
                        myclass.myutility.openWebPage("http://update.example/archive/pdj.exe");
                    }
                }
            }
            catch
            {
                if (!bAutomaticCheck)
                    MessageBox.Show(this, "You must be connected to the Internet.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Resetting after the try/catch restores the default cursor on both success and
            // failure.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }

        /// <summary>
        /// help:contents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Help is shown modally from a new form instance on every call.
            forms.help hlp = new partydj.forms.help();
            hlp.ShowDialog();
        }

        /// <summary>
        /// view: toolbar: toggle text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolbarTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toggleToolbarText();
        }

        /// <summary>
        /// newToolStripButton's current style decides the direction for all sixteen buttons, so
        /// they stay in step only while their style is changed here. Each branch stores the choice
        /// in settings at once.
        /// </summary>
        private void toggleToolbarText()
        {
            if (newToolStripButton.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
            {
                newToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnAddFiles.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnAddFolders.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnMediaWalker.DisplayStyle = ToolStripItemDisplayStyle.Image;
                toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnPlay.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnPause.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnSkipNext.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnStop.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnLoop.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnStopLooping.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnID3Tag.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnOrderByTrack.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btnSetNextToPlay.DisplayStyle = ToolStripItemDisplayStyle.Image;
                toolStripButtonSplitVertical.DisplayStyle = ToolStripItemDisplayStyle.Image;

                myclass.settings.m_bToolbarWithoutText = true;
                myclass.settings.store();
            }
            else
            {
                newToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnAddFiles.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnAddFolders.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnMediaWalker.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnPlay.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnSkipNext.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnPause.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnStop.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnLoop.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnStopLooping.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnID3Tag.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnOrderByTrack.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnSetNextToPlay.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                toolStripButtonSplitVertical.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

                myclass.settings.m_bToolbarWithoutText = false;
                myclass.settings.store();
            }
            // DoEvents lets the style changes take effect before the toolbar strip is repainted.
            Application.DoEvents();
            toolAudioControls.Refresh();
        }

        /// <summary>
        /// Group 3 is marked first because closePlaylist works on whatever getActiveTabControl
        /// returns.
        /// </summary>
        private void tabControl2_ClosePressed(object sender, System.EventArgs e)
        {
            setPlaylistGroupIcon(kryptonHeaderGroup3);
            closePlaylist();
        }

        private void sendByEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //nothing is selected
            if (this.getActivePlaylist() == null)
                return;

            // Emailing needs an active playlist; without one the command does nothing.
            getActivePlaylist().sendByEmail();
        }

        private void btnSetNextToPlay_Click(object sender, EventArgs e)
        {
            if (this.getActivePlaylist() == null)
                return;
            // Toolbar twin of the set-as-next menu item.
            getActivePlaylist().setAsNextToBePlayed();

        }

        private void btnOrderByTrack_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Toolbar twin of the order-by-track menu item.
            getActivePlaylist().sortByTrack();
        }

        private void btnID3Tag_Click(object sender, EventArgs e)
        {
            if (getActivePlaylist() == null)
                return;
            // Toolbar twin of the edit-tag menu item.
            getActivePlaylist().editTag();
        }

        /// <summary>
        /// The form in m_wc is created once and reused. populate runs on every click so its
        /// contents are refreshed before it is shown and raised.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            if (m_wc == null)
                m_wc = new partydj.forms.worldcentral();
            m_wc.populate();
            m_wc.Show();
            m_wc.BringToFront();
        }

        private void equalizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The equalizer is owned by the status bar control, so no playlist is involved.
            StatusBarControl.showEqualizer();
        }

        /// <summary>
        /// export the current playlist to html file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            // Exports the active playlist as an HTML file.
            p.exportAsHtml();
        }

        /// <summary>
        /// edit: region
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void regionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            // Adds a region to the active playlist.
            p.addRegion();
           
        }

        /// <summary>
        /// Turning the scheduler on is refused: the warning shows, the setting is stored as false
        /// and the item is unchecked. Unchecking raises this event again, but Checked is false by
        /// then, so the handler stops there.
        /// </summary>
        private void schedulerEnabledToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (schedulerEnabledToolStripMenuItem.Checked)
            {
                MessageBox.Show(this, "This is a non-commercial version of PartyDJ. Schedule is not available.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                myclass.settings.m_bSchedulerEnabled = false;
                schedulerEnabledToolStripMenuItem.Checked = false;
            }
        }

        private void schedulePlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openScheduler();
        }

        /// <summary>
        /// Reuses a loaded scheduler set when m_arrMedias has one and focuses its control.
        /// Otherwise it creates a playlist from scheduler.pdj in the startup folder and flags it.
        /// </summary>
        private void openScheduler()
        {
            string strPath = Application.StartupPath + @"\scheduler.pdj";
            foreach (myclass.medias m in m_arrMedias)
            {
                if (m.m_bIsScheduler)
                {
                    focusPlaylist(m.m_PlaylistControl);
                    // The static player's scheduler reference is set on both paths, so it always
                    // points at the found or the newly created set.
                    staticplayer.m_SchedulerMedias = m;
                    return;
                }
            }
            mycontrol.playlist p = createNewForm(strPath);
            // Setting the flag after creation is what later searches of m_arrMedias match on, here
            // and in closePlaylist's callers.
            p.listView.m_Medias.m_bIsScheduler = true;
            staticplayer.m_SchedulerMedias = p.listView.m_Medias;
            resizePlaylists();
        }

        private void findNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            // Continues the search started by find on the active playlist.
            p.findNext();
        }

        private void saveAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            ArrayList arrList = new ArrayList();
            arrList.Add(kryptonHeaderGroup1);
            arrList.Add(kryptonHeaderGroup2);
            arrList.Add(kryptonHeaderGroup3);
            // Visits the three header groups in a fixed order and saves every tab in each,
            // including groups in collapsed panels.
            foreach (KryptonHeaderGroup khg in arrList)
            {
                foreach (Control c in khg.Panel.Controls)
                {
                    if (c.GetType().ToString() == "Crownwood.Magic.Controls.TabControl")
                    {
                        Crownwood.Magic.Controls.TabControl tc = c as Crownwood.Magic.Controls.TabControl;
                        foreach (Crownwood.Magic.Controls.TabPage tp in tc.TabPages)
                        {
                            // Each tab's playlist comes from its Tag; save(false) is the same
                            // plain save the file:save item uses.
                            playlist p2 = tp.Tag as playlist;
                            // The tab title is refreshed only when the save reports success.
                            if (p2.save(false))
                                tp.Title = p2.listView.m_Medias.m_strTitle;
                        }
                    }
                }
                // Each header shows its own group's selected tab; an empty group keeps its text.
                Crownwood.Magic.Controls.TabControl tcGroup = getTabControl(khg);
                if (tcGroup != null && tcGroup.SelectedTab != null)
                    khg.Text = tcGroup.SelectedTab.Title;

            }
            // Restores the default cursor once every group has been visited.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }

        /// <summary>
        /// Acts as a toggle: with two panels showing it drops to one, otherwise it opens the
        /// two-panel layout.
        /// </summary>
        private void toolStripButtonSplitVertical_Click(object sender, EventArgs e)
        {
            if (this.kryptonSplitContainer1.Panel2Collapsed == false)
            {
                setOnePanelOnly();
            }
            else
            {
                setVerticalPanels();
            }
        }

        private void artistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            // The artist, album and genre filters each act on the active playlist and do nothing
            // without one.
            p.filterByArtist();
        }

        private void albumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            p.filterByAlbum();
        }

        private void genreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            p.filterByGenre();
        }

        private void sharedPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens or focuses the single shared playlist.
            openShared();
        }


        private void downloadPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens or focuses the single download playlist.
            openDownload();
        }

        private void toolStripMenuItem12_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reuses a loaded shared set when m_arrMedias has one. Otherwise it creates a playlist
        /// from shared.pdj in the startup folder and flags it as shared.
        /// </summary>
        public void openShared()
        {
            string strPath = Application.StartupPath + @"\shared.pdj";
            foreach (myclass.medias m in m_arrMedias)
            {
                if (m.m_bIsShared)
                {
                    focusPlaylist(m.m_PlaylistControl);
                    return;
                }
            }
            mycontrol.playlist p = createNewForm(strPath);
            p.listView.m_Medias.m_bIsShared = true;
            resizePlaylists();
        }
        /// <summary>
        /// return shared medias object
        /// medias
        /// </summary>
        /// <returns></returns>
        public myclass.medias getSharedMedias()
        {
            // Returns the first media set flagged as shared, or null when none is loaded.
            foreach (myclass.medias m in m_arrMedias)
            {
                if (m.m_bIsShared)
                    return m;
            }
            return null;
        }

        /// <summary>
        /// Same reuse-or-create pattern as openShared, using download.pdj.
        /// </summary>
        public void openDownload()
        {
            string strPath = Application.StartupPath + @"\download.pdj";
            foreach (myclass.medias m in m_arrMedias)
            {
                if (m.m_bIsDownload)
                {
                    focusPlaylist(m.m_PlaylistControl);
                    return;
                }
            }
            mycontrol.playlist p = createNewForm(strPath);
            p.listView.m_Medias.m_bIsDownload = true;
            // The download folder from m_Options is added as a watch folder only when this
            // playlist is first created here. It is then scanned at once through
            // refreshFromWatchFolders.
            p.listView.m_Medias.m_arrWatchFolder.Add(m_Options.TheDownloadFolder);
            p.refreshFromWatchFolders();
            resizePlaylists();
        }

        private void closeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Context-menu close, with the same teardown as file:close.
            closePlaylist();
        }

        /// <summary>
        /// set dsp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dSPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The DSP settings are owned by the status bar control.
            StatusBarControl.showDsp();
        }

        private void broadcastingPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The as-cast yields null for any other player type, so the is-check below is true
            // only for bassplayer.
            myclass.player p = staticplayer.getCurrentPlayer() as syvovio.myclass.bassplayer;
            if (p is syvovio.myclass.bassplayer)
            {
                // The broadcasting dialog is shown modally from the same instance each time.
                m_Broadcasting.ShowDialog();
            }
            else
            {
                MessageBox.Show(this, "Broadcasting is available only when using internal music player", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void useMicrophoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            startStopRecording();
        }

        /// <summary>
        /// start/stop recording from microphone
        /// </summary>
        private void startStopRecording()
        {
            // Recording start and stop is handled by the status bar control, so menu and status
            // bar share one state.
            StatusBarControl.startStopRecording();
        }

        private void addToTheEndOfPlayedPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mycontrol.playlist p = getActivePlaylist();
            if (p == null)
                return;
            // Appends the active playlist's selection to the end of the playlist being played.
            p.addToLoopPlaylist();
            
        }

        private void ripToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ripping opens a new modal form each time.
            partydj.forms.cdrip cd = new partydj.forms.cdrip();
            cd.ShowDialog();
        }

        private void burnAudioCDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Burning is handled by burnCD on this form.
            burnCD();
        }
    }
}
