/*
 * Burns the playlist in m_Medias to an audio CD through a hidden Windows Media Player control,
 * whose cdromCollection supplies every drive, burner and disc detail shown. Load lists the drives
 * in the combo box, fills the info labels through populate, rejects playlists holding anything
 * other than WMA, MP3 or WAV, and starts a timer that polls the selected drive's burn state into
 * lblStatus. The Burn button checks that the playlist fits and that the drive is idle, copies each
 * path into a player playlist and starts the burn. Changing the drive and inserting or ejecting a
 * disc both re-run populate. The combo box index doubles as the collection index, and m_Medias
 * must be set before the form loads.
 */
using System;
using System.Windows.Forms;
using System.IO;

using partydj.myclass;

namespace partydj.forms
{
    public class cdburn : partydj.mycontrol.shadowform
    {
        /// <summary>
        /// Start of the current burn, subtracted in statusTimer_Tick for the elapsed time.
        /// btnBurn_Click resets it after startBurn, so before any burn it holds the form's creation
        /// time.
        /// </summary>
        private DateTime m_dtmStartBurn = DateTime.Now;

        /// <summary>
        /// Enumerated in cdburn_Load, populate and btnBurn_Click, and its m_lDuration is compared
        /// with the disc's AvailableTime in seconds; null here fails in Load and falls into its
        /// catch.
        /// </summary>
        public medias m_Medias;

        public cdburn()
        {
            InitializeComponent();
        }

        private void cdburn_Load(object sender, EventArgs e)
        {
            // Any exception in this block, including the player control or its CD collection
            // failing, lands in the catch, which offers a download and closes the dialog.
            try
            {
                //Check if there is any cdrom installed
                if (this.axWindowsMediaPlayer1.cdromCollection.count==0)
                {
                    MessageBox.Show(this, "No CD burner detected", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }

                //Do initialization
                for (int i = 0; i < axWindowsMediaPlayer1.cdromCollection.count; i++)
                {
                    // Items are added in collection order, so combo index i names drive i, which
                    // getSelectedCDRom and getSelectedCDBurner depend on.
                    WMPLib.IWMPCdrom tmp = axWindowsMediaPlayer1.cdromCollection.Item(i);

                    this.comboBoxCDDrive.Items.Add(tmp.driveSpecifier);
                }
                // Moving from no selection to 0 raises SelectedIndexChanged, whose handler calls
                // populate; the next line calls it again.
                this.comboBoxCDDrive.SelectedIndex = 0;
                this.populate();

                //Only permitalloable formats
                FileInfo m_FileInfo;
                string strExtension;
                foreach (media m_media in m_Medias)
                {
                    m_FileInfo=new FileInfo(m_media.m_strPath);
                    // Extension keeps its dot and is lower-cased, so "Song.MP3" gives ".mp3" and
                    // passes, while a path without an extension gives "" and is rejected.
                    strExtension = m_FileInfo.Extension.ToLower();
                    // One unsupported file closes the whole dialog before the timer starts.
                    if (strExtension != ".wma" && strExtension != ".mp3" && strExtension != ".wav")
                    {
                        MessageBox.Show(this, "Only playlists with WMA, MP3 and WAV media can be burned", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                        return;
                    }
                }

                //Initialize timer
                Timer tm = new Timer();
                // 200 ms, so the status label refreshes about five times a second.
                tm.Interval = 200;
                tm.Tick += new EventHandler(statusTimer_Tick);
                // Closing the dialog ends the polling.
                this.FormClosed += delegate { tm.Dispose(); };
                tm.Start();
            }
            catch
            {
                if (MessageBox.Show(this, "Please make sure you have Windows Media Player 11 installed.\r\n\r\nWould you like to install it now (24Mb download)?", "PartyDJ", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    myutility.openWebPage("http://downloads.example/archive/wmp11-windowsxp-x86-enu.exe");
                }
                this.Close();
            }
        }

        /// <summary>
        /// The CdromBurnStateChange handler is empty, so lblStatus changes only through this
        /// polling of whichever drive is selected now.
        /// </summary>
        void statusTimer_Tick(object sender, EventArgs e)
        {
            //Update status label
            WMPLib.IWMPCdromBurn m_CDBurner = getSelectedCDBurner();
            if (m_CDBurner.isAvailable("Burn") == false)
            {
                lblStatus.Text = "Not a CD burner.";
                return;
            }

            // A state with no case here leaves the previous text in the label.
            switch (m_CDBurner.burnState)
            {
                case WMPLib.WMPBurnState.wmpbsBurning:
                    lblStatus.Text = "Burning " + m_CDBurner.burnProgress + "%";

                    TimeSpan tsElapsed = DateTime.Now-m_dtmStartBurn;
                    // Example: 125 seconds elapsed gives Floor(125/60) = 2 minutes and Floor(125 %
                    // 60) = 5 seconds.
                    lblStatus.Text += "  " + Math.Floor(tsElapsed.TotalSeconds / 60) + " minutes " + Math.Floor(tsElapsed.TotalSeconds%60)+" seconds elapsed";
                    break;
                case WMPLib.WMPBurnState.wmpbsBusy:
                    lblStatus.Text = "Busy.";
                    break;
                case WMPLib.WMPBurnState.wmpbsDownloading:
                    lblStatus.Text = "Downloading.";
                    break;
                case WMPLib.WMPBurnState.wmpbsErasing:
                    lblStatus.Text = "Erasing.";
                    break;
                case WMPLib.WMPBurnState.wmpbsPreparingToBurn:
                    lblStatus.Text = "Preparing to burn.";
                    break;
                case WMPLib.WMPBurnState.wmpbsReady:
                    lblStatus.Text = "Ready.";
                    break;
                case WMPLib.WMPBurnState.wmpbsRefreshStatusPending:
                    lblStatus.Text = "Refresh status pending.";
                    break;
                case WMPLib.WMPBurnState.wmpbsStopped:
                    lblStatus.Text = "Stopped.";
                    break;
                case WMPLib.WMPBurnState.wmpbsUnknown:
                    lblStatus.Text = "Unknown.";
                    break;
                case WMPLib.WMPBurnState.wmpbsWaitingForDisc:
                    lblStatus.Text = "Waiting for disc.";
                    break;
            }
        }

        /// <summary>
        /// Both helpers index cdromCollection by the combo selection; the burner helper casts that
        /// same drive object to IWMPCdromBurn.
        /// </summary>
        private WMPLib.IWMPCdrom getSelectedCDRom()
        {
            return axWindowsMediaPlayer1.cdromCollection.Item(comboBoxCDDrive.SelectedIndex);
        }

        private WMPLib.IWMPCdromBurn getSelectedCDBurner()
        {
            return (WMPLib.IWMPCdromBurn)axWindowsMediaPlayer1.cdromCollection.Item(comboBoxCDDrive.SelectedIndex);
        }

        private void btnBurn_Click(object sender, EventArgs e)
        {
            //Check if media can fit on the CD
            WMPLib.IWMPCdromBurn m_CDBurner = getSelectedCDBurner();
            // AvailableTime is in seconds and is compared directly with the playlist's summed
            // m_lDuration; for example 4500 against 4440 is refused.
            long lAvailableTime = Convert.ToInt32(m_CDBurner.getItemInfo("AvailableTime"));
            if (m_Medias.m_lDuration > lAvailableTime)
            {
                MessageBox.Show(this, "There is not enough space on CD to burn the music", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Validate the CD burner
            if (m_CDBurner.isAvailable("Burn") == false)
            {
                MessageBox.Show(this, "Selected drive is not a CD burner", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Check if burning is already in progress
            if (m_CDBurner.burnState == WMPLib.WMPBurnState.wmpbsBurning || m_CDBurner.burnState == WMPLib.WMPBurnState.wmpbsPreparingToBurn)
            {
                MessageBox.Show(this, "CD burning already in progress", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Validate the state
            if (m_CDBurner.burnState!=WMPLib.WMPBurnState.wmpbsReady && m_CDBurner.burnState!=WMPLib.WMPBurnState.wmpbsStopped && m_CDBurner.burnState!=WMPLib.WMPBurnState.wmpbsUnknown)
            {
                MessageBox.Show(this, "CD burner is not ready", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (MessageBox.Show(this, "Are you sure you want to burn an audio CD?", "PartyDJ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            //Create playlist
            WMPLib.IWMPPlaylist m_CDPlaylist = axWindowsMediaPlayer1.newPlaylist("", "");

            WMPLib.IWMPMedia media;
            foreach (myclass.media m_Media in m_Medias)
            {
                // Each path becomes a player media item appended in enumeration order, which sets
                // the track order on the disc.
                media = axWindowsMediaPlayer1.newMedia(m_Media.m_strPath);
                m_CDPlaylist.appendItem(media);
            }

            //Start the actual CD burning
            m_CDBurner.burnFormat = WMPLib.WMPBurnFormat.wmpbfAudioCD;
            m_CDBurner.burnPlaylist = m_CDPlaylist;
            m_CDBurner.label = txtLabel.Text;
            m_CDBurner.refreshStatus();
            m_CDBurner.startBurn();
            // Taken after startBurn returns, so the elapsed time counts from this point.
            m_dtmStartBurn = DateTime.Now;

            Cursor.Current = Cursors.Default;
        }

        private void btnEject_Click(object sender, EventArgs e)
        {
            //Validate the state
            WMPLib.IWMPCdromBurn m_CDBurner = getSelectedCDBurner();
            // The same three states accepted by btnBurn_Click; any other state keeps the tray
            // closed.
            if (m_CDBurner.burnState!=WMPLib.WMPBurnState.wmpbsReady && m_CDBurner.burnState!=WMPLib.WMPBurnState.wmpbsStopped && m_CDBurner.burnState!=WMPLib.WMPBurnState.wmpbsUnknown)
            {
                MessageBox.Show(this, "CD burner is busy", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //Get selected CD drive
            WMPLib.IWMPCdrom m_CDROM = axWindowsMediaPlayer1.cdromCollection.Item(comboBoxCDDrive.SelectedIndex);

            //Open it
            m_CDROM.eject();
        }

        /// <summary>
        /// btnClose is also the form's CancelButton, so Escape runs this handler too.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            //Check the state if CD burning is in progess
            WMPLib.IWMPCdromBurn m_CDBurner = getSelectedCDBurner();
            // Only the Burning state asks for confirmation; during PreparingToBurn the form closes
            // without calling stopBurn.
            if (m_CDBurner.burnState == WMPLib.WMPBurnState.wmpbsBurning)
            {
                if (MessageBox.Show(this, "CD burning is in progress! Do you want to cancel it?", "PartyDJ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
                m_CDBurner.stopBurn();
                MessageBox.Show(this, "CD burning canceled!", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            this.Close();
        }

        private void comboBoxCDDrive_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.populate();
        }

        /// <summary>
        /// Rebuilds lblInfo from the playlist and lblCDInfo from the selected drive; runs on load,
        /// on drive change and on disc change.
        /// </summary>
        private void populate()
        {
            Cursor.Current = Cursors.WaitCursor;

            //Get CD drive information
            WMPLib.IWMPCdromBurn m_CDBurner = getSelectedCDBurner();

            //Display playlist info
            TimeSpan tsPlaylistDuration=new TimeSpan(0,0,(int)Math.Floor((double)m_Medias.m_lDuration));
            // Example: 15 songs with m_lDuration 3725 give a TimeSpan of 1:02:05, TotalMinutes
            // about 62.08, formatted "{0:00}" as "15 song(s)  62 minutes".
            lblInfo.Text = m_Medias.Count+" song(s) " + String.Format(" {0:00} minutes", tsPlaylistDuration.TotalMinutes) + "\r\n\r\n";

            //Check if selected drive is burnable
            if (m_CDBurner.isAvailable("Burn") == false)
            {
                lblCDInfo.Text = "Selected drive is not a CD burner. ";
                return;
            }
            // Prefills the label box from the drive each time populate runs, replacing whatever
            // the user typed.
            txtLabel.Text = m_CDBurner.label;

            //Check if there is a disc loaded
            if (m_CDBurner.isAvailable("Disc") == false)
            {
                lblCDInfo.Text = "Please put in an empty writeable CD. ";
                return;
            }
            // getItemInfo returns a string, so the test is an exact match on "True"; any other
            // value shows the warning.
            if (m_CDBurner.getItemInfo("Blank") != "True")
            {
                lblCDInfo.Text = "Disc is NOT blank.\r\n\r\n";
            }
            else
            {
                // lblCDInfo must be reset here because every line after it appends with +=, which
                // would otherwise keep text from an earlier drive or disc.
                lblCDInfo.Text = "";
            }

            long lAvailableTime=Convert.ToInt32(m_CDBurner.getItemInfo("AvailableTime"));//seconds
            long lFreeSpace=Convert.ToInt64(m_CDBurner.getItemInfo("FreeSpace"));//bytes
            long lTotalSpace=Convert.ToInt64(m_CDBurner.getItemInfo("TotalSpace"));//bytes
            // Integer division truncates: 4440 seconds shows 74 minutes and 734003200 bytes shows
            // 700 Mb.
            lblCDInfo.Text += "Available time: " + (lAvailableTime / 60) + " minutes" +
                         "\r\n\r\nFree space: " + lFreeSpace / 1024 / 1024 + " Mb"+
                         "\r\n\r\nTotal space: " + lTotalSpace / 1024 / 1024 + " Mb";

            //Check if drive can be written on
            if (m_CDBurner.isAvailable("Write") == false)
            {
                // The figures above were just appended, so the text is never empty here and the
                // separator is always added.
                if (lblCDInfo.Text != "") lblCDInfo.Text += "\r\n\r\n";
                lblCDInfo.Text += "Present CD cannot be written on. ";
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// hrError is shown only as its raw number.
        /// </summary>
        private void axWindowsMediaPlayer1_CdromBurnError(object sender, AxWMPLib._WMPOCXEvents_CdromBurnErrorEvent e)
        {
            //Show error
            MessageBox.Show(this, "Oops! An error occured while burning CD! Error code: " + e.hrError.ToString(), "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void axWindowsMediaPlayer1_CdromBurnMediaError(object sender, AxWMPLib._WMPOCXEvents_CdromBurnMediaErrorEvent e)
        {
            // pMedia arrives as an object and is cast to read the failing item's source URL and
            // name.
            WMPLib.IWMPMedia media = (WMPLib.IWMPMedia)e.pMedia;
            MessageBox.Show(this, "Oops! An error occured while burning CD! Media: " + media.sourceURL + " (" + media.name + ")", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void axWindowsMediaPlayer1_CdromBurnStateChange(object sender, AxWMPLib._WMPOCXEvents_CdromBurnStateChangeEvent e)
        {
        }

        private void axWindowsMediaPlayer1_CdromMediaChange(object sender, AxWMPLib._WMPOCXEvents_CdromMediaChangeEvent e)
        {
            // Inserting or ejecting a disc refreshes the blank state, free space and label.
            this.populate();
        }

        private void axWindowsMediaPlayer1_Buffering(object sender, AxWMPLib._WMPOCXEvents_BufferingEvent e)
        {
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The player control is 10×10 and invisible, used only for its CD API, and its CD event
        /// handlers are wired here; btnBurn is the AcceptButton, so Enter starts btnBurn_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cdburn));
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.comboBoxCDDrive = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnEject = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnBurn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblCDInfo = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(214, 12);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(10, 10);
            this.axWindowsMediaPlayer1.TabIndex = 0;
            this.axWindowsMediaPlayer1.TabStop = false;
            this.axWindowsMediaPlayer1.Visible = false;
            this.axWindowsMediaPlayer1.CdromBurnError += new AxWMPLib._WMPOCXEvents_CdromBurnErrorEventHandler(this.axWindowsMediaPlayer1_CdromBurnError);
            this.axWindowsMediaPlayer1.CdromMediaChange += new AxWMPLib._WMPOCXEvents_CdromMediaChangeEventHandler(this.axWindowsMediaPlayer1_CdromMediaChange);
            this.axWindowsMediaPlayer1.CdromBurnMediaError += new AxWMPLib._WMPOCXEvents_CdromBurnMediaErrorEventHandler(this.axWindowsMediaPlayer1_CdromBurnMediaError);
            this.axWindowsMediaPlayer1.Buffering += new AxWMPLib._WMPOCXEvents_BufferingEventHandler(this.axWindowsMediaPlayer1_Buffering);
            this.axWindowsMediaPlayer1.CdromBurnStateChange += new AxWMPLib._WMPOCXEvents_CdromBurnStateChangeEventHandler(this.axWindowsMediaPlayer1_CdromBurnStateChange);
            // 
            // comboBoxCDDrive
            // 
            this.comboBoxCDDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCDDrive.FormattingEnabled = true;
            this.comboBoxCDDrive.Location = new System.Drawing.Point(12, 25);
            this.comboBoxCDDrive.Name = "comboBoxCDDrive";
            this.comboBoxCDDrive.Size = new System.Drawing.Size(147, 21);
            this.comboBoxCDDrive.TabIndex = 1;
            this.comboBoxCDDrive.SelectedIndexChanged += new System.EventHandler(this.comboBoxCDDrive_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&CD Recorder";
            // 
            // btnEject
            // 
            this.btnEject.Location = new System.Drawing.Point(165, 288);
            this.btnEject.Name = "btnEject";
            this.btnEject.Size = new System.Drawing.Size(75, 23);
            this.btnEject.TabIndex = 6;
            this.btnEject.Text = "&Eject";
            this.btnEject.UseVisualStyleBackColor = true;
            this.btnEject.Click += new System.EventHandler(this.btnEject_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(246, 288);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnBurn
            // 
            this.btnBurn.Location = new System.Drawing.Point(84, 288);
            this.btnBurn.Name = "btnBurn";
            this.btnBurn.Size = new System.Drawing.Size(75, 23);
            this.btnBurn.TabIndex = 5;
            this.btnBurn.Text = "&Burn";
            this.btnBurn.UseVisualStyleBackColor = true;
            this.btnBurn.Click += new System.EventHandler(this.btnBurn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(162, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "CD &Label";
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new System.Drawing.Point(165, 28);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(224, 20);
            this.txtLabel.TabIndex = 3;
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(3, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(5);
            this.lblInfo.Size = new System.Drawing.Size(370, 29);
            this.lblInfo.TabIndex = 9;
            this.lblInfo.Text = "...";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblInfo);
            this.groupBox1.Location = new System.Drawing.Point(13, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(376, 48);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Playlist Information";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblCDInfo);
            this.groupBox2.Location = new System.Drawing.Point(13, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(376, 100);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "CD Information";
            // 
            // lblCDInfo
            // 
            this.lblCDInfo.AutoSize = true;
            this.lblCDInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCDInfo.Location = new System.Drawing.Point(3, 16);
            this.lblCDInfo.Name = "lblCDInfo";
            this.lblCDInfo.Padding = new System.Windows.Forms.Padding(5);
            this.lblCDInfo.Size = new System.Drawing.Size(45, 23);
            this.lblCDInfo.TabIndex = 0;
            this.lblCDInfo.Text = "label3";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblStatus);
            this.groupBox3.Location = new System.Drawing.Point(13, 230);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(376, 46);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Current Status";
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(3, 16);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(5);
            this.lblStatus.Size = new System.Drawing.Size(370, 27);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Ready.";
            // 
            // cdburn
            // 
            this.AcceptButton = this.btnBurn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(404, 321);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnBurn);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnEject);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxCDDrive);
            this.Controls.Add(this.axWindowsMediaPlayer1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "cdburn";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Burn Audio CD";
            this.Load += new System.EventHandler(this.cdburn_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The only route to the drives; its cdromCollection index matches comboBoxCDDrive's item
        /// index.
        /// </summary>
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.ComboBox comboBoxCDDrive;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnEject;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnBurn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblCDInfo;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblStatus;
    }
}
