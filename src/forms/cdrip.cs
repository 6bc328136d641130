/*
 * Reads an audio CD, looks up its track titles online, encodes the checked tracks to WMA files and
 * hands the new files to a new playlist. Loading the form lists the drives and selects the first
 * one, which fires the drive-change handler and so runs populate. populate queries the freedb
 * service by the disc's CDDB ID and fills one list row per track through populateTracks and
 * createListViewItem. A one-second timer keeps the status text current and calls populate again
 * whenever the disc ID differs from m_strLastID. btnBurn_Click reads the rows back by column
 * position and rips track i from row i, with m_bIsRipping telling the timer to leave the drive
 * alone meanwhile.
 */
namespace partydj.forms
{
    using partydj;
    using partydj.myclass;
    using partydj.mycontrol;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Un4seen.Bass;
    using Un4seen.Bass.AddOn.Cd;
    using Un4seen.Bass.Misc;

    public class cdrip : Form
    {
        private IContainer components;
        private Label label1;
        private ComboBox comboBoxCDDrive;
        private ListView listView;
        private GroupBox groupBox3;
        private Label lblStatus;
        private GroupBox groupBox2;
        private Button btnBurn;
        private Button btnClose;
        private Button btnEject;
        private Label label2;
        private CheckBox chkCreateSubfolders;
        private TextBox txtFolder;
        private Label label3;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private Button btnBrowse;
        private ColumnHeader columnHeader1;
        private Label lblCDInfo;
        private GroupBox groupBox1;
        private CheckBox chk24bit;
        private CheckBox chkLosless;
        private Label label4;
        private ComboBox comboBoxBitRate;
        private LinkLabel btnUnselect;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        /// <summary>
        /// Disc ID from the last populate call. statusTimer_Tick compares the current CDDB ID
        /// against it to notice a changed disc, and populate sets it to null when it finds an open,
        /// empty drive.
        /// </summary>
        private string m_strLastID;
        /// <summary>
        /// True from the start of a rip until it ends or fails. While it is set, statusTimer_Tick
        /// does nothing, so it neither overwrites the progress text nor queries the drive during
        /// encoding.
        /// </summary>
        private bool m_bIsRipping = false;

        public cdrip()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Starts the folder picker at the last import folder from settings, not at the current
        /// text. Only an OK result replaces txtFolder.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            Vista_Api.FolderBrowserDialog dialog = new Vista_Api.FolderBrowserDialog {
                SelectedPath = settings.getLastImportedFolderPath()
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtFolder.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Validates and saves the target folder, then encodes each checked row to a .wma file,
        /// reporting progress in lblStatus, and finally opens a playlist holding the ripped files.
        /// If a track's stream cannot be opened, the whole run stops there: files already written
        /// stay on disk, but no playlist is made.
        /// </summary>
        private void btnBurn_Click(object sender, EventArgs e)
        {
            string folder = this.txtFolder.Text.Trim();
            if (!Directory.Exists(folder))
            {
                MessageBox.Show(this, "Please specify a valid folder for the ripped music", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // The folder and subfolder choice are stored before ripping, so they persist even
                // if the rip fails, and cdrip_Load reads them back next time.
                settings.m_strRipFolder = folder;
                settings.m_bRipCreateFolders = this.chkCreateSubfolders.Checked;
                settings.store();
                // The folder is non-empty here because Directory.Exists rejected an empty string,
                // so the last-character check stays in range. File names below are appended
                // straight after this trailing backslash.
                if (folder[folder.Length - 1] != '\\')
                {
                    folder = folder + @"\";
                }
                int index = this.comboBoxCDDrive.SelectedIndex;
                Cursor.Current = Cursors.WaitCursor;
                BassCd.BASS_CD_Release(index);
                medias rippedMedias = new medias();
                string artist = "";
                this.m_bIsRipping = true;
                this.lblStatus.Text = "Ripping in progres... please wait...";
                base.Refresh();
                // Disabling the form blocks clicks and edits, while DoEvents in the read loop
                // keeps it painting. The user can't change rows or start a second rip mid-run.
                base.Enabled = false;
                int rippedCount = 0;
                // Row i is ripped as disc track i. This holds because populateTracks adds exactly
                // one row per track, in disc order.
                for (int i = 0; i < this.listView.Items.Count; i++)
                {
                    if (this.listView.Items[i].Checked)
                    {
                        long trackLength = BassCd.BASS_CD_GetTrackLength(index, i);
                        // A decode stream is not played: its data is only produced when
                        // BASS_ChannelGetData pulls it in the loop below. A handle of zero means
                        // the stream could not be created.
                        int handle = BassCd.BASS_CD_StreamCreate(index, i, BASSStream.BASS_STREAM_DECODE);
                        if (handle == 0)
                        {
                            Bass.BASS_ErrorGetCode();
                            base.Enabled = true;
                            this.m_bIsRipping = false;
                            MessageBox.Show(this, "Ripping failed at track number " + (i + 1), "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                        EncoderWMA encoder = new EncoderWMA(handle);
                        // Column positions must match the order in which createListViewItem adds
                        // sub-items: 1 title, 2 album, 3 artist, 4 duration (not read here), 5
                        // genre, 6 year.
                        string title = this.listView.Items[i].SubItems[1].Text;
                        string album = this.listView.Items[i].SubItems[2].Text;
                        artist = this.listView.Items[i].SubItems[3].Text;
                        string genre = this.listView.Items[i].SubItems[5].Text;
                        string year = this.listView.Items[i].SubItems[6].Text;
                        string outputFile = "";
                        // With subfolders the file goes to an artist folder, then an album folder,
                        // named title.wma, and both directory levels are created first. Without
                        // them it is "artist - album - title.wma" directly in the chosen folder.
                        if (this.chkCreateSubfolders.Checked)
                        {
                            Directory.CreateDirectory(folder);
                            // Each of / \ : ? < > | " and * becomes "-", as these characters are
                            // not allowed in Windows file names. An artist such as "AC/DC" yields
                            // a folder named "AC-DC".
                            Directory.CreateDirectory(folder + @"\" + artist.Replace("/", "-").Replace(@"\", "-").Replace(":", "-").Replace("?", "-").Replace("<", "-").Replace(">", "-").Replace("|", "-").Replace("\"", "-").Replace("*", "-"));
                            Directory.CreateDirectory(folder + @"\" + artist.Replace("/", "-").Replace(@"\", "-").Replace(":", "-").Replace("?", "-").Replace("<", "-").Replace(">", "-").Replace("|", "-").Replace("\"", "-").Replace("*", "-") + @"\" + album.Replace("/", "-").Replace(@"\", "-").Replace(":", "-").Replace("?", "-").Replace("<", "-").Replace(">", "-").Replace("|", "-").Replace("\"", "-").Replace("*", "-"));
                            outputFile = folder;
                            // The "[separejtr]" marker stands in for the path separators during
                            // the character replacement, which would otherwise turn real
                            // backslashes into dashes. It is swapped for backslashes afterwards,
                            // so "AC/DC", "Live", "T.N.T." gives "AC-DC\Live\T.N.T..wma".
                            string relativePath = (artist + "[separejtr]" + album + "[separejtr]" + title + ".wma").Replace("/", "-").Replace(@"\", "-").Replace(":", "-").Replace("?", "-").Replace("<", "-").Replace(">", "-").Replace("|", "-").Replace("\"", "-").Replace("*", "-").Replace("[separejtr]", @"\");
                            outputFile = outputFile + relativePath;
                        }
                        else
                        {
                            outputFile = folder;
                            string fileName = (artist + " - " + album + " - " + title + ".wma").Replace("/", "-").Replace(@"\", "-").Replace(":", "-").Replace("?", "-").Replace("<", "-").Replace(">", "-").Replace("|", "-").Replace("\"", "-").Replace("*", "-");
                            outputFile = outputFile + fileName;
                        }
                        encoder.OutputFile = outputFile;
                        encoder.WMA_Use24Bit = this.chk24bit.Checked;
                        // Losless checked means variable bitrate at quality 100. Otherwise the
                        // encoder uses a constant bitrate taken from the combo box below.
                        if (this.chkLosless.Checked)
                        {
                            encoder.WMA_UseVBR = true;
                            encoder.WMA_VBRQuality = 100;
                        }
                        else
                        {
                            encoder.WMA_UseVBR = false;
                        }
                        // One bitrate per item in comboBoxBitRate, in the same order, so the
                        // selected index picks the rate. For example, index 5 ("192 Kbps (Best
                        // Quality)") gives 192. Adding or reordering items in the combo box
                        // needs the same change here.
                        int[] bitrates = new int[] { 48, 64, 96, 128, 160, 192 };
                        encoder.WMA_Bitrate = bitrates[this.comboBoxBitRate.SelectedIndex];
                        // Tags are set in two ways: SetTag with WMA attribute names, and a
                        // TAG_INFO object carrying the same values plus the track number and a
                        // comment.
                        encoder.SetTag("TitleContent", title);
                        encoder.SetTag("WM/AlbumTitle", album);
                        encoder.SetTag("AuthorName", artist);
                        encoder.SetTag("WM/Genre", genre);
                        encoder.SetTag("WM/Year", year);
                        encoder.TAGs = new Un4seen.Bass.AddOn.Tags.TAG_INFO();
                        // A failure while filling the TAG_INFO fields is ignored, so tagging alone
                        // can't stop the rip.
                        try
                        {
                            encoder.TAGs.track = (i + 1).ToString();
                            encoder.TAGs.genre = genre;
                            encoder.TAGs.year = year;
                            encoder.TAGs.title = title;
                            encoder.TAGs.album = album;
                            encoder.TAGs.artist = artist;
                            encoder.TAGs.comment = "Ripped by PartyDJ";
                        }
                        catch
                        {
                        }
                        // Once started on the stream, the encoder receives the decoded data as the
                        // loop below reads it. That is why Stop comes only after the loop has
                        // drained the track.
                        encoder.Start(null, 0);
                        byte[] buffer = new byte[65536];
                        long bytesRead = 0;
                        // The loop pulls 64 KB blocks until the stream stops being active, which
                        // is the end of the track. bytesRead sums the bytes read against the track
                        // length for the status text.
                        while (Bass.BASS_ChannelIsActive(handle) == 1)
                        {
                            int read = Bass.BASS_ChannelGetData(handle, ref buffer[0], buffer.Length);
                            bytesRead += read;
                            this.lblStatus.Text = "Ripping track " + (i + 1) + ". " + title + " - " + bytesRead + " of " + trackLength + " bytes";
                            Application.DoEvents();
                        }
                        encoder.Stop();
                        // Only the path is filled in on each media entry. The whole list is handed
                        // to the new playlist's paste after all tracks are done.
                        media item = new media {
                            m_strPath = outputFile
                        };
                        rippedMedias.Add(item);
                        rippedCount++;
                    }
                }
                base.Enabled = true;
                if (rippedCount > 0)
                {
                    // artist still holds the artist of the last ripped track, so that becomes the
                    // playlist name.
                    playlist form = Program.m_MainForm.createNewForm("", artist);
                    // When createNewForm returns null, the ripped files stay on disk and nothing
                    // is pasted.
                    if (form != null)
                    {
                        form.paste(rippedMedias);
                    }
                    Application.DoEvents();
                    MessageBox.Show(this, "Ripping finished. New playlist added.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(this, "Nothing to rip.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Clearing the flag lets the status timer resume polling the drive.
                this.m_bIsRipping = false;
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Toggles the door of the selected drive: closes it if open, opens it otherwise.
        /// </summary>
        private void btnEject_Click(object sender, EventArgs e)
        {
            int index = this.comboBoxCDDrive.SelectedIndex;
            if (BassCd.BASS_CD_DoorIsOpen(index))
            {
                BassCd.BASS_CD_Door(this.comboBoxCDDrive.SelectedIndex, BASSCDDoor.BASS_CD_DOOR_CLOSE);
            }
            else
            {
                BassCd.BASS_CD_Door(this.comboBoxCDDrive.SelectedIndex, BASSCDDoor.BASS_CD_DOOR_OPEN);
            }
        }

        /// <summary>
        /// Unchecks every row. A rip started right after this finds nothing checked and reports
        /// "Nothing to rip."
        /// </summary>
        private void btnUnselect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (ListViewItem item in this.listView.Items)
            {
                item.Checked = false;
            }
        }

        private void cdrip_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void cdrip_Load(object sender, EventArgs e)
        {
            try
            {
                // This text matches the last bit rate item, so 192 Kbps is the default choice.
                this.comboBoxBitRate.Text = "192 Kbps (Best Quality)";
                int count = BassCd.BASS_CD_GetDriveCount();
                // With no drive found, the form closes from inside its own Load handler.
                if (count == 0)
                {
                    MessageBox.Show(this, "No CD drive detected", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.Close();
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Entries are a drive letter plus ":" in the library's drive order. The
                        // combo index is therefore also the BASS drive index used by every other
                        // call in this form.
                        string item = BassCd.BASS_CD_GetDriveLetterChar(i) + ":";
                        this.comboBoxCDDrive.Items.Add(item);
                    }
                    // Setting the index raises SelectedIndexChanged, which runs populate for the
                    // first drive before the settings below are loaded.
                    this.comboBoxCDDrive.SelectedIndex = 0;
                    this.chkCreateSubfolders.Checked = settings.m_bRipCreateFolders;
                    this.txtFolder.Text = settings.m_strRipFolder;
                    // The timer drives statusTimer_Tick once per second while the dialog is open.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer {
                        Interval = 1000
                    };
                    timer.Tick += new EventHandler(this.statusTimer_Tick);
                    // Closing the dialog ends the polling.
                    base.FormClosed += delegate { timer.Dispose(); };
                    timer.Start();
                }
            }
            catch (Exception exception)
            {
                // Any exception during setup closes the dialog with this message, including one
                // raised by populate when it runs through the SelectedIndex change.
                MessageBox.Show(this, "Failed to access CD drive. Please check your CD and try again.\r\n\r\n" + exception.Message, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                base.Close();
            }
        }

        /// <summary>
        /// Losless disables the bit rate choice, since VBR quality replaces it. Unchecking restores
        /// the text of the selected item and re-enables the box.
        /// </summary>
        private void chkLosless_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkLosless.Checked)
            {
                this.comboBoxBitRate.Text = "Losless";
                this.comboBoxBitRate.Enabled = false;
            }
            else
            {
                this.comboBoxBitRate.Text = this.comboBoxBitRate.Items[this.comboBoxBitRate.SelectedIndex].ToString();
                this.comboBoxBitRate.Enabled = true;
            }
        }

        private void comboBoxCDDrive_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.populate();
        }

        /// <summary>
        /// Builds one checked list row: the track number counted from 1, then title, album, artist,
        /// mm:ss duration, genre and year, the order btnBurn_Click reads back. trackNumber is
        /// zero-based and indexes both cdEntry.Tracks and the drive's tracks.
        /// </summary>
        private ListViewItem createListViewItem(string songPath, int trackNumber, Freedb.CDEntry cdEntry)
        {
            int number = trackNumber + 1;
            Freedb.Track track = cdEntry.Tracks[trackNumber];
            ListViewItem item = new ListViewItem(number.ToString()) {
                Checked = true
            };
            item.SubItems.Add(track.Title);
            item.SubItems.Add(cdEntry.Title);
            item.SubItems.Add(cdEntry.Artist);
            int index = this.comboBoxCDDrive.SelectedIndex;
            BassCd.BASS_CD_GetDriveDescription(index);
            float seconds = BassCd.BASS_CD_GetTrackLengthSeconds(index, trackNumber);
            BassCd.BASS_CD_GetTrackLength(index, trackNumber);
            BassCd.BASS_CD_Release(index);
            // Minutes and seconds are truncated. For 245.6 s, 245.6 / 60 = 4.09 gives 04 and 245.6
            // % 60 = 5.6 gives 05, shown as "04:05".
            item.SubItems.Add($"{(int) (seconds / 60f):00}:{(int) (seconds % 60f):00}");
            item.SubItems.Add(cdEntry.Genre);
            item.SubItems.Add(cdEntry.Year);
            return item;
        }

        /// <summary>
        /// Asks the configured freedb server for its site list over http. Only exceptions are
        /// reported to the user.
        /// </summary>
        private void getSites()
        {
            Freedb.SiteCollection sites;
            try
            {
                Freedb.FreedbHelper helper = new Freedb.FreedbHelper {
                    UserName = "",
                    Hostname = "cdinfo.example",
                    ClientName = "partydj",
                    Version = "1.0"
                };
                helper.SetDefaultSiteAddress(main.m_Options.FreeDBServer);
                string response = helper.GetSites("http", out sites);
                if (response == "210")
                {
                    foreach (Freedb.Site site in sites)
                    {
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "Retrieving Sites Information", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Creates the dialog's controls, lays them out and wires their events. The four rows added
        /// here are placeholders that populate clears. The order of the bit rate items must match
        /// the bitrates array in btnBurn_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem item = new ListViewItem("huihiu");
            ListViewItem item2 = new ListViewItem("yyyyy");
            ListViewItem item3 = new ListViewItem("nnnnn");
            ListViewItem item4 = new ListViewItem("mmmm");
            ComponentResourceManager resources = new ComponentResourceManager(typeof(cdrip));
            this.label1 = new Label();
            this.comboBoxCDDrive = new ComboBox();
            this.listView = new ListView();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.groupBox3 = new GroupBox();
            this.lblStatus = new Label();
            this.groupBox2 = new GroupBox();
            this.btnBrowse = new Button();
            this.chkCreateSubfolders = new CheckBox();
            this.txtFolder = new TextBox();
            this.label3 = new Label();
            this.btnBurn = new Button();
            this.btnClose = new Button();
            this.btnEject = new Button();
            this.label2 = new Label();
            this.lblCDInfo = new Label();
            this.groupBox1 = new GroupBox();
            this.label4 = new Label();
            this.comboBoxBitRate = new ComboBox();
            this.chk24bit = new CheckBox();
            this.chkLosless = new CheckBox();
            this.btnUnselect = new LinkLabel();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&CD Drive";
            this.comboBoxCDDrive.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCDDrive.FormattingEnabled = true;
            this.comboBoxCDDrive.Location = new System.Drawing.Point(12, 25);
            this.comboBoxCDDrive.Name = "comboBoxCDDrive";
            this.comboBoxCDDrive.Size = new System.Drawing.Size(153, 21);
            this.comboBoxCDDrive.TabIndex = 1;
            this.comboBoxCDDrive.SelectedIndexChanged += new EventHandler(this.comboBoxCDDrive_SelectedIndexChanged);
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new ColumnHeader[] { this.columnHeader7, this.columnHeader4, this.columnHeader5, this.columnHeader6, this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            item.StateImageIndex = 0;
            item2.StateImageIndex = 0;
            item3.StateImageIndex = 0;
            item4.StateImageIndex = 0;
            this.listView.Items.AddRange(new ListViewItem[] { item, item2, item3, item4 });
            this.listView.LabelEdit = true;
            this.listView.Location = new System.Drawing.Point(12, 73);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(555, 195);
            this.listView.TabIndex = 4;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.columnHeader7.Text = "Track";
            this.columnHeader7.Width = 48;
            this.columnHeader4.Text = "Song Name";
            this.columnHeader4.Width = 125;
            this.columnHeader5.Text = "Album";
            this.columnHeader5.Width = 98;
            this.columnHeader6.Text = "Artist";
            this.columnHeader6.Width = 82;
            this.columnHeader1.Text = "Duration";
            this.columnHeader1.Width = 61;
            this.columnHeader2.Text = "Genre";
            this.columnHeader3.Text = "Year";
            this.groupBox3.Controls.Add(this.lblStatus);
            this.groupBox3.Location = new System.Drawing.Point(12, 372);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(555, 46);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Current Status";
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(3, 16);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(5);
            this.lblStatus.Size = new System.Drawing.Size(549, 27);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Ready.";
            this.groupBox2.Controls.Add(this.btnBrowse);
            this.groupBox2.Controls.Add(this.chkCreateSubfolders);
            this.groupBox2.Controls.Add(this.txtFolder);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(12, 274);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(350, 93);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Where Do You Want Your Ripped Music to Be Stored?";
            this.btnBrowse.Location = new System.Drawing.Point(253, 35);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 8;
            this.btnBrowse.Text = "&Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.chkCreateSubfolders.AutoSize = true;
            this.chkCreateSubfolders.Location = new System.Drawing.Point(10, 63);
            this.chkCreateSubfolders.Name = "chkCreateSubfolders";
            this.chkCreateSubfolders.Size = new System.Drawing.Size(110, 17);
            this.chkCreateSubfolders.TabIndex = 9;
            this.chkCreateSubfolders.Text = "&Create Subfolders";
            this.chkCreateSubfolders.UseVisualStyleBackColor = true;
            this.txtFolder.Location = new System.Drawing.Point(10, 37);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(237, 20);
            this.txtFolder.TabIndex = 7;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "&Folder";
            this.btnBurn.Location = new System.Drawing.Point(171, 433);
            this.btnBurn.Name = "btnBurn";
            this.btnBurn.Size = new System.Drawing.Size(75, 23);
            this.btnBurn.TabIndex = 15;
            this.btnBurn.Text = "&Rip";
            this.btnBurn.UseVisualStyleBackColor = true;
            this.btnBurn.Click += new EventHandler(this.btnBurn_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(333, 433);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.btnEject.Location = new System.Drawing.Point(252, 433);
            this.btnEject.Name = "btnEject";
            this.btnEject.Size = new System.Drawing.Size(75, 23);
            this.btnEject.TabIndex = 16;
            this.btnEject.Text = "&Eject";
            this.btnEject.UseVisualStyleBackColor = true;
            this.btnEject.Click += new EventHandler(this.btnEject_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(338, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Tracks to Rip (must be connected to the Internet to get the song titles)";
            this.lblCDInfo.AutoSize = true;
            this.lblCDInfo.Location = new System.Drawing.Point(187, 28);
            this.lblCDInfo.Name = "lblCDInfo";
            this.lblCDInfo.Size = new System.Drawing.Size(0, 13);
            this.lblCDInfo.TabIndex = 19;
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBoxBitRate);
            this.groupBox1.Controls.Add(this.chk24bit);
            this.groupBox1.Controls.Add(this.chkLosless);
            this.groupBox1.Location = new System.Drawing.Point(369, 274);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(198, 93);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "WMA Quality";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "&Bit Rate";
            this.comboBoxBitRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBitRate.FormattingEnabled = true;
            this.comboBoxBitRate.Items.AddRange(new object[] { "48 Kbps (Smallest Size)", "64 Kbps", "96 Kbps", "128 Kbps", "160 Kbps", "192 Kbps (Best Quality)" });
            this.comboBoxBitRate.Location = new System.Drawing.Point(15, 60);
            this.comboBoxBitRate.Name = "comboBoxBitRate";
            this.comboBoxBitRate.Size = new System.Drawing.Size(170, 21);
            this.comboBoxBitRate.TabIndex = 14;
            this.chk24bit.AutoSize = true;
            this.chk24bit.Location = new System.Drawing.Point(92, 20);
            this.chk24bit.Name = "chk24bit";
            this.chk24bit.Size = new System.Drawing.Size(52, 17);
            this.chk24bit.TabIndex = 12;
            this.chk24bit.Text = "24 bit";
            this.chk24bit.UseVisualStyleBackColor = true;
            this.chkLosless.AutoSize = true;
            this.chkLosless.Location = new System.Drawing.Point(15, 20);
            this.chkLosless.Name = "chkLosless";
            this.chkLosless.Size = new System.Drawing.Size(61, 17);
            this.chkLosless.TabIndex = 11;
            this.chkLosless.Text = "Losless";
            this.chkLosless.UseVisualStyleBackColor = true;
            this.chkLosless.CheckedChanged += new EventHandler(this.chkLosless_CheckedChanged);
            this.btnUnselect.AutoSize = true;
            this.btnUnselect.Location = new System.Drawing.Point(521, 57);
            this.btnUnselect.Name = "btnUnselect";
            this.btnUnselect.Size = new System.Drawing.Size(49, 13);
            this.btnUnselect.TabIndex = 3;
            this.btnUnselect.TabStop = true;
            this.btnUnselect.Text = "Unselect";
            this.btnUnselect.LinkClicked += new LinkLabelLinkClickedEventHandler(this.btnUnselect_LinkClicked);
            base.AcceptButton = this.btnBurn;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.btnClose;
            base.ClientSize = new System.Drawing.Size(579, 465);
            base.Controls.Add(this.btnUnselect);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.lblCDInfo);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.btnBurn);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnEject);
            base.Controls.Add(this.listView);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.comboBoxCDDrive);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "cdrip";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rip Audio CD";
            base.FormClosed += new FormClosedEventHandler(this.cdrip_FormClosed);
            base.Load += new EventHandler(this.cdrip_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Disposes the components held in the container, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the drive speed and CD-Text info. If a disc is present, it looks the disc up by
        /// CDDB ID and refills the list. It runs from the drive-change handler and from the timer.
        /// </summary>
        private void populate()
        {
            Cursor.Current = Cursors.WaitCursor;
            int index = this.comboBoxCDDrive.SelectedIndex;
            BassCd.BASS_CD_GetDriveDescription(index);
            BASS_CD_INFO info = new BASS_CD_INFO();
            if (BassCd.BASS_CD_GetInfo(index, info))
            {
                // A speed factor of -1 leaves out the multiplier. Otherwise it is appended, as in
                // "Drive speed: 7056 KB/s (40X)".
                if (((int) BassCd.BASS_CD_GetSpeedFactor(index)) == -1)
                {
                    this.lblCDInfo.Text = "Drive speed: " + info.maxspeed + " KB/s";
                    this.lblCDInfo.Text = this.lblCDInfo.Text + (info.cdtext ? " Has CDTEXT" : "");
                }
                else
                {
                    this.lblCDInfo.Text = "Drive speed: " + info.maxspeed + " KB/s (" + ((int) BassCd.BASS_CD_GetSpeedFactor(index)) + "X) ";
                    this.lblCDInfo.Text = this.lblCDInfo.Text + (info.cdtext ? "Has CDTEXT" : "");
                }
            }
            // Only "not ready" together with "door open" counts as no disc. A closed drive that
            // isn't ready still falls through to the ID lookup.
            if (!BassCd.BASS_CD_IsReady(index) && BassCd.BASS_CD_DoorIsOpen(index))
            {
                // The empty drive's ID is kept too, so the status timer asks only once.
                this.m_strLastID = null;
                MessageBox.Show(this, "Please put an audio CD in the drive", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                string id = BassCd.BASS_CD_GetID(index, BASSCDId.BASS_CDID_CDDB);
                this.m_strLastID = id;
                // A disc with no tracks just clears the list. A null ID stops here without
                // touching the list.
                if (BassCd.BASS_CD_GetTracks(index) == 0)
                {
                    this.listView.Items.Clear();
                }
                else if (id == null)
                {
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    Freedb.QueryResult result = null;
                    Freedb.QueryResultCollection resultCollection = null;
                    string response = string.Empty;
                    Freedb.FreedbHelper helper = new Freedb.FreedbHelper {
                        UserName = "partydj",
                        Hostname = "cdinfo.example",
                        ClientName = "partydj",
                        Version = "1.0"
                    };
                    helper.SetDefaultSiteAddress(main.m_Options.FreeDBServer);
                    try
                    {
                        // Query errors are shown but not rethrown. response then stays empty and
                        // is reported below as an unsuccessful query.
                        response = helper.Query(id, out result, out resultCollection);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(this, "Unable to retrieve CD information from the internet." + exception.Message, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // A failed lookup leaves the list empty: there is no entry to list the tracks
                    // from.
                    this.listView.Items.Clear();
                    // Codes 210 and 211 return several candidate entries, and the user picks one.
                    // Code 200 means result already holds the single match. Any other code ends
                    // the lookup here.
                    if ((response == "210") || (response == "211"))
                    {
                        DLGSelectQueryResult dialog = new DLGSelectQueryResult(resultCollection);
                        if (dialog.ShowDialog() == DialogResult.Cancel)
                        {
                            // The list stays empty and m_strLastID already holds this disc's ID,
                            // so the timer will not start the lookup again for the same disc.
                            MessageBox.Show(this, "You must select one of the entries. Press the Load button to try again.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        result = dialog.SelectedQueryResult;
                    }
                    else if (response != "200")
                    {
                        MessageBox.Show(this, "CDDB query unsuccessful: " + response, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    // Read must return code 210 for the entry to be used.
                    response = helper.Read(result, out Freedb.CDEntry entry);
                    if (response != "210")
                    {
                        MessageBox.Show(this, "Unable to retrieve CD entry. Code: " + response, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    // The first character of the drive text is its letter, so the path passed on
                    // is like "D:\".
                    this.populateTracks(this.comboBoxCDDrive.Text[0] + @":\", entry);
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void populateTracks(string path, Freedb.CDEntry cdEntry)
        {
            // One row per track of the disc in the selected drive, in disc order (the drive root
            // is not a folder on every system, and may hold more than the audio tracks).
            int count = BassCd.BASS_CD_GetTracks(this.comboBoxCDDrive.SelectedIndex);
            if (count > 0)
            {
                for (int trackNumber = 0; trackNumber < count; trackNumber++)
                {
                    // Each row's path is the drive root plus a two-digit file name, so trackNumber
                    // 2 gives "D:\Track03.cda".
                    ListViewItem item = this.createListViewItem(path + "Track" + (trackNumber + 1).ToString("00") + ".cda", trackNumber, cdEntry);
                    this.listView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Skipped entirely while ripping. Otherwise it updates the ready text and empties the list
        /// once the drive reports no tracks. It re-runs populate when the disc's CDDB ID differs
        /// from the last one seen, so inserting or swapping a disc refreshes the list. Exceptions
        /// are ignored, so a drive error on one tick doesn't stop later ticks.
        /// </summary>
        private void statusTimer_Tick(object sender, EventArgs e)
        {
            if (!this.m_bIsRipping)
            {
                try
                {
                    if (BassCd.BASS_CD_IsReady(this.comboBoxCDDrive.SelectedIndex))
                    {
                        this.lblStatus.Text = "Ready.";
                    }
                    else
                    {
                        this.lblStatus.Text = "Please insert an audio CD.";
                    }
                    if ((BassCd.BASS_CD_GetTracks(this.comboBoxCDDrive.SelectedIndex) == 0) && (this.listView.Items.Count > 0))
                    {
                        this.listView.Items.Clear();
                    }
                    string id = BassCd.BASS_CD_GetID(this.comboBoxCDDrive.SelectedIndex, BASSCDId.BASS_CDID_CDDB);
                    if (this.m_strLastID != id)
                    {
                        this.populate();
                    }
                }
                catch
                {
                }
            }
        }
    }
}
