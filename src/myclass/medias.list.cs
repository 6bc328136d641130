/*
 * Keeps a playlist of media items in an ArrayList and mirrors each item as a row of m_DataTable at
 * the same index, so the overridden add, insert, remove, sort, shuffle and clear methods update
 * items and rows together. Adding and removing also keep running totals of duration, bytes and
 * processed items. When staticplayer is looping over this list, they shift its loop index so it
 * keeps pointing at the same item. store and restore write and read a line-based file: version,
 * count, totals, each item's own record, then the library flag, the watch folders and the
 * scheduler, shared, download and iPod flags. getDistinct and select query the table, and select
 * maps rows back to items by uid.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using partydj;


namespace partydj.myclass
{
	public partial class medias: ArrayList
	{
		/// <summary>
		/// Path used by store() and by the settings playlist path list; set by store(path) and by
		/// restore.
		/// </summary>
		public string m_strPath;
		public double m_lDuration;
		public long m_lBytes;
        /// <summary>
        /// Count of held items whose m_bProcessed is set, kept by the add and remove overrides.
        /// </summary>
        public long m_lProcessed;
        public bool m_bIsLibrary;
        public bool m_bIsScheduler;
        public bool m_bIsShared;
        public bool m_bIsDownload;
        public bool m_bIsRemote;
        public bool m_bIsIPod;

		public mycontrol.playlist m_PlaylistControl=null;
        /// <summary>
        /// One row per item, at the item's index; its uid, artist, album, genre, track, display and
        /// path values are what Select filters and sorts on.
        /// </summary>
        public System.Data.DataTable m_DataTable = new System.Data.DataTable("medias");
		public string m_strSortByColumnName="";
        public string m_strSortOrder = "asc";
		public string m_strTitle="";
        /// <summary>
        /// Watch folder strings, written and read between the library flag and the scheduler flag.
        /// </summary>
        public ArrayList m_arrWatchFolder = new ArrayList();
        /// <summary>
        /// Filled by setGroups, with each distinct upper-cased artist as a key and null as its
        /// value.
        /// </summary>
        private Hashtable m_hsGroup = new Hashtable();		

		public medias()
		{
            DataColumn column;

            column = new DataColumn("uid");
            m_DataTable.Columns.Add(column);

            column = new DataColumn("title");
            m_DataTable.Columns.Add(column);
            
            column = new DataColumn("artist");
            m_DataTable.Columns.Add(column);
            
            column = new DataColumn("album");
            m_DataTable.Columns.Add(column);
            
            column = new DataColumn("display");
            m_DataTable.Columns.Add(column);
            
            column = new DataColumn("genre");
            m_DataTable.Columns.Add(column);
            
            column = new DataColumn("track");
            m_DataTable.Columns.Add(column);

            column = new DataColumn("path");
            m_DataTable.Columns.Add(column);

		}
	    
        /// <summary>
        /// Method to save a playlist
        /// </summary>
		public bool store()
		{
			// Saves to the current path; with no path set, store(null) returns false without
			// writing.
			return store(m_strPath);
		}
	    
        /// <summary>
        /// Method to save a playlist
        /// </summary>
		public bool store(string strPath)
		{
			if (strPath==null)
				return false;

			// The writer is created before the try, so an error opening the file reaches the
			// caller without going through the finally.
			StreamWriter streamwriter=new StreamWriter(strPath);

			try
			{
				streamwriter.WriteLine("9.2");
				streamwriter.WriteLine(this.Count);
                streamwriter.WriteLine(m_lDuration.ToString());
                streamwriter.WriteLine(m_lBytes.ToString());

				// A media record that fails returns false at once; the finally still closes the
				// file, and m_strPath and settings stay unchanged.
				foreach(media m in this)
				{
					if (m.store(streamwriter)==false)
                        return false;
				}
                streamwriter.WriteLine(m_bIsLibrary?"1":"0");
                streamwriter.WriteLine(m_arrWatchFolder.Count);
                foreach (string s in m_arrWatchFolder)
                {
                    streamwriter.WriteLine(s);
                }
                streamwriter.WriteLine(m_bIsScheduler ? "1" : "0");
                streamwriter.WriteLine(m_bIsShared ? "1" : "0");
                streamwriter.WriteLine(m_bIsDownload ? "1" : "0");
                streamwriter.WriteLine(m_bIsIPod ? "1" : "0");

			}
			finally
			{   
				streamwriter.Flush();
				streamwriter.Close();
			}
            // Saving under a new path moves the settings entry from the old path to the new one
            // and retitles the list with the file name, such as "rock.pdj".
            if (m_strPath != strPath)
            {
                settings.removePlaylistPath(m_strPath);
                settings.addPlaylistPath(strPath);
                FileInfo fi=new FileInfo(strPath);
                m_strTitle = fi.Name;
            }
			m_strPath=strPath;
			return true;
		}
	    
        /// <summary>
        /// Method returns the media, which matches the passed uid
        /// </summary>
		public media getMediaByUID(string strUID)
		{
			foreach(media m in this)
			{
				// Returns the first item whose uid text equals strUID, or null when none does.
				if (m.m_uid.ToString()==strUID)
				{
					return m;
				}
			}
			return null;
		}

        /// <summary>
        /// Matches by uid text rather than by reference, and removes only the first match through
        /// the RemoveAt override, so the totals, the row and the loop index follow.
        /// </summary>
        public void removeMedia(media m)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (((media)this[i]).m_uid.ToString() == m.m_uid.ToString())
                {
                    RemoveAt(i);
                    return;
                }
            }
        }
	    
        /// <summary>
        /// restore a playlist from disk
        /// </summary>
		public bool restore(string strPath)
		{
            StreamReader streamreader = null; 

            // These four file names in the startup folder mark the special lists; the flags set
            // here are overwritten later by the flags read from the file.
            if (strPath == Application.StartupPath + "\\library.pdj")
            {
                m_bIsLibrary = true;
                m_strPath = strPath;
            }

            if (strPath == Application.StartupPath + "\\scheduler.pdj")
            {
                m_bIsScheduler = true;
                m_strPath = strPath;
            }
            if (strPath == Application.StartupPath + "\\download.pdj")
            {
                m_bIsDownload = true;
                m_strPath = strPath;
            }
            if (strPath == Application.StartupPath + "\\shared.pdj")
            {
                m_bIsShared = true;
                m_strPath = strPath;
            }

			try
			{
				streamreader=new StreamReader(strPath);
			}
            catch
            {
                // A file that can't be opened is not treated as an error: the path is still
                // registered in settings, the list keeps its items, and the call returns true.
                settings.addPlaylistPath(strPath);
                return true;
            }

            try
            {
                string strVersion=streamreader.ReadLine();
                string strCount=streamreader.ReadLine();
                // The saved duration and bytes lines are read and discarded; both totals are
                // zeroed and then rebuilt by Add as each item is restored.
                try
                {
                    streamreader.ReadLine();
                    m_lDuration = 0;
                    streamreader.ReadLine();
                    m_lBytes = 0;
                }
                catch { }

                // A count line that isn't a number throws here; the finally closes the reader and
                // the exception reaches the caller.
                int iCount=Convert.ToInt32(strCount);
                // Clear empties items and rows together; if a media record fails to restore, false
                // is returned and the items read so far stay in the list.
                this.Clear();
                for(int i=0; i<iCount;i++)
                {
                    media _media=new media();
                    if (_media.restore(streamreader,strVersion)==false)
                        return false;
                    this.Add(_media);

                }
                // These reads must follow the order store writes in, or every later field shifts;
                // "1" means true and anything else false.
                m_bIsLibrary = streamreader.ReadLine() == "1" ? true : false;
                int iWatch=Convert.ToInt32(streamreader.ReadLine());
                m_arrWatchFolder.Clear();
                for (int i = 0; i < iWatch; i++)
                {
                    m_arrWatchFolder.Add(streamreader.ReadLine());
                }
                m_bIsScheduler = streamreader.ReadLine() == "1" ? true : false;
                m_bIsShared = streamreader.ReadLine() == "1" ? true : false;
                m_bIsDownload = streamreader.ReadLine() == "1" ? true : false;
                m_bIsIPod = streamreader.ReadLine() == "1" ? true : false;
            }
            finally
            {
                streamreader.Close();
            }
            // Loading from a different path drops the old path from settings; the new path is
            // added in either case.
            if (m_strPath != strPath)
            {
                settings.removePlaylistPath(m_strPath);
            }
			m_strPath=strPath;
            settings.addPlaylistPath(strPath);


            return true;
		}

        /// <summary>
        /// Hashtable.Add throws on a key already present, and getDistinct returns each upper-cased
        /// artist once.
        /// </summary>
        public void setGroups()
        {
            ArrayList arr = this.getDistinct("", "artist");
            foreach(string s in arr)
            {
                m_hsGroup.Add(s, null);
            }
        }

        public override void Sort()
        {
            // Sorts by this list's own column and order; base.Sort reaches Sort(index, count,
            // comparer), which moves the rows too.
            mediacomparer comparer=new mediacomparer(m_strSortByColumnName, m_strSortOrder);
            base.Sort(comparer);
        }

        public override void Insert(int index, object value)
        {
            // Region items are refused unless this is the scheduler list; otherwise the item is
            // bound to this list and counted in the totals.
            media m = value as media;
            if (m.m_bIsRegion && !m_bIsScheduler)
                return;
            
            m.m_Medias = this;
            m_lDuration += m.m_lDuration;
            m_lBytes += m.m_lBytes;
            if (m.m_bProcessed)
            {
                m_lProcessed++;
            }

            DataRow dr = m_DataTable.NewRow();
            dr["uid"] = m.m_uid;
            dr["artist"] = m.m_strArtist;
            dr["album"] = m.m_strAlbum;
            dr["genre"] = m.m_strGenre;
            dr["track"] = m.m_strTrack;
            dr["display"] = m.m_strDisplay;
            dr["path"] = m.m_strPath;
            
            // The row goes in at the same index as the item, so row i keeps describing item i.
            m_DataTable.Rows.InsertAt(dr,index);
            
            base.Insert(index, value);

            // When the looped list gets an item at or before the current loop index, the index
            // moves up by one, for example from 3 to 4 for an insert at 2.
            if (staticplayer.getLoopMedias() == this && staticplayer.isLooping())
            {
                if (staticplayer.getLoopIndex() >= index)
                    staticplayer.incLastLoopIndex();
            }

        }

        public override void AddRange(ICollection c)
        {
            DataRow dr;
            // Only the items given a row go to the list, so rows and items stay one to one.
            ArrayList arrAdded = new ArrayList();
            foreach (media m in c)
            {
                if (m.m_Medias == this)
                    continue;
                if (m.m_bIsRegion && !m_bIsScheduler)
                    continue;

                m.m_Medias = this;
                m_lDuration += m.m_lDuration;
                m_lBytes += m.m_lBytes;
                if (m.m_bProcessed)
                {
                    m_lProcessed++;
                }
                arrAdded.Add(m);
                dr = m_DataTable.NewRow();
                dr["uid"] = m.m_uid;
                dr["artist"] = m.m_strArtist;
                dr["album"] = m.m_strAlbum;
                dr["genre"] = m.m_strGenre;
                dr["track"] = m.m_strTrack;
                dr["display"] = m.m_strDisplay;
                dr["path"] = m.m_strPath;
                m_DataTable.Rows.Add(dr);
            }

            // base.AddRange would go through InsertRange below, which skips items this list owns.
            base.InsertRange(Count, arrAdded);
        }

        public override void InsertRange(int index, ICollection c)
        {
            DataRow dr;
            // iTempIndex keeps the start while index advances with each row, so the rows for three
            // items inserted at 2 land at 2, 3 and 4.
            int iTempIndex = index;
            ArrayList arrAdded = new ArrayList();
            foreach (media m in c)
            {
                // Items this list already holds and refused regions get no row and stay out of
                // arrAdded, so only items with rows reach the base list.
                if (m.m_Medias == this)
                    continue;
                if (m.m_bIsRegion && !m_bIsScheduler)
                    continue;

                m.m_Medias = this;
                m_lDuration += m.m_lDuration;
                m_lBytes += m.m_lBytes;
                if (m.m_bProcessed)
                {
                    m_lProcessed++;
                }
                arrAdded.Add(m);
                dr = m_DataTable.NewRow();
                dr["uid"] = m.m_uid;
                dr["artist"] = m.m_strArtist;
                dr["album"] = m.m_strAlbum;
                dr["genre"] = m.m_strGenre;
                dr["track"] = m.m_strTrack;
                dr["display"] = m.m_strDisplay;
                dr["path"] = m.m_strPath;
                m_DataTable.Rows.InsertAt(dr, index++);
            }

            base.InsertRange(iTempIndex, arrAdded);

            // Shifts by the count inserted: loop index 4, three items inserted at 2, index
            // becomes 7.
            if (staticplayer.getLoopMedias() == this && staticplayer.isLooping())
            {
                if (staticplayer.getLoopIndex() >= iTempIndex)
                {
                    for (int i = 0; i < arrAdded.Count; i++)
                    {
                        staticplayer.incLastLoopIndex();
                    }
                }
            }
        }
	    /// <summary>
	    /// Adds a song to the playlist ArrayList
	    /// </summary>
	    /// <param name="value"></param>
	    public override int Add(object value)
		{
            // Returns -1 for a refused region item; otherwise the row is appended and base.Add
            // returns the new item's index.
            media m = value as media;
            if (m.m_bIsRegion && !m_bIsScheduler)
                return -1;

            m.m_Medias = this;
			m_lDuration+=m.m_lDuration;
			m_lBytes+=m.m_lBytes;
            if (m.m_bProcessed)
            {
                m_lProcessed++;
            }

            DataRow dr=m_DataTable.NewRow();
			dr["uid"]=m.m_uid;
			dr["artist"]=m.m_strArtist;
			dr["album"]=m.m_strAlbum;
			dr["genre"]=m.m_strGenre;
			dr["track"]=m.m_strTrack;
			dr["display"]=m.m_strDisplay;
			dr["path"]=m.m_strPath;
			m_DataTable.Rows.Add(dr);

            return base.Add(value);
		}

        /// <summary>
        /// Two items count as equal when path, start position and cue path all match, not uid, so a
        /// clone of a held item counts as contained.
        /// </summary>
        public bool contains(media m)
        {
            foreach (media m1 in this)
            {
                if (m1.m_strPath == m.m_strPath && m.m_lStartPosition == m1.m_lStartPosition && m1.m_strCuePath == m.m_strCuePath)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the  passed song from this playlist
        /// </summary>
        /// <param name="index"></param>
        public override void RemoveAt(int index)
        {
            // Any failure, such as an index out of range, is swallowed and the call simply
            // returns.
            try
            {
                media m = this[index] as media;

                m_lDuration -= m.m_lDuration;
                m_lBytes -= m.m_lBytes;
                if (m.m_bProcessed)
                {
                    m_lProcessed--;
                }
                DataRow dr = m_DataTable.Rows[index];
                dr.Delete();
                // AcceptChanges takes the deleted row out of Rows, so the later rows move down one
                // index in step with the items.
                m_DataTable.AcceptChanges();
                base.RemoveAt(index);

                // Removing at or before the loop index moves it down by one so it still points at
                // the same item.
                if (staticplayer.getLoopMedias() == this && staticplayer.isLooping())
                {
                    if (staticplayer.getLoopIndex() >= index)
                        staticplayer.decLastLoopIndex();
                }
            }
            catch
            {
            }

        }
	   
        /// <summary>
        /// apply the passed sort order on the list
        /// </summary>
		public override void Sort(IComparer comparer)
		{
			base.Sort (comparer);
		}

        /// <summary>
        /// ArrayList's other sorts end here; the rows of the sorted range are put in the items' new
        /// order, so a row keeps matching the item at its index.
        /// </summary>
        public override void Sort(int index, int count, IComparer comparer)
        {
            // Each item's row values are saved under the item itself and written back at its new
            // index; for example, items A and B at 0 and 1 sorted to B, A put B's values into row
            // 0.
            Hashtable hsRows = new Hashtable();
            for (int i = index; i < index + count; i++)
            {
                hsRows[this[i]] = m_DataTable.Rows[i].ItemArray;
            }
            base.Sort(index, count, comparer);
            for (int i = index; i < index + count; i++)
            {
                m_DataTable.Rows[i].ItemArray = (object[])hsRows[this[i]];
            }
        }

        /// <summary>
        /// randomize this playlist
        /// </summary>
        public void randomize()
        {
            // Fisher–Yates shuffle: walking down from the last index, each slot i swaps with a
            // random j from 0 to i; with 3 items, i=2 picks j in 0..2, then i=1 picks j in 0..1.
            Random rnd = new Random();
            for (int i = Count - 1; i > 0; i--)
            {
                int j = rnd.Next(i + 1);
                if (j != i)
                {
                    object o=this[j];
                    this[j] = this[i];
                    this[i] = o;
                    // The rows swap with their items.
                    object[] row = m_DataTable.Rows[j].ItemArray;
                    m_DataTable.Rows[j].ItemArray = m_DataTable.Rows[i].ItemArray;
                    m_DataTable.Rows[i].ItemArray = row;
                }
            }
        }

        public ArrayList getDistinct(string strFilter, string strFieldName)
        {
            ArrayList arrAll = new ArrayList();

            try
            {
            
                // Matching rows come sorted by the field, and values are upper-cased before
                // deduplication, so "Abba" and "ABBA" give a single "ABBA", listed in the order
                // the rows were sorted.
                DataRow[] rows = m_DataTable.Select(strFilter, strFieldName);
                ArrayList arr = new ArrayList();
                foreach (DataRow dr in rows)
                {
                    string strFieldNameCurrent=dr[strFieldName].ToString();
                    strFieldNameCurrent = strFieldNameCurrent.ToUpperInvariant();
                    if (arr.IndexOf(strFieldNameCurrent) < 0)
                    {
                        arr.Add(strFieldNameCurrent);
                        arrAll.Add(strFieldNameCurrent);
                    }
                }
            }
            catch
            {
            }
            // A bad filter or unknown field throws inside the try and is caught, so the result may
            // be partial or empty.
            return arrAll;
        }

        public medias select(string strFilter)
        {
            // Matching rows are ordered by genre, artist, album and then title, and each row maps
            // back by uid to a clone in a new list; a row with no matching item is skipped, and
            // each lookup is a linear scan.
            DataRow[] rows = m_DataTable.Select(strFilter, "genre, artist, album, title");
            medias m = new medias();
            foreach (DataRow dr in rows)
            {
                media media = getMediaByUID(dr["uid"].ToString());
                if (media != null)
                {
                    m.Add(media.clone());
                }
            }
            // Only the remote flag carries over; the new list has no path, sort settings or other
            // flags.
            m.m_bIsRemote = m_bIsRemote;
            return m;
        }

        public override void Clear()
        {
            // Rows and items are cleared together; the totals and the loop index are left as they
            // are.
            m_DataTable.Clear();
            base.Clear();
        }
	}
}
