// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonHeaderGroup, a
// Windows Forms control with a heading (image and text from ValuesPrimary, the ButtonSpecs shown
// as buttons at its right end) above a KryptonGroupPanel (Panel) that holds the group's controls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Heading values of a header group: its text, its image and the image's transparent colour.
    /// </summary>
    public class HeaderGroupValues
    {
        private string m_strHeading = "";
        private Image m_Image;
        private Color m_ImageTransparentColor = Color.Empty;

        /// <summary>
        /// Raised when a value changes, so the heading is painted again.
        /// </summary>
        internal event EventHandler Changed;

        public string Heading
        {
            get { return m_strHeading; }
            set { m_strHeading = value == null ? "" : value; onChanged(); }
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; onChanged(); }
        }

        public Color ImageTransparentColor
        {
            get { return m_ImageTransparentColor; }
            set { m_ImageTransparentColor = value; onChanged(); }
        }

        private void onChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A group with a heading bar and a client panel. Text is the heading text.
    /// </summary>
    public class KryptonHeaderGroup : Control
    {
        private const int HEADER_HEIGHT = 24;

        private HeaderGroupValues m_ValuesPrimary = new HeaderGroupValues();
        private ButtonSpecHeaderGroupCollection m_ButtonSpecs = new ButtonSpecHeaderGroupCollection();
        private KryptonGroupPanel m_Panel;
        private header m_Header;

        public KryptonHeaderGroup()
        {
            m_Panel = new KryptonGroupPanel();
            m_Panel.Dock = DockStyle.Fill;
            m_Panel.Name = "Panel";

            m_Header = new header(this);
            m_Header.Dock = DockStyle.Top;
            m_Header.Height = HEADER_HEIGHT;
            m_Header.Click += new EventHandler(onHeaderClick);

            // The control added last is docked first, so the heading takes the top and the panel
            // fills what is left.
            Controls.Add(m_Panel);
            Controls.Add(m_Header);

            m_ValuesPrimary.Changed += new EventHandler(onValuesChanged);
            m_ButtonSpecs.Changed += new EventHandler(onButtonSpecsChanged);
        }

        /// <summary>
        /// The client panel; the group's controls are added to its Controls.
        /// </summary>
        public KryptonGroupPanel Panel
        {
            get { return m_Panel; }
        }

        /// <summary>
        /// Text and image of the heading.
        /// </summary>
        public HeaderGroupValues ValuesPrimary
        {
            get { return m_ValuesPrimary; }
        }

        /// <summary>
        /// The buttons shown at the right end of the heading.
        /// </summary>
        public ButtonSpecHeaderGroupCollection ButtonSpecs
        {
            get { return m_ButtonSpecs; }
        }

        /// <summary>
        /// Whether the heading bar is shown.
        /// </summary>
        public bool HeaderVisiblePrimary
        {
            get { return m_Header.Visible; }
            set { m_Header.Visible = value; }
        }

        /// <summary>
        /// The heading text (ValuesPrimary.Heading).
        /// </summary>
        public override string Text
        {
            get { return m_ValuesPrimary.Heading; }
            set { m_ValuesPrimary.Heading = value; }
        }

        private void onHeaderClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void onValuesChanged(object sender, EventArgs e)
        {
            if (m_Header != null)
                m_Header.Invalidate();
        }

        private void onButtonSpecsChanged(object sender, EventArgs e)
        {
            foreach (ButtonSpec spec in m_ButtonSpecs)
            {
                spec.Changed -= new EventHandler(onButtonSpecChanged);
                spec.Changed += new EventHandler(onButtonSpecChanged);
            }
            m_Header.buildButtons();
        }

        private void onButtonSpecChanged(object sender, EventArgs e)
        {
            m_Header.updateButtons();
        }

        /// <summary>
        /// The heading bar: paints the image and text and hosts one button per ButtonSpec, shown while
        /// the spec is Visible.
        /// </summary>
        private class header : Control
        {
            private KryptonHeaderGroup m_Group;
            private int m_nButtonsLeft;

            public header(KryptonHeaderGroup group)
            {
                m_Group = group;
                DoubleBuffered = true;
                BackColor = SystemColors.InactiveCaption;
                ForeColor = SystemColors.InactiveCaptionText;
                Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
            }

            /// <summary>
            /// Replaces the buttons by one per ButtonSpec.
            /// </summary>
            public void buildButtons()
            {
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    Control c = Controls[i];
                    Controls.RemoveAt(i);
                    c.Dispose();
                }
                foreach (ButtonSpec spec in m_Group.ButtonSpecs)
                {
                    Button b = new Button();
                    b.FlatStyle = FlatStyle.Flat;
                    b.FlatAppearance.BorderSize = 0;
                    b.Font = SystemFonts.DefaultFont;
                    b.ForeColor = SystemColors.ControlText;
                    b.BackColor = SystemColors.Control;
                    b.TabStop = false;
                    b.Tag = spec;
                    b.Click += new EventHandler(onButtonClick);
                    Controls.Add(b);
                }
                updateButtons();
            }

            /// <summary>
            /// Gives each button its spec's text, image and visibility, and places the visible
            /// ones from the right edge. The buttons are kept, since a click handler may change a
            /// spec while its button is being clicked.
            /// </summary>
            public void updateButtons()
            {
                int x = ClientSize.Width - 2;
                foreach (Control c in Controls)
                {
                    Button b = (Button)c;
                    ButtonSpec spec = (ButtonSpec)b.Tag;
                    b.Image = spec.Image;
                    b.Text = spec.Image != null ? "" : (spec.Text == "" ? "\u00bb" : spec.Text);
                    int nWidth = HEADER_HEIGHT - 4;
                    if (b.Text != "")
                        nWidth = Math.Max(nWidth, TextRenderer.MeasureText(b.Text, b.Font).Width + 8);
                    b.Size = new Size(nWidth, HEADER_HEIGHT - 4);
                    b.Visible = spec.Visible;
                    if (!spec.Visible)
                        continue;
                    x -= nWidth;
                    b.Location = new Point(x, 2);
                    x -= 2;
                }
                m_nButtonsLeft = x + 2;
                Invalidate();
            }

            private void onButtonClick(object sender, EventArgs e)
            {
                ButtonSpec spec = ((Control)sender).Tag as ButtonSpec;
                spec.PerformClick();
            }

            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                updateButtons();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                HeaderGroupValues values = m_Group.ValuesPrimary;
                int x = 4;
                if (values.Image != null)
                {
                    Image img = values.Image;
                    int y = (Height - img.Height) / 2;
                    Rectangle dest = new Rectangle(x, y, img.Width, img.Height);
                    if (values.ImageTransparentColor != Color.Empty)
                    {
                        ImageAttributes attr = new ImageAttributes();
                        attr.SetColorKey(values.ImageTransparentColor, values.ImageTransparentColor);
                        e.Graphics.DrawImage(img, dest, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
                        attr.Dispose();
                    }
                    else
                    {
                        e.Graphics.DrawImage(img, dest);
                    }
                    x += img.Width + 4;
                }
                Rectangle rcText = new Rectangle(x, 0, Math.Max(0, m_nButtonsLeft - x - 2), Height);
                TextRenderer.DrawText(e.Graphics, values.Heading, Font, rcText, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
        }
    }
}
