// Stand-in for DotNetMagic (Crownwood.Magic.Controls.TabControl): a Windows Forms control drawing
// a row of tabs (icon and title of each TabPage, a close button at the right end) and showing the
// selected page below them.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Collections;

namespace Crownwood.Magic.Controls
{
    /// <summary>
    /// Tab control. Clicking a tab selects its page (SelectionChanged); clicking the close button
    /// raises ClosePressed and leaves removing the page to the handler.
    /// </summary>
    public class TabControl : Control
    {
        private const int TAB_STRIP_HEIGHT = 24;
        private const int CLOSE_SIZE = 16;

        private TabPageCollection m_TabPages;
        private int m_nSelectedIndex = -1;
        private int m_nHotIndex = -1;
        private bool m_bHotTrack = false;

        /// <summary>
        /// The rectangle of each page's tab, in tab order; empty when there are no pages.
        /// </summary>
        public ArrayList _tabRects = new ArrayList();

        /// <summary>
        /// Raised when another page becomes the selected one (or none is left).
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Raised when the close button of the tab row is clicked.
        /// </summary>
        public event EventHandler ClosePressed;

        public TabControl()
        {
            m_TabPages = new TabPageCollection(this);
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public TabPageCollection TabPages
        {
            get { return m_TabPages; }
        }

        /// <summary>
        /// Whether the tab under the mouse is highlighted.
        /// </summary>
        public bool HotTrack
        {
            get { return m_bHotTrack; }
            set { m_bHotTrack = value; Invalidate(); }
        }

        /// <summary>
        /// Index of the selected page, -1 when there is none.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_nSelectedIndex; }
            set
            {
                if (value < -1 || value >= m_TabPages.Count)
                    throw new ArgumentOutOfRangeException("value");
                if (value == m_nSelectedIndex)
                    return;
                m_nSelectedIndex = value;
                showSelectedPage();
                onSelectionChanged();
            }
        }

        /// <summary>
        /// The selected page, null when there is none.
        /// </summary>
        public TabPage SelectedTab
        {
            get
            {
                if (m_nSelectedIndex < 0)
                    return null;
                return m_TabPages[m_nSelectedIndex];
            }
            set
            {
                int index = m_TabPages.IndexOf(value);
                if (index >= 0)
                    SelectedIndex = index;
            }
        }

        /// <summary>
        /// A page was inserted into TabPages: it becomes a hidden child; the first page is selected.
        /// </summary>
        internal void pageInserted(TabPage page)
        {
            int index = m_TabPages.IndexOf(page);
            if (m_nSelectedIndex >= index)
                m_nSelectedIndex++;
            page.Visible = false;
            computeTabRects();
            Controls.Add(page);
            if (m_nSelectedIndex == -1)
            {
                m_nSelectedIndex = index;
                showSelectedPage();
                onSelectionChanged();
            }
            else
            {
                showSelectedPage();
            }
            Invalidate();
        }

        /// <summary>
        /// A page left TabPages. When it was the selected one, the page before it (or the first)
        /// is selected.
        /// </summary>
        internal void pageRemoved(TabPage page, int index)
        {
            computeTabRects();
            bool bWasSelected = index == m_nSelectedIndex;
            if (index < m_nSelectedIndex)
                m_nSelectedIndex--;
            else if (bWasSelected)
            {
                m_nSelectedIndex = m_TabPages.Count == 0 ? -1 : Math.Max(0, index - 1);
            }
            Controls.Remove(page);
            showSelectedPage();
            if (bWasSelected)
                onSelectionChanged();
            Invalidate();
        }

        /// <summary>
        /// Every page left TabPages.
        /// </summary>
        internal void pagesCleared(ArrayList arrOldPages)
        {
            computeTabRects();
            bool bHadSelection = m_nSelectedIndex != -1;
            m_nSelectedIndex = -1;
            m_nHotIndex = -1;
            foreach (TabPage page in arrOldPages)
                Controls.Remove(page);
            if (bHadSelection)
                onSelectionChanged();
            Invalidate();
        }

        /// <summary>
        /// A page's title or icon changed.
        /// </summary>
        internal void tabsChanged()
        {
            computeTabRects();
            Invalidate();
        }

        private void onSelectionChanged()
        {
            Invalidate();
            EventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the selected page below the tab row and hides the others.
        /// </summary>
        private void showSelectedPage()
        {
            for (int i = 0; i < m_TabPages.Count; i++)
            {
                TabPage page = m_TabPages[i];
                if (i == m_nSelectedIndex)
                {
                    page.Bounds = getPageRectangle();
                    page.Visible = true;
                }
                else
                {
                    page.Visible = false;
                }
            }
        }

        private Rectangle getPageRectangle()
        {
            return new Rectangle(0, TAB_STRIP_HEIGHT, ClientSize.Width, Math.Max(0, ClientSize.Height - TAB_STRIP_HEIGHT));
        }

        private Rectangle getCloseRectangle()
        {
            return new Rectangle(ClientSize.Width - CLOSE_SIZE - 4, (TAB_STRIP_HEIGHT - CLOSE_SIZE) / 2, CLOSE_SIZE, CLOSE_SIZE);
        }

        private void computeTabRects()
        {
            _tabRects.Clear();
            int x = 2;
            // Measured in bold, the font of the selected tab, so a title fits either way.
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                foreach (TabPage page in m_TabPages)
                {
                    int nWidth = TextRenderer.MeasureText(page.Title, bold).Width + 12;
                    if (page.Icon != null)
                        nWidth += 18;
                    _tabRects.Add(new Rectangle(x, 2, nWidth, TAB_STRIP_HEIGHT - 2));
                    x += nWidth;
                }
            }
        }

        private int getTabAt(Point pt)
        {
            for (int i = 0; i < _tabRects.Count; i++)
            {
                if (((Rectangle)_tabRects[i]).Contains(pt))
                    return i;
            }
            return -1;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            computeTabRects();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (m_nSelectedIndex >= 0)
                m_TabPages[m_nSelectedIndex].Bounds = getPageRectangle();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int index = getTabAt(e.Location);
            if (index >= 0 && index < m_TabPages.Count)
                SelectedIndex = index;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && m_TabPages.Count > 0 && getCloseRectangle().Contains(e.Location))
            {
                EventHandler handler = ClosePressed;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = m_bHotTrack ? getTabAt(e.Location) : -1;
            if (index != m_nHotIndex)
            {
                m_nHotIndex = index;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_nHotIndex != -1)
            {
                m_nHotIndex = -1;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.DrawLine(SystemPens.ControlDark, 0, TAB_STRIP_HEIGHT - 1, ClientSize.Width, TAB_STRIP_HEIGHT - 1);
            for (int i = 0; i < _tabRects.Count && i < m_TabPages.Count; i++)
            {
                TabPage page = m_TabPages[i];
                Rectangle rc = (Rectangle)_tabRects[i];
                if (i == m_nSelectedIndex)
                    g.FillRectangle(SystemBrushes.Window, rc);
                else if (i == m_nHotIndex)
                    g.FillRectangle(SystemBrushes.ControlLightLight, rc);
                g.DrawRectangle(SystemPens.ControlDark, rc.X, rc.Y, rc.Width, rc.Height - 1);

                int x = rc.X + 6;
                if (page.Icon != null)
                {
                    g.DrawIcon(page.Icon, new Rectangle(x, rc.Y + (rc.Height - 16) / 2, 16, 16));
                    x += 18;
                }
                Rectangle rcText = new Rectangle(x, rc.Y, rc.Right - x, rc.Height);
                Font font = i == m_nSelectedIndex ? new Font(Font, FontStyle.Bold) : Font;
                TextRenderer.DrawText(g, page.Title, font, rcText, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                if (font != Font)
                    font.Dispose();
            }
            if (m_TabPages.Count > 0)
            {
                Rectangle rcClose = getCloseRectangle();
                TextRenderer.DrawText(g, "\u00d7", Font, rcClose, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
