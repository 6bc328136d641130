// Stand-in for DotNetMagic (Crownwood.Magic.Collections.TabPageCollection): the pages of a
// Crownwood.Magic.Controls.TabControl, in tab order.
using System.Collections;
using Crownwood.Magic.Controls;

namespace Crownwood.Magic.Collections
{
    /// <summary>
    /// Ordered pages of a tab control; adding, inserting and removing update the control.
    /// </summary>
    public class TabPageCollection : IEnumerable
    {
        private ArrayList m_arrPages = new ArrayList();
        private TabControl m_Owner;

        internal TabPageCollection(TabControl owner)
        {
            m_Owner = owner;
        }

        public TabPage this[int index]
        {
            get { return (TabPage)m_arrPages[index]; }
        }

        public int Count
        {
            get { return m_arrPages.Count; }
        }

        public int Add(TabPage page)
        {
            Insert(m_arrPages.Count, page);
            return m_arrPages.Count - 1;
        }

        public void Insert(int index, TabPage page)
        {
            m_arrPages.Insert(index, page);
            m_Owner.pageInserted(page);
        }

        public void Remove(TabPage page)
        {
            int index = m_arrPages.IndexOf(page);
            if (index < 0)
                return;
            m_arrPages.RemoveAt(index);
            m_Owner.pageRemoved(page, index);
        }

        public void Clear()
        {
            ArrayList arrOld = new ArrayList(m_arrPages);
            m_arrPages.Clear();
            m_Owner.pagesCleared(arrOld);
        }

        public int IndexOf(TabPage page)
        {
            return m_arrPages.IndexOf(page);
        }

        public IEnumerator GetEnumerator()
        {
            return m_arrPages.GetEnumerator();
        }
    }
}
