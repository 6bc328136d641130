/*
 * Copies m_Media's tag fields into text boxes on load. On OK it opens the file with TagLib,
 * overwrites those five fields with the trimmed text and saves. The dialog closes with OK only
 * when the write succeeds. A failure shows the error and leaves the dialog open with the text
 * intact.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Edits the tags of m_Media's file: title, artist, album, track and genre. OK writes them to
    /// the file through TagLib; the caller then marks the media unread so the tag scanner reads
    /// the file again.
    /// </summary>
    public class tag : Form
    {
        /// <summary>
        /// This must be set before the dialog is shown. OnLoad checks it for null, but store opens
        /// m_Media.m_strPath without a check.
        /// </summary>
        public partydj.myclass.media m_Media = null;

        private Label lblPath;
        private Label lblTitle;
        private TextBox txtTitle;
        private Label lblArtist;
        private TextBox txtArtist;
        private Label lblAlbum;
        private TextBox txtAlbum;
        private Label lblTrack;
        private TextBox txtTrack;
        private Label lblGenre;
        private TextBox txtGenre;
        private Button btnOK;
        private Button btnCancel;

        public tag()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_Media != null)
            {
                lblPath.Text = m_Media.m_strPath;
                txtTitle.Text = m_Media.m_strTitle;
                txtArtist.Text = m_Media.m_strArtist;
                txtAlbum.Text = m_Media.m_strAlbum;
                // Spaces around the stored track are dropped, so the box holds only what store
                // will try to parse as a number.
                txtTrack.Text = m_Media.m_strTrack.Trim();
                txtGenre.Text = m_Media.m_strGenre;
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Writes the fields to the file. The artist goes to both the performers and the album
        /// artists, since the tag reader takes the first album artist. A track that is not a
        /// number is stored as 0 (no track).
        /// </summary>
        private bool store()
        {
            TagLib.File f = null;
            try
            {
                f = TagLib.File.Create(m_Media.m_strPath);
                f.Tag.Title = txtTitle.Text.Trim();
                // Each list field is replaced by a one-item array, so any further performers,
                // album artists or genres already in the file are dropped.
                f.Tag.Performers = new string[] { txtArtist.Text.Trim() };
                f.Tag.AlbumArtists = new string[] { txtArtist.Text.Trim() };
                f.Tag.Album = txtAlbum.Text.Trim();
                uint nTrack = 0;
                // TryParse leaves nTrack at 0 when it fails. So 7 stores 7, while 7/12, -1 or an
                // empty box all store 0.
                uint.TryParse(txtTrack.Text.Trim(), out nTrack);
                f.Tag.Track = nTrack;
                f.Tag.Genres = new string[] { txtGenre.Text.Trim() };
                f.Save();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to write the tags: " + ex.Message, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // f is still null when Create throws, for example on a missing or unsupported
                // file, so only a file that was opened is disposed.
                if (f != null)
                {
                    f.Dispose();
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // store catches its own errors and shows them, so the cursor is always reset here,
            // whether the write worked or not.
            Cursor.Current = Cursors.WaitCursor;
            bool bStored = store();
            Cursor.Current = Cursors.Default;
            if (!bStored)
            {
                return;
            }
            // btnOK has no DialogResult of its own, so it is set here, and only after a successful
            // write.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void addField(Label l, string strLabel, TextBox t, int nRow)
        {
            // Rows start 28 pixels below the path line. Row 4 (genre) puts its box at y 152,
            // leaving room for the buttons at 184.
            l.Location = new Point(12, 43 + nRow * 28);
            l.Size = new Size(60, 16);
            l.Text = strLabel;
            t.Location = new Point(78, 40 + nRow * 28);
            t.Size = new Size(310, 20);
            t.TabIndex = nRow;
            this.Controls.Add(l);
            this.Controls.Add(t);
        }

        private void InitializeComponent()
        {
            this.lblPath = new Label();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.lblArtist = new Label();
            this.txtArtist = new TextBox();
            this.lblAlbum = new Label();
            this.txtAlbum = new TextBox();
            this.lblTrack = new Label();
            this.txtTrack = new TextBox();
            this.lblGenre = new Label();
            this.txtGenre = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new Point(12, 12);
            this.lblPath.Size = new Size(376, 16);
            this.Controls.Add(this.lblPath);
            // 
            // fields
            // 
            addField(this.lblTitle, "&Title:", this.txtTitle, 0);
            addField(this.lblArtist, "&Artist:", this.txtArtist, 1);
            addField(this.lblAlbum, "Al&bum:", this.txtAlbum, 2);
            addField(this.lblTrack, "T&rack:", this.txtTrack, 3);
            addField(this.lblGenre, "&Genre:", this.txtGenre, 4);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(232, 184);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(313, 184);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // tag
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 219);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "tag";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Tag";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
