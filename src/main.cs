/*
 * Implements the main application window, which holds the playlist panels, toolbars, menus and
 * tray icon, and starts the background services when it loads. OnLoad restores saved options and
 * wires everything up. It starts a 10-second evaluation check that can stop looping playback, a
 * background worker that polls the central server for chat messages once a second, a keyboard
 * hook, an optional minimize timer and the file-transfer listener. Chat messages that arrive on
 * the worker thread are passed to the UI thread, where one chat window per sender UID is kept in
 * m_hsChatForms and reused. The panel header buttons change the playlist group icon and move the
 * active playlist.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Web.Services;
using System.Windows.Forms;

using Microsoft.Samples.MediaCatalog;

using ComponentFactory.Krypton.Toolkit;


namespace partydj
{
    /// <summary>
    /// Main PartyDJ Project.
    /// </summary>
    public partial class main : partydj.mycontrol.shadowform
    {
        /// <summary>
        /// Win32 FlashWindow import. showChat calls it with a chat window handle cut down to int
        /// and bInvert set to 1, so the window's caption and taskbar button flash once to draw
        /// attention to a new message.
        /// </summary>
        [DllImport("user32.DLL", EntryPoint="FlashWindow")]
        public static extern int FlashWindow( int hwnd, int bInvert );

        // ********************************************************************************
        // File Globals.
        // ********************************************************************************

        public System.Guid m_Uid = System.Guid.NewGuid();

        /// <summary>
        /// Client for the central server, created with the form. OnLoad sets its Timeout to 5000
        /// before any call is made. The chat worker uses it from a background thread, and
        /// startFileTransferServer uses it from the UI thread.
        /// </summary>
        public partydj.partydj_central.partydj_central m_pc = new partydj.partydj_central.partydj_central();

        public partydj.forms.video m_VideoForm;

        /// <summary>
        /// Command-line arguments. When OnLoad finds this array non-null and non-empty, it adds and
        /// plays only the first entry. Any further entries are ignored here.
        /// </summary>
        public string[] m_Args;

        public bool m_bApplicationClosing = false;

        //system variables
        string m_strLastStatus = "";
        string m_strLastVolume = "";

        /// <summary>
        /// Starts at -1, which is outside the range of valid indexes.
        /// </summary>
        int m_nLastPossibleLoopIndex = -1;

        // LOGIC VARIABLES
        private bool m_bLastUsePartyDJPlay = false;
        private bool m_bLastPlaying = false;
        private bool m_bLastLooping = false;

        private myclass.media m_LastPaintedMedia = null;

        /// <summary>
        /// OnLoad starts this timer only when the start-minimized setting is on. It then ticks
        /// every 250 ms into m_MinimizeTimer_Tick.
        /// </summary>
        private Timer m_MinimizeTimer = new Timer();

        /// <summary>
        /// The current lyrics start as "-" while the last-shown copy starts empty, so the two
        /// values differ from the outset.
        /// </summary>
        string m_strLyrics = "-";
        string m_strLastLyrics = "";

        private Timer m_ShowTimer = new Timer();

        /// <summary>
        /// Same pairing as the lyrics fields: the current album-art URL starts as "-" and the
        /// last-shown URL starts empty, so they differ initially.
        /// </summary>
        string m_strAlbumArtUrl = "-";
        string m_strLastAlbumArtUrl = "";

        /// <summary>
        /// The latest information-panel lookup; only it writes m_strLyrics and m_strAlbumArtUrl.
        /// </summary>
        BackgroundWorker m_InfoWorker = null;

        /// <summary>
        /// The Icon fields below stay null until OnLoad converts the embedded PNG resources into
        /// icons through Bitmap.GetHicon.
        /// </summary>
        private Icon m_iconInsertTabControlsHS;
        private Icon m_iconOrgChartsHS;
        private Icon m_iconPlaylist;
        private Icon m_iconLoopingLibrary;
        private Icon m_iconLoopingSchedule;
        /// <summary>
        /// Loaded from an embedded bitmap resource in the constructor, so it exists before OnLoad
        /// runs.
        /// </summary>
        private Bitmap m_DownArrowImage;
        private Icon m_iconLoopingPlaylist;

        private forms.worldcentral m_wc = null;

        /// <summary>
        /// Created in OnLoad, which also subscribes m_kh_KeyIntercepted to its KeyIntercepted
        /// event. It stays null until the form loads.
        /// </summary>
        private KeyboardHook m_kh = null;

        private int m_nNewWindowIndex = 2;

        private bool m_bMenusMerged = false;

        private Timer m_FocusPlaylistTimer = new Timer();

        /// <summary>
        /// Starts at the moment the form is constructed, not at the first play or pause.
        /// </summary>
        DateTime m_dtmLastPlayPause = DateTime.Now;

        /// <summary>
        /// Designer-managed container for the form's components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMenu;
        private System.Windows.Forms.ToolStripMenuItem toolBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsMenu;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsMenu;
        private System.Windows.Forms.ToolStripMenuItem closeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.ToolStripSeparator jijiToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip TabPageContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private Messir.Windows.Forms.TabStripButton tabStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip TrayMenu;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopLoopingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        /// <summary>
        /// Public so other code can reach the find-bar menu item. OnLoad sets its Checked state
        /// from the saved m_bShowFindPanel setting.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem findBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem videoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showVideoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreOriginalVideoSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem switchToFullscreenToolStripMenuItem;
        private Messir.Windows.Forms.TabStripButton tabStripButton2;
        private System.Windows.Forms.ToolStripMenuItem menuVolume;
        private System.Windows.Forms.ToolStripMenuItem menu100;
        private System.Windows.Forms.ToolStripMenuItem menu50;
        private System.Windows.Forms.ToolStripMenuItem menu10;
        private System.Windows.Forms.ToolStripMenuItem menuMute;
        private System.Windows.Forms.ToolStripMenuItem menu80;
        private System.Windows.Forms.ToolStripMenuItem menu20;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem theWorldCentralToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openLibraryPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem bigIconsInPlaylistToolStripMenuItem;
        /// <summary>
        /// Public status bar. pictureBoxAlbum_Click reaches it through Program.m_MainForm to open
        /// the arts-and-lyrics view. OnLoad also assigns a new dsp form to the statusbar type's
        /// static m_dsp field.
        /// </summary>
        public syvovio.mycontrol.statusbar StatusBarControl;
        public System.Windows.Forms.ToolStrip FindToolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        public System.Windows.Forms.ToolStripTextBox txtFindText;
        private System.Windows.Forms.ToolStripButton btnFind;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        public System.Windows.Forms.ToolStripMenuItem videoAlwaysOnTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem winampPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem turnSplitOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitVerticallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitHorizontalyToolStripMenuItem;
        public System.Windows.Forms.MenuStrip menuStrip;
        public System.Windows.Forms.MenuStrip menuStripPlaylist;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileByFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem internetRadioStationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem refreshPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem listWatchFoldersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem editMenu;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem removeFromPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem loopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noLoopingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem setAsNextToBePlayedToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem showCurrentlyPlayedSongToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showNextToPlayMediaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripMenuItem mediaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediaWalkerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem editID3TagToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rescanInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripMenuItem buySelectedMediaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediaArtAndLyricsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem purchasePartyDJToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem toolbarTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendByEmailToolStripMenuItem;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnLoop;
        private System.Windows.Forms.ToolStripButton btnPlay;
        private System.Windows.Forms.ToolStripButton btnSkipNext;
        private System.Windows.Forms.ToolStripButton btnPause;
        private System.Windows.Forms.ToolStripButton btnStop;
        private System.Windows.Forms.ToolStripButton btnStopLooping;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripButton btnSetNextToPlay;
        private System.Windows.Forms.ToolStripMenuItem equalizerToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolAudioControls;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnAddFiles;
        private System.Windows.Forms.ToolStripButton btnAddFolders;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnOrderByTrack;
        private System.Windows.Forms.ToolStripButton btnID3Tag;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripButton btnMediaWalker;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem exportPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem regionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem26;
        private System.Windows.Forms.ToolStripMenuItem schedulerEnabledToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schedulePlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findNextToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripButton toolStripButtonSplitVertical;
        private System.Windows.Forms.ToolStripMenuItem saveAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem27;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem28;
        private System.Windows.Forms.ToolStripMenuItem filterByToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem artistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem albumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem genreToolStripMenuItem;
        private Crownwood.Magic.Controls.TabPage tabPage1;
        private Crownwood.Magic.Controls.TabPage tabPage2;
        private Crownwood.Magic.Controls.TabPage tabPage3;
        private Crownwood.Magic.Controls.TabPage tabPage4;
        private Crownwood.Magic.Controls.TabPage tabPage5;
        private Crownwood.Magic.Controls.TabPage tabPage6;
        private Crownwood.Magic.Controls.TabPage tabPage7;
        private Crownwood.Magic.Controls.TabPage tabPage8;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem29;
        private System.Windows.Forms.ToolStripMenuItem sharedPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dSPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem broadcastingPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem30;
        public System.Windows.Forms.ToolStripMenuItem useMicrophoneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToTheEndOfPlayedPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem32;
        private System.Windows.Forms.ToolStripMenuItem burnAudioCDToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem31;
        private System.Windows.Forms.ToolStripMenuItem ripToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRipAudioCd2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        /// <summary>
        /// OnLoad clears this picture box's ImageLocation, hides it and hooks its Click event to
        /// pictureBoxAlbum_Click.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxAlbum;
        private System.Windows.Forms.Label lblQuality;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblAlbum;
        private System.Windows.Forms.Label lblArtist;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkLabelShowLastPlayed;
        private System.Windows.Forms.LinkLabel linkLabelHideInfoPanel;
        private System.Windows.Forms.ToolStripMenuItem informationPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem23;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox richTextBoxLyrics;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private KryptonSplitContainer kryptonSplitContainer1;
        /// <summary>
        /// Each of the three header groups hosts one playlist tab control. OnLoad hooks their first
        /// ButtonSpecs, plus the second one in group 2, to main_Click, main_Click2 and main_Click3.
        /// </summary>
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup5;
        /// <summary>
        /// Public tab control. OnLoad turns on HotTrack for it and for tabControl1 and tabControl2.
        /// </summary>
        public Crownwood.Magic.Controls.TabControl TabControl;
        private KryptonLinkLabel kryptonLinkLabel1;
        private KryptonSplitContainer kryptonSplitContainer2;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup2;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup3;
        private KryptonLinkLabel kryptonLinkLabel2;
        public Crownwood.Magic.Controls.TabControl tabControl1;
        private KryptonHeaderGroup kryptonHeaderGroup3;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup4;
        private KryptonLinkLabel kryptonLinkLabel3;
        public Crownwood.Magic.Controls.TabControl tabControl2;
        private KryptonManager kryptonManager1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem iPodPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportPlaylistToIPodToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem34;
        private System.Windows.Forms.ToolStripMenuItem manageIPodPlaylistsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem35;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem36;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLyrics;
        private System.Windows.Forms.ToolStripMenuItem copyLyricsToolStripMenuItem;

        /// <summary>
        /// Builds the designer controls first and then loads the down-arrow bitmap. Most other
        /// setup is left to OnLoad.
        /// </summary>
        public main() {
            InitializeComponent();

            m_DownArrowImage = Crownwood.Magic.Common.ResourceHelper.LoadBitmap(this.GetType(), "partydj.pics.SuccessComplete.bmp");

        }
        /// <summary>
        /// Runs every 10 seconds from the timer created in OnLoad. Looping stops only when both
        /// checks pass: a loop is running and the evaluation has expired. If either check is false,
        /// nothing happens.
        /// </summary>
        private void tExpire_Tick( object sender, EventArgs e ) {
            if( partydj.myclass.staticplayer.isLooping() && partydj.myclass.myutility.isEvaluationExpired() ) {
                partydj.myclass.staticplayer.stopLoop();
            }
        }
        /// <summary>
        /// Runs on the UI thread during OnLoad. It first reports this user to the central server
        /// with the status text "Relaxing...", the nickname, location, registered username and
        /// browse port from the options. It then starts the listen thread with the shared medias.
        /// </summary>
        public void startFileTransferServer() {
            try {
                // Every exception is caught by the empty catch below. If this call fails, the
                // shared medias are never fetched and the listen thread is not started.
                Program.m_MainForm.m_pc.addCurrentMedia3( Program.m_UID.ToString(), "Relaxing...", m_Options.TheCentralNickName, m_Options.TheCentralCountryCity, partydj.myclass.settings.m_strRegUsername, m_Options.TheBrowsePort );
                partydj.myclass.medias medias = this.getSharedMedias();
                // When no shared medias exist yet, the shared playlist is opened once and read
                // again. The listen thread then receives whatever the second read returns.
                if( medias == null ) {
                    this.openShared();
                    medias = this.getSharedMedias();
                }
                partydj.myclass.filetransfer.manager.runListenThread( medias );
            } catch {
            }
        }
        public ArrayList m_arrMedias = new ArrayList();
        /// <summary>
        /// Maps each sender's UID to the chat form opened for that sender. showChat uses it so that
        /// later messages from the same UID reuse that form instead of opening a new one.
        /// </summary>
        public Hashtable m_hsChatForms = new Hashtable();

        /// <summary>
        /// Background loop that polls the central server for chat messages addressed to
        /// Program.m_UID. The loop stops only after m_bChatWorkerShouldDie becomes true.
        /// </summary>
        private void chatWorker_DoWork( object sender, DoWorkEventArgs e ) {
            while( !m_bChatWorkerShouldDie ) {
                try {
                    string strFromUID = "";
                    string strFromNickname = "";
                    string strFromLocation = "";
                    // The sender's UID, nickname and location come back through the ref strings.
                    // An empty return string means there is no message, and nothing is shown.
                    string strMessages = Program.m_MainForm.m_pc.getChatMessage( Program.m_UID.ToString(), ref strFromUID, ref strFromNickname, ref strFromLocation );
                    if( strMessages != "" ) {
                        try {
                            // showChat passes the work to the UI thread, so this call does not
                            // touch controls from the worker thread. Any exception it throws is
                            // swallowed so the loop keeps going.
                            this.showChat( strMessages, strFromUID, strFromNickname, strFromLocation );
                        } catch {
                        }
                    }
                } catch( Exception oBug ) {
                    // A failed server call is caught here and only its message is kept in a local,
                    // so one failure does not end the loop.
                    string strBug = oBug.Message;
                }
                // Sleeps one second after every iteration, whether or not the call succeeded. This
                // limits polling to about once a second.
                System.Threading.Thread.Sleep( 1000 );
            }
        }
        public partydj.mycontrol.playlist m_FocusedPlaylist = null;
        public partydj.mycontrol.playlist m_LastFocusedPlaylist = null;
        /// <summary>
        /// Set to true to end chatWorker_DoWork. The flag is checked once per loop pass, so the
        /// worker can take up to about a second, plus the time of a server call in progress, to
        /// stop.
        /// </summary>
        public bool m_bChatWorkerShouldDie = false;
        /// <summary>
        /// Click handler for the first button of header group 3. It shows that group's playlist
        /// icon and then moves the active playlist.
        /// </summary>
        private void main_Click3( object sender, EventArgs e ) {
            setPlaylistGroupIcon( kryptonHeaderGroup3 );
            this.moveActivePlaylist();
        }
        /// <summary>
        /// Shared by both of header group 2's buttons, so either button marks group 2 and moves the
        /// active playlist.
        /// </summary>
        private void main_Click2( object sender, EventArgs e ) {
            setPlaylistGroupIcon( kryptonHeaderGroup2 );
            this.moveActivePlaylist();
        }
        /// <summary>
        /// Click handler for header group 1's first button, which is also the group marked at
        /// startup.
        /// </summary>
        private void main_Click( object sender, EventArgs e ) {
            setPlaylistGroupIcon( kryptonHeaderGroup1 );
            this.moveActivePlaylist();
        }
        private void t2_Tick( object sender, EventArgs e ) {
            bool b = partydj.myclass.staticplayer.isPlaying();
        }
        /// <summary>
        /// The order of steps matters here. The layout is reduced to one panel, and group 1 is
        /// marked first. Services start next, and only then are the saved options restored and the
        /// playlists populated. base.OnLoad runs after most of the setup, so Load event subscribers
        /// see a form that is already wired. The file-transfer server and the Idle handler come
        /// last.
        /// </summary>
        protected override void OnLoad( EventArgs e ) {
            this.setOnePanelOnly();

            m_pc.Timeout = 5000;
            TabControl.HotTrack = true;
            tabControl1.HotTrack = true;
            tabControl2.HotTrack = true;

            setPlaylistGroupIcon( kryptonHeaderGroup1 );
            // A local timer. It fires tExpire_Tick every 10000 ms for the life of the application,
            // and there is no field through which to stop it.
            Timer tExpire = new Timer();
            tExpire.Interval = 10000;
            tExpire.Tick += new EventHandler( tExpire_Tick );
            tExpire.Start();

            kryptonHeaderGroup1.ButtonSpecs[ 0 ].Click += new EventHandler( main_Click );
            kryptonHeaderGroup2.ButtonSpecs[ 0 ].Click += new EventHandler( main_Click2 );
            kryptonHeaderGroup2.ButtonSpecs[ 1 ].Click += new EventHandler( main_Click2 );
            kryptonHeaderGroup3.ButtonSpecs[ 0 ].Click += new EventHandler( main_Click3 );

            Bitmap bmpIcon = Crownwood.Magic.Common.ResourceHelper.LoadBitmap( this.GetType(), "partydj.pics.InsertTabControlHS.png" );
            IconConverter ic = new IconConverter();
            // GetHicon creates an icon handle from each loaded bitmap, and Icon.FromHandle wraps
            // it. The same steps are repeated for each of the six icons below.
            m_iconInsertTabControlsHS = Icon.FromHandle( bmpIcon.GetHicon() );

            bmpIcon = Crownwood.Magic.Common.ResourceHelper.LoadBitmap( this.GetType(), "partydj.pics.OrgChartHS.png" );
            m_iconOrgChartsHS = Icon.FromHandle( bmpIcon.GetHicon() );

            bmpIcon = Crownwood.Magic.Common.ResourceHelper.LoadBitmap( this.GetType(), "partydj.pics.playlist.png" );
            m_iconPlaylist = Icon.FromHandle( bmpIcon.GetHicon() );

            bmpIcon = Crownwood.Magic.Common.ResourceHelper.LoadBitmap( this.GetType(), "partydj.pics.loopinglibrary.png" );
            m_iconLoopingLibrary = Icon.FromHandle( bmpIcon.GetHicon() );

            bmpIcon = Crownwood.Magic.Common.ResourceHelper.LoadBitmap( this.GetType(), "partydj.pics.loopingschedule.png" );
            m_iconLoopingSchedule = Icon.FromHandle( bmpIcon.GetHicon() );

            bmpIcon = Crownwood.Magic.Common.ResourceHelper.LoadBitmap( this.GetType(), "partydj.pics.loopingplaylist.png" );
            m_iconLoopingPlaylist = Icon.FromHandle( bmpIcon.GetHicon() );

            syvovio.mycontrol.statusbar.m_dsp = new partydj.forms.dsp();

            // The chat poller starts here, before m_Options.restore() is called further down.
            // showChat reads m_Options.AcceptIncomingChat when a message arrives.
            BackgroundWorker chatWorker = new BackgroundWorker();
            chatWorker.DoWork += new DoWorkEventHandler( chatWorker_DoWork );
            chatWorker.RunWorkerAsync();
            // Called with null before options are restored and playlists populated, so the
            // information panel starts out with no media.
            populateInfoPanel( null );
            m_Options.restore();
            populate();
            // Automatic playback runs only after populate(), so the playlists it plays from are
            // already loaded.
            if( m_Options.AutomaticallyPlayLastPlayedMedia ) {
                automaticallyPlayLoop();
            }
            m_kh = new KeyboardHook();
            m_kh.KeyIntercepted += new KeyboardHook.KeyboardHookEventHandler( m_kh_KeyIntercepted );
            // Minimizing goes through a 250 ms timer rather than happening directly in OnLoad.
            if( myclass.settings.m_bStartMinimized ) {
                m_MinimizeTimer.Interval = 250;
                m_MinimizeTimer.Tick += new EventHandler( m_MinimizeTimer_Tick );
                m_MinimizeTimer.Start();
            }
            // For example, when launched with one file path, that file is added and played. With
            // no arguments, this step is skipped.
            if( m_Args != null && m_Args.Length > 0 ) {
                addAndPlayFile( m_Args[ 0 ] );
            }
            BackgroundWorker addSongWorker = new BackgroundWorker();
            addSongWorker.DoWork += new DoWorkEventHandler( addSongWorker_DoWork );
            addSongWorker.RunWorkerAsync();
            // Sets the menu item's check mark to match the saved big-icons setting, whether it is
            // true or false.
            if( myclass.settings.m_bShowBigIconsInPlaylist ) {
                bigIconsInPlaylistToolStripMenuItem.Checked = true;
            } else {
                bigIconsInPlaylistToolStripMenuItem.Checked = false;
            }
            // The toolbar text is toggled once when the saved setting asks for text. Otherwise it
            // is left in its designer state.
            if( !myclass.settings.m_bToolbarWithoutText ) {
                this.toggleToolbarText();
            }
            this.ResumeLayout();
            base.OnLoad( e );
            this.findBarToolStripMenuItem.Checked = myclass.settings.m_bShowFindPanel;

            // Runs synchronously on the UI thread, including its server call and the possible
            // opening of the shared playlist.
            this.startFileTransferServer();
            pictureBoxAlbum.ImageLocation = "";
            pictureBoxAlbum.Visible = false;
            pictureBoxAlbum.Click += new EventHandler( pictureBoxAlbum_Click );
            // The information panel is hidden only when the saved setting turns it off. Otherwise
            // it stays as laid out.
            if( !partydj.myclass.settings.m_bShowInformationPanel ) {
                this.hideInformationPanel();
            }
            Application.Idle += new EventHandler( Application_Idle );
        }
        /// <summary>
        /// Does nothing while no playlist is active. Otherwise it asks the status bar to show the
        /// arts and lyrics.
        /// </summary>
        private void pictureBoxAlbum_Click( object sender, EventArgs e ) {
            if( getActivePlaylist() == null ) {
                return;
            }
            Program.m_MainForm.StatusBarControl.showArtsAndLyrics( true );
        }
        /// <summary>
        /// Shows a received chat message. It may be called from any thread.
        /// </summary>
        private void showChat( string strMessage, string strFromPartyDJUID, string strFromNickname, string strFromLocation ) {
            // On a non-UI thread, BeginInvoke queues the same call with the same four arguments
            // and returns at once. This way the chat worker is not blocked waiting for the UI.
            if( this.InvokeRequired ) {
                showChatDelegate a = new showChatDelegate( showChat );
                this.BeginInvoke( a, new object[] { strMessage, strFromPartyDJUID, strFromNickname, strFromLocation } );
                return;
            }
            // The Hashtable indexer returns null for an unknown UID. The 'as' cast also gives null
            // for a value that is not a chat form. Either case leads to the new-window path.
            forms.chat c = this.m_hsChatForms[ strFromPartyDJUID ] as forms.chat;
            if( c == null ) {
                // A first message from a new sender is dropped when incoming chat is turned off.
                // Senders that already have an open window still get their messages through,
                // whatever this option says.
                if( !m_Options.AcceptIncomingChat ) {
                    return;
                }
                c = new forms.chat();
                c.m_strChattingWithLocation = strFromLocation;
                c.m_strChattingWithNickname = strFromNickname;
                c.m_strChattingWithPartyDJUID = strFromPartyDJUID;
                c.Show();
                // The form is stored under the sender's UID after it is shown. A second message
                // from the same UID, for example, finds this form and skips creation.
                this.m_hsChatForms.Add( strFromPartyDJUID, c );
            }
            c.setReceivedText( strMessage, strFromPartyDJUID, strFromNickname, strFromLocation );
            c.BringToFront();
            // Brings the chat window to the front and flashes it, for new and existing windows
            // alike.
            FlashWindow( c.Handle.ToInt32(), 1 );
        }
        private void chatExceptionReceived( Exception oBug ) {
        }
    }
}
