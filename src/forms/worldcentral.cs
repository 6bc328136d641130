namespace partydj.forms
{
    using partydj;
    using partydj.myclass;
    using partydj.myclass.filetransfer;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The World Central window: who is on and what each one plays, from the central service.
    /// From here a user is chatted with or browsed (the peer's shared playlist opens as a remote
    /// playlist), media of a remote playlist are downloaded, and running transfers are shown.
    /// Closing only hides it, since the main form keeps and shows it again.
    /// </summary>
    public class worldcentral : Form
    {
        private IContainer components;
        private TabControl tabControl;
        private TabPage tabPageUsers;
        private TabPage tabPageDownloads;
        private TabPage tabPageUploads;
        private ListView listViewUsers;
        private ColumnHeader columnHeaderNickname;
        private ColumnHeader columnHeaderLocation;
        private ColumnHeader columnHeaderMedia;
        private ColumnHeader columnHeaderRadio;
        private ListView listViewDownloads;
        private ListView listViewUploads;
        private Button btnRefresh;
        private Button btnChat;
        private Button btnBrowse;
        private Button btnDownload;
        private Button btnClose;
        private Label lblStatus;
        private Timer timerTransfers;

        public worldcentral()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the list of users from the central service. Each row's Tag is the user's UID.
        /// </summary>
        public void populate()
        {
            Cursor.Current = Cursors.WaitCursor;
            listViewUsers.BeginUpdate();
            listViewUsers.Items.Clear();
            try
            {
                partydj.partydj_central.currentmedia[] arr = Program.m_MainForm.m_pc.getCurrentMedias();
                if (arr != null)
                {
                    foreach (partydj.partydj_central.currentmedia cm in arr)
                    {
                        ListViewItem item = new ListViewItem(cm.Nickname ?? "");
                        item.Tag = cm.UID;
                        item.SubItems.Add(cm.Location ?? "");
                        item.SubItems.Add(cm.Media ?? "");
                        item.SubItems.Add(cm.IsBroadcasting ? "Port " + cm.RadioStationPort : "");
                        if (cm.UID == Program.m_UID.ToString())
                        {
                            item.ForeColor = Color.Gray;
                        }
                        listViewUsers.Items.Add(item);
                    }
                }
                lblStatus.Text = listViewUsers.Items.Count.ToString() + " user(s) on, " + DateTime.Now.ToShortTimeString();
            }
            catch (Exception ex)
            {
                lblStatus.Text = "The World Central is not available: " + ex.Message;
            }
            listViewUsers.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The UID of the selected user, or null.
        /// </summary>
        private string getSelectedUID()
        {
            if (listViewUsers.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Please select a user first", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            return listViewUsers.SelectedItems[0].Tag as string;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            populate();
        }

        /// <summary>
        /// Opens (or brings up) the chat window of the selected user. It is kept with the chat
        /// windows of the main form, so the user's answers land in it.
        /// </summary>
        private void btnChat_Click(object sender, EventArgs e)
        {
            string strUID = getSelectedUID();
            if (strUID == null)
            {
                return;
            }
            ListViewItem item = listViewUsers.SelectedItems[0];
            chat c = Program.m_MainForm.m_hsChatForms[strUID] as chat;
            if (c == null)
            {
                c = new chat();
                c.m_strChattingWithPartyDJUID = strUID;
                c.m_strChattingWithNickname = item.Text;
                c.m_strChattingWithLocation = item.SubItems[1].Text;
                Program.m_MainForm.m_hsChatForms.Add(strUID, c);
                c.Show();
            }
            c.BringToFront();
        }

        /// <summary>
        /// Connects to the selected user and asks for its shared playlist, which opens as a
        /// remote playlist in the main window when it arrives.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string strUID = getSelectedUID();
            if (strUID == null)
            {
                return;
            }
            connection c = manager.connect(strUID);
            Cursor.Current = Cursors.Default;
            if (c == null)
            {
                return;
            }
            try
            {
                c.requestSharedMedias();
                lblStatus.Text = "Asked " + c.m_strNickname + " for the shared playlist";
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to browse the other PartyDJ.\r\n\r\n" + ex.Message, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Downloads the media selected in the active remote playlist into the download folder.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            partydj.mycontrol.playlist p = Program.m_MainForm.getActivePlaylist();
            connection c = null;
            if (p != null && p.listView.m_Medias.m_bIsRemote)
            {
                c = connection.getConnection(p.listView.m_Medias);
            }
            if (c == null)
            {
                MessageBox.Show(this, "Select media in a remote playlist first (browse a user to open one)", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            medias sel = p.getSelectedMedia(false);
            try
            {
                foreach (media m in sel)
                {
                    c.requestMedia(m);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to download from the other PartyDJ.\r\n\r\n" + ex.Message, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            fillTransfers();
            tabControl.SelectedTab = tabPageDownloads;
        }

        private void fillTransfers()
        {
            manager.fillWithDownloads(listViewDownloads);
            manager.fillWithUploads(listViewUploads);
        }

        private void timerTransfers_Tick(object sender, EventArgs e)
        {
            if (this.Visible && tabControl.SelectedTab != tabPageUsers)
            {
                fillTransfers();
            }
        }

        private void listViewUsers_DoubleClick(object sender, EventArgs e)
        {
            btnChat_Click(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The user closing the window only hides it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private ListView createTransferListView()
        {
            ListView lv = new ListView();
            lv.Dock = DockStyle.Fill;
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.Columns.Add("Media", 200);
            lv.Columns.Add("Bytes", 80);
            lv.Columns.Add("Transferred", 80);
            lv.Columns.Add("Nickname", 90);
            lv.Columns.Add("Location", 90);
            lv.Columns.Add("UID", 80);
            lv.Columns.Add("Status", 80);
            return lv;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabControl = new TabControl();
            this.tabPageUsers = new TabPage();
            this.tabPageDownloads = new TabPage();
            this.tabPageUploads = new TabPage();
            this.listViewUsers = new ListView();
            this.columnHeaderNickname = new ColumnHeader();
            this.columnHeaderLocation = new ColumnHeader();
            this.columnHeaderMedia = new ColumnHeader();
            this.columnHeaderRadio = new ColumnHeader();
            this.listViewDownloads = createTransferListView();
            this.listViewUploads = createTransferListView();
            this.btnRefresh = new Button();
            this.btnChat = new Button();
            this.btnBrowse = new Button();
            this.btnDownload = new Button();
            this.btnClose = new Button();
            this.lblStatus = new Label();
            this.timerTransfers = new Timer(this.components);
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewUsers
            // 
            this.columnHeaderNickname.Text = "Nickname";
            this.columnHeaderNickname.Width = 110;
            this.columnHeaderLocation.Text = "Location";
            this.columnHeaderLocation.Width = 110;
            this.columnHeaderMedia.Text = "Now playing";
            this.columnHeaderMedia.Width = 250;
            this.columnHeaderRadio.Text = "Radio";
            this.columnHeaderRadio.Width = 70;
            this.listViewUsers.Columns.AddRange(new ColumnHeader[] { this.columnHeaderNickname, this.columnHeaderLocation, this.columnHeaderMedia, this.columnHeaderRadio });
            this.listViewUsers.Dock = DockStyle.Fill;
            this.listViewUsers.FullRowSelect = true;
            this.listViewUsers.HideSelection = false;
            this.listViewUsers.MultiSelect = false;
            this.listViewUsers.Name = "listViewUsers";
            this.listViewUsers.View = View.Details;
            this.listViewUsers.DoubleClick += new EventHandler(this.listViewUsers_DoubleClick);
            // 
            // tab pages
            // 
            this.tabPageUsers.Text = "Who is on";
            this.tabPageUsers.Controls.Add(this.listViewUsers);
            this.tabPageDownloads.Text = "Downloads";
            this.tabPageDownloads.Controls.Add(this.listViewDownloads);
            this.tabPageUploads.Text = "Uploads";
            this.tabPageUploads.Controls.Add(this.listViewUploads);
            this.tabControl.Controls.Add(this.tabPageUsers);
            this.tabControl.Controls.Add(this.tabPageDownloads);
            this.tabControl.Controls.Add(this.tabPageUploads);
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Location = new Point(8, 8);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(576, 300);
            // 
            // buttons
            // 
            this.btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRefresh.Location = new Point(8, 316);
            this.btnRefresh.Size = new Size(80, 24);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.btnChat.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnChat.Location = new Point(94, 316);
            this.btnChat.Size = new Size(80, 24);
            this.btnChat.Name = "btnChat";
            this.btnChat.Text = "Chat";
            this.btnChat.Click += new EventHandler(this.btnChat_Click);
            this.btnBrowse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnBrowse.Location = new Point(180, 316);
            this.btnBrowse.Size = new Size(110, 24);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Text = "Browse shared";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnDownload.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDownload.Location = new Point(296, 316);
            this.btnDownload.Size = new Size(120, 24);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Text = "Download selected";
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(504, 316);
            this.btnClose.Size = new Size(80, 24);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatus.Location = new Point(8, 348);
            this.lblStatus.Size = new Size(576, 18);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "";
            // 
            // timerTransfers
            // 
            this.timerTransfers.Interval = 1000;
            this.timerTransfers.Tick += new EventHandler(this.timerTransfers_Tick);
            this.timerTransfers.Enabled = true;
            // 
            // worldcentral
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(592, 372);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnChat);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.Name = "worldcentral";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "The World Central";
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
