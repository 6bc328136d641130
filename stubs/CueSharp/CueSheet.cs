// Stand-in for CueSharp (a .cue sheet parser): a small working parser of the commands the program
// reads: TITLE, PERFORMER, FILE, TRACK and INDEX (other commands are skipped).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CueSharp
{
    /// <summary>
    /// A cue sheet read from a file: the disc's title and performer, its audio file and its
    /// tracks in order (c[i] is c.Tracks[i]).
    /// </summary>
    public class CueSheet
    {
        private string m_strTitle = "";
        private string m_strPerformer = "";
        private AudioFile m_DataFile = new AudioFile();
        private Track[] m_arrTracks;

        public CueSheet(string strPath)
        {
            List<Track> tracks = new List<Track>();
            Track current = null;
            AudioFile file = null;
            foreach (string strLine in File.ReadAllLines(strPath, Encoding.Default))
            {
                List<string> words = split(strLine);
                if (words.Count == 0)
                {
                    continue;
                }
                string strCommand = words[0].ToUpperInvariant();
                string strArg = words.Count > 1 ? words[1] : "";
                switch (strCommand)
                {
                    case "TITLE":
                        if (current == null)
                            m_strTitle = strArg;
                        else
                            current.Title = strArg;
                        break;
                    case "PERFORMER":
                        if (current == null)
                            m_strPerformer = strArg;
                        else
                            current.Performer = strArg;
                        break;
                    case "FILE":
                        file = new AudioFile();
                        file.Filename = strArg;
                        file.FileType = words.Count > 2 ? words[2] : "";
                        if (m_DataFile.Filename == "")
                        {
                            m_DataFile = file;
                        }
                        break;
                    case "TRACK":
                        current = new Track();
                        current.TrackNumber = Convert.ToInt32(strArg);
                        current.DataFile = file ?? m_DataFile;
                        current.Performer = m_strPerformer;
                        tracks.Add(current);
                        break;
                    case "INDEX":
                        if (current != null && words.Count > 2)
                        {
                            string[] arrTime = words[2].Split(':');
                            Index index = new Index();
                            index.Number = Convert.ToInt32(strArg);
                            index.Minutes = Convert.ToInt32(arrTime[0]);
                            index.Seconds = arrTime.Length > 1 ? Convert.ToInt32(arrTime[1]) : 0;
                            index.Frames = arrTime.Length > 2 ? Convert.ToInt32(arrTime[2]) : 0;
                            current.AddIndex(index);
                        }
                        break;
                }
            }
            m_arrTracks = tracks.ToArray();
        }

        /// <summary>
        /// Splits a line into words; a quoted word keeps its spaces and loses its quotes.
        /// </summary>
        private static List<string> split(string strLine)
        {
            List<string> words = new List<string>();
            int i = 0;
            while (i < strLine.Length)
            {
                if (char.IsWhiteSpace(strLine[i]))
                {
                    i++;
                    continue;
                }
                int nStart;
                if (strLine[i] == '"')
                {
                    nStart = i + 1;
                    int nEnd = strLine.IndexOf('"', nStart);
                    if (nEnd < 0)
                        nEnd = strLine.Length;
                    words.Add(strLine.Substring(nStart, nEnd - nStart));
                    i = nEnd + 1;
                }
                else
                {
                    nStart = i;
                    while (i < strLine.Length && !char.IsWhiteSpace(strLine[i]))
                        i++;
                    words.Add(strLine.Substring(nStart, i - nStart));
                }
            }
            return words;
        }

        /// <summary>
        /// Disc title (TITLE before the first TRACK).
        /// </summary>
        public string Title
        {
            get { return m_strTitle; }
        }

        /// <summary>
        /// Disc performer (PERFORMER before the first TRACK).
        /// </summary>
        public string Performer
        {
            get { return m_strPerformer; }
        }

        /// <summary>
        /// The sheet's (first) audio file.
        /// </summary>
        public AudioFile DataFile
        {
            get { return m_DataFile; }
        }

        public Track[] Tracks
        {
            get { return m_arrTracks; }
        }

        public Track this[int i]
        {
            get { return m_arrTracks[i]; }
        }
    }

    /// <summary>
    /// A FILE line: the file's name as written, relative to the sheet's folder, and its type.
    /// </summary>
    public class AudioFile
    {
        public string Filename = "";
        public string FileType = "";
    }

    /// <summary>
    /// A TRACK with its title, performer (the disc's when it has none) and INDEX points.
    /// </summary>
    public class Track
    {
        private Index[] m_arrIndices = new Index[0];

        public int TrackNumber;
        public string Title = "";
        public string Performer = "";
        public AudioFile DataFile;

        public Index[] Indices
        {
            get { return m_arrIndices; }
        }

        internal void AddIndex(Index index)
        {
            Index[] arr = new Index[m_arrIndices.Length + 1];
            m_arrIndices.CopyTo(arr, 0);
            arr[m_arrIndices.Length] = index;
            m_arrIndices = arr;
        }
    }

    /// <summary>
    /// An INDEX point mm:ss:ff (75 frames a second).
    /// </summary>
    public class Index
    {
        public int Number;
        public int Minutes;
        public int Seconds;
        public int Frames;
    }
}
