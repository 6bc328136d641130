/*
 * Handles the main form's CD, iPod and information-panel actions. The burn, rip, iPod import and
 * iPod export handlers each open a modal dialog from partydj.forms and dispose it once it closes.
 * Importing reads the chosen iPod playlist and copies each track into a new playlist form.
 * populateInfoPanel starts a BackgroundWorker whose lyricsWorker_DoWork writes m_strLyrics and
 * m_strAlbumArtUrl under lock(this), but only while that worker is still the one held in
 * m_InfoWorker. The panel is shown or hidden by resizing the second row of tableLayoutPanel2, and
 * the choice is recorded in settings.m_bShowInformationPanel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;
using partydj.mycontrol;
using partydj.myclass;
using SharePodLib;
using CueSharp;
using System.Web.Services;

namespace partydj 
{
    public partial class main : partydj.mycontrol.shadowform 
	{
        /// <summary>
        /// Burns the active playlist, or warns and returns when there is none, so the calls below
        /// never run against a missing playlist.
        /// </summary>
        private void burnCD()
        {
            if (getActivePlaylist() == null)
            {
                MessageBox.Show(this, "Please create or open a playlist you wish to burn as an audio CD", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            partydj.forms.cdburn f = new partydj.forms.cdburn();

            // The selection is used only when it holds two or more songs; with exactly one or zero
            // selected, the whole playlist is passed to the dialog instead.
            if (getActivePlaylist().getSelectedMedia(false).Count > 1)
            {
                f.m_Medias = getActivePlaylist().getSelectedMedia(false);
            }
            else
            {
                f.m_Medias = getActivePlaylist().listView.m_Medias;
            }
            // ShowDialog blocks until the dialog closes, and a form shown modally is not disposed
            // on close, hence the explicit Dispose.
            f.ShowDialog();
            f.Dispose();
        }

        private void menuStripPlaylist_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Opens the same rip dialog as toolStripButton1_Click_2.
        /// </summary>
        private void toolStripMenuItemRipAudioCd2_Click(object sender, EventArgs e)
        {
            partydj.forms.cdrip f = new partydj.forms.cdrip();
            f.ShowDialog();
            f.Dispose();

        }

        private void toolStripButton1_Click_2(object sender, EventArgs e)
        {
            partydj.forms.cdrip f = new partydj.forms.cdrip();
            f.ShowDialog();
            f.Dispose();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            burnCD();
        }

        public void populateInfoPanel(partydj.myclass.media m)
        {
            m_strAlbumArtUrl = "";
            m_strLyrics = "";

            // Lyrics and album art are looked up on a background thread so the UI stays
            // responsive. The results land only in m_strLyrics and m_strAlbumArtUrl, which are
            // cleared first so an earlier song's values are not kept. Only the latest worker
            // writes them, so an earlier lookup that ends late is dropped.
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(lyricsWorker_DoWork);
            m_InfoWorker = worker;
            worker.RunWorkerAsync(m);
        }

        /// <summary>
        /// Runs on a thread-pool thread; the argument is the media passed to RunWorkerAsync. When m
        /// is null the lyrics stay an empty string.
        /// </summary>
        void lyricsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            partydj.myclass.media m = e.Argument as partydj.myclass.media;

            string strLyrics = "";
            
            try
            {
                if (m != null)
                {
                    strLyrics = myutility.getLyrics(m, true);

                }
            }
            catch
            {
                // Any exception from the lyrics lookup is shown to the user as the text "No
                // lyrics".
                strLyrics = "No lyrics";
            }
            // Lyrics are stored before the album art lookup starts, so they can show up while the
            // art is still loading.
            lock (this)
            {
                if (sender == m_InfoWorker)
                    m_strLyrics = strLyrics;
            }

            string strAlbumArtUrl = "";

            try
            {
                // A failed lookup leaves the URL empty rather than ending the worker.
                strAlbumArtUrl = myutility.getAlbumArtUrl(m);
            }
            catch
            {
 
            }
            lock (this)
            {
                if (sender == m_InfoWorker)
                    m_strAlbumArtUrl = strAlbumArtUrl;
            }
        }

        private void linkLabelHideInfoPanel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            hideInformationPanel();
        }

        /// <summary>
        /// Row 0 takes 100 percent and row 1 becomes a fixed 0 pixels, which collapses the panel
        /// without removing its controls.
        /// </summary>
        private void hideInformationPanel()
        {
            tableLayoutPanel2.RowStyles[0].Height = 100;
            tableLayoutPanel2.RowStyles[0].SizeType = SizeType.Percent;
            tableLayoutPanel2.RowStyles[1].Height = 0;
            tableLayoutPanel2.RowStyles[1].SizeType = SizeType.Absolute;

            partydj.myclass.settings.m_bShowInformationPanel = false;

        }

        private void linkLabelShowLastPlayed_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
           partydj.myclass.staticplayer.showLastPlayedMedia();
        }

        private void informationPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tableLayoutPanel2.RowStyles[0].Height = 100;
            tableLayoutPanel2.RowStyles[0].SizeType = SizeType.Percent;
            // The panel row comes back at a fixed 90 pixels; row 0 still fills the rest of the
            // space.
            tableLayoutPanel2.RowStyles[1].Height = 90;
            tableLayoutPanel2.RowStyles[1].SizeType = SizeType.Absolute;

            partydj.myclass.settings.m_bShowInformationPanel = true;
        }

        /// <summary>
        /// This handler, manageIPodPlaylistsToolStripMenuItem_Click and toolStripMenuItem35_Click
        /// all lead to the same import.
        /// </summary>
        private void iPodPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
                openiPodPlaylist();
        }

        /// <summary>
        /// Shows a wait cursor for the whole import, and each early return puts the default cursor
        /// back. An exception and a null result from GetConnectediPod both lead to the same
        /// not-found message.
        /// </summary>
        private void openiPodPlaylist()
        {
            Cursor.Current = Cursors.WaitCursor;

            IPod ipod = null;

            try
            {
                ipod = SharePod.GetConnectediPod();
            }
            catch
            {
                MessageBox.Show(this, "iPod not found. Please connect it to your PC and try again.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Cursor.Current = Cursors.Default;
                return;

            }

            if (ipod == null)
            {
                MessageBox.Show(this, "iPod not found. Please connect it to your PC and try again.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Cursor.Current = Cursors.Default;
                return;
            }

            partydj.forms.ipodplaylists f = new partydj.forms.ipodplaylists();
            f.m_iPod = ipod;

            DialogResult dr = f.ShowDialog();
            // Cancel leaves everything unchanged; any other result goes on to read
            // f.m_selectedPlaylist.
            if (dr == DialogResult.Cancel)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            partydj.mycontrol.playlist p = createNewForm("", f.m_selectedPlaylist.Name);

            int count = 0;
            // Marks the new playlist's collection as coming from an iPod before any tracks are
            // added.
            p.listView.m_Medias.m_bIsIPod = true;
            foreach (SharePodLib.Parsers.iTunesDB.Track t in f.m_selectedPlaylist.Tracks())
            {


                partydj.myclass.media m = new partydj.myclass.media();
                // Backslashes are removed from the drive letter before the track's FilePath is
                // appended, so "E:\" becomes "E:".
                m.m_strPath = ipod.DriveLetter.Replace("\\", "") + t.FilePath;
                m.m_strAlbum = t.Album;
                m.m_strArtist = t.Artist;
                m.m_strDisplay = t.Title;
                m.m_strTitle = t.Title;
                m.m_strQuality = t.Bitrate.ToString() + " Kbps";
                m.m_strTrack = t.TrackNumber.ToString();
                m.m_lDuration = t.Length.Seconds;
                m.m_strDuration = String.Format("{0:00}:{1:00}", t.Length.Seconds / 60, t.Length.Seconds % 60);
                m.m_bProcessed = true;
                p.listView.m_Medias.Add(m);

                count++;

                

            }

            // The virtual list size is set once, after the loop, to the number of tracks added; an
            // empty iPod playlist gives 0 rows.
            p.listView.VirtualListSize = count;

        
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Every exception in this block, including one thrown while the transfer dialog runs, is
        /// reported as the iPod not being found.
        /// </summary>
        private void exportPlaylistToIPodToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IPod ipod = SharePod.GetConnectediPod();

                if (ipod == null)
                {
                    MessageBox.Show(this, "iPod not found. Please connect it to your PC and try again.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                partydj.forms.ipodtransfer f = new partydj.forms.ipodtransfer();

                partydj.mycontrol.playlist p = getActivePlaylist();

                f.m_iPod = ipod;
                f.m_Playlist = p;
                f.ShowDialog();
                f.Dispose();
            }
            catch
            {
                MessageBox.Show(this, "iPod not found. Please connect it to your PC and try again.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void manageIPodPlaylistsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openiPodPlaylist();
            
        }

        private void toolStripMenuItem35_Click(object sender, EventArgs e)
        {
            openiPodPlaylist();
        }

        private void copyLyricsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // RichTextBox text uses "\n" line breaks, and they are widened to "\r\n" so other
            // Windows programs paste separate lines.
            Clipboard.SetData(DataFormats.Text, richTextBoxLyrics.Text.Replace("\n", "\r\n"));
        }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) 
		{
			// Owned components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    
	}
}
