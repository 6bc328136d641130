/*
 * Fills a two-tab window with the lyrics and album art of a media without blocking it. OnLoad
 * picks the media and starts a BackgroundWorker. The worker stores its findings in two fields,
 * which the completed handler copies into the controls. Lookup failures never surface; they leave
 * a no-lyrics text or an empty picture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using partydj.myclass;

namespace partydj.forms
{
    /// <summary>
    /// Lyrics and album art of a media: m_Media, or the last played media when none is given.
    /// Lyrics come from myutility.getLyrics; the art is a cover image from the media's folder
    /// when there is one, else the picture at myutility.getAlbumArtUrl. Both lookups run on a
    /// worker, so the window shows at once. m_bJumpToAlbumArt opens it on the art page.
    /// </summary>
    public class currentsonginfo : Form
    {
        public media m_Media = null;
        public bool m_bJumpToAlbumArt = false;

        private string m_strLyrics = "";
        private string m_strAlbumArtPath = "";

        private TabControl tabControl;
        private TabPage tabLyrics;
        private TabPage tabArt;
        private RichTextBox txtLyrics;
        private PictureBox picArt;

        public currentsonginfo()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_Media == null)
            {
                // Used when the caller set no media; the result may still be null, which the
                // worker handles.
                m_Media = staticplayer.getLastPlayedMedia();
            }
            if (m_bJumpToAlbumArt)
            {
                tabControl.SelectedTab = tabArt;
            }

            txtLyrics.Text = "Looking for lyrics...";
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(infoWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(infoWorker_RunWorkerCompleted);
            // The media goes in as the argument, so the worker never reads m_Media itself.
            worker.RunWorkerAsync(m_Media);
            base.OnLoad(e);
        }

        private void infoWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            media m = e.Argument as media;
            // Defaults are set before any lookup, so a null media ends with "No lyrics..." and no
            // art.
            m_strLyrics = "No lyrics...";
            m_strAlbumArtPath = "";
            if (m == null)
            {
                return;
            }

            try
            {
                m_strLyrics = myutility.getLyrics(m, true);
            }
            catch
            {
                // A failed lookup shows "No lyrics" in place of the error.
                m_strLyrics = "No lyrics";
            }

            try
            {
                System.Collections.ArrayList arrImages = m.getAlbumArtImagePaths();
                if (arrImages.Count > 0)
                {
                    // Only the first image path found is used.
                    m_strAlbumArtPath = arrImages[0].ToString();
                }
            }
            catch { }

            // The online lookup runs only when the media's folder gave no image.
            if (m_strAlbumArtPath == "")
            {
                try
                {
                    m_strAlbumArtPath = myutility.getAlbumArtUrl(m);
                }
                catch { }
            }
        }

        private void infoWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker's completion comes back on the UI thread and may arrive after the window
            // was closed, so nothing is touched then.
            if (IsDisposed)
            {
                return;
            }
            txtLyrics.Text = m_strLyrics;
            if (m_strAlbumArtPath != null && m_strAlbumArtPath != "")
            {
                picArt.ImageLocation = m_strAlbumArtPath;
            }
        }

        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.tabLyrics = new TabPage();
            this.tabArt = new TabPage();
            this.txtLyrics = new RichTextBox();
            this.picArt = new PictureBox();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtLyrics
            // 
            this.txtLyrics.BorderStyle = BorderStyle.None;
            this.txtLyrics.Dock = DockStyle.Fill;
            this.txtLyrics.ReadOnly = true;
            // 
            // picArt
            // 
            this.picArt.BackColor = Color.White;
            this.picArt.Dock = DockStyle.Fill;
            this.picArt.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // tabLyrics
            // 
            this.tabLyrics.Controls.Add(this.txtLyrics);
            this.tabLyrics.Text = "Lyrics";
            // 
            // tabArt
            // 
            this.tabArt.Controls.Add(this.picArt);
            this.tabArt.Text = "Album Art";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabLyrics);
            this.tabControl.Controls.Add(this.tabArt);
            this.tabControl.Dock = DockStyle.Fill;
            // 
            // currentsonginfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(440, 320);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "currentsonginfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Lyrics & Art";
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
