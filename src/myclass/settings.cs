/*
 * Keeps the application's settings in static fields and persists them to three files beside the
 * executable. partydj.config holds one value per line in a fixed order, partydj.eq holds the
 * equalizer values, and partydj.playlists holds playlist paths. store writes the config and then
 * the playlists, and restore reads the config back in that same order and then reloads the
 * playlists. Because lines are matched only by position, store and restore must change together.
 * Values at the end of the config that are missing are given defaults. All file errors are
 * swallowed.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace partydj.myclass
{
    class settings
    {
        public static medias m_ClipboardMedias;
        static string m_strLastImportedFolderPath = "";
        /// <summary>
        /// A semicolon-separated list of glob patterns, split apart by getFilePatterns and saved as
        /// the config's second line.
        /// </summary>
        public static string m_strPatterns = "*.mpg;*.mp3;*.mp4;*.avi;*.wav;*.ogg;*.mpc;*.flac;*.wma;*.ape;*.asf;*.wmv;*.cda;*.cue;*.vob";
        public static string m_strImagePatterns = "*.jpg;*.bmp;*.png;*.gif";

        /// <summary>
        /// Clamped to 0..100 only when read back by restore; setVolume stores whatever it is given.
        /// </summary>
        static int m_nVolume = 100;
        public static bool m_bStartMinimized = false;

        public static string m_strSlimServer = "localhost";
        public static string m_strSlimPort = "9090";
        public static string m_strSlimCauth = "YOUR_SLIM_CAUTH";
        public static string m_strPlayer = "internal";
        public static bool m_bShowTooltip = false;
        public static bool m_bShowBigIconsInPlaylist = false;
        public static bool m_bUseCrossfade = true;
        public static bool m_bSchedulerEnabled = false;
        public static bool m_bShowAnalyzerInVideo = true;
        public static int m_nCrossFadeSeconds = 5;

        public static string m_strRadioStationName = "RadioDJ Station";
        public static string m_strRadioStationPublisher = "PartyDJ";
        public static string m_strRadioStationPort = "8000";
        public static string m_strRadioStationKbps = "64";
        public static string m_strRipFolder = @"c:\";
        public static bool m_bRipCreateFolders = false;
        public static bool m_bShowInformationPanel = true;

        /// <summary>
        /// The key passes through myutility.encrypt when saved and myutility.decrypt when loaded.
        /// </summary>
        public static string m_strRegUsername = "evaluation";
        public static string m_strRegKey = "evaluation";
        public static string m_strLastPlayedMediaUID = "";
        public static string m_strLastLoopedMediaPath = "";

        public static bool m_bToolbarWithoutText = true;
        public static bool m_bShowFindPanel = true;

        /// <summary>
        /// Kept newest first, because addPlaylistPath inserts at index 0.
        /// </summary>
        static ArrayList m_arrPlayListPath = new ArrayList();

        public static string getLastImportedFolderPath()
        {
            return m_strLastImportedFolderPath;
        }

        /// <summary>
        /// Every change rewrites the whole config file, not just this value.
        /// </summary>
        public static void setLastImportedFolderPath(string strPath)
        {
            m_strLastImportedFolderPath = strPath;
            store();
        }

        public static string[] getFilePatterns()
        {
            // "*.mpg;*.mp3" becomes two entries, "*.mpg" and "*.mp3"; an empty pattern string
            // gives one empty entry.
            return m_strPatterns.Split(';');
        }

        public static string[] getImageFilePatterns()
        {
            return m_strImagePatterns.Split(';');
        }

        /// <summary>
        /// Writes one integer per line; any failure, such as an element that is not an int, is
        /// ignored.
        /// </summary>
        public static void storeEqualizerValues(System.Collections.ArrayList arrEq)
        {
            try
            {
                StreamWriter sw = new StreamWriter(Application.StartupPath + "\\partydj.eq");
                foreach (int i in arrEq)
                {
                    sw.WriteLine(i.ToString());
                }
                sw.Flush();
                sw.Close();
            }
            catch { }
        }

        public static void restoreEqualizerValues(ref System.Collections.ArrayList arrEq)
        {
            try
            {
                StreamReader sr = new StreamReader(Application.StartupPath + "\\partydj.eq");
                arrEq.Clear();
                while (!sr.EndOfStream)
                {
                    string strLine = sr.ReadLine();
                    // A non-numeric line throws, and the catch empties arrEq, so the caller keeps
                    // the player's own values instead of a part of the file's.
                    arrEq.Add(Convert.ToInt32(strLine));
                }
                // A file holding ten values gets a trailing 0, so callers receive eleven entries.
                if (arrEq.Count == 10)
                {
                    arrEq.Add(0);
                }
                sr.Close();
            }
            catch
            {
                arrEq.Clear();
            }
        }

        /// <summary>
        /// Writes one line per field in the exact order restore reads them; booleans are written as
        /// "1" or "0".
        /// </summary>
        public static void store()
        {
            try
            {
                StreamWriter sw = new StreamWriter(Application.StartupPath + "\\partydj.config");
                sw.WriteLine(m_strLastImportedFolderPath);
                sw.WriteLine(m_strPatterns);
                sw.WriteLine(m_nVolume.ToString());
                if (m_bStartMinimized) { sw.WriteLine("1"); }
                else { sw.WriteLine("0"); }

                sw.WriteLine(m_strLastPlayedMediaUID);
                sw.WriteLine(m_strLastLoopedMediaPath);

                sw.WriteLine(m_strSlimServer);
                sw.WriteLine(m_strSlimPort);
                sw.WriteLine(m_strSlimCauth);
                sw.WriteLine(m_strPlayer);
                if (!m_bShowTooltip) { sw.WriteLine("0"); }
                else { sw.WriteLine("1"); }
                if (m_bShowBigIconsInPlaylist) { sw.WriteLine("1"); }
                else { sw.WriteLine("0"); }
                if (m_bUseCrossfade) { sw.WriteLine("1"); }
                else { sw.WriteLine("0"); }

                sw.WriteLine(m_strRegUsername);
                try { sw.WriteLine(myutility.encrypt(m_strRegKey, false)); }
                catch { }

                sw.WriteLine(m_bToolbarWithoutText == true ? "1" : "0");

                sw.WriteLine(m_bShowFindPanel == true ? "1" : "0");
                sw.WriteLine(m_bSchedulerEnabled == true ? "1" : "0");
                sw.WriteLine(m_bShowAnalyzerInVideo == true ? "1" : "0");

                sw.WriteLine(m_nCrossFadeSeconds.ToString());

                sw.WriteLine(m_strRadioStationName);
                sw.WriteLine(m_strRadioStationPublisher);
                sw.WriteLine(m_strRadioStationPort);
                sw.WriteLine(m_strRadioStationKbps);
                sw.WriteLine(m_strRipFolder);
                sw.WriteLine(m_bRipCreateFolders == true ? "1" : "0");
                sw.WriteLine(m_bShowInformationPanel == true ? "1" : "0");


                sw.Close(); sw.Dispose();
            }
            catch { }
            // Runs even when writing the config failed, because playlists are kept in their own
            // file.
            storePlaylists();
        }

        /// <summary>
        /// Overwrites the playlists file with one path per line, in list order.
        /// </summary>
        static void storePlaylists()
        {
            try
            {
                StreamWriter sw = new StreamWriter(Application.StartupPath + "\\partydj.playlists");

                foreach (string strPath in m_arrPlayListPath)
                {
                    sw.WriteLine(strPath);
                }

                sw.Close(); sw.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// If the file cannot be opened, the constructor throws before Clear, so the list in memory
        /// is kept.
        /// </summary>
        static void restorePlaylists()
        {
            try
            {
                StreamReader sr = new StreamReader(Application.StartupPath + "\\partydj.playlists");
                m_arrPlayListPath.Clear();
                while (!sr.EndOfStream)
                {
                    m_arrPlayListPath.Add(sr.ReadLine());
                }
                sr.Close();
                sr.Dispose();
            }
            catch { }
        }

        public static void restore()
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(Application.StartupPath + "\\partydj.config");
                // An empty config file leaves every field at its default.
                if (sr.EndOfStream) return;
                m_strLastImportedFolderPath = sr.ReadLine();
                m_strPatterns = sr.ReadLine();
                // Convert.ToInt32 returns 0 for null but throws on non-numeric text; a throw ends
                // the read, and fields read before it keep their new values. For example, "150"
                // loads as 100 and "-5" loads as 0.
                m_nVolume = Convert.ToInt32(sr.ReadLine());
                if (m_nVolume < 0) m_nVolume = 0;
                if (m_nVolume > 100) m_nVolume = 100;
                // Any value other than "1" is false, including null past the end of the file.
                m_bStartMinimized = sr.ReadLine() == "1" ? true : false;

                m_strLastPlayedMediaUID = sr.ReadLine();
                m_strLastLoopedMediaPath = sr.ReadLine();

                m_strSlimServer = sr.ReadLine();
                m_strSlimPort = sr.ReadLine();
                m_strSlimCauth = sr.ReadLine();
                m_strPlayer = sr.ReadLine();
                m_bShowTooltip = sr.ReadLine() == "1" ? true : false;
                m_bShowBigIconsInPlaylist = sr.ReadLine() == "1" ? true : false;
                m_bUseCrossfade = sr.ReadLine() == "1" ? true : false;

                m_strRegUsername = sr.ReadLine();
                try
                {
                    // The line is read before decrypt runs, so a failed decrypt keeps the old key
                    // but still advances the reader, and later fields stay aligned.
                    m_strRegKey = myutility.decrypt(sr.ReadLine(), false);
                }
                catch { }

                m_bToolbarWithoutText = sr.ReadLine() == "1" ? true : false;

                m_bShowFindPanel = sr.ReadLine() == "1" ? true : false;
                m_bSchedulerEnabled = sr.ReadLine() == "1" ? true : false;
                m_bShowAnalyzerInVideo = sr.ReadLine() == "1" ? true : false;

                try
                {
                    // A missing line reads as 0 and becomes 1; non-numeric text falls back to 5.
                    m_nCrossFadeSeconds = Convert.ToInt32(sr.ReadLine());
                    if (m_nCrossFadeSeconds == 0) { m_nCrossFadeSeconds = 1; }
                }
                catch
                {
                    m_nCrossFadeSeconds = 5;
                }
                m_strRadioStationName = sr.ReadLine();
                m_strRadioStationPublisher = sr.ReadLine();
                m_strRadioStationPort = sr.ReadLine();
                // An empty port also falls back to its default, whereas the next two values only
                // fall back when the line is missing.
                if (m_strRadioStationPort == null || m_strRadioStationPort == "") { m_strRadioStationPort = "8000"; }
                m_strRadioStationKbps = sr.ReadLine();
                if (m_strRadioStationKbps == null) { m_strRadioStationKbps = "64"; }
                m_strRipFolder = sr.ReadLine();
                if (m_strRipFolder == null) { m_strRipFolder = @"c:\"; }
                string str;
                str = sr.ReadLine();
                if (str == null) { m_bRipCreateFolders = false; }
                else if (str == "1") { m_bRipCreateFolders = true; }
                else { m_bRipCreateFolders = false; }

                str = sr.ReadLine();
                // Unlike the other flags, a missing line here defaults to true, so the panel is
                // shown.
                if (str == null) { m_bShowInformationPanel = true; }
                else if (str == "1") { m_bShowInformationPanel = true; }
                else { m_bShowInformationPanel = false; }

                sr.Close();
                sr.Dispose();
            }
            catch { }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                // Runs even when the config is empty or reading it failed, because playlists live
                // in their own file.
                restorePlaylists();
            }
        }

        public static void addPlaylistPath(string strPath)
        {
            // Duplicates are not rejected here; hasPlaylistPath can check for one first.
            m_arrPlayListPath.Insert(0, strPath);
            storePlaylists();
        }

        public static bool hasPlaylistPath(string strPath)
        {
            // ArrayList.IndexOf compares with Equals, so this matches on string content, not on
            // the reference.
            if (m_arrPlayListPath.IndexOf(strPath) >= 0)
            {
                return true;
            }
            return false;
        }

        public static void removePlaylistPath(string strPath)
        {
            // Only the first match is removed, and the loop breaks at once because changing an
            // ArrayList invalidates its running enumerator.
            foreach (string strNext in m_arrPlayListPath)
            {
                if (strNext == strPath)
                {
                    m_arrPlayListPath.Remove(strNext);
                    break;
                }
            }
            storePlaylists();
        }

        public static void setVolume(int nVolume)
        {
            // Not clamped here; an out-of-range value is written as given and corrected on the
            // next restore.
            m_nVolume = nVolume;
            store();
        }

        public static int getVolume()
        {
            return m_nVolume;
        }

        /// <summary>
        /// Does not save; the file keeps the old paths until the next storePlaylists or store.
        /// </summary>
        public static void clearPlaylistPaths()
        {
            m_arrPlayListPath.Clear();
        }

        public static System.Collections.ArrayList getPlaylistPaths()
        {
            // Returns the live list, not a copy, so a caller's edits change what the next save
            // writes.
            return m_arrPlayListPath;
        }
    }
}
