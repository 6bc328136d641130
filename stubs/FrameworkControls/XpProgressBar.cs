// Stand-in for the Framework.Controls progress bar library (XpProgressBar, a drawn progress bar
// control with gradient, steps and centred text): the members statusbar.cs sets, drawn with
// Windows Forms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Framework.Controls
{
    /// <summary>
    /// Direction of the bar's colour gradient, from ColorBarBorder at the edges to ColorBarCenter
    /// in the middle.
    /// </summary>
    public enum GradientMode
    {
        None,
        Vertical,
        Horizontal
    }

    /// <summary>
    /// Progress bar drawn in code: the filled part runs from PositionMin to Position out of
    /// PositionMax, in steps SteepWidth pixels wide with SteepDistance pixels between them (0: one
    /// solid bar), and Text is drawn centred over it (with a shadow when TextShadow is set).
    /// </summary>
    public class XpProgressBar : Control
    {
        private double m_nPosition;
        private double m_nPositionMin;
        private double m_nPositionMax = 100;
        private Color m_ColorBarBorder = Color.PaleGreen;
        private Color m_ColorBarCenter = Color.PaleGreen;
        private GradientMode m_GradientStyle = GradientMode.Vertical;
        private int m_nSteepWidth = 1;
        private int m_nSteepDistance;
        private bool m_bTextShadow;

        /// <summary>
        /// Set once the user has put the position with the mouse.
        /// </summary>
        public bool mShouldUse;
        /// <summary>
        /// True while the mouse button is held down on the bar.
        /// </summary>
        public bool mMouseDown;

        public XpProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public double Position
        {
            get { return m_nPosition; }
            set { m_nPosition = value; Invalidate(); }
        }

        public double PositionMin
        {
            get { return m_nPositionMin; }
            set { m_nPositionMin = value; Invalidate(); }
        }

        public double PositionMax
        {
            get { return m_nPositionMax; }
            set { m_nPositionMax = value; Invalidate(); }
        }

        public Color ColorBarBorder
        {
            get { return m_ColorBarBorder; }
            set { m_ColorBarBorder = value; Invalidate(); }
        }

        public Color ColorBarCenter
        {
            get { return m_ColorBarCenter; }
            set { m_ColorBarCenter = value; Invalidate(); }
        }

        public GradientMode GradientStyle
        {
            get { return m_GradientStyle; }
            set { m_GradientStyle = value; Invalidate(); }
        }

        public int SteepWidth
        {
            get { return m_nSteepWidth; }
            set { m_nSteepWidth = value; Invalidate(); }
        }

        public int SteepDistance
        {
            get { return m_nSteepDistance; }
            set { m_nSteepDistance = value; Invalidate(); }
        }

        public bool TextShadow
        {
            get { return m_bTextShadow; }
            set { m_bTextShadow = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            g.Clear(BackColor);

            double range = m_nPositionMax - m_nPositionMin;
            double part = (range > 0) ? (m_nPosition - m_nPositionMin) / range : 0;
            part = Math.Max(0, Math.Min(1, part));
            int nFilled = (int)(part * (Width - 2));
            if (nFilled > 0)
            {
                Rectangle bar = new Rectangle(1, 1, nFilled, Height - 2);
                using (Brush b = makeBrush(bar))
                {
                    if (m_nSteepDistance <= 0)
                    {
                        g.FillRectangle(b, bar);
                    }
                    else
                    {
                        int nStep = Math.Max(1, m_nSteepWidth);
                        for (int x = bar.Left; x < bar.Right; x += nStep + m_nSteepDistance)
                        {
                            g.FillRectangle(b, x, bar.Top, Math.Min(nStep, bar.Right - x), bar.Height);
                        }
                    }
                }
            }
            using (Pen p = new Pen(SystemColors.ControlDark))
            {
                g.DrawRectangle(p, r);
            }

            if (!string.IsNullOrEmpty(Text))
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                if (m_bTextShadow)
                {
                    using (Brush s = new SolidBrush(Color.FromArgb(96, Color.Black)))
                    {
                        g.DrawString(Text, Font, s, new RectangleF(1, 1, Width, Height), sf);
                    }
                }
                using (Brush t = new SolidBrush(ForeColor))
                {
                    g.DrawString(Text, Font, t, new RectangleF(0, 0, Width, Height), sf);
                }
            }
        }

        /// <summary>
        /// Border colour at the edges and centre colour in the middle, across the gradient's
        /// direction; one colour when GradientMode.None.
        /// </summary>
        private Brush makeBrush(Rectangle bar)
        {
            if (m_GradientStyle == GradientMode.None || bar.Width < 2 || bar.Height < 2)
            {
                return new SolidBrush(m_ColorBarCenter);
            }
            LinearGradientBrush lb = new LinearGradientBrush(bar, m_ColorBarBorder, m_ColorBarCenter,
                (m_GradientStyle == GradientMode.Horizontal) ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
            lb.SetBlendTriangularShape(0.5f);
            return lb;
        }

        /// <summary>
        /// The position under the mouse's x.
        /// </summary>
        private void setPositionFromMouse(int x)
        {
            double part = Math.Max(0, Math.Min(1, (x - 1) / (double)Math.Max(1, Width - 2)));
            Position = m_nPositionMin + part * (m_nPositionMax - m_nPositionMin);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mMouseDown = true;
                mShouldUse = true;
                setPositionFromMouse(e.X);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mMouseDown)
            {
                setPositionFromMouse(e.X);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (mMouseDown)
            {
                setPositionFromMouse(e.X);
                mMouseDown = false;
            }
            base.OnMouseUp(e);
        }
    }
}
