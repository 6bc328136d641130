/*
 * Fills a list of the device's playlists in OnLoad, tagging each row with its Playlist object, and
 * hands back the tag of the chosen row. The caller sets m_iPod before showing the dialog; if it is
 * null the list stays empty and Open can never be enabled. Open is enabled only while a row is
 * selected, and a double-click takes the same path as the button.
 */
namespace partydj.forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SharePodLib;
    using SharePodLib.Parsers.iTunesDB;

    /// <summary>
    /// Lists the playlists of the connected iPod (m_iPod) with their track counts. Open gives
    /// OK with the chosen playlist in m_selectedPlaylist; Cancel leaves it null.
    /// </summary>
    public class ipodplaylists : Form
    {
        public IPod m_iPod = null;
        public Playlist m_selectedPlaylist = null;

        private IContainer components = null;
        private ListView listViewPlaylists;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderTracks;
        private Button btnOpen;
        private Button btnCancel;

        public ipodplaylists()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            listViewPlaylists.Items.Clear();
            if (m_iPod != null)
            {
                foreach (Playlist pl in m_iPod.Playlists)
                {
                    ListViewItem item = new ListViewItem(pl.Name);
                    item.SubItems.Add(pl.Tracks().Count.ToString());
                    item.Tag = pl;
                    listViewPlaylists.Items.Add(item);
                }
            }
            // Open starts disabled because a freshly filled list has no selection.
            btnOpen.Enabled = false;
            base.OnLoad(e);
        }

        private void listViewPlaylists_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOpen.Enabled = (listViewPlaylists.SelectedItems.Count > 0);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // A double-click with nothing selected also reaches here; it returns and leaves
            // m_selectedPlaylist as it was.
            if (listViewPlaylists.SelectedItems.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so the first selected item is the only one.
            m_selectedPlaylist = listViewPlaylists.SelectedItems[0].Tag as Playlist;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void listViewPlaylists_DoubleClick(object sender, EventArgs e)
        {
            btnOpen_Click(sender, e);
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
            this.listViewPlaylists = new ListView();
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderTracks = new ColumnHeader();
            this.btnOpen = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // listViewPlaylists
            // 
            this.columnHeaderName.Text = "Playlist";
            this.columnHeaderName.Width = 220;
            this.columnHeaderTracks.Text = "Tracks";
            this.columnHeaderTracks.Width = 60;
            this.listViewPlaylists.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewPlaylists.Columns.AddRange(new ColumnHeader[] { this.columnHeaderName, this.columnHeaderTracks });
            this.listViewPlaylists.FullRowSelect = true;
            this.listViewPlaylists.HideSelection = false;
            this.listViewPlaylists.Location = new Point(8, 8);
            this.listViewPlaylists.MultiSelect = false;
            this.listViewPlaylists.Name = "listViewPlaylists";
            this.listViewPlaylists.Size = new Size(300, 220);
            this.listViewPlaylists.View = View.Details;
            this.listViewPlaylists.SelectedIndexChanged += new EventHandler(this.listViewPlaylists_SelectedIndexChanged);
            this.listViewPlaylists.DoubleClick += new EventHandler(this.listViewPlaylists_DoubleClick);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOpen.Location = new Point(146, 236);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(78, 24);
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(230, 236);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(78, 24);
            this.btnCancel.Text = "Cancel";
            // 
            // ipodplaylists
            // 
            this.AcceptButton = this.btnOpen;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(316, 268);
            this.Controls.Add(this.listViewPlaylists);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ipodplaylists";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "iPod Playlists";
            this.ResumeLayout(false);
        }
    }
}
