// Stand-in for mp3info (an MP3 ID3v1/ID3v2/MPEG header reader): a working replacement that hands
// on to TagLibSharp to read the tags and the MPEG audio header.
using System;

namespace mp3info
{
    /// <summary>
    /// Reads the ID3 tags and the MPEG header of one file (ReadAll).
    /// </summary>
    public class mp3info
    {
        private string m_strPath;

        public bool hasID3v1 = false;
        public bool hasID3v2 = false;
        public ID3v1 id3v1 = null;
        public ID3v2 id3v2 = null;
        /// <summary>
        /// Null when the file has no MPEG audio.
        /// </summary>
        public MPEG mpeg = null;

        public mp3info(string strPath)
        {
            m_strPath = strPath;
        }

        public void ReadAll()
        {
            using (TagLib.File f = TagLib.File.Create(m_strPath))
            {
                TagLib.Tag v2 = f.GetTag(TagLib.TagTypes.Id3v2, false);
                if (v2 != null)
                {
                    hasID3v2 = true;
                    id3v2 = new ID3v2();
                    id3v2.Artist = v2.JoinedPerformers ?? "";
                    id3v2.Album = v2.Album ?? "";
                    id3v2.Title = v2.Title ?? "";
                    id3v2.Track = v2.Track > 0 ? v2.Track.ToString() : "";
                    id3v2.Genre = v2.JoinedGenres ?? "";
                }
                TagLib.Tag v1 = f.GetTag(TagLib.TagTypes.Id3v1, false);
                if (v1 != null)
                {
                    hasID3v1 = true;
                    id3v1 = new ID3v1();
                    id3v1.Artist = v1.FirstPerformer ?? "";
                    id3v1.Album = v1.Album ?? "";
                    id3v1.Title = v1.Title ?? "";
                    id3v1.Track = (byte)v1.Track;
                    id3v1.GenreID = v1.FirstGenre == null ? (byte)255 : TagLib.Genres.AudioToIndex(v1.FirstGenre);
                }
                foreach (TagLib.ICodec codec in f.Properties.Codecs)
                {
                    if (codec is TagLib.Mpeg.AudioHeader)
                    {
                        TagLib.Mpeg.AudioHeader header = (TagLib.Mpeg.AudioHeader)codec;
                        mpeg = new MPEG();
                        mpeg.Bitrate = header.AudioBitrate;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ID3v1 fields (genre as its number, 255 when none).
    /// </summary>
    public class ID3v1
    {
        public string Artist = "";
        public string Album = "";
        public string Title = "";
        public byte Track = 0;
        public byte GenreID = 255;
    }

    /// <summary>
    /// ID3v2 fields, as text.
    /// </summary>
    public class ID3v2
    {
        public string Artist = "";
        public string Album = "";
        public string Title = "";
        public string Track = "";
        public string Genre = "";
    }

    /// <summary>
    /// MPEG audio header: bitrate in kbps.
    /// </summary>
    public class MPEG
    {
        public int Bitrate = 0;
    }
}
