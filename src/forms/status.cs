/*
 * Loads the slider from the player's volume when it opens. Each move of the slider sets the volume
 * at once and refreshes both the label and the tooltip. The tooltip pairs the player status with
 * the same percentage text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using partydj.myclass;

namespace partydj.forms
{
    /// <summary>
    /// Popup opened above the volume button of the status bar (46 x 118): the player's status and
    /// volume, with a vertical slider that sets the volume through staticplayer (which stores it in
    /// settings). It closes when it loses the focus.
    /// </summary>
    public class status : Form
    {
        private TrackBar trackBarVolume;
        private Label lblVolume;
        private ToolTip toolTip;

        public status()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(46, 118);

            trackBarVolume = new TrackBar();
            trackBarVolume.Orientation = Orientation.Vertical;
            trackBarVolume.Minimum = 0;
            trackBarVolume.Maximum = 100;
            trackBarVolume.TickFrequency = 10;
            trackBarVolume.SmallChange = 5;
            trackBarVolume.LargeChange = 10;
            trackBarVolume.Bounds = new Rectangle(0, 0, 46, 100);
            trackBarVolume.Scroll += new EventHandler(trackBarVolume_Scroll);

            lblVolume = new Label();
            lblVolume.TextAlign = ContentAlignment.MiddleCenter;
            lblVolume.Bounds = new Rectangle(0, 100, 46, 18);

            toolTip = new ToolTip();

            this.Controls.Add(trackBarVolume);
            this.Controls.Add(lblVolume);
            this.Load += new EventHandler(status_Load);
            this.Deactivate += new EventHandler(status_Deactivate);
            this.ResumeLayout(false);
        }

        private void status_Load(object sender, EventArgs e)
        {
            // The volume is clamped into the slider's 0 to 100 range, because a TrackBar Value
            // outside its range throws.
            trackBarVolume.Value = Math.Max(0, Math.Min(100, staticplayer.getVolume()));
            showStatus();
        }

        private void showStatus()
        {
            lblVolume.Text = staticplayer.getVolumePercentString();
            toolTip.SetToolTip(trackBarVolume, staticplayer.getStatus() + " " + lblVolume.Text);
        }

        private void trackBarVolume_Scroll(object sender, EventArgs e)
        {
            // Unlike the seek popup, this changes the player on every Scroll, not on release, so
            // keyboard moves take effect too.
            staticplayer.setVolume(trackBarVolume.Value);
            showStatus();
        }

        private void status_Deactivate(object sender, EventArgs e)
        {
            // Losing the focus closes the popup, so clicking anywhere else dismisses it without a
            // button.
            this.Close();
        }
    }
}
