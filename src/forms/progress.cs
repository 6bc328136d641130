using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Shown modally while a folder (or the watch folders) is scanned by a worker thread. The
    /// worker calls End when it is done, from its own thread; Abort sets IsAborting, which the
    /// worker checks once per folder. One instance is shown again for every scan.
    /// </summary>
    public class progress : Form
    {
        private volatile bool m_bAborting = false;
        private volatile bool m_bEnded = false;

        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private ProgressBar progressBar;
        private Button btnAbort;
        private Timer timer;

        public progress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the Abort button; the scanning worker stops before its next folder.
        /// </summary>
        public bool IsAborting
        {
            get { return m_bAborting; }
            set { m_bAborting = value; }
        }

        /// <summary>
        /// Called by the worker thread when the scan is over. The form closes on its own thread at
        /// the next timer tick once it is shown, so an End that comes before ShowDialog still
        /// closes it.
        /// </summary>
        public void End()
        {
            m_bEnded = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (m_bEnded && Visible)
            {
                m_bEnded = false;
                Close();
            }
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            m_bAborting = true;
            lblInfo.Text = "Aborting...";
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                lblInfo.Text = "Scanning folders, please wait...";
            }
            base.OnVisibleChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblInfo = new Label();
            this.progressBar = new ProgressBar();
            this.btnAbort = new Button();
            this.timer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Size = new Size(316, 18);
            this.lblInfo.Text = "Scanning folders, please wait...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Size = new Size(316, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.MarqueeAnimationSpeed = 50;
            // 
            // btnAbort
            // 
            this.btnAbort.Location = new Point(253, 64);
            this.btnAbort.Size = new Size(75, 23);
            this.btnAbort.Text = "&Abort";
            this.btnAbort.Click += new EventHandler(this.btnAbort_Click);
            // 
            // timer
            // 
            this.timer.Interval = 100;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.timer.Enabled = true;
            // 
            // progress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 97);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnAbort);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "progress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PartyDJ - Importing";
            this.ResumeLayout(false);
        }
    }
}
