/*
 * On OK the dialog fills m_Media, new or given, as a radio station. The address comes from the
 * first box and the name from the second box or else from the station, while the display, duration
 * and quality texts are fixed. An empty address is refused with a message and the dialog stays
 * open. Cancel leaves m_Media untouched, so a new station stays null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Asks for an internet radio station: its address and the name shown in the playlist. With
    /// m_Media set before ShowDialog the station is edited; without it a new radio station media
    /// is made on OK and left in m_Media for the caller to add.
    /// </summary>
    public class location : Form
    {
        public partydj.myclass.media m_Media = null;

        private Label lblUrl;
        private TextBox txtUrl;
        private Label lblName;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;

        public location()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_Media != null)
            {
                // In edit mode the boxes start with the station's current address and name.
                txtUrl.Text = m_Media.m_strPath;
                txtName.Text = m_Media.m_strRadioStation;
            }
            base.OnLoad(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string strUrl = txtUrl.Text.Trim();
            if (strUrl == "")
            {
                MessageBox.Show(this, "Please enter the address of the radio station", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (m_Media == null)
            {
                m_Media = new partydj.myclass.media();
            }

            m_Media.m_bIsRadioStation = true;
            m_Media.m_strPath = strUrl;
            m_Media.m_strRadioStation = txtName.Text.Trim();

            // With no name given, the name is read from the station's .pls/.asx playlist, as a
            // dropped link is.
            if (m_Media.m_strRadioStation == "")
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Any exception from the lookup is caught, so an unreachable station still
                    // completes OK, with the name falling back below.
                    m_Media.populateFromUrl();
                }
                catch { }
                Cursor.Current = Cursors.Default;
            }
            if (m_Media.m_strRadioStation == "")
            {
                // This fallback applies when neither the box nor the station gave a name, so
                // m_strDisplay is never empty.
                m_Media.m_strRadioStation = "Internet radio station";
            }

            // Every radio station gets the same duration and quality texts, and its display text
            // is its name.
            m_Media.m_strDisplay = m_Media.m_strRadioStation;
            m_Media.m_strDuration = "internet";
            m_Media.m_strQuality = "radio";
            m_Media.m_bProcessed = true;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblUrl = new Label();
            this.txtUrl = new TextBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblUrl
            // 
            this.lblUrl.Location = new Point(12, 12);
            this.lblUrl.Size = new Size(376, 16);
            this.lblUrl.Text = "&Address (e.g. http://server:8000/listen.pls):";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new Point(12, 30);
            this.txtUrl.Size = new Size(376, 20);
            this.txtUrl.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Location = new Point(12, 58);
            this.lblName.Size = new Size(376, 16);
            this.lblName.Text = "&Name (empty: read from the station):";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(12, 76);
            this.txtName.Size = new Size(376, 20);
            this.txtName.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(232, 108);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(313, 108);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // location
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 143);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "location";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Internet Radio Station";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
