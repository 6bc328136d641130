/*
 * OnLoad fills the subject and text from the media. On Compose the form checks the sender and
 * recipient and asks where to save. It then builds a MailMessage and lets SmtpClient drop it into
 * a fresh temporary folder. The single file there is copied to the chosen path and the folder is
 * removed. The saved file is then opened with the program that handles it, and the dialog closes
 * with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Composes an e-mail with m_attachedMedia's file attached. No mail server is used: the
    /// message is written as an .eml file (through SmtpClient's pickup folder delivery) where the
    /// user chooses, then handed to the default mail program, which opens it for sending. A radio
    /// station has no file, so its address goes into the text instead.
    /// </summary>
    public class sendemail : Form
    {
        /// <summary>
        /// This must be set before the form is shown. OnLoad checks it for null, but store and
        /// btnSave_Click read it without a check.
        /// </summary>
        public partydj.myclass.media m_attachedMedia = null;

        private Label lblFrom;
        private TextBox txtFrom;
        private Label lblTo;
        private TextBox txtTo;
        private Label lblSubject;
        private TextBox txtSubject;
        private Label lblAttachment;
        private Label lblAttachmentPath;
        private TextBox txtMessage;
        private Button btnSave;
        private Button btnCancel;

        public sendemail()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_attachedMedia != null)
            {
                // Subject and text both start as the display name. A station's address is added on
                // a new line of the text, while a file's path only shows in the attachment label.
                txtSubject.Text = m_attachedMedia.m_strDisplay;
                txtMessage.Text = m_attachedMedia.m_strDisplay;
                if (m_attachedMedia.m_bIsRadioStation)
                {
                    txtMessage.Text += "\r\n" + m_attachedMedia.m_strPath;
                }
                else
                {
                    lblAttachmentPath.Text = m_attachedMedia.m_strPath;
                }
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Writes the message to strPath as an .eml file.
        /// </summary>
        private void store(string strPath)
        {
            MailMessage message = new MailMessage();
            // MailAddress throws on a malformed sender and To.Add on a malformed recipient.
            // btnSave_Click catches either error and shows its message.
            message.From = new MailAddress(txtFrom.Text.Trim());
            message.To.Add(txtTo.Text.Trim());
            message.Subject = txtSubject.Text;
            message.Body = txtMessage.Text;
            // Marks the file as a draft, so mail programs open it ready to send.
            message.Headers.Add("X-Unsent", "1");
            if (!m_attachedMedia.m_bIsRadioStation)
            {
                // Attachment opens the media file here, so a missing or locked file throws before
                // any .eml is written.
                message.Attachments.Add(new Attachment(m_attachedMedia.m_strPath));
            }

            // Each call gets a new GUID-named folder, so the folder holds only this message and
            // the first file found in it is that message.
            string strPickup = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strPickup);
            try
            {
                SmtpClient client = new SmtpClient();
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = strPickup;
                client.Send(message);
                // The pickup delivery gives the file a generated name, so it is copied to the
                // chosen path. An existing file there is replaced; the save dialog has already
                // asked about that.
                File.Copy(Directory.GetFiles(strPickup)[0], strPath, true);
            }
            finally
            {
                // Disposing the message releases the attached file before the folder goes.
                // Deleting with true removes the written .eml too, and this runs even when sending
                // threw.
                message.Dispose();
                Directory.Delete(strPickup, true);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Sender and recipient are checked here, before any dialog, because store cannot build
            // a message without them.
            if (txtFrom.Text.Trim() == "" || txtTo.Text.Trim() == "")
            {
                MessageBox.Show(this, "Please enter the sender and the recipient", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sfd.Filter = "E-mail message (*.eml)|*.eml|All Files (*.*)|*.*";
            sfd.OverwritePrompt = true;
            // The display name becomes the suggested file name, with each character not allowed in
            // file names replaced by '_'. For example, AC/DC - Song becomes AC_DC - Song.eml.
            string strName = m_attachedMedia.m_strDisplay;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                strName = strName.Replace(c, '_');
            }
            sfd.FileName = strName + ".eml";
            // Cancelling the save dialog returns to the compose form with everything typed still
            // in place.
            if (sfd.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                store(sfd.FileName);
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box on failure, and the form stays open
                // so the fields can be corrected.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(this, "Failed to write the e-mail: " + ex.Message, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor.Current = Cursors.Default;

            // Opens the message in the default mail program; if there is none, the file stays
            // where it was saved for the user to send.
            try
            {
                System.Diagnostics.Process.Start(sfd.FileName);
            }
            catch { }

            // btnSave has no DialogResult of its own, so the result is set here, and only after
            // the file has been written.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void addField(Label l, string strLabel, TextBox t, int nRow)
        {
            // Rows are 28 pixels apart. Row 0 puts the label at y 15 and the box at 12; row 2 puts
            // them at 71 and 68, just above the attachment line at 99.
            l.Location = new Point(12, 15 + nRow * 28);
            l.Size = new Size(66, 16);
            l.Text = strLabel;
            t.Location = new Point(84, 12 + nRow * 28);
            t.Size = new Size(344, 20);
            t.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The row number is also the tab order, so From, To and Subject take 0 to 2, before
            // the message at 3.
            t.TabIndex = nRow;
            this.Controls.Add(l);
            this.Controls.Add(t);
        }

        private void InitializeComponent()
        {
            this.lblFrom = new Label();
            this.txtFrom = new TextBox();
            this.lblTo = new Label();
            this.txtTo = new TextBox();
            this.lblSubject = new Label();
            this.txtSubject = new TextBox();
            this.lblAttachment = new Label();
            this.lblAttachmentPath = new Label();
            this.txtMessage = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // fields
            // 
            addField(this.lblFrom, "&From:", this.txtFrom, 0);
            addField(this.lblTo, "&To:", this.txtTo, 1);
            addField(this.lblSubject, "&Subject:", this.txtSubject, 2);
            // 
            // lblAttachment
            // 
            this.lblAttachment.Location = new Point(12, 99);
            this.lblAttachment.Size = new Size(66, 16);
            this.lblAttachment.Text = "Attached:";
            this.Controls.Add(this.lblAttachment);
            // 
            // lblAttachmentPath
            // 
            this.lblAttachmentPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblAttachmentPath.AutoEllipsis = true;
            this.lblAttachmentPath.Location = new Point(84, 99);
            this.lblAttachmentPath.Size = new Size(344, 16);
            this.lblAttachmentPath.Text = "(none)";
            this.Controls.Add(this.lblAttachmentPath);
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.Location = new Point(12, 124);
            this.txtMessage.Multiline = true;
            this.txtMessage.ScrollBars = ScrollBars.Vertical;
            this.txtMessage.Size = new Size(416, 150);
            this.txtMessage.TabIndex = 3;
            this.Controls.Add(this.txtMessage);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(272, 284);
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "&Compose";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.Controls.Add(this.btnSave);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(353, 284);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.Controls.Add(this.btnCancel);
            // 
            // sendemail
            // 
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(440, 319);
            this.MinimizeBox = false;
            this.Name = "sendemail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Send by E-mail";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
