// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonLinkLabel, a
// Windows Forms LinkLabel whose LinkClicked event is a plain EventHandler, as its callers take it.
using System;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A label showing its whole text as one link.
    /// </summary>
    public class KryptonLinkLabel : LinkLabel
    {
        private EventHandler m_LinkClicked;

        public KryptonLinkLabel()
        {
            base.LinkClicked += new LinkLabelLinkClickedEventHandler(onBaseLinkClicked);
        }

        /// <summary>
        /// Raised when the link is clicked.
        /// </summary>
        public new event EventHandler LinkClicked
        {
            add { m_LinkClicked += value; }
            remove { m_LinkClicked -= value; }
        }

        private void onBaseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EventHandler handler = m_LinkClicked;
            if (handler != null)
                handler(this, e);
        }
    }
}
