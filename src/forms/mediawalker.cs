using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Walks a playlist by genre, artist and album: a playlist panel with its library tree shown
    /// above the list. Picking a tree node shows the matching media; the whole list stays
    /// m_Medias. The window is not modal and has no main form around the panel, so options that
    /// need the main form (filter) are refused by the panel itself.
    /// </summary>
    public class mediawalker : Form
    {
        public partydj.myclass.medias m_Medias = null;
        public partydj.main m_MainForm = null;

        private partydj.mycontrol.playlist m_Playlist;
        private partydj.mycontrol.playlist m_OldPlaylistControl = null;

        public mediawalker()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_MainForm != null)
            {
                Icon = m_MainForm.Icon;
            }

            // The panel points the list back at itself when it loads; the list's own panel is
            // remembered so it gets the list back when the walker closes.
            m_OldPlaylistControl = m_Medias.m_PlaylistControl;
            m_Playlist.setPlayList(m_Medias);
            m_Playlist.listView.VirtualListSize = m_Medias.Count;
            m_Playlist.splitContainer1.Panel1Collapsed = false;
            m_Playlist.splitContainer1.Panel1.Show();
            m_Playlist.populateMediaWalker();
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_Playlist.killProcessThread();
            m_Medias.m_PlaylistControl = m_OldPlaylistControl;
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.m_Playlist = new partydj.mycontrol.playlist();
            this.SuspendLayout();
            // 
            // m_Playlist
            // 
            this.m_Playlist.Dock = DockStyle.Fill;
            this.m_Playlist.Name = "m_Playlist";
            // 
            // mediawalker
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 520);
            this.Controls.Add(this.m_Playlist);
            this.Name = "mediawalker";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Media Walker";
            this.ResumeLayout(false);
        }
    }
}
