/*
 * Orders media objects for ArrayList sorting by the named column, comparing that field's strings,
 * track numbers as integers or file creation times, then negating the result unless the order is
 * "asc".
 */
using System;
using System.IO;
using System.Collections;

namespace partydj.myclass
{
    public class mediacomparer:IComparer
    {
        public string m_strSortByColumnName="";
        public string m_strSortOrder="asc";
        public mediacomparer(string strSortByColumnName, string strSortOrder)
        {
			m_strSortByColumnName=strSortByColumnName;
            m_strSortOrder=strSortOrder;
        }

		#region IComparer Members
		public int Compare(object o1,object o2)
        {

			media m1=o1 as media;
			media m2=o2 as media;
			int iReturn=0;

			switch(m_strSortByColumnName)
			{
				case "album":
					iReturn=m1.m_strAlbum.CompareTo(m2.m_strAlbum);
					break;
				case "title":
                    iReturn = m1.m_strTitle.CompareTo(m2.m_strTitle);
					break;
				case "quality":
                    iReturn = m1.m_strQuality.CompareTo(m2.m_strQuality);
					break;
				case "duration":
					iReturn=m1.m_strDuration.CompareTo(m2.m_strDuration);
					break;
				// Tracks compare as numbers, so "2" sorts before "10"; if either value fails to
				// convert, the pair counts as equal (0).
				case "track":
                    iReturn = 0;
                    try
                    {
                        iReturn = Convert.ToInt32(m1.m_strTrack).CompareTo(Convert.ToInt32(m2.m_strTrack));
                    }
                    catch { }
					break;
				case "filedate":
					FileInfo file1=new FileInfo(m1.m_strPath);
					FileInfo file2=new FileInfo(m2.m_strPath);
					iReturn=file1.CreationTime.CompareTo(file2.CreationTime);
					break;
				case "filepath":
                    iReturn = m1.m_strPath.CompareTo(m2.m_strPath);
					break;
				// Any unlisted column name, including the empty default, sorts by display text.
				default:
                    iReturn = m1.m_strDisplay.CompareTo(m2.m_strDisplay);
					break;
			}
			
			// Only the exact string "asc" keeps the sign; "desc" or any other value turns 1 into
			// -1.
			if (m_strSortOrder=="asc")
				return iReturn;
			else
				return -(iReturn);
        }
		#endregion
	}
}
