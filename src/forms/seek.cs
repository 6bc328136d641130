/*
 * A borderless, topmost popup whose slider counts whole seconds of the current media. On load it
 * takes the range and position from staticplayer. Dragging only updates the minutes and seconds
 * label, and releasing the mouse seeks once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using partydj.myclass;

namespace partydj.forms
{
    /// <summary>
    /// Small window opened above the seek bar of the status bar. Its slider runs over the playing
    /// media in seconds; letting it go moves the playing position through staticplayer. It closes
    /// when it loses the focus.
    /// </summary>
    public class seek : Form
    {
        private TrackBar trackBarPosition;
        private Label lblPosition;

        public seek()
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
            this.ClientSize = new Size(200, 36);

            trackBarPosition = new TrackBar();
            trackBarPosition.TickStyle = TickStyle.None;
            trackBarPosition.Bounds = new Rectangle(0, 2, 150, 32);
            trackBarPosition.Scroll += new EventHandler(trackBarPosition_Scroll);
            trackBarPosition.MouseUp += new MouseEventHandler(trackBarPosition_MouseUp);

            lblPosition = new Label();
            lblPosition.TextAlign = ContentAlignment.MiddleCenter;
            lblPosition.Bounds = new Rectangle(150, 0, 50, 36);

            this.Controls.Add(trackBarPosition);
            this.Controls.Add(lblPosition);
            this.Load += new EventHandler(seek_Load);
            this.Deactivate += new EventHandler(seek_Deactivate);
            this.ResumeLayout(false);
        }

        private void seek_Load(object sender, EventArgs e)
        {
            // The duration is rounded up so the last partial second can be reached, and kept at
            // least 1 so the range is never empty. For example, 185.4 seconds gives a Maximum of
            // 186.
            trackBarPosition.Maximum = Math.Max(1, (int)Math.Ceiling(staticplayer.getDuration()));
            // The position is cut to whole seconds and clamped into 0 to Maximum, because a
            // TrackBar Value outside its range throws.
            trackBarPosition.Value = Math.Max(0, Math.Min(trackBarPosition.Maximum, (int)staticplayer.getPosition()));
            // One page step is a tenth of the range and at least one second; a Maximum of 186
            // gives 18.
            trackBarPosition.LargeChange = Math.Max(1, trackBarPosition.Maximum / 10);
            showPosition();
        }

        private void showPosition()
        {
            int n = trackBarPosition.Value;
            // Shows two-digit minutes and seconds: 125 gives 02:05. Minutes do not roll over into
            // hours, so 3725 shows as 62:05.
            lblPosition.Text = String.Format("{0:00}:{1:00}", n / 60, n % 60);
        }

        private void trackBarPosition_Scroll(object sender, EventArgs e)
        {
            showPosition();
        }

        private void trackBarPosition_MouseUp(object sender, MouseEventArgs e)
        {
            // Seeking happens only here, with the whole-second value. Moving the slider with the
            // keyboard raises Scroll but no MouseUp, so it changes the label but not the player.
            staticplayer.setPosition(trackBarPosition.Value);
        }

        private void seek_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
