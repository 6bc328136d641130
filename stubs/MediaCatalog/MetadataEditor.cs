// Stand-in for Microsoft.Samples.MediaCatalog (a Windows Media metadata editor): a working
// replacement that hands on to TagLibSharp to read a media file's tags and properties.
using System;
using System.Collections;

namespace Microsoft.Samples.MediaCatalog
{
    /// <summary>
    /// Names of the metadata entries, used as keys of MetadataEditor.
    /// </summary>
    public class MediaMetadata
    {
        public const string Title = "Title";
        public const string Artist = "Author";
        public const string AlbumTitle = "WM/AlbumTitle";
        public const string TrackNumber = "WM/TrackNumber";
        public const string Genre = "WM/Genre";
        /// <summary>
        /// Bits per second.
        /// </summary>
        public const string Bitrate = "Bitrate";
    }

    /// <summary>
    /// The metadata of one media file, read when constructed: only the entries the file has are
    /// present (Count), and a missing entry reads as null.
    /// </summary>
    public class MetadataEditor : IDisposable
    {
        private Hashtable m_Entries = new Hashtable();

        /// <summary>
        /// Reads the file; throws when TagLibSharp can't read it.
        /// </summary>
        public MetadataEditor(string strPath)
        {
            using (TagLib.File f = TagLib.File.Create(strPath))
            {
                TagLib.Tag tag = f.Tag;
                add(MediaMetadata.Title, tag.Title);
                add(MediaMetadata.Artist, tag.JoinedPerformers);
                add(MediaMetadata.AlbumTitle, tag.Album);
                add(MediaMetadata.Genre, tag.JoinedGenres);
                if (tag.Track > 0)
                {
                    m_Entries[MediaMetadata.TrackNumber] = tag.Track;
                }
                if (f.Properties != null && f.Properties.AudioBitrate > 0)
                {
                    m_Entries[MediaMetadata.Bitrate] = (long)f.Properties.AudioBitrate * 1000;
                }
            }
        }

        private void add(string strKey, string strValue)
        {
            if (!string.IsNullOrEmpty(strValue))
            {
                m_Entries[strKey] = strValue;
            }
        }

        /// <summary>
        /// Number of entries the file has.
        /// </summary>
        public int Count
        {
            get { return m_Entries.Count; }
        }

        public object this[string strKey]
        {
            get { return m_Entries[strKey]; }
        }

        public void Dispose()
        {
            m_Entries.Clear();
        }
    }
}
