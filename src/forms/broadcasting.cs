/*
 * Lets the user set the bitrate, publisher and port of a network broadcast and start or stop it on
 * the internal player. The fields show the values kept in settings. Start copies the edited values
 * back into settings before calling bassplayer.startBroadcasting. After every Start, every Stop
 * and every showing of the panel, showState asks bassplayer.isBroadcasting and enables either the
 * editing controls and Start, or only Stop.
 */
namespace partydj.forms
{
    using partydj;
    using partydj.myclass;
    using syvovio.myclass;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Broadcasting panel of the internal player: the bitrate, publisher and port of the network
    /// broadcast (bassplayer.startBroadcasting reads them from here) and the buttons that start
    /// and stop it. The main form keeps one instance and shows it as a dialog.
    /// </summary>
    public class broadcasting : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Public, so code outside the panel can reach these controls directly.
        /// </summary>
        public ComboBox comboBoxKbps;
        public TextBox textBoxPublisher;
        public TextBox textBoxPort;
        private Label labelKbps;
        private Label labelPublisher;
        private Label labelPort;
        private Label lblStatus;
        private Button btnStart;
        private Button btnStop;
        private Button btnClose;

        public broadcasting()
        {
            this.InitializeComponent();
            showSettings();
        }

        /// <summary>
        /// The internal player, or null when another player is in use.
        /// </summary>
        private bassplayer getPlayer()
        {
            // The cast gives null both when the current player is of another type and when there
            // is no player.
            return staticplayer.getCurrentPlayer() as bassplayer;
        }

        /// <summary>
        /// Shows the stored bitrate, publisher and port.
        /// </summary>
        private void showSettings()
        {
            comboBoxKbps.Text = settings.m_strRadioStationKbps;
            textBoxPublisher.Text = settings.m_strRadioStationPublisher;
            textBoxPort.Text = settings.m_strRadioStationPort;
        }

        /// <summary>
        /// The settings may have been restored after construction, so they are shown again when
        /// the panel first loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            showSettings();
            base.OnLoad(e);
        }

        /// <summary>
        /// Each time the panel shows, it tells whether a broadcast is running.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                showState();
            }
            base.OnVisibleChanged(e);
        }

        private void showState()
        {
            bassplayer b = getPlayer();
            // A null player counts as not broadcasting, so Start stays enabled, and clicking it
            // explains why nothing can start.
            bool bBroadcasting = (b != null && b.isBroadcasting());
            btnStart.Enabled = !bBroadcasting;
            btnStop.Enabled = bBroadcasting;
            comboBoxKbps.Enabled = !bBroadcasting;
            textBoxPublisher.Enabled = !bBroadcasting;
            textBoxPort.Enabled = !bBroadcasting;
            // The status shows the port stored in settings, which Start last saved, not whatever
            // is typed in the box now.
            lblStatus.Text = bBroadcasting ? "Broadcasting on port " + settings.m_strRadioStationPort : "Not broadcasting";
        }

        /// <summary>
        /// Keeps the values in the settings (the port is what the central service is told) and
        /// starts the broadcast.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            bassplayer b = getPlayer();
            if (b == null)
            {
                MessageBox.Show(this, "Broadcasting is available only when using internal music player", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Settings are written before startBroadcasting runs and stay written even if it
            // fails. Only the port is trimmed: " 8000 " is stored as "8000".
            settings.m_strRadioStationKbps = comboBoxKbps.Text;
            settings.m_strRadioStationPublisher = textBoxPublisher.Text;
            settings.m_strRadioStationPort = textBoxPort.Text.Trim();

            Cursor.Current = Cursors.WaitCursor;
            bool bStarted = false;
            try
            {
                // Any exception from the player counts as a failed start, the same as a false
                // result.
                bStarted = b.startBroadcasting();
            }
            catch
            {
                bStarted = false;
            }
            // The cursor is reset on both paths before any message box appears.
            Cursor.Current = Cursors.Default;
            if (!bStarted)
            {
                MessageBox.Show(this, "Could not start broadcasting on port " + textBoxPort.Text, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            showState();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            bassplayer b = getPlayer();
            if (b != null)
            {
                // With another player active there is nothing to stop, but the panel is still
                // refreshed.
                b.stopBroadcasting();
            }
            showState();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // btnClose also carries DialogResult.Cancel, so a panel shown modally ends either way.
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

        /// <summary>
        /// Enter triggers Start and Esc triggers Close. The bitrate box keeps the default DropDown
        /// style, so values other than the listed 64 to 192 can be typed.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelKbps = new Label();
            this.comboBoxKbps = new ComboBox();
            this.labelPublisher = new Label();
            this.textBoxPublisher = new TextBox();
            this.labelPort = new Label();
            this.textBoxPort = new TextBox();
            this.lblStatus = new Label();
            this.btnStart = new Button();
            this.btnStop = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // labelKbps / comboBoxKbps
            // 
            this.labelKbps.Location = new Point(12, 15);
            this.labelKbps.Size = new Size(80, 16);
            this.labelKbps.Text = "Kbps:";
            this.comboBoxKbps.Items.AddRange(new object[] { "64", "96", "128", "160", "192" });
            this.comboBoxKbps.Location = new Point(96, 12);
            this.comboBoxKbps.Name = "comboBoxKbps";
            this.comboBoxKbps.Size = new Size(80, 21);
            this.comboBoxKbps.TabIndex = 0;
            // 
            // labelPublisher / textBoxPublisher
            // 
            this.labelPublisher.Location = new Point(12, 43);
            this.labelPublisher.Size = new Size(80, 16);
            this.labelPublisher.Text = "Publisher:";
            this.textBoxPublisher.Location = new Point(96, 40);
            this.textBoxPublisher.Name = "textBoxPublisher";
            this.textBoxPublisher.Size = new Size(180, 20);
            this.textBoxPublisher.TabIndex = 1;
            // 
            // labelPort / textBoxPort
            // 
            this.labelPort.Location = new Point(12, 71);
            this.labelPort.Size = new Size(80, 16);
            this.labelPort.Text = "TCP/IP Port:";
            this.textBoxPort.Location = new Point(96, 68);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new Size(80, 20);
            this.textBoxPort.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(12, 100);
            this.lblStatus.Size = new Size(264, 16);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Not broadcasting";
            // 
            // buttons
            // 
            this.btnStart.Location = new Point(12, 126);
            this.btnStart.Size = new Size(80, 24);
            this.btnStart.Name = "btnStart";
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            this.btnStop.Location = new Point(98, 126);
            this.btnStop.Size = new Size(80, 24);
            this.btnStop.Name = "btnStop";
            this.btnStop.TabIndex = 4;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(196, 126);
            this.btnClose.Size = new Size(80, 24);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // broadcasting
            // 
            this.AcceptButton = this.btnStart;
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(290, 162);
            this.Controls.Add(this.labelKbps);
            this.Controls.Add(this.comboBoxKbps);
            this.Controls.Add(this.labelPublisher);
            this.Controls.Add(this.textBoxPublisher);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "broadcasting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Broadcasting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
