/*
 * Shows a fixed-size dialog with the program name, its version and one OK button. Enter and Esc
 * both trigger that button, which returns DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Help > About: the program's name and version (Program.m_strVersion).
    /// </summary>
    public class AboutBox : Form
    {
        private Label lblName;
        private Label lblVersion;
        private Button btnOK;

        public AboutBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "About PartyDJ";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(280, 110);

            lblName = new Label();
            lblName.Text = "PartyDJ";
            lblName.Font = new Font(this.Font.FontFamily, 14, FontStyle.Bold);
            lblName.Bounds = new Rectangle(12, 10, 256, 28);

            lblVersion = new Label();
            lblVersion.Text = "Version " + Program.m_strVersion;
            lblVersion.Bounds = new Rectangle(12, 44, 256, 20);

            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Bounds = new Rectangle(193, 76, 75, 25);
            btnOK.DialogResult = DialogResult.OK;

            this.Controls.Add(lblName);
            this.Controls.Add(lblVersion);
            this.Controls.Add(btnOK);
            this.AcceptButton = btnOK;
            this.CancelButton = btnOK;
            this.ResumeLayout(false);
        }
    }
}
