// Stand-in for DotNetMagic (Crownwood.Magic.Controls.TabPage): a page of the tab control, a
// Windows Forms Panel with the title and icon its tab shows.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    /// <summary>
    /// One page of a TabControl; its tab shows Icon and Title.
    /// </summary>
    public class TabPage : Panel
    {
        private string m_strTitle = "";
        private Icon m_Icon;

        public TabPage()
        {
        }

        public TabPage(string strTitle)
        {
            m_strTitle = strTitle;
        }

        /// <summary>
        /// The text of the page's tab.
        /// </summary>
        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value == null ? "" : value; onTabChanged(); }
        }

        /// <summary>
        /// The icon drawn before the title in the page's tab.
        /// </summary>
        public Icon Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; onTabChanged(); }
        }

        private void onTabChanged()
        {
            TabControl owner = Parent as TabControl;
            if (owner != null)
                owner.tabsChanged();
        }
    }
}
