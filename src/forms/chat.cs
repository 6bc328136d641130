/*
 * Runs one chat conversation. Incoming messages arrive through setReceivedText, while outgoing
 * ones are sent synchronously with the main form's proxy m_pc and echoed locally. Each line is
 * appended in a colour that marks where it came from. The UID addresses outgoing messages and keys
 * this window in the main form's m_hsChatForms, while the nickname and location make up the title.
 */
namespace partydj.forms
{
    using partydj;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Chat window with one other user. Messages received (the main form polls the central
    /// service) are added by setReceivedText; the user's replies go to the other user's UID
    /// through the central service. The main form keeps one window per UID in m_hsChatForms;
    /// closing the window takes it out of there.
    /// </summary>
    public class chat : Form
    {
        /// <summary>
        /// Public, so the main form can fill these before showing the window; OnLoad builds the
        /// title from them.
        /// </summary>
        public string m_strChattingWithLocation = "";
        public string m_strChattingWithNickname = "";
        public string m_strChattingWithPartyDJUID = "";

        private IContainer components = null;
        private RichTextBox richTextBoxConversation;
        private TextBox textBoxMessage;
        private Button btnSend;

        public chat()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds a message from the other user to the conversation; the sender's nickname and
        /// location given here replace the ones known.
        /// </summary>
        public void setReceivedText(string strMessage, string strFromPartyDJUID, string strFromNickname, string strFromLocation)
        {
            // The UID is replaced too, so replies go to whoever sent the latest message.
            m_strChattingWithPartyDJUID = strFromPartyDJUID;
            m_strChattingWithNickname = strFromNickname;
            m_strChattingWithLocation = strFromLocation;
            setTitle();
            // Incoming lines are dark blue, own lines dark green and errors red.
            addLine(strFromNickname, strMessage, Color.DarkBlue);
        }

        private void setTitle()
        {
            this.Text = "Chat - " + m_strChattingWithNickname + " (" + m_strChattingWithLocation + ")";
        }

        private void addLine(string strWho, string strMessage, Color color)
        {
            // The caret moves to the end first, so the colour applies only to the text appended
            // next and not to earlier lines.
            richTextBoxConversation.SelectionStart = richTextBoxConversation.TextLength;
            richTextBoxConversation.SelectionColor = color;
            richTextBoxConversation.AppendText(strWho + ": " + strMessage + "\n");
            richTextBoxConversation.ScrollToCaret();
        }

        /// <summary>
        /// Sends the typed message to the other user through the central service.
        /// </summary>
        private void sendMessage()
        {
            string strMessage = textBoxMessage.Text.Trim();
            // Whitespace-only input sends nothing and leaves the box as typed.
            if (strMessage == "")
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Blocks the UI thread until the service answers. The sender is this program's
                // UID, with the nickname and city from the options.
                Program.m_MainForm.m_pc.sendChatMessage(Program.m_UID.ToString(), main.m_Options.TheCentralNickName, main.m_Options.TheCentralCountryCity, m_strChattingWithPartyDJUID, strMessage);
                // The echo and the clearing happen only after a successful send, so on failure the
                // typed text stays for another try.
                addLine(main.m_Options.TheCentralNickName, strMessage, Color.DarkGreen);
                textBoxMessage.Text = "";
            }
            catch (Exception ex)
            {
                // The failure reason goes into the conversation rather than into a message box.
                addLine("PartyDJ", "Message not sent: " + ex.Message, Color.Red);
            }
            Cursor.Current = Cursors.Default;
            textBoxMessage.Focus();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            sendMessage();
        }

        private void textBoxMessage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Keeps the Enter key from reaching the text box once it has triggered the send.
                e.SuppressKeyPress = true;
                sendMessage();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            setTitle();
            base.OnLoad(e);
        }

        /// <summary>
        /// A closed window is no longer the one the main form gives this user's messages to.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Removes the entry only when it refers to this window, so another window already
            // registered under the same UID keeps its place.
            if (Program.m_MainForm != null && Program.m_MainForm.m_hsChatForms[m_strChattingWithPartyDJUID] == this)
            {
                Program.m_MainForm.m_hsChatForms.Remove(m_strChattingWithPartyDJUID);
            }
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.richTextBoxConversation = new RichTextBox();
            this.textBoxMessage = new TextBox();
            this.btnSend = new Button();
            this.SuspendLayout();
            // 
            // richTextBoxConversation
            // 
            this.richTextBoxConversation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBoxConversation.BackColor = SystemColors.Window;
            this.richTextBoxConversation.Location = new Point(8, 8);
            this.richTextBoxConversation.Name = "richTextBoxConversation";
            this.richTextBoxConversation.ReadOnly = true;
            this.richTextBoxConversation.Size = new Size(376, 220);
            this.richTextBoxConversation.TabStop = false;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxMessage.Location = new Point(8, 236);
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new Size(296, 20);
            this.textBoxMessage.TabIndex = 0;
            this.textBoxMessage.KeyDown += new KeyEventHandler(this.textBoxMessage_KeyDown);
            // 
            // btnSend
            // 
            this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSend.Location = new Point(310, 234);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(74, 24);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "Send";
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            // 
            // chat
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(392, 266);
            this.Controls.Add(this.richTextBoxConversation);
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.btnSend);
            this.Name = "chat";
            this.ShowIcon = false;
            this.Text = "Chat";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
