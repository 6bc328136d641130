using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Lists the watch folders of a playlist (m_Medias.m_arrWatchFolder) and lets the user add
    /// and remove them. The list is changed in place; refreshing the playlist imports the new
    /// files found in these folders.
    /// </summary>
    public class watchfolders : Form
    {
        public partydj.myclass.medias m_Medias = null;

        private ListBox lstFolders;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnClose;

        public watchfolders()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_Medias != null)
            {
                Text += " - " + m_Medias.m_strTitle;
            }
            populate();
            base.OnLoad(e);
        }

        private void populate()
        {
            lstFolders.Items.Clear();
            if (m_Medias == null)
            {
                return;
            }
            foreach (object o in m_Medias.m_arrWatchFolder)
            {
                lstFolders.Items.Add(o.ToString());
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Choose a folder to watch";
            if (fbd.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // A folder already in the list is not added twice.
            if (m_Medias.m_arrWatchFolder.IndexOf(fbd.SelectedPath) == -1)
            {
                m_Medias.m_arrWatchFolder.Add(fbd.SelectedPath);
            }
            populate();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            int nIndex = lstFolders.SelectedIndex;
            if (nIndex < 0)
            {
                return;
            }
            m_Medias.m_arrWatchFolder.RemoveAt(nIndex);
            populate();
        }

        private void InitializeComponent()
        {
            this.lstFolders = new ListBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lstFolders
            // 
            this.lstFolders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstFolders.IntegralHeight = false;
            this.lstFolders.Location = new Point(12, 12);
            this.lstFolders.Size = new Size(310, 180);
            this.lstFolders.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAdd.Location = new Point(332, 12);
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add...";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemove.Location = new Point(332, 41);
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(332, 169);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            // 
            // watchfolders
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(419, 204);
            this.Controls.Add(this.lstFolders);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "watchfolders";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Watch Folders";
            this.ResumeLayout(false);
        }
    }
}
