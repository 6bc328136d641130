/*
 * A fixed, read-only help text in a resizable dialog; the Close button, Enter and Escape all end
 * it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Help > Contents: a short text on what the menus do.
    /// </summary>
    public class help : Form
    {
        private TextBox txtHelp;
        private Button btnClose;

        public help()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Help";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(460, 340);

            txtHelp = new TextBox();
            txtHelp.Multiline = true;
            txtHelp.ReadOnly = true;
            txtHelp.ScrollBars = ScrollBars.Vertical;
            txtHelp.Bounds = new Rectangle(8, 8, 444, 290);
            txtHelp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtHelp.Text =
                "File: new, open, save and close playlists (.pdj); import Winamp .m3u/.pls lists; export to HTML; send by e-mail.\r\n\r\n" +
                "Edit: copy, cut, paste, remove and select media; find and filter by text, artist, album or genre.\r\n\r\n" +
                "View: layout of the playlist panels, toolbar, find bar, information panel and video window.\r\n\r\n" +
                "Playback: play, pause, stop, next, loop a playlist and stop looping; volume.\r\n\r\n" +
                "Media: add files, folders and internet radio stations; edit tags, rescan, art and lyrics, buy.\r\n\r\n" +
                "Tools: options, library and watch folders, scheduler, CD ripping and burning, iPod, sharing.\r\n\r\n" +
                "Status bar: click the position bar to seek, the volume for the volume and the equalizer and effects, the count for the playlist summary.\r\n\r\n" +
                "Help: these contents, register, purchase, check for update, about.";
            txtHelp.Select(0, 0);

            btnClose = new Button();
            btnClose.Text = "Close";
            btnClose.Bounds = new Rectangle(377, 306, 75, 25);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.OK;

            this.Controls.Add(txtHelp);
            this.Controls.Add(btnClose);
            this.AcceptButton = btnClose;
            this.CancelButton = btnClose;
            this.ResumeLayout(false);
        }
    }
}
