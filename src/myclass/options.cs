/*
 * Holds the user's preferences as properties whose Category, DisplayName and Description
 * attributes come from System.ComponentModel, which property browsers such as the Windows Forms
 * PropertyGrid use for grouping, labels and help text. Some properties keep their value in fields
 * of this instance, while others read and write static members of the settings class, so those
 * values are shared with any code that uses settings directly. store writes the instance fields
 * and the media patterns to partydj.options in the startup folder, one value per line, and then
 * calls settings.store. restore reads that file back by position, so both methods must keep the
 * same line order. The field initializers supply the defaults that remain when restore cannot open
 * the file.
 */
using System;
using System.ComponentModel;

namespace partydj.myclass
{
    public class options
    {
        /// <summary>
        /// Fields without an initializer start false; the initialized ones below are the defaults
        /// in effect until restore reads a file.
        /// </summary>
        private bool m_bMinimizeToTray;
        private bool m_bShowNextToPlayAutomatically;
        private bool m_bShowVideoInMSN;
        private bool m_bShowVideoInTheCentral;
        private bool m_bWarnOnDuplicate = true;
        private bool m_bStartPlayingLastPlayedSong = true;
        /// <summary>
        /// Starts as a single space rather than an empty string; restore replaces it with whatever
        /// the sixth line holds.
        /// </summary>
        private string m_strNickName = " ";
        private bool m_bShowAudioInMSN = true;
        private bool m_bShowAudioInTheCentral = true;
        private string m_strCountryCity = " ";
        private bool m_bUsePartyDJPlay = true;
        private bool m_bImportReplacePlaylist = true;
        private bool m_bAcceptIncomingChat = true;
        /// <summary>
        /// Built from the startup folder when the object is created; restore falls back to the same
        /// path when the file has no fifteenth line.
        /// </summary>
        private string m_strDownloadFolderPath = System.Windows.Forms.Application.StartupPath + @"\download";
        /// <summary>
        /// Kept as text; restore uses the same "8090" when the sixteenth line is missing.
        /// </summary>
        private string m_strBrowsePort = "8090";
        /// <summary>
        /// Default CDDB host, which restore also uses when the seventeenth and last line is
        /// missing.
        /// </summary>
        private string m_strFreedb = "freedb.freedb.org";

        /// <summary>
        /// Saved as the first line of partydj.options and starts false.
        /// </summary>
        [Category("PartyDJ Settings"),
        Description("Minimize to an icon in a system tray (close to the clock)"),
        DisplayName("Minimize window to tray")]
        public bool MinimizeToTray
        {
            get
            {
                return m_bMinimizeToTray;
            }
            set
            {
                m_bMinimizeToTray = value;
            }
        }

        /// <summary>
        /// Backed by the settings class rather than this instance, and not among the lines store
        /// writes to partydj.options.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Show current song tooltip"),
        Description("Show current song info while minimized")]
        public bool ShowCurrentSongTooltip
        {
            get
            {
                return settings.m_bShowTooltip;
            }
            set
            {
                settings.m_bShowTooltip = value;
            }
        }

        /// <summary>
        /// The value lives in settings but is also saved as the second line of partydj.options, so
        /// a successful restore replaces whatever settings held, using the built-in list when that
        /// line is blank.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Media file extensions"),
        Description("Specify media file name formats to play with PartyDJ. Separate them with ';'\r\nE.g. *.mp3;*.mpg;*.flac;*.avi;*.wmv")]
        public string MediaFileExtensions
        {
            get
            {
                return settings.m_strPatterns;
            }
            set
            {
                settings.m_strPatterns = value;
            }
        }

        /// <summary>
        /// Like the port property after it, this reads and writes settings directly and is not
        /// written to partydj.options.
        /// </summary>
        [Category("Slim Devices"),
        Description("Slimdevices Server Address (e.g. localhost)"),
        DisplayName("Slim server address")]
        public string SlimServerAddress
        {
            get
            {
                return settings.m_strSlimServer;
            }
            set
            {
                settings.m_strSlimServer = value;
            }
        }

        [Category("Slim Devices"),
        DisplayName("Slim server CLI plugin port"),
        Description("Slimdevices Server CLI Plugin Port (e.g. 9090)")]
        public string SlimCLIPluginPort
        {
            get
            {
                return settings.m_strSlimPort;
            }
            set
            {
                settings.m_strSlimPort = value;
            }
        }

        /// <summary>
        /// Third line of the file; starts true.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Check for duplicates"),
        Description("Check for duplicates when adding media to playlist")]
        public bool WarnIfDuplicate
        {
            get
            {
                return m_bWarnOnDuplicate;
            }
            set
            {
                m_bWarnOnDuplicate = value;
            }
        }

        /// <summary>
        /// The crossfade flag and its length both live in settings, and neither is written to
        /// partydj.options.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Crossfade between media"),
        Description("Automatically fade out previous media while playing a next media")]
        public bool UseCrossfade
        {
            get
            {
                return settings.m_bUseCrossfade;
            }
            set
            {
                settings.m_bUseCrossfade = value;
            }
        }

        /// <summary>
        /// The getter and setter pass the number straight through to settings.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Crossfade seconds"),
        Description("How many seconds should two songs overlap? 1 second minimum")]
        public int CrossfadeSeconds
        {
            get
            {
                return settings.m_nCrossFadeSeconds;
            }
            set
            {
                settings.m_nCrossFadeSeconds = value;
            }
        }

        /// <summary>
        /// Fourth line of the file.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Show next to play media automatically"),
        Description("Automatically position list to the next media to be played in a loop")]
        public bool ShowNextToPlayAutomatically
        {
            get
            {
                return m_bShowNextToPlayAutomatically;
            }
            set
            {
                m_bShowNextToPlayAutomatically = value;
            }
        }

        /// <summary>
        /// Fifth line of the file; starts true.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Play last played media on startup"),
        Description("Automatically start playing last played media")]
        public bool AutomaticallyPlayLastPlayedMedia
        {
            get
            {
                return m_bStartPlayingLastPlayedSong;
            }
            set
            {
                m_bStartPlayingLastPlayedSong = value;
            }
        }

        /// <summary>
        /// Twelfth line of the file; starts true.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Use PartyDJ two play buttons"),
        Description("Play button will play only selected song and stop. You'll have to use loop button to play whole playlist.")]
        public bool UsePartyDJPlay
        {
            get
            {
                return m_bUsePartyDJPlay;
            }

            set
            {
                m_bUsePartyDJPlay = value;
            }
        }

        /// <summary>
        /// Thirteenth line of the file; starts true.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("Import folder should replace playlist contents"),
        Description("Importing folder into a playlist can automatically erase the current contents and replace them with the media of the playlist.")]
        public bool ImportReplacesPlaylist
        {
            get
            {
                return m_bImportReplacePlaylist;
            }

            set
            {
                m_bImportReplacePlaylist = value;
            }
        }
        
        [Category("The World Central"),
        DisplayName("Nickname"),
        Description("Specify your nickname to be shown to the whole world")]
        public string TheCentralNickName
        {
            get
            {
                // The nickname is saved as the sixth line of the options file.
                return m_strNickName;
            }

            set
            {
                m_strNickName = value;
            }
        }

        /// <summary>
        /// Ninth line of the file; like the nickname, it starts as a single space.
        /// </summary>
        [Category("The World Central"),
        DisplayName("Where are you from?"),
        Description("Specify your country/city to be shown to the whole world")]
        public string TheCentralCountryCity
        {
            get
            {
                return m_strCountryCity;
            }

            set
            {
                m_strCountryCity = value;
            }
        }

        /// <summary>
        /// Eleventh line, written after the matching video flag on the tenth; starts true.
        /// </summary>
        [Category("The World Central"),
        DisplayName("Show current song title"),
        Description("Show the current song name to the whole world")]
        public bool TheCentralShowAudio
        {
            get
            {
                return m_bShowAudioInTheCentral;
            }

            set
            {
                m_bShowAudioInTheCentral = value;
            }
        }

        /// <summary>
        /// Tenth line of the file.
        /// </summary>
        [Category("The World Central"),
        DisplayName("Show current video title"),
        Description("Show the current video name to the whole world")]
        public bool TheCentralShowVideo
        {
            get
            {
                return m_bShowVideoInTheCentral;
            }

            set
            {
                m_bShowVideoInTheCentral = value;
            }
        }

        /// <summary>
        /// Fourteenth line of the file; starts true.
        /// </summary>
        [Category("The World Central"),
        DisplayName("Accept incoming chat"),
        Description("Let other users contact you")]
        public bool AcceptIncomingChat
        {
            get
            {
                return m_bAcceptIncomingChat;
            }

            set
            {
                m_bAcceptIncomingChat = value;
            }
        }

        /// <summary>
        /// Fifteenth line of the file.
        /// </summary>
        [Category("The World Central"),
        DisplayName("Download folder"),
        Description("All downloaded media will be stored to this folder")]
        public string TheDownloadFolder
        {
            get
            {
                return m_strDownloadFolderPath;
            }

            set
            {
                m_strDownloadFolderPath = value;
            }
        }

        /// <summary>
        /// Sixteenth line of the file; the setter accepts any text.
        /// </summary>
        [Category("The World Central"),
        DisplayName("Browse TCP/IP Port"),
        Description("Port that should be enabled in your firewall. Default: 8090")]
        public string TheBrowsePort
        {
            get
            {
                return m_strBrowsePort;
            }

            set
            {
                m_strBrowsePort = value;
            }
        }

        
        /// <summary>
        /// Eighth line: the file stores the video flag before this audio flag, which is the reverse
        /// of the order in which the properties are declared.
        /// </summary>
        [Category("Windows Live Messenger"),
        DisplayName("Show audio media title"),
        Description("Automatically show currently playing song title in Microsoft Live Messenger")]
        public bool ShowSongInMSN
        {
            get
            {
                return m_bShowAudioInMSN;
            }

            set
            {
                m_bShowAudioInMSN = value;
            }
        }

        /// <summary>
        /// Seventh line of the file.
        /// </summary>
        [Category("Windows Live Messenger"),
        DisplayName("Show video media title"),
        Description("Automatically show currently playing video title in Microsoft Live Messenger")]
        public bool ShowVideoInMSN
        {
            get
            {
                return m_bShowVideoInMSN;
            }

            set
            {
                m_bShowVideoInMSN = value;
            }
        }

        /// <summary>
        /// Seventeenth and last line of the file.
        /// </summary>
        [Category("PartyDJ Settings"),
        DisplayName("CDDB Server"),
        Description("e.g. us.freedb.org")]
        public string FreeDBServer
        {
            get
            {
                return m_strFreedb;
            }

            set
            {
                m_strFreedb = value;
            }
        }


        /// <summary>
        /// Writes one value per line in a fixed order that restore reads back by position. Adding,
        /// removing or reordering a line here needs the same change in restore. Booleans are
        /// written as "1" or "0". A failed save is shown to the user; the settings are stored
        /// either way.
        /// </summary>
        public void store()
        {
            // An exception from opening or writing skips the remaining lines and goes to the
            // message box below.
            try
            {
                // This constructor overwrites an existing file instead of appending to it. The
                // using block closes it also when a write fails.
                using (System.IO.StreamWriter w = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + @"\partydj.options"))
                {
                    w.WriteLine(((m_bMinimizeToTray) ? "1" : "0")); //1
                    // The second line comes from settings, not from this instance.
                    w.WriteLine(settings.m_strPatterns);
                    w.WriteLine(((m_bWarnOnDuplicate) ? "1" : "0"));
                    w.WriteLine(((m_bShowNextToPlayAutomatically) ? "1" : "0"));
                    w.WriteLine(((m_bStartPlayingLastPlayedSong) ? "1" : "0"));
                    w.WriteLine(m_strNickName);
                    w.WriteLine(((m_bShowVideoInMSN) ? "1" : "0"));
                    w.WriteLine(((m_bShowAudioInMSN) ? "1" : "0"));
                    w.WriteLine(m_strCountryCity);
                    w.WriteLine(((m_bShowVideoInTheCentral) ? "1" : "0"));
                    w.WriteLine(((m_bShowAudioInTheCentral) ? "1" : "0"));
                    w.WriteLine(((m_bUsePartyDJPlay) ? "1" : "0"));
                    w.WriteLine(((m_bImportReplacePlaylist) ? "1" : "0"));
                    w.WriteLine(((m_bAcceptIncomingChat) ? "1" : "0"));
                    w.WriteLine(m_strDownloadFolderPath);
                    w.WriteLine(m_strBrowsePort);
                    w.WriteLine(m_strFreedb);

                    // Flush, Close and Dispose release the file before the using block ends, so
                    // the block's own Dispose afterwards has nothing left to release.
                    w.Flush();
                    w.Close();
                    w.Dispose();
                }
            }
            catch (Exception e)
            {
                // The exception text follows a blank line so the user sees the reason under the
                // general message.
                System.Windows.Forms.MessageBox.Show("The options could not be saved.\r\n\r\n" + e.Message, "PartyDJ",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            // The settings live in their own file, so they are stored even when the options failed.
            settings.store();
        }

        /// <summary>
        /// Reads partydj.options line by line in the order store wrote it. No earlier call is
        /// needed, because the field initializers already hold defaults. Any text other than
        /// exactly "1" on a boolean line, such as "true" or " 1", reads as false.
        /// </summary>
        public void restore()
        {
            // The empty catch below drops every exception. A missing file leaves all fields
            // unchanged, and a failure partway keeps the values already read and the previous
            // values for the rest.
            try
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + @"\partydj.options");
                m_bMinimizeToTray = (sr.ReadLine() == "1") ? true : false; //1
                settings.m_strPatterns = sr.ReadLine();
                // The pattern check comes after these three reads but only looks at the second
                // line, so its position among them does not change the result.
                m_bWarnOnDuplicate = (sr.ReadLine() == "1") ? true : false;
                m_bShowNextToPlayAutomatically = (sr.ReadLine() == "1") ? true : false;
                m_bStartPlayingLastPlayedSong = (sr.ReadLine() == "1") ? true : false;
                // Replaces a missing, empty or blank pattern line with the built-in list.
                if (settings.m_strPatterns == null || settings.m_strPatterns.Trim().Length == 0)
                    settings.m_strPatterns = "*.mpg;*.mp3;*.mp4;*.avi;*.wav;*.ogg;*.mpc;*.flac;*.wmv;*.mpeg;*.vob;*.ape";
                // The nickname and the country on the ninth line have no fallback, so a file that
                // ends before them sets them to null.
                m_strNickName = sr.ReadLine();
                m_bShowVideoInMSN = (sr.ReadLine() == "1") ? true : false;
                m_bShowAudioInMSN = (sr.ReadLine() == "1") ? true : false;
                m_strCountryCity = sr.ReadLine();
                m_bShowVideoInTheCentral = (sr.ReadLine() == "1") ? true : false;
                m_bShowAudioInTheCentral = (sr.ReadLine() == "1") ? true : false;
                m_bUsePartyDJPlay = (sr.ReadLine() == "1") ? true : false;
                m_bImportReplacePlaylist = (sr.ReadLine() == "1") ? true : false;
                m_bAcceptIncomingChat = (sr.ReadLine() == "1") ? true : false;
                // The order of these reads, not of the checks below, decides which line each field
                // gets.
                m_strDownloadFolderPath = sr.ReadLine();
                m_strBrowsePort = sr.ReadLine();
                // Only null, meaning the file ran out, brings back a default; an empty line keeps
                // an empty path or port.
                if (m_strDownloadFolderPath == null)
                    m_strDownloadFolderPath = System.Windows.Forms.Application.StartupPath + @"\download";
                if (m_strBrowsePort == null)
                    m_strBrowsePort = "8090";
                // The CDDB host follows the same rule: a missing line gives the default, and an
                // empty line stays empty.
                m_strFreedb = sr.ReadLine();
                if (m_strFreedb == null)
                    m_strFreedb = "freedb.freedb.org";
               
                sr.Close();
                sr.Dispose();
            }
            catch
            {
            }
        }
    }
}
