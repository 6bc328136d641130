using System;
using System.Drawing;
using System.Windows.Forms;
using partydj.myclass;

namespace partydj.forms
{
    /// <summary>
    /// Summary of the playlist set in m_Medias before it is shown: its title, how many media it
    /// holds and how many have been read, their total duration and size. It closes when it loses
    /// the focus.
    /// </summary>
    public class info : Form
    {
        /// <summary>
        /// The playlist summed up; set by the caller before Show.
        /// </summary>
        public medias m_Medias;
        private Label lblInfo;

        public info()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Playlist information";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(220, 130);

            lblInfo = new Label();
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Padding = new Padding(8);

            this.Controls.Add(lblInfo);
            this.Load += new EventHandler(info_Load);
            this.Deactivate += new EventHandler(info_Deactivate);
            this.ResumeLayout(false);
        }

        private void info_Load(object sender, EventArgs e)
        {
            if (m_Medias == null)
            {
                return;
            }
            // The playlist keeps running totals of the media it has read.
            TimeSpan ts = TimeSpan.FromSeconds(Math.Max(0, m_Medias.m_lDuration));
            lblInfo.Text =
                "Playlist: " + m_Medias.m_strTitle + "\n" +
                "Count: " + m_Medias.Count + "\n" +
                "Read: " + m_Medias.m_lProcessed + "\n" +
                "Duration: " + String.Format("{0}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds) + "\n" +
                "Size: " + String.Format("{0:0.0} MB", m_Medias.m_lBytes / 1048576.0);
        }

        private void info_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
