/*
 * Adds to the medias collection a pass that normalizes each item and re-sums m_lDuration from
 * zero, and a linear search that matches items with compareTo rather than by reference.
 */
using System.Collections.Generic;

namespace partydj.myclass
{
    public partial class medias
    {
        public void normalize()
        {
            //Reset duration
            m_lDuration = 0;

            //Normalize the playlist
            foreach (media item in this)
            {
                item.normalize();
                m_lDuration += item.m_lDuration;
            }
        }

        public int indexOf(media mediaNode)
        {
            for (int i = 0; i < Count; i++)
            {
                if (((media)this[i]).compareTo(mediaNode)) return i;
            }

            return -1;
        }
    }
}
