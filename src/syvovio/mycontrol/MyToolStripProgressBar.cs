using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace syvovio.mycontrol
{
    /// <summary>
    /// The status bar's seek bar: a ToolStrip item hosting a Framework.Controls.XpProgressBar,
    /// which shows the playing position between PositionMin and PositionMax with a text over it.
    /// Pressing and dragging on the bar moves its Position and sets mShouldUse; statusbar seeks the
    /// player to it once the mouse is up (mMouseDown false).
    /// </summary>
    public class MyToolStripProgressBar : ToolStripControlHost
    {
        public MyToolStripProgressBar()
            : base(new Framework.Controls.XpProgressBar())
        {
        }

        /// <summary>
        /// Mono's ToolStripControlHost passes on the hosted control's key and focus events but not
        /// its mouse events; there the bar's MouseUp, MouseHover and MouseLeave are raised as this
        /// item's, as .NET's host does itself.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            if (Type.GetType("Mono.Runtime") != null)
            {
                control.MouseUp += new MouseEventHandler(control_MouseUp);
                control.MouseHover += new EventHandler(control_MouseHover);
                control.MouseLeave += new EventHandler(control_MouseLeave);
            }
        }

        private void control_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        private void control_MouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        private void control_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        /// <summary>
        /// The hosted bar.
        /// </summary>
        public Framework.Controls.XpProgressBar ProgressBar
        {
            get
            {
                return (Framework.Controls.XpProgressBar)this.Control;
            }
        }
    }
}
