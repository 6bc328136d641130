/*
 * Shows the playlist's title as the default name. On Export it copies each media file to the
 * device one after another on the UI thread, using Application.DoEvents to keep the window
 * painting while the label names the current media and the bar advances. Both buttons are disabled
 * during the copy and only Close is enabled again afterwards, so one window exports at most once.
 * The caller sets m_iPod and m_Playlist before showing the window.
 */
namespace partydj.forms
{
    using partydj.myclass;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using SharePodLib;
    using SharePodLib.Parsers.iTunesDB;

    /// <summary>
    /// Exports a playlist (m_Playlist) to the connected iPod (m_iPod): its media files are copied
    /// to the device as tracks of a new iPod playlist, named in the window. Radio stations and
    /// missing files are skipped.
    /// </summary>
    public class ipodtransfer : Form
    {
        public IPod m_iPod = null;
        public partydj.mycontrol.playlist m_Playlist = null;

        private IContainer components = null;
        private Label labelName;
        private TextBox textBoxName;
        private ProgressBar progressBar;
        private Label lblStatus;
        private Button btnTransfer;
        private Button btnClose;

        public ipodtransfer()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // With no playlist, Export is disabled, which keeps transfer from ever reading a null
            // m_Playlist.
            if (m_Playlist == null)
            {
                lblStatus.Text = "Open the playlist to export first";
                btnTransfer.Enabled = false;
            }
            else
            {
                textBoxName.Text = m_Playlist.listView.m_Medias.m_strTitle;
                lblStatus.Text = m_Playlist.listView.m_Medias.Count.ToString() + " media to export";
            }
            base.OnLoad(e);
        }

        private void btnTransfer_Click(object sender, EventArgs e)
        {
            string strName = textBoxName.Text.Trim();
            // A name made only of spaces is empty after Trim, and it is refused before any button
            // is disabled.
            if (strName == "")
            {
                MessageBox.Show(this, "Please give a name to the iPod playlist", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            btnTransfer.Enabled = false;
            btnClose.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            int nCopied = transfer(strName);
            Cursor.Current = Cursors.Default;
            btnClose.Enabled = true;
            lblStatus.Text = nCopied.ToString() + " media exported to the iPod playlist " + strName;
        }

        /// <summary>
        /// Copies the playlist's media to the iPod into a new playlist named strName and saves the
        /// device. Returns how many were copied.
        /// </summary>
        public int transfer(string strName)
        {
            object[] arrMedias = m_Playlist.listView.m_Medias.ToArray();
            // The bar runs from 0 to the number of media and steps once per media, whether that
            // media is copied or skipped.
            progressBar.Minimum = 0;
            progressBar.Maximum = arrMedias.Length;
            progressBar.Value = 0;

            // The playlist is created on the device before any track, so it exists, possibly
            // empty, even when no file copies.
            Playlist pl = m_iPod.AddPlaylist(strName);
            int nCopied = 0;
            foreach (media m in arrMedias)
            {
                lblStatus.Text = m.m_strDisplay;
                // DoEvents lets the status label repaint between copies; the buttons were disabled
                // beforehand so that a click cannot start a second export.
                Application.DoEvents();
                if (!m.m_bIsRadioStation && File.Exists(m.m_strPath))
                {
                    try
                    {
                        // If adding or tagging a track throws, the catch skips the rest of this
                        // step: the track is not added to the playlist and not counted.
                        Track t = m_iPod.AddTrack(m.m_strPath);
                        // The iPod shows the names the playlist shows.
                        if (m.m_strTitle != "")
                            t.Title = m.m_strTitle;
                        // An empty field leaves the value that AddTrack gave the track.
                        if (m.m_strArtist != "")
                            t.Artist = m.m_strArtist;
                        if (m.m_strAlbum != "")
                            t.Album = m.m_strAlbum;
                        pl.AddTrack(t);
                        nCopied++;
                    }
                    catch
                    {
                    }
                }
                // Advanced for every media, skipped ones included, so the bar ends at its Maximum.
                progressBar.Value++;
            }
            // Changes are written to the device once, after the loop.
            m_iPod.SaveChanges();
            return nCopied;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.progressBar = new ProgressBar();
            this.lblStatus = new Label();
            this.btnTransfer = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // labelName / textBoxName
            // 
            this.labelName.Location = new Point(12, 15);
            this.labelName.Size = new Size(90, 16);
            this.labelName.Text = "iPod playlist:";
            this.textBoxName.Location = new Point(104, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(220, 20);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 44);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(312, 18);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(12, 70);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(312, 30);
            this.lblStatus.Text = "";
            // 
            // btnTransfer
            // 
            this.btnTransfer.Location = new Point(160, 106);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new Size(80, 24);
            this.btnTransfer.Text = "Export";
            this.btnTransfer.Click += new EventHandler(this.btnTransfer_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(244, 106);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 24);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // ipodtransfer
            // 
            this.AcceptButton = this.btnTransfer;
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(336, 140);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnTransfer);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ipodtransfer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export Playlist to iPod";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
