namespace partydj
{
    public partial class main : partydj.mycontrol.shadowform
    {
        public static partydj.myclass.options m_Options = new partydj.myclass.options();
        public static partydj.forms.broadcasting m_Broadcasting = new partydj.forms.broadcasting();
        private delegate void showChatDelegate
        (string strMessage, string strFromPartyDJUID,
            string strFromNickname, string strFromLocation);

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the main window: the menu strip (File, View, Tools, Windows, Help) and the
        /// playlist menu strip merged into it while a playlist is active (its File items, Edit,
        /// Playback, Media), the tray, tab and lyrics menus, the two toolbars and the find bar in
        /// toolStripContainer1, the three playlist groups in the split containers, the information
        /// panel below them and the status bar. Handlers wired in OnLoad (header buttons, album
        /// picture, timers) are not wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.openLibraryPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sharedPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schedulePlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem35 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem36 = new System.Windows.Forms.ToolStripSeparator();
            this.ripToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jijiToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.informationPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripSeparator();
            this.bigIconsInPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.videoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showVideoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreOriginalVideoSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.videoAlwaysOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchToFullscreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.theWorldCentralToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.equalizerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dSPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem30 = new System.Windows.Forms.ToolStripSeparator();
            this.useMicrophoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.broadcastingPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem29 = new System.Windows.Forms.ToolStripSeparator();
            this.schedulerEnabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem34 = new System.Windows.Forms.ToolStripSeparator();
            this.manageIPodPlaylistsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.turnSplitOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitVerticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitHorizontalyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.closeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripSeparator();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purchasePartyDJToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripPlaylist = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileByFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.internetRadioStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.winampPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listWatchFoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.exportPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendByEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRipAudioCd2 = new System.Windows.Forms.ToolStripMenuItem();
            this.burnAudioCDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem33 = new System.Windows.Forms.ToolStripSeparator();
            this.iPodPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportPlaylistToIPodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.removeFromPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem28 = new System.Windows.Forms.ToolStripSeparator();
            this.filterByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.artistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.albumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.genreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripSeparator();
            this.regionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.loopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noLoopingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.setAsNextToBePlayedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.showCurrentlyPlayedSongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showNextToPlayMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaWalkerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.editID3TagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rescanInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.buySelectedMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaArtAndLyricsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopLoopingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.menu100 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu80 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu50 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu20 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem32 = new System.Windows.Forms.ToolStripSeparator();
            this.menuMute = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.TabPageContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripLyrics = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyLyricsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolAudioControls = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAddFiles = new System.Windows.Forms.ToolStripButton();
            this.btnAddFolders = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOrderByTrack = new System.Windows.Forms.ToolStripButton();
            this.btnID3Tag = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMediaWalker = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSplitVertical = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnPlay = new System.Windows.Forms.ToolStripButton();
            this.btnPause = new System.Windows.Forms.ToolStripButton();
            this.btnStop = new System.Windows.Forms.ToolStripButton();
            this.btnSkipNext = new System.Windows.Forms.ToolStripButton();
            this.btnLoop = new System.Windows.Forms.ToolStripButton();
            this.btnStopLooping = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSetNextToPlay = new System.Windows.Forms.ToolStripButton();
            this.FindToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtFindText = new System.Windows.Forms.ToolStripTextBox();
            this.btnFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFilter = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup5 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.TabControl = new Crownwood.Magic.Controls.TabControl();
            this.kryptonLinkLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.tabControl1 = new Crownwood.Magic.Controls.TabControl();
            this.kryptonLinkLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroup4 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.tabControl2 = new Crownwood.Magic.Controls.TabControl();
            this.kryptonLinkLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxAlbum = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblArtist = new System.Windows.Forms.Label();
            this.lblAlbum = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDuration = new System.Windows.Forms.Label();
            this.lblQuality = new System.Windows.Forms.Label();
            this.linkLabelShowLastPlayed = new System.Windows.Forms.LinkLabel();
            this.linkLabelHideInfoPanel = new System.Windows.Forms.LinkLabel();
            this.richTextBoxLyrics = new System.Windows.Forms.RichTextBox();
            this.StatusBarControl = new syvovio.mycontrol.statusbar();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.kryptonManager1 = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.tabStripButton1 = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton2 = new Messir.Windows.Forms.TabStripButton();
            this.tabPage1 = new Crownwood.Magic.Controls.TabPage("tabPage1");
            this.tabPage2 = new Crownwood.Magic.Controls.TabPage("tabPage2");
            this.tabPage3 = new Crownwood.Magic.Controls.TabPage("tabPage3");
            this.tabPage4 = new Crownwood.Magic.Controls.TabPage("tabPage4");
            this.tabPage5 = new Crownwood.Magic.Controls.TabPage("tabPage5");
            this.tabPage6 = new Crownwood.Magic.Controls.TabPage("tabPage6");
            this.tabPage7 = new Crownwood.Magic.Controls.TabPage("tabPage7");
            this.tabPage8 = new Crownwood.Magic.Controls.TabPage("tabPage8");
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem31 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrip.SuspendLayout();
            this.menuStripPlaylist.SuspendLayout();
            this.TrayMenu.SuspendLayout();
            this.TabPageContextMenuStrip.SuspendLayout();
            this.contextMenuStripLyrics.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolAudioControls.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.FindToolStrip.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlbum)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.viewMenu,
            this.toolsMenu,
            this.windowsMenu,
            this.helpMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(900, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "MenuStrip";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem1,
            this.toolStripMenuItem35,
            this.toolStripMenuItem36,
            this.ripToolStripMenuItem,
            this.jijiToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Text = "&New playlist";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.ShowNewForm);
            // 
            // openToolStripMenuItem1
            // 
            this.openToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripMenuItem8,
            this.openLibraryPlaylistToolStripMenuItem,
            this.sharedPlaylistToolStripMenuItem,
            this.downloadPlaylistToolStripMenuItem,
            this.schedulePlaylistToolStripMenuItem});
            this.openToolStripMenuItem1.Name = "openToolStripMenuItem1";
            this.openToolStripMenuItem1.Text = "&Open";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Text = "&Playlist...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            // 
            // openLibraryPlaylistToolStripMenuItem
            // 
            this.openLibraryPlaylistToolStripMenuItem.Name = "openLibraryPlaylistToolStripMenuItem";
            this.openLibraryPlaylistToolStripMenuItem.Text = "&Library";
            this.openLibraryPlaylistToolStripMenuItem.Click += new System.EventHandler(this.openLibraryPlaylistToolStripMenuItem_Click);
            // 
            // sharedPlaylistToolStripMenuItem
            // 
            this.sharedPlaylistToolStripMenuItem.Name = "sharedPlaylistToolStripMenuItem";
            this.sharedPlaylistToolStripMenuItem.Text = "&Shared playlist";
            this.sharedPlaylistToolStripMenuItem.Click += new System.EventHandler(this.sharedPlaylistToolStripMenuItem_Click);
            // 
            // downloadPlaylistToolStripMenuItem
            // 
            this.downloadPlaylistToolStripMenuItem.Name = "downloadPlaylistToolStripMenuItem";
            this.downloadPlaylistToolStripMenuItem.Text = "&Download playlist";
            this.downloadPlaylistToolStripMenuItem.Click += new System.EventHandler(this.downloadPlaylistToolStripMenuItem_Click);
            // 
            // schedulePlaylistToolStripMenuItem
            // 
            this.schedulePlaylistToolStripMenuItem.Name = "schedulePlaylistToolStripMenuItem";
            this.schedulePlaylistToolStripMenuItem.Text = "Sc&hedule playlist";
            this.schedulePlaylistToolStripMenuItem.Click += new System.EventHandler(this.schedulePlaylistToolStripMenuItem_Click);
            // 
            // toolStripMenuItem35
            // 
            this.toolStripMenuItem35.Name = "toolStripMenuItem35";
            this.toolStripMenuItem35.Text = "Open i&Pod playlist...";
            this.toolStripMenuItem35.Click += new System.EventHandler(this.toolStripMenuItem35_Click);
            // 
            // toolStripMenuItem36
            // 
            this.toolStripMenuItem36.Name = "toolStripMenuItem36";
            // 
            // ripToolStripMenuItem
            // 
            this.ripToolStripMenuItem.Name = "ripToolStripMenuItem";
            this.ripToolStripMenuItem.Text = "&Rip audio CD...";
            this.ripToolStripMenuItem.Click += new System.EventHandler(this.ripToolStripMenuItem_Click);
            // 
            // jijiToolStripMenuItem
            // 
            this.jijiToolStripMenuItem.Name = "jijiToolStripMenuItem";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolsStripMenuItem_Click);
            // 
            // viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarToolStripMenuItem,
            this.toolbarTextToolStripMenuItem,
            this.statusBarToolStripMenuItem,
            this.findBarToolStripMenuItem,
            this.informationPanelToolStripMenuItem,
            this.toolStripMenuItem23,
            this.bigIconsInPlaylistToolStripMenuItem,
            this.toolStripMenuItem11,
            this.videoToolStripMenuItem});
            this.viewMenu.Name = "viewMenu";
            this.viewMenu.Text = "&View";
            // 
            // toolBarToolStripMenuItem
            // 
            this.toolBarToolStripMenuItem.Checked = true;
            this.toolBarToolStripMenuItem.CheckOnClick = true;
            this.toolBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBarToolStripMenuItem.Name = "toolBarToolStripMenuItem";
            this.toolBarToolStripMenuItem.Text = "&Toolbar";
            this.toolBarToolStripMenuItem.Click += new System.EventHandler(this.ToolBarToolStripMenuItem_Click);
            // 
            // toolbarTextToolStripMenuItem
            // 
            this.toolbarTextToolStripMenuItem.Name = "toolbarTextToolStripMenuItem";
            this.toolbarTextToolStripMenuItem.Text = "Toolbar te&xt";
            this.toolbarTextToolStripMenuItem.Click += new System.EventHandler(this.toolbarTextToolStripMenuItem_Click);
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem.CheckOnClick = true;
            this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            this.statusBarToolStripMenuItem.Text = "&Status bar";
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.StatusBarToolStripMenuItem_Click);
            // 
            // findBarToolStripMenuItem
            // 
            this.findBarToolStripMenuItem.Checked = true;
            this.findBarToolStripMenuItem.CheckOnClick = true;
            this.findBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.findBarToolStripMenuItem.Name = "findBarToolStripMenuItem";
            this.findBarToolStripMenuItem.Text = "&Find bar";
            this.findBarToolStripMenuItem.CheckedChanged += new System.EventHandler(this.findBarToolStripMenuItem_CheckedChanged);
            this.findBarToolStripMenuItem.Click += new System.EventHandler(this.findBarToolStripMenuItem_Click);
            // 
            // informationPanelToolStripMenuItem
            // 
            this.informationPanelToolStripMenuItem.Name = "informationPanelToolStripMenuItem";
            this.informationPanelToolStripMenuItem.Text = "&Information panel";
            this.informationPanelToolStripMenuItem.Click += new System.EventHandler(this.informationPanelToolStripMenuItem_Click);
            // 
            // toolStripMenuItem23
            // 
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            // 
            // bigIconsInPlaylistToolStripMenuItem
            // 
            this.bigIconsInPlaylistToolStripMenuItem.CheckOnClick = true;
            this.bigIconsInPlaylistToolStripMenuItem.Name = "bigIconsInPlaylistToolStripMenuItem";
            this.bigIconsInPlaylistToolStripMenuItem.Text = "&Big icons in playlist";
            this.bigIconsInPlaylistToolStripMenuItem.CheckedChanged += new System.EventHandler(this.bigIconsInPlaylistToolStripMenuItem_CheckedChanged);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            // 
            // videoToolStripMenuItem
            // 
            this.videoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showVideoToolStripMenuItem,
            this.restoreOriginalVideoSizeToolStripMenuItem,
            this.toolStripMenuItem10,
            this.videoAlwaysOnTopToolStripMenuItem,
            this.switchToFullscreenToolStripMenuItem});
            this.videoToolStripMenuItem.Name = "videoToolStripMenuItem";
            this.videoToolStripMenuItem.Text = "&Video";
            // 
            // showVideoToolStripMenuItem
            // 
            this.showVideoToolStripMenuItem.Name = "showVideoToolStripMenuItem";
            this.showVideoToolStripMenuItem.Text = "&Show video";
            this.showVideoToolStripMenuItem.Click += new System.EventHandler(this.showVideoToolStripMenuItem_Click_1);
            // 
            // restoreOriginalVideoSizeToolStripMenuItem
            // 
            this.restoreOriginalVideoSizeToolStripMenuItem.Name = "restoreOriginalVideoSizeToolStripMenuItem";
            this.restoreOriginalVideoSizeToolStripMenuItem.Text = "&Restore original size";
            this.restoreOriginalVideoSizeToolStripMenuItem.Click += new System.EventHandler(this.restoreOriginalVideoSizeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            // 
            // videoAlwaysOnTopToolStripMenuItem
            // 
            this.videoAlwaysOnTopToolStripMenuItem.CheckOnClick = true;
            this.videoAlwaysOnTopToolStripMenuItem.Name = "videoAlwaysOnTopToolStripMenuItem";
            this.videoAlwaysOnTopToolStripMenuItem.Text = "&Always on top";
            this.videoAlwaysOnTopToolStripMenuItem.CheckedChanged += new System.EventHandler(this.videoAlwaysOnTopToolStripMenuItem_CheckedChanged);
            // 
            // switchToFullscreenToolStripMenuItem
            // 
            this.switchToFullscreenToolStripMenuItem.Name = "switchToFullscreenToolStripMenuItem";
            this.switchToFullscreenToolStripMenuItem.Text = "Switch to &full screen";
            this.switchToFullscreenToolStripMenuItem.Click += new System.EventHandler(this.switchToFullscreenToolStripMenuItem_Click);
            // 
            // toolsMenu
            // 
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.theWorldCentralToolStripMenuItem,
            this.toolStripMenuItem1,
            this.equalizerToolStripMenuItem,
            this.dSPToolStripMenuItem,
            this.toolStripMenuItem30,
            this.useMicrophoneToolStripMenuItem,
            this.broadcastingPanelToolStripMenuItem,
            this.toolStripMenuItem29,
            this.schedulerEnabledToolStripMenuItem,
            this.toolStripMenuItem34,
            this.manageIPodPlaylistsToolStripMenuItem,
            this.toolStripMenuItem7,
            this.optionsToolStripMenuItem});
            this.toolsMenu.Name = "toolsMenu";
            this.toolsMenu.Text = "&Tools";
            // 
            // theWorldCentralToolStripMenuItem
            // 
            this.theWorldCentralToolStripMenuItem.Name = "theWorldCentralToolStripMenuItem";
            this.theWorldCentralToolStripMenuItem.Text = "The &World Central...";
            this.theWorldCentralToolStripMenuItem.Click += new System.EventHandler(this.theWorldCentralToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // equalizerToolStripMenuItem
            // 
            this.equalizerToolStripMenuItem.Name = "equalizerToolStripMenuItem";
            this.equalizerToolStripMenuItem.Text = "&Equalizer...";
            this.equalizerToolStripMenuItem.Click += new System.EventHandler(this.equalizerToolStripMenuItem_Click);
            // 
            // dSPToolStripMenuItem
            // 
            this.dSPToolStripMenuItem.Name = "dSPToolStripMenuItem";
            this.dSPToolStripMenuItem.Text = "&DSP...";
            this.dSPToolStripMenuItem.Click += new System.EventHandler(this.dSPToolStripMenuItem_Click);
            // 
            // toolStripMenuItem30
            // 
            this.toolStripMenuItem30.Name = "toolStripMenuItem30";
            // 
            // useMicrophoneToolStripMenuItem
            // 
            this.useMicrophoneToolStripMenuItem.CheckOnClick = true;
            this.useMicrophoneToolStripMenuItem.Name = "useMicrophoneToolStripMenuItem";
            this.useMicrophoneToolStripMenuItem.Text = "Use &microphone";
            this.useMicrophoneToolStripMenuItem.Click += new System.EventHandler(this.useMicrophoneToolStripMenuItem_Click);
            // 
            // broadcastingPanelToolStripMenuItem
            // 
            this.broadcastingPanelToolStripMenuItem.Name = "broadcastingPanelToolStripMenuItem";
            this.broadcastingPanelToolStripMenuItem.Text = "&Broadcasting panel...";
            this.broadcastingPanelToolStripMenuItem.Click += new System.EventHandler(this.broadcastingPanelToolStripMenuItem_Click);
            // 
            // toolStripMenuItem29
            // 
            this.toolStripMenuItem29.Name = "toolStripMenuItem29";
            // 
            // schedulerEnabledToolStripMenuItem
            // 
            this.schedulerEnabledToolStripMenuItem.CheckOnClick = true;
            this.schedulerEnabledToolStripMenuItem.Name = "schedulerEnabledToolStripMenuItem";
            this.schedulerEnabledToolStripMenuItem.Text = "&Scheduler enabled";
            this.schedulerEnabledToolStripMenuItem.CheckedChanged += new System.EventHandler(this.schedulerEnabledToolStripMenuItem_CheckedChanged);
            // 
            // toolStripMenuItem34
            // 
            this.toolStripMenuItem34.Name = "toolStripMenuItem34";
            // 
            // manageIPodPlaylistsToolStripMenuItem
            // 
            this.manageIPodPlaylistsToolStripMenuItem.Name = "manageIPodPlaylistsToolStripMenuItem";
            this.manageIPodPlaylistsToolStripMenuItem.Text = "Manage i&Pod playlists...";
            this.manageIPodPlaylistsToolStripMenuItem.Click += new System.EventHandler(this.manageIPodPlaylistsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // windowsMenu
            // 
            this.windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.turnSplitOffToolStripMenuItem,
            this.splitVerticallyToolStripMenuItem,
            this.splitHorizontalyToolStripMenuItem,
            this.toolStripMenuItem13,
            this.closeAllToolStripMenuItem});
            this.windowsMenu.Name = "windowsMenu";
            this.windowsMenu.Text = "&Windows";
            // 
            // turnSplitOffToolStripMenuItem
            // 
            this.turnSplitOffToolStripMenuItem.Name = "turnSplitOffToolStripMenuItem";
            this.turnSplitOffToolStripMenuItem.Text = "&One panel";
            this.turnSplitOffToolStripMenuItem.Click += new System.EventHandler(this.turnSplitOffToolStripMenuItem_Click);
            // 
            // splitVerticallyToolStripMenuItem
            // 
            this.splitVerticallyToolStripMenuItem.Name = "splitVerticallyToolStripMenuItem";
            this.splitVerticallyToolStripMenuItem.Text = "Two panels &vertical";
            this.splitVerticallyToolStripMenuItem.Click += new System.EventHandler(this.splitVerticallyToolStripMenuItem_Click);
            // 
            // splitHorizontalyToolStripMenuItem
            // 
            this.splitHorizontalyToolStripMenuItem.Name = "splitHorizontalyToolStripMenuItem";
            this.splitHorizontalyToolStripMenuItem.Text = "Two panels &horizontal";
            this.splitHorizontalyToolStripMenuItem.Click += new System.EventHandler(this.splitHorizontalyToolStripMenuItem_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            // 
            // closeAllToolStripMenuItem
            // 
            this.closeAllToolStripMenuItem.Name = "closeAllToolStripMenuItem";
            this.closeAllToolStripMenuItem.Text = "C&lose all";
            this.closeAllToolStripMenuItem.Click += new System.EventHandler(this.CloseAllToolStripMenuItem_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.toolStripMenuItem24,
            this.registerToolStripMenuItem,
            this.purchasePartyDJToolStripMenuItem,
            this.checkForUpdateToolStripMenuItem,
            this.toolStripSeparator8,
            this.aboutToolStripMenuItem});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Text = "&Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Text = "&Contents...";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem24
            // 
            this.toolStripMenuItem24.Name = "toolStripMenuItem24";
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Text = "&Register...";
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // purchasePartyDJToolStripMenuItem
            // 
            this.purchasePartyDJToolStripMenuItem.Name = "purchasePartyDJToolStripMenuItem";
            this.purchasePartyDJToolStripMenuItem.Text = "&Purchase PartyDJ...";
            this.purchasePartyDJToolStripMenuItem.Click += new System.EventHandler(this.purchasePartyDJToolStripMenuItem_Click);
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            this.checkForUpdateToolStripMenuItem.Text = "Check for &update...";
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // menuStripPlaylist
            // 
            // Never shown itself: processIdle merges its items into menuStrip while a playlist is
            // active. Its File item matches menuStrip's File by text and inserts its items after
            // Open; Edit, Playback and Media are inserted between the main menus.
            // 
            this.menuStripPlaylist.Dock = System.Windows.Forms.DockStyle.Top;
            this.menuStripPlaylist.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem14,
            this.editMenu,
            this.playbackToolStripMenuItem,
            this.mediaToolStripMenuItem});
            this.menuStripPlaylist.Location = new System.Drawing.Point(0, 24);
            this.menuStripPlaylist.Name = "menuStripPlaylist";
            this.menuStripPlaylist.Size = new System.Drawing.Size(900, 24);
            this.menuStripPlaylist.TabIndex = 1;
            this.menuStripPlaylist.Text = "menuStripPlaylist";
            this.menuStripPlaylist.Visible = false;
            this.menuStripPlaylist.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStripPlaylist_ItemClicked);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.importToolStripMenuItem,
            this.refreshPlaylistToolStripMenuItem,
            this.listWatchFoldersToolStripMenuItem,
            this.toolStripSeparator6,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.saveAllToolStripMenuItem,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.toolStripSeparator7,
            this.exportPlaylistToolStripMenuItem,
            this.sendByEmailToolStripMenuItem,
            this.toolStripMenuItem25,
            this.toolStripMenuItemRipAudioCd2,
            this.burnAudioCDToolStripMenuItem,
            this.toolStripMenuItem33,
            this.iPodPlaylistToolStripMenuItem,
            this.exportPlaylistToIPodToolStripMenuItem,
            this.toolStripSeparator10,
            this.toolStripMenuItem15,
            this.toolStripSeparator11});
            this.toolStripMenuItem14.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Text = "&File";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator5.MergeIndex = 2;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileByFileToolStripMenuItem,
            this.folderToolStripMenuItem,
            this.internetRadioStationToolStripMenuItem,
            this.toolStripMenuItem12,
            this.winampPlaylistToolStripMenuItem});
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.importToolStripMenuItem.MergeIndex = 3;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Text = "&Import";
            // 
            // fileByFileToolStripMenuItem
            // 
            this.fileByFileToolStripMenuItem.Name = "fileByFileToolStripMenuItem";
            this.fileByFileToolStripMenuItem.Text = "&Files...";
            this.fileByFileToolStripMenuItem.Click += new System.EventHandler(this.fileByFileToolStripMenuItem_Click);
            // 
            // folderToolStripMenuItem
            // 
            this.folderToolStripMenuItem.Name = "folderToolStripMenuItem";
            this.folderToolStripMenuItem.Text = "F&older...";
            this.folderToolStripMenuItem.Click += new System.EventHandler(this.folderToolStripMenuItem_Click);
            // 
            // internetRadioStationToolStripMenuItem
            // 
            this.internetRadioStationToolStripMenuItem.Name = "internetRadioStationToolStripMenuItem";
            this.internetRadioStationToolStripMenuItem.Text = "&Internet radio station...";
            this.internetRadioStationToolStripMenuItem.Click += new System.EventHandler(this.internetRadioStationToolStripMenuItem_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuItem12_Click);
            // 
            // winampPlaylistToolStripMenuItem
            // 
            this.winampPlaylistToolStripMenuItem.Name = "winampPlaylistToolStripMenuItem";
            this.winampPlaylistToolStripMenuItem.Text = "&Winamp playlist...";
            this.winampPlaylistToolStripMenuItem.Click += new System.EventHandler(this.winampPlaylistToolStripMenuItem_Click);
            // 
            // refreshPlaylistToolStripMenuItem
            // 
            this.refreshPlaylistToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.refreshPlaylistToolStripMenuItem.MergeIndex = 4;
            this.refreshPlaylistToolStripMenuItem.Name = "refreshPlaylistToolStripMenuItem";
            this.refreshPlaylistToolStripMenuItem.Text = "&Refresh from watch folders";
            this.refreshPlaylistToolStripMenuItem.Click += new System.EventHandler(this.refreshPlaylistToolStripMenuItem_Click);
            // 
            // listWatchFoldersToolStripMenuItem
            // 
            this.listWatchFoldersToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.listWatchFoldersToolStripMenuItem.MergeIndex = 5;
            this.listWatchFoldersToolStripMenuItem.Name = "listWatchFoldersToolStripMenuItem";
            this.listWatchFoldersToolStripMenuItem.Text = "&Watch folders...";
            this.listWatchFoldersToolStripMenuItem.Click += new System.EventHandler(this.listWatchFoldersToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator6.MergeIndex = 6;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.saveToolStripMenuItem.MergeIndex = 7;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.saveAsToolStripMenuItem.MergeIndex = 8;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &as...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // saveAllToolStripMenuItem
            // 
            this.saveAllToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.saveAllToolStripMenuItem.MergeIndex = 9;
            this.saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
            this.saveAllToolStripMenuItem.Text = "Save a&ll";
            this.saveAllToolStripMenuItem.Click += new System.EventHandler(this.saveAllToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            // No handler prints; the item stays hidden.
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printToolStripMenuItem.MergeIndex = 10;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Visible = false;
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printPreviewToolStripMenuItem.MergeIndex = 11;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Text = "Print pre&view";
            this.printPreviewToolStripMenuItem.Visible = false;
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator7.MergeIndex = 12;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // exportPlaylistToolStripMenuItem
            // 
            this.exportPlaylistToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.exportPlaylistToolStripMenuItem.MergeIndex = 13;
            this.exportPlaylistToolStripMenuItem.Name = "exportPlaylistToolStripMenuItem";
            this.exportPlaylistToolStripMenuItem.Text = "&Export to HTML...";
            this.exportPlaylistToolStripMenuItem.Click += new System.EventHandler(this.exportPlaylistToolStripMenuItem_Click);
            // 
            // sendByEmailToolStripMenuItem
            // 
            this.sendByEmailToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.sendByEmailToolStripMenuItem.MergeIndex = 14;
            this.sendByEmailToolStripMenuItem.Name = "sendByEmailToolStripMenuItem";
            this.sendByEmailToolStripMenuItem.Text = "Send by e-&mail...";
            this.sendByEmailToolStripMenuItem.Click += new System.EventHandler(this.sendByEmailToolStripMenuItem_Click);
            // 
            // toolStripMenuItem25
            // 
            this.toolStripMenuItem25.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem25.MergeIndex = 15;
            this.toolStripMenuItem25.Name = "toolStripMenuItem25";
            // 
            // toolStripMenuItemRipAudioCd2
            // 
            this.toolStripMenuItemRipAudioCd2.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItemRipAudioCd2.MergeIndex = 16;
            this.toolStripMenuItemRipAudioCd2.Name = "toolStripMenuItemRipAudioCd2";
            this.toolStripMenuItemRipAudioCd2.Text = "&Rip audio CD...";
            this.toolStripMenuItemRipAudioCd2.Click += new System.EventHandler(this.toolStripMenuItemRipAudioCd2_Click);
            // 
            // burnAudioCDToolStripMenuItem
            // 
            this.burnAudioCDToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.burnAudioCDToolStripMenuItem.MergeIndex = 17;
            this.burnAudioCDToolStripMenuItem.Name = "burnAudioCDToolStripMenuItem";
            this.burnAudioCDToolStripMenuItem.Text = "&Burn audio CD...";
            this.burnAudioCDToolStripMenuItem.Click += new System.EventHandler(this.burnAudioCDToolStripMenuItem_Click);
            // 
            // toolStripMenuItem33
            // 
            this.toolStripMenuItem33.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem33.MergeIndex = 18;
            this.toolStripMenuItem33.Name = "toolStripMenuItem33";
            // 
            // iPodPlaylistToolStripMenuItem
            // 
            this.iPodPlaylistToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.iPodPlaylistToolStripMenuItem.MergeIndex = 19;
            this.iPodPlaylistToolStripMenuItem.Name = "iPodPlaylistToolStripMenuItem";
            this.iPodPlaylistToolStripMenuItem.Text = "Open i&Pod playlist...";
            this.iPodPlaylistToolStripMenuItem.Click += new System.EventHandler(this.iPodPlaylistToolStripMenuItem_Click);
            // 
            // exportPlaylistToIPodToolStripMenuItem
            // 
            this.exportPlaylistToIPodToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.exportPlaylistToIPodToolStripMenuItem.MergeIndex = 20;
            this.exportPlaylistToIPodToolStripMenuItem.Name = "exportPlaylistToIPodToolStripMenuItem";
            this.exportPlaylistToIPodToolStripMenuItem.Text = "Export playlist &to iPod...";
            this.exportPlaylistToIPodToolStripMenuItem.Click += new System.EventHandler(this.exportPlaylistToIPodToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator10.MergeIndex = 21;
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem15.MergeIndex = 22;
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Text = "&Close";
            this.toolStripMenuItem15.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator11.MergeIndex = 23;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // editMenu
            // 
            this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator12,
            this.removeFromPlaylistToolStripMenuItem,
            this.toolStripSeparator13,
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator14,
            this.findToolStripMenuItem,
            this.findNextToolStripMenuItem,
            this.toolStripMenuItem28,
            this.filterByToolStripMenuItem,
            this.toolStripSeparator18,
            this.toolStripMenuItem18,
            this.toolStripMenuItem19,
            this.toolStripMenuItem20,
            this.toolStripSeparator19,
            this.toolStripMenuItem21,
            this.toolStripMenuItem26,
            this.regionToolStripMenuItem});
            this.editMenu.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.editMenu.MergeIndex = 1;
            this.editMenu.Name = "editMenu";
            this.editMenu.Text = "&Edit";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // removeFromPlaylistToolStripMenuItem
            // 
            this.removeFromPlaylistToolStripMenuItem.Name = "removeFromPlaylistToolStripMenuItem";
            this.removeFromPlaylistToolStripMenuItem.Text = "&Remove from playlist";
            this.removeFromPlaylistToolStripMenuItem.Click += new System.EventHandler(this.removeFromPlaylistToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Text = "Select &all";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.findToolStripMenuItem.Text = "&Find...";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // findNextToolStripMenuItem
            // 
            this.findNextToolStripMenuItem.Name = "findNextToolStripMenuItem";
            this.findNextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.findNextToolStripMenuItem.Text = "Find &next";
            this.findNextToolStripMenuItem.Click += new System.EventHandler(this.findNextToolStripMenuItem_Click);
            // 
            // toolStripMenuItem28
            // 
            this.toolStripMenuItem28.Name = "toolStripMenuItem28";
            // 
            // filterByToolStripMenuItem
            // 
            this.filterByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.artistToolStripMenuItem,
            this.albumToolStripMenuItem,
            this.genreToolStripMenuItem});
            this.filterByToolStripMenuItem.Name = "filterByToolStripMenuItem";
            this.filterByToolStripMenuItem.Text = "F&ilter by";
            // 
            // artistToolStripMenuItem
            // 
            this.artistToolStripMenuItem.Name = "artistToolStripMenuItem";
            this.artistToolStripMenuItem.Text = "&Artist";
            this.artistToolStripMenuItem.Click += new System.EventHandler(this.artistToolStripMenuItem_Click);
            // 
            // albumToolStripMenuItem
            // 
            this.albumToolStripMenuItem.Name = "albumToolStripMenuItem";
            this.albumToolStripMenuItem.Text = "A&lbum";
            this.albumToolStripMenuItem.Click += new System.EventHandler(this.albumToolStripMenuItem_Click);
            // 
            // genreToolStripMenuItem
            // 
            this.genreToolStripMenuItem.Name = "genreToolStripMenuItem";
            this.genreToolStripMenuItem.Text = "&Genre";
            this.genreToolStripMenuItem.Click += new System.EventHandler(this.genreToolStripMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Text = "Order by &track";
            this.toolStripMenuItem18.Click += new System.EventHandler(this.toolStripMenuItem18_Click);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Text = "Order by file &date";
            this.toolStripMenuItem19.Click += new System.EventHandler(this.toolStripMenuItem19_Click);
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Text = "Order by file pat&h";
            this.toolStripMenuItem20.Click += new System.EventHandler(this.toolStripMenuItem20_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Text = "Rando&mize";
            this.toolStripMenuItem21.Click += new System.EventHandler(this.toolStripMenuItem21_Click);
            // 
            // toolStripMenuItem26
            // 
            this.toolStripMenuItem26.Name = "toolStripMenuItem26";
            // 
            // regionToolStripMenuItem
            // 
            this.regionToolStripMenuItem.Name = "regionToolStripMenuItem";
            this.regionToolStripMenuItem.Text = "Add r&egion...";
            this.regionToolStripMenuItem.Click += new System.EventHandler(this.regionToolStripMenuItem_Click);
            // 
            // playbackToolStripMenuItem
            // 
            this.playbackToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playToolStripMenuItem,
            this.toolStripMenuItem16,
            this.toolStripMenuItem17,
            this.toolStripSeparator15,
            this.loopToolStripMenuItem,
            this.nextToolStripMenuItem,
            this.noLoopingToolStripMenuItem,
            this.toolStripSeparator16,
            this.setAsNextToBePlayedToolStripMenuItem,
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem,
            this.toolStripSeparator17,
            this.showCurrentlyPlayedSongToolStripMenuItem,
            this.showNextToPlayMediaToolStripMenuItem});
            this.playbackToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.playbackToolStripMenuItem.MergeIndex = 3;
            this.playbackToolStripMenuItem.Name = "playbackToolStripMenuItem";
            this.playbackToolStripMenuItem.Text = "&Playback";
            // 
            // playToolStripMenuItem
            // 
            this.playToolStripMenuItem.Name = "playToolStripMenuItem";
            this.playToolStripMenuItem.Text = "&Play";
            this.playToolStripMenuItem.Click += new System.EventHandler(this.playToolStripMenuItem_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Text = "P&ause";
            this.toolStripMenuItem16.Click += new System.EventHandler(this.toolStripMenuItem16_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Text = "&Stop";
            this.toolStripMenuItem17.Click += new System.EventHandler(this.toolStripMenuItem17_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // loopToolStripMenuItem
            // 
            this.loopToolStripMenuItem.Name = "loopToolStripMenuItem";
            this.loopToolStripMenuItem.Text = "&Loop";
            this.loopToolStripMenuItem.Click += new System.EventHandler(this.loopToolStripMenuItem_Click_1);
            // 
            // nextToolStripMenuItem
            // 
            this.nextToolStripMenuItem.Name = "nextToolStripMenuItem";
            this.nextToolStripMenuItem.Text = "&Next";
            this.nextToolStripMenuItem.Click += new System.EventHandler(this.nextToolStripMenuItem_Click);
            // 
            // noLoopingToolStripMenuItem
            // 
            this.noLoopingToolStripMenuItem.Name = "noLoopingToolStripMenuItem";
            this.noLoopingToolStripMenuItem.Text = "Stop l&ooping";
            this.noLoopingToolStripMenuItem.Click += new System.EventHandler(this.noLoopingToolStripMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // setAsNextToBePlayedToolStripMenuItem
            // 
            this.setAsNextToBePlayedToolStripMenuItem.Name = "setAsNextToBePlayedToolStripMenuItem";
            this.setAsNextToBePlayedToolStripMenuItem.Text = "Set as ne&xt to be played";
            this.setAsNextToBePlayedToolStripMenuItem.Click += new System.EventHandler(this.setAsNextToBePlayedToolStripMenuItem_Click);
            // 
            // addToTheEndOfPlayedPlaylistToolStripMenuItem
            // 
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.Name = "addToTheEndOfPlayedPlaylistToolStripMenuItem";
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.Text = "Add to the &end of played playlist";
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.Click += new System.EventHandler(this.addToTheEndOfPlayedPlaylistToolStripMenuItem_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            // 
            // showCurrentlyPlayedSongToolStripMenuItem
            // 
            this.showCurrentlyPlayedSongToolStripMenuItem.Name = "showCurrentlyPlayedSongToolStripMenuItem";
            this.showCurrentlyPlayedSongToolStripMenuItem.Text = "Show &currently played song";
            this.showCurrentlyPlayedSongToolStripMenuItem.Click += new System.EventHandler(this.showCurrentlyPlayedSongToolStripMenuItem_Click);
            // 
            // showNextToPlayMediaToolStripMenuItem
            // 
            this.showNextToPlayMediaToolStripMenuItem.Name = "showNextToPlayMediaToolStripMenuItem";
            this.showNextToPlayMediaToolStripMenuItem.Text = "Show next to play &media";
            this.showNextToPlayMediaToolStripMenuItem.Click += new System.EventHandler(this.showNextToPlayMediaToolStripMenuItem_Click);
            // 
            // mediaToolStripMenuItem
            // 
            this.mediaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaWalkerToolStripMenuItem,
            this.toolStripSeparator20,
            this.editID3TagToolStripMenuItem,
            this.rescanInfoToolStripMenuItem,
            this.toolStripMenuItem22,
            this.toolStripSeparator21,
            this.buySelectedMediaToolStripMenuItem,
            this.mediaArtAndLyricsToolStripMenuItem,
            this.toolStripSeparator22,
            this.openFolderToolStripMenuItem});
            this.mediaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.mediaToolStripMenuItem.MergeIndex = 4;
            this.mediaToolStripMenuItem.Name = "mediaToolStripMenuItem";
            this.mediaToolStripMenuItem.Text = "&Media";
            // 
            // mediaWalkerToolStripMenuItem
            // 
            this.mediaWalkerToolStripMenuItem.Name = "mediaWalkerToolStripMenuItem";
            this.mediaWalkerToolStripMenuItem.Text = "Media &walker...";
            this.mediaWalkerToolStripMenuItem.Click += new System.EventHandler(this.mediaWalkerToolStripMenuItem_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            // 
            // editID3TagToolStripMenuItem
            // 
            this.editID3TagToolStripMenuItem.Name = "editID3TagToolStripMenuItem";
            this.editID3TagToolStripMenuItem.Text = "&Edit ID3 tag...";
            this.editID3TagToolStripMenuItem.Click += new System.EventHandler(this.editID3TagToolStripMenuItem_Click);
            // 
            // rescanInfoToolStripMenuItem
            // 
            this.rescanInfoToolStripMenuItem.Name = "rescanInfoToolStripMenuItem";
            this.rescanInfoToolStripMenuItem.Text = "&Rescan info";
            this.rescanInfoToolStripMenuItem.Click += new System.EventHandler(this.rescanInfoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem22
            // 
            // Its handler (playlist:filter) is empty; the item stays hidden.
            this.toolStripMenuItem22.Name = "toolStripMenuItem22";
            this.toolStripMenuItem22.Text = "&Filter";
            this.toolStripMenuItem22.Visible = false;
            this.toolStripMenuItem22.Click += new System.EventHandler(this.toolStripMenuItem22_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            // 
            // buySelectedMediaToolStripMenuItem
            // 
            this.buySelectedMediaToolStripMenuItem.Name = "buySelectedMediaToolStripMenuItem";
            this.buySelectedMediaToolStripMenuItem.Text = "&Buy selected media...";
            this.buySelectedMediaToolStripMenuItem.Click += new System.EventHandler(this.buySelectedMediaToolStripMenuItem_Click);
            // 
            // mediaArtAndLyricsToolStripMenuItem
            // 
            this.mediaArtAndLyricsToolStripMenuItem.Name = "mediaArtAndLyricsToolStripMenuItem";
            this.mediaArtAndLyricsToolStripMenuItem.Text = "Media &art and lyrics...";
            this.mediaArtAndLyricsToolStripMenuItem.Click += new System.EventHandler(this.mediaArtAndLyricsToolStripMenuItem_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            this.openFolderToolStripMenuItem.Text = "&Open folder";
            this.openFolderToolStripMenuItem.Click += new System.EventHandler(this.openFolderToolStripMenuItem_Click);
            // 
            // TrayMenu
            // 
            this.TrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.toolStripMenuItem4,
            this.toolStripMenuItem3,
            this.pauseToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.stopLoopingToolStripMenuItem,
            this.toolStripMenuItem6,
            this.menuVolume,
            this.toolStripMenuItem5,
            this.exitToolStripMenuItem1});
            this.TrayMenu.Name = "TrayMenu";
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Text = "&Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "&Loop / Next";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.Text = "&Pause";
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Text = "&Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // stopLoopingToolStripMenuItem
            // 
            this.stopLoopingToolStripMenuItem.Name = "stopLoopingToolStripMenuItem";
            this.stopLoopingToolStripMenuItem.Text = "St&op looping";
            this.stopLoopingToolStripMenuItem.Click += new System.EventHandler(this.stopLoopingToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            // 
            // menuVolume
            // 
            // processIdle sets its text to "Volume " and the volume in percent.
            this.menuVolume.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu100,
            this.menu80,
            this.menu50,
            this.menu20,
            this.menu10,
            this.toolStripMenuItem32,
            this.menuMute});
            this.menuVolume.Name = "menuVolume";
            this.menuVolume.Text = "Volume";
            // 
            // menu100
            // 
            this.menu100.Name = "menu100";
            this.menu100.Text = "100%";
            this.menu100.Click += new System.EventHandler(this.menu100_Click);
            // 
            // menu80
            // 
            this.menu80.Name = "menu80";
            this.menu80.Text = "80%";
            this.menu80.Click += new System.EventHandler(this.menu80_Click);
            // 
            // menu50
            // 
            this.menu50.Name = "menu50";
            this.menu50.Text = "50%";
            this.menu50.Click += new System.EventHandler(this.menu50_Click);
            // 
            // menu20
            // 
            this.menu20.Name = "menu20";
            this.menu20.Text = "20%";
            this.menu20.Click += new System.EventHandler(this.menu20_Click);
            // 
            // menu10
            // 
            this.menu10.Name = "menu10";
            this.menu10.Text = "10%";
            this.menu10.Click += new System.EventHandler(this.menu10_Click);
            // 
            // toolStripMenuItem32
            // 
            this.toolStripMenuItem32.Name = "toolStripMenuItem32";
            // 
            // menuMute
            // 
            this.menuMute.Name = "menuMute";
            this.menuMute.Text = "&Mute";
            this.menuMute.Click += new System.EventHandler(this.menuMute_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Text = "E&xit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // notifyIcon
            // 
            // processIdle shows it while the window is hidden. The form's own icon is used, so
            // the tray entry can be seen and double-clicked.
            this.notifyIcon.ContextMenuStrip = this.TrayMenu;
            this.notifyIcon.Icon = this.Icon;
            this.notifyIcon.Text = "PartyDJ";
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // TabPageContextMenuStrip
            // 
            this.TabPageContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem1,
            this.toolStripMenuItem2,
            this.closeToolStripMenuItem});
            this.TabPageContextMenuStrip.Name = "TabPageContextMenuStrip";
            // 
            // closeToolStripMenuItem1
            // 
            this.closeToolStripMenuItem1.Name = "closeToolStripMenuItem1";
            this.closeToolStripMenuItem1.Text = "&Close";
            this.closeToolStripMenuItem1.Click += new System.EventHandler(this.closeToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Text = "&Move to the other panel";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click_1);
            // 
            // contextMenuStripLyrics
            // 
            this.contextMenuStripLyrics.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyLyricsToolStripMenuItem});
            this.contextMenuStripLyrics.Name = "contextMenuStripLyrics";
            // 
            // copyLyricsToolStripMenuItem
            // 
            this.copyLyricsToolStripMenuItem.Name = "copyLyricsToolStripMenuItem";
            this.copyLyricsToolStripMenuItem.Text = "&Copy lyrics";
            this.copyLyricsToolStripMenuItem.Click += new System.EventHandler(this.copyLyricsToolStripMenuItem_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.FindToolStrip);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tableLayoutPanel2);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(900, 528);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(900, 602);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolAudioControls);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolAudioControls
            // 
            // The toolbar that View > Toolbar shows and hides. Its buttons, like those of toolStrip1,
            // start as images only; OnLoad calls toggleToolbarText when the settings want text.
            this.toolAudioControls.Dock = System.Windows.Forms.DockStyle.None;
            this.toolAudioControls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.saveToolStripButton,
            this.toolStripSeparator3,
            this.btnAddFiles,
            this.btnAddFolders,
            this.toolStripSeparator4,
            this.btnOrderByTrack,
            this.btnID3Tag,
            this.toolStripSeparator23,
            this.btnMediaWalker,
            this.toolStripButton2,
            this.toolStripSeparator25,
            this.toolStripButtonSplitVertical,
            this.toolStripSeparator26,
            this.toolStripButton1,
            this.toolStripButton3});
            this.toolAudioControls.Location = new System.Drawing.Point(3, 0);
            this.toolAudioControls.Name = "toolAudioControls";
            this.toolAudioControls.Size = new System.Drawing.Size(330, 25);
            this.toolAudioControls.TabIndex = 0;
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Text = "New";
            this.newToolStripButton.ToolTipText = "New playlist";
            this.newToolStripButton.Click += new System.EventHandler(this.ShowNewForm);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Text = "Save";
            this.saveToolStripButton.ToolTipText = "Save playlist";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click_1);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // btnAddFiles
            // 
            this.btnAddFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Text = "Add files";
            this.btnAddFiles.ToolTipText = "Add files to the playlist";
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // btnAddFolders
            // 
            this.btnAddFolders.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddFolders.Name = "btnAddFolders";
            this.btnAddFolders.Text = "Add folder";
            this.btnAddFolders.ToolTipText = "Add a folder to the playlist";
            this.btnAddFolders.Click += new System.EventHandler(this.btnAddFolders_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // btnOrderByTrack
            // 
            this.btnOrderByTrack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOrderByTrack.Name = "btnOrderByTrack";
            this.btnOrderByTrack.Text = "Order by track";
            this.btnOrderByTrack.Click += new System.EventHandler(this.btnOrderByTrack_Click);
            // 
            // btnID3Tag
            // 
            this.btnID3Tag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnID3Tag.Name = "btnID3Tag";
            this.btnID3Tag.Text = "Edit tag";
            this.btnID3Tag.Click += new System.EventHandler(this.btnID3Tag_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            // 
            // btnMediaWalker
            // 
            this.btnMediaWalker.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMediaWalker.Name = "btnMediaWalker";
            this.btnMediaWalker.Text = "Media walker";
            this.btnMediaWalker.Click += new System.EventHandler(this.btnMediaWalker_Click);
            // 
            // toolStripButton2
            // 
            // The World Central button: it has no handler of its own name; the World Central
            // handler toolStripButton1_Click_1 is the one it runs (toolStripButton1 is the rip button).
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Text = "World Central";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton1_Click_1);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            // 
            // toolStripButtonSplitVertical
            // 
            this.toolStripButtonSplitVertical.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSplitVertical.Name = "toolStripButtonSplitVertical";
            this.toolStripButtonSplitVertical.Text = "Split";
            this.toolStripButtonSplitVertical.ToolTipText = "One panel / two panels";
            this.toolStripButtonSplitVertical.Click += new System.EventHandler(this.toolStripButtonSplitVertical_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "Rip CD";
            this.toolStripButton1.ToolTipText = "Rip audio CD";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click_2);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "Burn CD";
            this.toolStripButton3.ToolTipText = "Burn audio CD";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPlay,
            this.btnPause,
            this.btnStop,
            this.btnSkipNext,
            this.btnLoop,
            this.btnStopLooping,
            this.toolStripSeparator24,
            this.btnSetNextToPlay});
            this.toolStrip1.Location = new System.Drawing.Point(333, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(170, 25);
            this.toolStrip1.TabIndex = 1;
            // 
            // btnPlay
            // 
            this.btnPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Text = "Play";
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnPause
            // 
            this.btnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPause.Name = "btnPause";
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnStop.Name = "btnStop";
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnSkipNext
            // 
            this.btnSkipNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSkipNext.Name = "btnSkipNext";
            this.btnSkipNext.Text = "Next";
            this.btnSkipNext.Click += new System.EventHandler(this.btnSkipNext_Click);
            // 
            // btnLoop
            // 
            this.btnLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLoop.Name = "btnLoop";
            this.btnLoop.Text = "Loop";
            this.btnLoop.Click += new System.EventHandler(this.btnLoop_Click);
            // 
            // btnStopLooping
            // 
            this.btnStopLooping.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnStopLooping.Name = "btnStopLooping";
            this.btnStopLooping.Text = "Stop looping";
            this.btnStopLooping.Click += new System.EventHandler(this.btnStopLooping_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            // 
            // btnSetNextToPlay
            // 
            this.btnSetNextToPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSetNextToPlay.Name = "btnSetNextToPlay";
            this.btnSetNextToPlay.Text = "Set next to play";
            this.btnSetNextToPlay.Click += new System.EventHandler(this.btnSetNextToPlay_Click);
            // 
            // FindToolStrip
            // 
            // Shown and hidden by View > Find bar (findBarToolStripMenuItem_CheckedChanged); both
            // start shown.
            this.FindToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.FindToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.txtFindText,
            this.btnFind,
            this.toolStripSeparator2,
            this.btnFilter});
            this.FindToolStrip.Location = new System.Drawing.Point(3, 0);
            this.FindToolStrip.Name = "FindToolStrip";
            this.FindToolStrip.Size = new System.Drawing.Size(330, 25);
            this.FindToolStrip.TabIndex = 0;
            this.FindToolStrip.Enter += new System.EventHandler(this.FindToolStrip_Enter);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "Find:";
            // 
            // txtFindText
            // 
            this.txtFindText.Name = "txtFindText";
            this.txtFindText.Size = new System.Drawing.Size(200, 25);
            // Keeps the width where the hosted text box reports no preferred width of its own
            // (as under Mono, where the tool strip would otherwise shrink it to nothing).
            this.txtFindText.TextBox.MinimumSize = new System.Drawing.Size(200, 0);
            this.txtFindText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFindText_KeyDown);
            // 
            // btnFind
            // 
            this.btnFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnFind.Name = "btnFind";
            this.btnFind.Text = "Find";
            this.btnFind.ToolTipText = "Find the next media showing this text (Enter)";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // btnFilter
            // 
            this.btnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Text = "Filter";
            this.btnFilter.ToolTipText = "Show only the medias showing this text";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // tableLayoutPanel2
            // 
            // Row 0 holds the playlist groups, row 1 the information panel (90 pixels high;
            // hideInformationPanel sets it to 0).
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.kryptonSplitContainer1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(900, 528);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // kryptonSplitContainer1
            // 
            // Panel1 holds group 1, Panel2 the second split container with groups 2 and 3.
            // Panels side by side; OnLoad starts with Panel2 collapsed (setOnePanelOnly).
            this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer1.Location = new System.Drawing.Point(3, 3);
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonSplitContainer2);
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(894, 432);
            this.kryptonSplitContainer1.SplitterDistance = 445;
            this.kryptonSplitContainer1.TabIndex = 0;
            this.kryptonSplitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.kryptonSplitContainer1_SplitterMoved);
            // 
            // kryptonHeaderGroup1
            // 
            // ButtonSpecs[0] (buttonSpecHeaderGroup1) moves the active playlist to group 2 (its
            // Click is wired in OnLoad). buttonSpecHeaderGroup5 is wired nowhere and stays hidden.
            this.kryptonHeaderGroup1.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroup1,
            this.buttonSpecHeaderGroup5});
            this.kryptonHeaderGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroup1.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLinkLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.TabControl);
            this.kryptonHeaderGroup1.Panel.Size = new System.Drawing.Size(445, 408);
            this.kryptonHeaderGroup1.Panel.Click += new System.EventHandler(this.kryptonHeaderGroup1_Panel_Click);
            this.kryptonHeaderGroup1.Size = new System.Drawing.Size(445, 432);
            this.kryptonHeaderGroup1.TabIndex = 0;
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = "Empty";
            this.kryptonHeaderGroup1.Click += new System.EventHandler(this.kryptonHeaderGroup1_Click);
            // 
            // buttonSpecHeaderGroup1
            // 
            this.buttonSpecHeaderGroup1.Text = "Move right";
            // 
            // buttonSpecHeaderGroup5
            // 
            this.buttonSpecHeaderGroup5.Text = "Move";
            this.buttonSpecHeaderGroup5.Visible = false;
            // 
            // TabControl
            // 
            // The tab row of group 1. Its pages carry their playlist in Tag; the playlists
            // themselves sit beside it in the group's panel.
            this.TabControl.ContextMenuStrip = this.TabPageContextMenuStrip;
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.Size = new System.Drawing.Size(445, 24);
            this.TabControl.TabIndex = 0;
            this.TabControl.ClosePressed += new System.EventHandler(this.TabControl_ClosePressed);
            this.TabControl.SelectionChanged += new System.EventHandler(this.TabControl_SelectionChanged);
            this.TabControl.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.TabControl_ControlAdded);
            this.TabControl.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.TabControl_ControlRemoved);
            this.TabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabControl_MouseDown_1);
            // 
            // kryptonLinkLabel1
            // 
            // Anchored below the tab row rather than docked: once moveActivePlaylist sends the link
            // to the back, a docked link would be laid out first and end up under the tab row.
            // Links 2 and 3 are placed the same way, and each group's panel is given its size
            // first so the anchors keep the link inside it.
            this.kryptonLinkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.kryptonLinkLabel1.Location = new System.Drawing.Point(0, 24);
            this.kryptonLinkLabel1.Name = "kryptonLinkLabel1";
            this.kryptonLinkLabel1.Size = new System.Drawing.Size(445, 384);
            this.kryptonLinkLabel1.TabIndex = 1;
            this.kryptonLinkLabel1.Text = "Click here to create a new playlist";
            this.kryptonLinkLabel1.LinkClicked += new System.EventHandler(this.kryptonLinkLabel1_LinkClicked);
            this.kryptonLinkLabel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.kryptonLinkLabel1_MouseDown);
            // 
            // kryptonSplitContainer2
            // 
            // Panel1 holds group 2 and Panel2 group 3, one above the other.
            this.kryptonSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            this.kryptonSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // kryptonSplitContainer2.Panel1
            // 
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonSplitContainer2.Panel2
            // 
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonSplitContainer2.Size = new System.Drawing.Size(445, 432);
            this.kryptonSplitContainer2.SplitterDistance = 214;
            this.kryptonSplitContainer2.TabIndex = 0;
            this.kryptonSplitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.kryptonSplitContainer2_SplitterMoved);
            // 
            // kryptonHeaderGroup2
            // 
            // ButtonSpecs[0] (buttonSpecHeaderGroup2) moves the active playlist to group 1,
            // ButtonSpecs[1] (buttonSpecHeaderGroup3) to group 3; setVerticalPanels and
            // setHorizontalPanels show one of them. Both Clicks are wired in OnLoad.
            this.kryptonHeaderGroup2.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroup2,
            this.buttonSpecHeaderGroup3});
            this.kryptonHeaderGroup2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroup2.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLinkLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.tabControl1);
            this.kryptonHeaderGroup2.Panel.Size = new System.Drawing.Size(445, 190);
            this.kryptonHeaderGroup2.Panel.Click += new System.EventHandler(this.kryptonHeaderGroup2_Panel_Click);
            this.kryptonHeaderGroup2.Size = new System.Drawing.Size(445, 214);
            this.kryptonHeaderGroup2.TabIndex = 0;
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = "Empty";
            this.kryptonHeaderGroup2.Click += new System.EventHandler(this.kryptonHeaderGroup2_Click);
            this.kryptonHeaderGroup2.Paint += new System.Windows.Forms.PaintEventHandler(this.kryptonHeaderGroup2_Paint);
            // 
            // buttonSpecHeaderGroup2
            // 
            this.buttonSpecHeaderGroup2.Text = "Move left";
            // 
            // buttonSpecHeaderGroup3
            // 
            this.buttonSpecHeaderGroup3.Text = "Move down";
            // 
            // tabControl1
            // 
            this.tabControl1.ContextMenuStrip = this.TabPageContextMenuStrip;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(445, 24);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.ClosePressed += new System.EventHandler(this.tabControl1_ClosePressed);
            this.tabControl1.SelectionChanged += new System.EventHandler(this.tabControl1_SelectionChanged);
            this.tabControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseDown);
            // 
            // kryptonLinkLabel2
            // 
            this.kryptonLinkLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.kryptonLinkLabel2.Location = new System.Drawing.Point(0, 24);
            this.kryptonLinkLabel2.Name = "kryptonLinkLabel2";
            this.kryptonLinkLabel2.Size = new System.Drawing.Size(445, 166);
            this.kryptonLinkLabel2.TabIndex = 1;
            this.kryptonLinkLabel2.Text = "Click here to create a new playlist";
            this.kryptonLinkLabel2.LinkClicked += new System.EventHandler(this.kryptonLinkLabel2_LinkClicked);
            this.kryptonLinkLabel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.kryptonLinkLabel2_MouseDown);
            // 
            // kryptonHeaderGroup3
            // 
            // ButtonSpecs[0] (buttonSpecHeaderGroup4) moves the active playlist to group 2 (its
            // Click is wired in OnLoad).
            this.kryptonHeaderGroup3.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroup4});
            this.kryptonHeaderGroup3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroup3.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLinkLabel3);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.tabControl2);
            this.kryptonHeaderGroup3.Panel.Size = new System.Drawing.Size(445, 190);
            this.kryptonHeaderGroup3.Panel.Click += new System.EventHandler(this.kryptonHeaderGroup3_Panel_Click);
            this.kryptonHeaderGroup3.Size = new System.Drawing.Size(445, 214);
            this.kryptonHeaderGroup3.TabIndex = 0;
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = "Empty";
            this.kryptonHeaderGroup3.Click += new System.EventHandler(this.kryptonHeaderGroup3_Click);
            // 
            // buttonSpecHeaderGroup4
            // 
            this.buttonSpecHeaderGroup4.Text = "Move up";
            // 
            // tabControl2
            // 
            this.tabControl2.ContextMenuStrip = this.TabPageContextMenuStrip;
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Size = new System.Drawing.Size(445, 24);
            this.tabControl2.TabIndex = 0;
            this.tabControl2.ClosePressed += new System.EventHandler(this.tabControl2_ClosePressed);
            this.tabControl2.SelectionChanged += new System.EventHandler(this.tabControl2_SelectionChanged);
            this.tabControl2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl2_MouseDown);
            // 
            // kryptonLinkLabel3
            // 
            this.kryptonLinkLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.kryptonLinkLabel3.Location = new System.Drawing.Point(0, 24);
            this.kryptonLinkLabel3.Name = "kryptonLinkLabel3";
            this.kryptonLinkLabel3.Size = new System.Drawing.Size(445, 166);
            this.kryptonLinkLabel3.TabIndex = 1;
            this.kryptonLinkLabel3.Text = "Click here to create a new playlist";
            this.kryptonLinkLabel3.LinkClicked += new System.EventHandler(this.kryptonLinkLabel3_LinkClicked);
            this.kryptonLinkLabel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.kryptonLinkLabel3_MouseDown);
            // 
            // tableLayoutPanel1
            // 
            // The information panel: album art, the last played media's labels and its lyrics.
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxAlbum, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.richTextBoxLyrics, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 438);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(900, 90);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // pictureBoxAlbum
            // 
            this.pictureBoxAlbum.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxAlbum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxAlbum.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxAlbum.Name = "pictureBoxAlbum";
            this.pictureBoxAlbum.Size = new System.Drawing.Size(84, 84);
            this.pictureBoxAlbum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxAlbum.TabIndex = 0;
            this.pictureBoxAlbum.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.lblArtist);
            this.panel1.Controls.Add(this.lblAlbum);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblDuration);
            this.panel1.Controls.Add(this.lblQuality);
            this.panel1.Controls.Add(this.linkLabelShowLastPlayed);
            this.panel1.Controls.Add(this.linkLabelHideInfoPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(93, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(318, 84);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Text = "Playing:";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(60, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "No Title";
            // 
            // lblArtist
            // 
            this.lblArtist.AutoSize = true;
            this.lblArtist.Location = new System.Drawing.Point(60, 18);
            this.lblArtist.Name = "lblArtist";
            this.lblArtist.Text = "No Artist";
            // 
            // lblAlbum
            // 
            this.lblAlbum.AutoSize = true;
            this.lblAlbum.Location = new System.Drawing.Point(60, 33);
            this.lblAlbum.Name = "lblAlbum";
            this.lblAlbum.Text = "No Album";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 48);
            this.label2.Name = "label2";
            this.label2.Text = "Length:";
            // 
            // lblDuration
            // 
            this.lblDuration.AutoSize = true;
            this.lblDuration.Location = new System.Drawing.Point(60, 48);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Text = "00:00";
            // 
            // lblQuality
            // 
            this.lblQuality.AutoSize = true;
            this.lblQuality.Location = new System.Drawing.Point(120, 48);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Text = "0 Kbps";
            // 
            // linkLabelShowLastPlayed
            // 
            this.linkLabelShowLastPlayed.AutoSize = true;
            this.linkLabelShowLastPlayed.Location = new System.Drawing.Point(3, 66);
            this.linkLabelShowLastPlayed.Name = "linkLabelShowLastPlayed";
            this.linkLabelShowLastPlayed.TabIndex = 0;
            this.linkLabelShowLastPlayed.TabStop = true;
            this.linkLabelShowLastPlayed.Text = "Show last played";
            this.linkLabelShowLastPlayed.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelShowLastPlayed_LinkClicked);
            // 
            // linkLabelHideInfoPanel
            // 
            this.linkLabelHideInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelHideInfoPanel.AutoSize = true;
            this.linkLabelHideInfoPanel.Location = new System.Drawing.Point(250, 66);
            this.linkLabelHideInfoPanel.Name = "linkLabelHideInfoPanel";
            this.linkLabelHideInfoPanel.TabIndex = 1;
            this.linkLabelHideInfoPanel.TabStop = true;
            this.linkLabelHideInfoPanel.Text = "Hide panel";
            this.linkLabelHideInfoPanel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHideInfoPanel_LinkClicked);
            // 
            // richTextBoxLyrics
            // 
            this.richTextBoxLyrics.ContextMenuStrip = this.contextMenuStripLyrics;
            this.richTextBoxLyrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxLyrics.Location = new System.Drawing.Point(417, 3);
            this.richTextBoxLyrics.Name = "richTextBoxLyrics";
            this.richTextBoxLyrics.ReadOnly = true;
            this.richTextBoxLyrics.Size = new System.Drawing.Size(480, 84);
            this.richTextBoxLyrics.TabIndex = 2;
            this.richTextBoxLyrics.Text = "No lyrics...";
            // 
            // StatusBarControl
            // 
            this.StatusBarControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusBarControl.Location = new System.Drawing.Point(0, 626);
            this.StatusBarControl.Name = "StatusBarControl";
            this.StatusBarControl.Size = new System.Drawing.Size(900, 24);
            this.StatusBarControl.TabIndex = 3;
            this.StatusBarControl.Load += new System.EventHandler(this.StatusBarControl_Load);
            // 
            // tabStripButton1
            // 
            // Tabs of a tab strip the window no longer shows; created, placed nowhere.
            this.tabStripButton1.Name = "tabStripButton1";
            this.tabStripButton1.Text = "tabStripButton1";
            // 
            // tabStripButton2
            // 
            this.tabStripButton2.Name = "tabStripButton2";
            this.tabStripButton2.Text = "tabStripButton2";
            // 
            // tabPage1 ... tabPage8
            // 
            // Nothing reads them and every page in a tab control must carry a playlist in Tag,
            // so they are created but added to no tab control.
            this.tabPage1.Name = "tabPage1";
            this.tabPage2.Name = "tabPage2";
            this.tabPage3.Name = "tabPage3";
            this.tabPage4.Name = "tabPage4";
            this.tabPage5.Name = "tabPage5";
            this.tabPage6.Name = "tabPage6";
            this.tabPage7.Name = "tabPage7";
            this.tabPage8.Name = "tabPage8";
            // 
            // toolStripMenuItem9, toolStripMenuItem27, toolStripMenuItem31, toolStripSeparator1,
            // toolStripSeparator9
            // 
            // Separators no menu needs; created, placed nowhere.
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem27.Name = "toolStripMenuItem27";
            this.toolStripMenuItem31.Name = "toolStripMenuItem31";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.StatusBarControl);
            this.Controls.Add(this.menuStripPlaylist);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PartyDJ Shareware";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.main_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.main_FormClosed);
            this.Load += new System.EventHandler(this.main_Load);
            this.Move += new System.EventHandler(this.main_Move);
            this.Resize += new System.EventHandler(this.main_Resize);
            this.ResizeEnd += new System.EventHandler(this.main_ResizeEnd);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.menuStripPlaylist.ResumeLayout(false);
            this.menuStripPlaylist.PerformLayout();
            this.TrayMenu.ResumeLayout(false);
            this.TabPageContextMenuStrip.ResumeLayout(false);
            this.contextMenuStripLyrics.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolAudioControls.ResumeLayout(false);
            this.toolAudioControls.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.FindToolStrip.ResumeLayout(false);
            this.FindToolStrip.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            this.kryptonSplitContainer1.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.ResumeLayout(false);
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            this.kryptonSplitContainer2.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlbum)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
