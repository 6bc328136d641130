/*
 * Opens with the registration name and key already held in settings. On OK it trims both, saves
 * settings and then asks myutility.isRegistered about them. Only a positive answer closes the
 * dialog. The same flow runs whether or not the values are new.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using partydj.myclass;

namespace partydj.forms
{
    /// <summary>
    /// Help > Register: takes the user name and key, stores them in settings and reports what
    /// myutility.isRegistered says of them. The form makes no key and decides nothing itself.
    /// </summary>
    public class register : Form
    {
        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblKey;
        private TextBox txtKey;
        private Button btnOK;
        private Button btnCancel;

        public register()
        {
            InitializeComponent();
            txtUsername.Text = settings.m_strRegUsername;
            txtKey.Text = settings.m_strRegKey;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Register";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(340, 110);

            lblUsername = new Label();
            lblUsername.Text = "User name:";
            lblUsername.Bounds = new Rectangle(8, 12, 80, 20);
            txtUsername = new TextBox();
            txtUsername.Bounds = new Rectangle(92, 10, 240, 20);

            lblKey = new Label();
            lblKey.Text = "Key:";
            lblKey.Bounds = new Rectangle(8, 42, 80, 20);
            txtKey = new TextBox();
            txtKey.Bounds = new Rectangle(92, 40, 240, 20);

            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Bounds = new Rectangle(176, 76, 75, 25);
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.Bounds = new Rectangle(257, 76, 75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.Add(lblUsername);
            this.Controls.Add(txtUsername);
            this.Controls.Add(lblKey);
            this.Controls.Add(txtKey);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stores what was typed and tells whether it registers the program; the dialog stays
        /// open when it does not.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trimming happens before storing, so both the check and the next opening of the
            // dialog see the values without surrounding spaces.
            settings.m_strRegUsername = txtUsername.Text.Trim();
            settings.m_strRegKey = txtKey.Text.Trim();
            // Settings are saved before the check, so the typed values are kept even when they do
            // not register the program.
            settings.store();
            if (myutility.isRegistered())
            {
                MessageBox.Show(this, "Thank you for registering.", "Register", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // btnOK has no DialogResult of its own, so setting it here is the only thing that
                // closes the dialog on success.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "The user name and key do not match. The program stays in evaluation.", "Register", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
