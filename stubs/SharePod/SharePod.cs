// Stand-in for SharePodLib (an iPod database library): a plain stand-in for the device. The folder
// named by the environment variable PARTYDJ_IPOD_FOLDER stands for the connected iPod; its
// playlists and tracks are kept in the plain text file "ipod.txt" in that folder, and the tracks'
// files are copied below "iPod_Control/Music" in it. The licence call only keeps its arguments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SharePodLib.Parsers.iTunesDB;

namespace SharePodLib
{
    /// <summary>
    /// Entry point: finds the connected iPod.
    /// </summary>
    public class SharePod
    {
        private static string m_strLicensee = null;
        private static string m_strLicenceKey = null;

        /// <summary>
        /// Keeps the licence arguments; nothing checks or accepts them.
        /// </summary>
        public static void SetLicence(string strLicensee, string strKey)
        {
            m_strLicensee = strLicensee;
            m_strLicenceKey = strKey;
        }

        /// <summary>
        /// The iPod in the folder named by PARTYDJ_IPOD_FOLDER, or null when the variable is not set
        /// or the folder is not there (no iPod connected).
        /// </summary>
        public static IPod GetConnectediPod()
        {
            string strFolder = Environment.GetEnvironmentVariable("PARTYDJ_IPOD_FOLDER");
            if (string.IsNullOrEmpty(strFolder) || !Directory.Exists(strFolder))
            {
                return null;
            }
            return new IPod(Path.GetFullPath(strFolder));
        }
    }

    /// <summary>
    /// The device: its tracks and playlists, read from the folder's "ipod.txt" and written back by
    /// SaveChanges. A track's full path is DriveLetter + its FilePath.
    /// </summary>
    public class IPod
    {
        private const string DATABASE = "ipod.txt";

        private string m_strFolder;
        private List<Track> m_Tracks = new List<Track>();
        private List<Playlist> m_Playlists = new List<Playlist>();

        /// <summary>
        /// Reads the database of the folder (an empty device when it has none).
        /// Lines: "track\tid\tFilePath\tArtist\tAlbum\tTitle\tBitrate\tTrackNumber\tmilliseconds"
        /// and "playlist\tName\tid,id,...".
        /// </summary>
        public IPod(string strFolder)
        {
            m_strFolder = strFolder.TrimEnd(Path.DirectorySeparatorChar);
            string strDatabase = Path.Combine(m_strFolder, DATABASE);
            if (!File.Exists(strDatabase))
            {
                return;
            }
            Dictionary<int, Track> byId = new Dictionary<int, Track>();
            foreach (string strLine in File.ReadAllLines(strDatabase, Encoding.UTF8))
            {
                string[] arr = strLine.Split('\t');
                if (arr[0] == "track" && arr.Length >= 9)
                {
                    Track t = new Track();
                    t.Id = Convert.ToInt32(arr[1]);
                    t.FilePath = arr[2];
                    t.Artist = arr[3];
                    t.Album = arr[4];
                    t.Title = arr[5];
                    t.Bitrate = Convert.ToInt32(arr[6]);
                    t.TrackNumber = Convert.ToInt32(arr[7]);
                    t.Length = new TrackLength(Convert.ToInt32(arr[8]));
                    m_Tracks.Add(t);
                    byId[t.Id] = t;
                }
                else if (arr[0] == "playlist" && arr.Length >= 2)
                {
                    Playlist p = new Playlist(arr[1]);
                    if (arr.Length > 2 && arr[2].Length > 0)
                    {
                        foreach (string strId in arr[2].Split(','))
                        {
                            Track t;
                            if (byId.TryGetValue(Convert.ToInt32(strId), out t))
                            {
                                p.AddTrack(t);
                            }
                        }
                    }
                    m_Playlists.Add(p);
                }
            }
        }

        /// <summary>
        /// The device's root (the stand-in folder, without a trailing separator).
        /// </summary>
        public string DriveLetter
        {
            get { return m_strFolder; }
        }

        /// <summary>
        /// Every track on the device.
        /// </summary>
        public List<Track> Tracks
        {
            get { return m_Tracks; }
        }

        public List<Playlist> Playlists
        {
            get { return m_Playlists; }
        }

        /// <summary>
        /// Adds an empty playlist named strName (kept once SaveChanges is called).
        /// </summary>
        public Playlist AddPlaylist(string strName)
        {
            Playlist p = new Playlist(strName);
            m_Playlists.Add(p);
            return p;
        }

        /// <summary>
        /// Copies the media file onto the device and adds it as a track, its tags and length read
        /// through TagLibSharp (file name and zero where it has none).
        /// </summary>
        public Track AddTrack(string strPath)
        {
            int nId = 1;
            foreach (Track existing in m_Tracks)
            {
                nId = Math.Max(nId, existing.Id + 1);
            }
            string strSeparator = Path.DirectorySeparatorChar.ToString();
            string strRelative = strSeparator + "iPod_Control" + strSeparator + "Music" + strSeparator
                + "F" + (nId % 20).ToString("00") + strSeparator + nId.ToString("0000") + Path.GetExtension(strPath);
            string strTarget = m_strFolder + strRelative;
            Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
            File.Copy(strPath, strTarget, true);

            Track t = new Track();
            t.Id = nId;
            t.FilePath = strRelative;
            t.Title = Path.GetFileNameWithoutExtension(strPath);
            t.Length = new TrackLength(0);
            try
            {
                using (TagLib.File f = TagLib.File.Create(strTarget))
                {
                    if (!string.IsNullOrEmpty(f.Tag.Title))
                        t.Title = f.Tag.Title;
                    t.Artist = f.Tag.JoinedPerformers ?? "";
                    t.Album = f.Tag.Album ?? "";
                    t.TrackNumber = (int)f.Tag.Track;
                    if (f.Properties != null)
                    {
                        t.Bitrate = f.Properties.AudioBitrate;
                        t.Length = new TrackLength((int)f.Properties.Duration.TotalMilliseconds);
                    }
                }
            }
            catch
            {
                // a file TagLibSharp can't read keeps its name as title
            }
            m_Tracks.Add(t);
            return t;
        }

        /// <summary>
        /// Writes the tracks and playlists to the folder's database file.
        /// </summary>
        public void SaveChanges()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Track t in m_Tracks)
            {
                sb.Append("track\t").Append(t.Id).Append('\t').Append(clean(t.FilePath)).Append('\t')
                    .Append(clean(t.Artist)).Append('\t').Append(clean(t.Album)).Append('\t')
                    .Append(clean(t.Title)).Append('\t').Append(t.Bitrate).Append('\t')
                    .Append(t.TrackNumber).Append('\t').Append(t.Length.MilliSeconds).Append('\n');
            }
            foreach (Playlist p in m_Playlists)
            {
                List<string> ids = new List<string>();
                foreach (Track t in p.Tracks())
                {
                    ids.Add(t.Id.ToString());
                }
                sb.Append("playlist\t").Append(clean(p.Name)).Append('\t').Append(string.Join(",", ids.ToArray())).Append('\n');
            }
            File.WriteAllText(Path.Combine(m_strFolder, DATABASE), sb.ToString(), Encoding.UTF8);
        }

        private static string clean(string str)
        {
            return (str ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}

namespace SharePodLib.Parsers.iTunesDB
{
    /// <summary>
    /// A track on the device. FilePath is relative to IPod.DriveLetter and starts with a separator.
    /// </summary>
    public class Track
    {
        public int Id;
        public string FilePath = "";
        public string Artist = "";
        public string Album = "";
        public string Title = "";
        /// <summary>
        /// Kbps.
        /// </summary>
        public int Bitrate;
        public int TrackNumber;
        public TrackLength Length;
    }

    /// <summary>
    /// A track's length: Seconds is the whole length in seconds.
    /// </summary>
    public class TrackLength
    {
        private int m_nMilliSeconds;

        public TrackLength(int nMilliSeconds)
        {
            m_nMilliSeconds = nMilliSeconds;
        }

        public int MilliSeconds
        {
            get { return m_nMilliSeconds; }
        }

        public int Seconds
        {
            get { return m_nMilliSeconds / 1000; }
        }
    }

    /// <summary>
    /// A named, ordered list of the device's tracks.
    /// </summary>
    public class Playlist
    {
        private string m_strName;
        private List<Track> m_Tracks = new List<Track>();

        public Playlist(string strName)
        {
            m_strName = strName;
        }

        public string Name
        {
            get { return m_strName; }
        }

        public List<Track> Tracks()
        {
            return m_Tracks;
        }

        public void AddTrack(Track t)
        {
            m_Tracks.Add(t);
        }

        /// <summary>
        /// The name, as a list shows it.
        /// </summary>
        public override string ToString()
        {
            return m_strName;
        }
    }
}
