/*
 * Holds one playlist entry, either a local media file or a radio station, together with its tag
 * metadata, and keeps the running totals of its owning medias collection in step with it. store
 * and restore write and read the fields one per line in a fixed order, so the two must always be
 * changed together. populate first takes the entry's old duration, bytes and processed count off
 * the owner, then reads the file and calls populateByMicrosoft. That method chooses a reader by
 * file extension and falls back to TagLib and then to the folder path. Afterwards populate adds
 * the new values back and copies fields into the owner's DataTable row. The remaining methods
 * format the fields for display, filter entries and compare them.
 */
using System;
using System.IO;
using System.Collections;
using Microsoft.Samples.MediaCatalog;

namespace partydj.myclass
{
    public class media
    {
        /// <summary>
        /// Identity compared by compareTo; each new instance gets a fresh value, which clone and
        /// restore then overwrite.
        /// </summary>
        public System.Guid m_uid = System.Guid.NewGuid();

        /// <summary>
        /// Set once metadata has been read; populate uses it to decide whether to take this entry
        /// off the owner's processed count, and normalize uses it to skip entries already read.
        /// </summary>
        public bool m_bProcessed;

        public string m_strPath = "";
        public string m_strArtist = "";
        public string m_strAlbum = "";
        public string m_strTitle = "";
        public string m_strQuality = "";
        public string m_strDisplay = "";
        public string m_strTrack = "";

        /// <summary>
        /// Length in seconds as used by the "mm:ss" formatting below; it is also subtracted from
        /// and added to the owner's total duration.
        /// </summary>
        public double m_lDuration;
        public long m_lBytes;
        public string m_strDuration = "";
        public bool m_bIsRadioStation;
        public string m_strRadioStation = "";
        public bool m_bIsVideo;
        public static string m_strSortByColumnName = "";
        public static string m_strSortOrder = "asc";
        public string m_strGenre = "";
        public bool m_bIsRegion;
        public bool m_bRegionEnabled;
        /// <summary>
        /// Stays at MinValue until assigned; store writes it as a tick count and restore rebuilds
        /// it from that count.
        /// </summary>
        public DateTime m_dtmRegionStart = DateTime.MinValue;
        public double m_lStartPosition;
        public string m_strCuePath = "";
        /// <summary>
        /// Written as the last stored line, but restore reads it only for version "9.2" data.
        /// </summary>
        public string m_strExternalID = "";
        public DateTime m_FileDateStamp = DateTime.Now;
        public string m_strStatus = "";
        public bool m_bIsSelected;
        /// <summary>
        /// The owning collection; populate dereferences it without checking, so it must be set
        /// before populate or normalize is called.
        /// </summary>
        public medias m_Medias;

        public media()
        {
            
        }

            
        /// <summary>
        /// Writes 22 lines in exactly the order restore reads them, with booleans as "1"/"0" and
        /// the region start as ticks. Any exception from the writer gives false, and lines already
        /// written stay in the stream.
        /// </summary>
        public bool store(StreamWriter sw) 
        {
            try
            {
                sw.WriteLine(m_uid.ToString());
                sw.WriteLine(this.m_strPath);
                sw.WriteLine(m_strArtist);
                sw.WriteLine(m_strAlbum);
                sw.WriteLine(m_strTitle);
                sw.WriteLine(m_strQuality);
                sw.WriteLine(m_strDisplay);
                sw.WriteLine(m_strTrack);
                sw.WriteLine(m_lDuration.ToString());
                sw.WriteLine(m_bProcessed? "1":"0");
                sw.WriteLine(m_lBytes.ToString());
                sw.WriteLine(m_strDuration);
                sw.WriteLine(m_bIsRadioStation? "1":"0");
                sw.WriteLine(m_strRadioStation);
                sw.WriteLine(m_bIsVideo ? "1" : "0");
                sw.WriteLine(m_strGenre);
                sw.WriteLine(m_bIsRegion ? "1" : "0");
                sw.WriteLine(m_bRegionEnabled ? "1" : "0");
                sw.WriteLine(m_dtmRegionStart.Ticks.ToString());
                sw.WriteLine(m_lStartPosition.ToString());
                sw.WriteLine(m_strCuePath);
                sw.WriteLine(m_strExternalID);
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Copies every field that store writes, including m_uid, so compareTo treats the clone as
        /// the same media; m_FileDateStamp, m_strStatus, m_bIsSelected and m_Medias are not copied
        /// and keep the new instance's defaults.
        /// </summary>
        public media clone()
        {
            media mClone = new media();
            mClone.m_uid = this.m_uid;
            mClone.m_strPath = this.m_strPath;
            mClone.m_strArtist = this.m_strArtist;
            mClone.m_strAlbum = this.m_strAlbum;
            mClone.m_strTitle = this.m_strTitle;
            mClone.m_strQuality = this.m_strQuality;
            mClone.m_strDisplay = this.m_strDisplay;
            mClone.m_strTrack = this.m_strTrack;
            mClone.m_lDuration = this.m_lDuration;
            mClone.m_bProcessed = this.m_bProcessed;
            mClone.m_lBytes = this.m_lBytes;
            mClone.m_strDuration = this.m_strDuration;
            mClone.m_bIsRadioStation = this.m_bIsRadioStation;
            mClone.m_strRadioStation = this.m_strRadioStation;
            mClone.m_bIsVideo = this.m_bIsVideo;
            mClone.m_strGenre = this.m_strGenre;
            mClone.m_bIsRegion = this.m_bIsRegion;
            mClone.m_bRegionEnabled = this.m_bRegionEnabled;
            mClone.m_dtmRegionStart = this.m_dtmRegionStart;
            mClone.m_lStartPosition = this.m_lStartPosition;
            mClone.m_strCuePath = this.m_strCuePath;
            mClone.m_strExternalID = this.m_strExternalID;
            return mClone;
        }

        /// <summary>
        /// Reads the fields back in store's order. A Guid or number that fails to parse throws, and
        /// the method then returns false, leaving the fields read before it already overwritten.
        /// </summary>
        public bool restore(StreamReader sr, string strVersion) 
        {
            try
            {
                m_uid = new System.Guid(sr.ReadLine());
                this.m_strPath = sr.ReadLine();
                m_strArtist = sr.ReadLine();
                m_strAlbum = sr.ReadLine();
                m_strTitle = sr.ReadLine();
                m_strQuality = sr.ReadLine();
                m_strDisplay = sr.ReadLine();
                m_strTrack = sr.ReadLine();
                m_lDuration = System.Convert.ToDouble(sr.ReadLine());
                // Restoring the processed flag lets normalize skip re-reading entries that were
                // loaded from storage.
                m_bProcessed = ((sr.ReadLine() == "1")? true:false);
                m_lBytes = System.Convert.ToInt64(sr.ReadLine());
                m_strDuration = sr.ReadLine();
                if (sr.ReadLine() == "1")
                    m_bIsRadioStation = true;
                else
                    m_bIsRadioStation = false;
                m_strRadioStation = sr.ReadLine();
                if (sr.ReadLine() == "1")
                    m_bIsVideo = true;
                else
                    m_bIsVideo = false;
                m_strGenre = sr.ReadLine();
                m_bIsRegion = ((sr.ReadLine() == "1") ? true : false);
                m_bRegionEnabled = ((sr.ReadLine() == "1") ? true : false);
                string strRegionStart = sr.ReadLine();
                // The line holds DateTime ticks as written by store, so the exact instant,
                // MinValue included, round-trips.
                long l = System.Convert.ToInt64(strRegionStart);
                m_dtmRegionStart = new DateTime(l);
                m_lStartPosition = System.Convert.ToDouble(sr.ReadLine());
                m_strCuePath = sr.ReadLine();
                // Only "9.2" data has the external id line; for any other version this line is not
                // consumed, so the next entry starts on the following line.
                if (strVersion == "9.2")
                {
                    m_strExternalID = sr.ReadLine();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Radio stations have no folder and get an empty list. Otherwise the folder holding the
        /// file is searched once per pattern, so a file matching two patterns is listed twice.
        /// </summary>
        public System.Collections.ArrayList getAlbumArtImagePaths()
        {
            if (m_bIsRadioStation)
            {
                return new System.Collections.ArrayList();
            }
            // The DirectoryInfo is built from the file path itself, so its Parent is the folder
            // containing the file: for "Music\Artist\Album\song.mp3" the search runs in
            // "Music\Artist\Album".
            System.IO.DirectoryInfo dirInfo = new DirectoryInfo(m_strPath);
            string[] strFilePatterns = settings.getImageFilePatterns();
            System.Collections.ArrayList strFiles = new System.Collections.ArrayList();
            foreach (string strPattern in strFilePatterns)
            {
                string[] strTemp = System.IO.Directory.GetFiles(dirInfo.Parent.FullName, strPattern);
                foreach (string strNext in strTemp)
                {
                    strFiles.Add(strNext);
                }
            }
            return strFiles;
        }

        /// <summary>
        /// The old values are taken off the owner's totals before the new ones are read, so calling
        /// this again does not count an entry twice. Example: owner duration 500, entry 200 drops
        /// to 300, then a re-read of 210 brings it to 510.
        /// </summary>
        public bool populate()
        {
            if (this.m_bProcessed)
            {
                this.m_Medias.m_lProcessed--;
            }
            this.m_Medias.m_lDuration = this.m_Medias.m_lDuration -
                this.m_lDuration;
            this.m_Medias.m_lBytes = this.m_Medias.m_lBytes - this.m_lBytes;
            // A station is marked processed and counted again, but its duration and bytes,
            // subtracted above, are not added back.
            if (m_bIsRadioStation)
            {
                m_strDisplay = this.m_strRadioStation;
                this.m_bProcessed = true;
                this.m_Medias.m_lProcessed++;
                return true;
            }

            // FileInfo.Length throws for a missing file, and that exception leaves populate after
            // the owner's totals were already reduced.
            System.IO.FileInfo fi = new System.IO.FileInfo(this.m_strPath);
            m_lBytes = fi.Length;
            // Quality starts as the bare extension, e.g. "mp3", until a reader below replaces it
            // with a bitrate.
            m_strQuality = fi.Extension.Replace(".", "");
                        
            if (populateByMicrosoft())
            {
                this.m_bProcessed = true;
                this.m_Medias.m_lDuration = this.m_Medias.m_lDuration + 
                    this.m_lDuration;
                this.m_Medias.m_lBytes = this.m_Medias.m_lBytes + this.m_lBytes;
                this.m_Medias.m_lProcessed = this.m_Medias.m_lProcessed + 1;
                // The row is found by the entry's position in the collection, so the DataTable
                // rows must stay in the same order as the list.
                int iIndex = this.m_Medias.IndexOf(this);
                this.m_Medias.m_DataTable.Rows[iIndex]["artist"] =
                    this.m_strArtist;
                this.m_Medias.m_DataTable.Rows[iIndex]["album"] =
                    this.m_strAlbum;
                this.m_Medias.m_DataTable.Rows[iIndex]["genre"] =
                    this.m_strGenre;
                this.m_Medias.m_DataTable.Rows[iIndex]["display"] =
                    this.m_strDisplay;
                this.m_Medias.m_DataTable.Rows[iIndex]["track"] =
                    this.m_strTrack;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true on every path. When TagLib cannot open the file at all, the path-derived
        /// fields are used instead.
        /// </summary>
        public bool populateByTagLib()
        {
            TagLib.File mp3 = null;
            try
            {
                mp3 = TagLib.File.Create(m_strPath);
            }
            catch
            {
                this.populateFromPath();
                m_strDisplay = this.getDisplayString();
                return true;
            }
            mp3.GetTag(TagLib.TagTypes.AllTags);                        
            // A missing tag is null; it is kept as "" like every other empty field.
            m_strAlbum = mp3.Tag.Album ?? "";
            // Artist and genre are assigned only when the tag lists are non-empty; otherwise they
            // keep whatever value they had before.
            if (mp3.Tag.AlbumArtists.Length > 0)
            {
                m_strArtist = mp3.Tag.AlbumArtists[0];
            }
            m_strTitle = mp3.Tag.Title ?? "";
            // Track is numeric in TagLib, so a missing track becomes "0", which getDisplayString
            // treats as no track.
            m_strTrack = mp3.Tag.Track.ToString();
            if (mp3.Tag.Genres.Length > 0)
            {
                m_strGenre = mp3.Tag.Genres[0];
            }
            if (mp3.Properties != null)
            {
                this.m_strQuality = mp3.Properties.AudioBitrate.ToString() + " Kbps";
            }
            // Falling back overwrites title, album, artist and possibly track from the path,
            // replacing any partial tag values.
            if (m_strTitle == "" || (m_strArtist == "" && m_strAlbum == ""))
            {
                this.populateFromPath();
            }
            m_strDisplay = this.getDisplayString();
            return true;
        }

        /// <summary>
        /// Only radio entries are handled; the station title is read from a .pls or .asx playlist
        /// downloaded from the path. A failed download or parse throws out of this method.
        /// </summary>
        public void populateFromUrl()
        {
            if (!this.m_bIsRadioStation)
            {
                return;
            }
            string strUrl = this.m_strPath;            
            // The extension test matches ".pls" anywhere in the lowercased URL, not only at its
            // end.
            if (strUrl.ToLower().IndexOf(".pls") >= 0)
            {
                System.Net.WebClient webClient = new System.Net.WebClient();
                string strPageContent = 
                    webClient.DownloadString(strUrl);

                string[] lines = strPageContent.Split("\n".ToCharArray());
                string strEntries = "";
                foreach(string strNext in lines)
                {
                    // A non-empty result from getValue is taken as the entry count.
                    strEntries = myutility.getValue(strNext, "numberofentries=");
                    if (strEntries != "")
                    {
                        break;
                    }
                }
                if (strEntries != "")
                {
                    int iEntries = System.Convert.ToInt32(strEntries);
                    // The outer loop is not left once a title is found, so each TitleN found
                    // overwrites the previous one. With numberofentries=3 and Title1 to Title3
                    // present, Title3 wins.
                    for (int i = 1; i <= iEntries; i++)
                    {
                        string strTitle = "Title" + i.ToString() + "=";
                        foreach(string strNext in lines)
                        {
                            string strData = myutility.getValue(strNext, strTitle);
                            if (strData != "")
                            {
                                this.m_strRadioStation = strData;
                                break;
                            }
                        }
                    }
                }
                webClient.Dispose();
                return;
            }

            if (strUrl.ToLower().IndexOf(".asx") >= 0)
            {
                System.Net.WebClient webClient = new System.Net.WebClient();
                string strPageContent =
                    webClient.DownloadString(strUrl);

                System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
                // With no resolver, external DTDs or entities referenced by the downloaded
                // playlist are not fetched.
                dom.XmlResolver = null;
                dom.LoadXml(strPageContent);             
                // XPath names are case-sensitive, so the root and child elements must be spelled
                // "asx", "entry" and "Title" exactly.
                System.Xml.XmlNode xnRoot = dom.SelectSingleNode("asx");
                System.Xml.XmlNodeList xlEntries = xnRoot.SelectNodes("entry");
                foreach (System.Xml.XmlNode xnEntry in xlEntries)
                {                    
                    this.m_strRadioStation =
                        xnEntry.SelectSingleNode("Title").InnerText;
                    // Only the first entry's title is used.
                    break; 
                }
                webClient.Dispose();
            }
        }

        /// <summary>
        /// Returns true on every path. The listed Windows Media and video extensions are read
        /// through player and MetadataEditor; every other file uses staticplayer for duration and
        /// quality, and TagLib for tags.
        /// </summary>
        public bool populateByMicrosoft()
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(this.m_strPath);
            string ext = fi.Extension.ToLower();
            if (ext == ".wma" || ext == ".avi" || ext == ".mpg" || ext == ".mpeg")
            {
                MetadataEditor me = null;
                player WMP = new player();
                if (WMP.getInfo(this.m_strPath, ref this.m_lDuration,
                    ref this.m_strQuality, ref this.m_bIsVideo))
                {
                    // Minutes, then the remaining seconds, each padded to two digits: 185 seconds
                    // gives Floor(3.08)=3 and 185%60=5, so "03:05".
                    m_strDuration = string.Format("{0:00}:{1:00}",
                        System.Math.Floor((this.m_lDuration / 60)),
                            (this.m_lDuration % 60));
                }                        
                try
                {
                    me = new Microsoft.Samples.MediaCatalog.MetadataEditor
                        (this.m_strPath);
                }
                catch
                {

                }
                // If the editor could not be created, only the duration and quality from the
                // player are kept.
                if (me == null)
                {
                    return true;
                }
                // An editor with no entries means no usable metadata here, so the tags are read
                // with TagLib instead.
                if (me.Count == 0)
                {
                    me.Dispose();
                    return this.populateByTagLib();                   
                }
                // Each key is read in its own try so that a missing or unreadable value leaves
                // only that field unchanged.
                try
                {
                    m_strTitle = (me[MediaMetadata.Title]).ToString();
                }
                catch
                { }
                try
                {
                    m_strAlbum = (me[MediaMetadata.AlbumTitle]).ToString();
                }
                catch
                { }
                try
                {
                    m_strTrack = (me[MediaMetadata.TrackNumber]).ToString();
                }
                catch
                { }
                try
                {
                    // The stored bitrate is in bits per second: 128000 becomes "128 Kbps".
                    m_strQuality = 
                        ((Convert.ToInt64(((me[MediaMetadata.Bitrate]).ToString()))
                        / 1000)).ToString() + " Kbps";
                }
                catch
                { }
                try
                {
                    m_strArtist = (me[MediaMetadata.Artist]).ToString();
                }
                catch
                { }
                try
                {
                    m_strGenre = (me[MediaMetadata.Genre]).ToString();
                }
                catch
                { }
                me.Dispose();
                if (m_strTitle == "" && m_strArtist == "" && m_strAlbum == "")
                {
                    this.populateFromPath();
                }
                m_strDisplay = this.getDisplayString();
                return true;                
            }

            // Other extensions: duration and quality come from staticplayer before the tags are
            // read.
            if (staticplayer.getInfo(this.m_strPath,
                ref this.m_lDuration, ref this.m_strQuality, ref 
                    this.m_bIsVideo))
            {
                m_strDuration = string.Format("{0:00}:{1:00}",
                    System.Math.Floor((this.m_lDuration / 60)),
                        (this.m_lDuration % 60));
            }

            if (!this.populateByTagLib())
            {
                if (m_strTitle == "" && m_strArtist == "" && m_strAlbum == "")
                {
                    this.populateFromPath();
                }
                m_strDisplay = this.getDisplayString();
            }

            // A final check that refills the fields from the path if the title is still empty; the
            // display string is rebuilt last so it reflects whichever source filled the fields.
            if (m_strTitle == null || m_strTitle == "")
            {
                this.populateFromPath();
            }
            m_strDisplay = this.getDisplayString();
            return true;
        }


        /// <summary>
        /// Uses folder layout as metadata: the file name is the title, its folder is the album and
        /// that folder's parent is the artist. Each step has its own try, so a failure keeps the
        /// values already assigned.
        /// </summary>
        public void populateFromPath()
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(this.m_strPath);
            try
            {
                m_strTitle = fi.Name;
                //   track - title
                if (m_strTitle.IndexOf("-") >= 0)
                {
                    // Splits at the first hyphen: "03 - Song.mp3" gives track "03 " and title
                    // "Song.mp3"; the extension stays part of the title.
                    m_strTrack = m_strTitle.Substring(0,
                        m_strTitle.IndexOf("-"));
                    m_strTitle = m_strTitle.Substring(m_strTitle.IndexOf("-") + 1).Trim();
                }
            }
            catch { }
            try
            {
                m_strAlbum = fi.Directory.Name;
            }
            catch { }
            try
            {
                m_strArtist = fi.Directory.Parent.Name;
            }
            catch { }
            m_strDisplay = this.getDisplayString();
        }

        /// <summary>
        /// Prefers ID3v2 over ID3v1; files with neither tag take their fields from the path. ID3v1
        /// genre is kept as the numeric id in text form.
        /// </summary>
        public bool populate_old()
        {
            mp3info.mp3info mi = new mp3info.mp3info(m_strPath);
            mi.ReadAll();
            if( mi.hasID3v2 )
            {
                m_strArtist = mi.id3v2.Artist;
                m_strAlbum = mi.id3v2.Album;
                m_strTitle = mi.id3v2.Title;
                m_strTrack = mi.id3v2.Track;
                m_strGenre = mi.id3v2.Genre;
            }
            else if( mi.hasID3v1 )
            {
                m_strArtist = mi.id3v1.Artist;
                m_strAlbum = mi.id3v1.Album;
                m_strTitle = mi.id3v1.Title;
                m_strTrack = mi.id3v1.Track.ToString();
                m_strGenre = "Genre id: " + mi.id3v1.GenreID.ToString();
            }
            else 
            {
                this.populateFromPath();
                m_strDisplay = this.getDisplayString();
                return true;
            }
            if( mi.mpeg != null )
            {
                // Bitrate from the MPEG header replaces the extension-based quality.
                m_strQuality = mi.mpeg.Bitrate + " Kbps";
            }
            if (m_strTitle == "" && m_strArtist == "" && m_strAlbum == "")
            {
                this.populateFromPath();
            }
            m_strDisplay = this.getDisplayString();
            return true;
        }

        /// <summary>
        /// Reads the media's information once, when it has not been read yet.
        /// </summary>
        public void normalize()
        {
            if (!this.m_bProcessed)
            {
                populate();
            }
        }

        /// <summary>
        /// Two entries are the same media when they carry the same id (a clone keeps it).
        /// </summary>
        public bool compareTo(media MatchMedia)
        {
            return this.m_uid == MatchMedia.m_uid;
        }

        /// <summary>
        /// MatchMedia acts as a filter: an empty genre, artist or album in it matches anything, and
        /// each non-empty one must equal this entry's value, ignoring case. Example: filter genre
        /// "rock" with empty artist and album matches every Rock entry.
        /// </summary>
        public bool isMatchingCriteria(media MatchMedia)
        {
            if (this.m_strGenre.ToLower() != MatchMedia.m_strGenre.ToLower() && 
                MatchMedia.m_strGenre.Length > 0)
            {
                return false;
            }
            if (this.m_strArtist.ToLower() != MatchMedia.m_strArtist.ToLower() &&
                MatchMedia.m_strArtist.Length > 0)
            {
                return false;
            }
            if (this.m_strAlbum.ToLower() != MatchMedia.m_strAlbum.ToLower() &&
                MatchMedia.m_strAlbum.Length > 0)
            {
                return false;
            }            
            return true;
        }

        /// <summary>
        /// Region entries show only the m_strDuration and m_strQuality text after the schedule
        /// label, plus whether the schedule is enabled.
        /// </summary>
        public string getToolTipInfo()
        {
            string strTooltip = "";
            if (this.m_bIsRegion)
            {
                strTooltip = "\r\nScheduled to run on " + 
                    this.m_strDuration + " " + this.m_strQuality;
                strTooltip += "\r\n\r\n";
                if (this.m_bRegionEnabled)
                {
                    strTooltip += "This schedule is ENABLED\r\n";
                }
                else
                {
                    strTooltip += "This schedule is DISABLED\r\n";
                }
                return strTooltip;
            }

            // Each labelled line appears only when its field is non-empty, and a line break is
            // inserted only between lines that are present.
            if (this.m_strArtist != "")
            {
                strTooltip += "Artist:\t" + this.m_strArtist;
            }
            if (this.m_strAlbum != "")
            {
                if (strTooltip != "")
                {
                    strTooltip += "\r\n";
                }
                strTooltip += "Album:\t" + this.m_strAlbum;
            }
            if (this.m_strTitle != "")
            {
                if (strTooltip != "")
                {
                    strTooltip += "\r\n";
                }
                strTooltip += "Title:\t" +  this.m_strTitle;                
            }
            if (strTooltip != "")
            {
                strTooltip += "\r\n\r\n";                
            }
            strTooltip += "Length:\t" + this.m_strDuration;
            strTooltip += "\t";
            // Bytes use grouping separators: 1234567 prints as "1,234,567" under a culture that
            // groups with commas.
            strTooltip += string.Format("Bytes: {0:#,0}", this.m_lBytes);
            strTooltip += "\r\n\r\n";
            strTooltip += this.m_strPath;
            return strTooltip;
        }

        /// <summary>
        /// Example: artist "A", album "B", track "3", title "C" gives "A - [B #3] C". A track of ""
        /// or "0" drops the "#" part, giving "A - [B] C".
        /// </summary>
        public string getDisplayString()
        {
            if (this.m_strTrack != "" && this.m_strTrack != "0")//track number
            {//artist - [album #track] title
                return this.m_strArtist + " - [" + this.m_strAlbum + " #" +
                    string.Format("{0:00}", m_strTrack) + "] " + this.m_strTitle;
            }
            else
            {//artist - [album] title
                return this.m_strArtist + " - [" + this.m_strAlbum + "] " + this.m_strTitle;
            }
        }
    }    
}
