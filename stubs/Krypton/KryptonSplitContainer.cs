// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonSplitContainer, a
// Windows Forms SplitContainer (Panel1/Panel2, Panel1Collapsed/Panel2Collapsed, Orientation,
// SplitterMoved all come from it).
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Two panels with a movable splitter between them. At most one panel is collapsed:
    /// collapsing one shows the other.
    /// </summary>
    public class KryptonSplitContainer : SplitContainer
    {
        public new bool Panel1Collapsed
        {
            get { return base.Panel1Collapsed; }
            set
            {
                if (value)
                    base.Panel2Collapsed = false;
                base.Panel1Collapsed = value;
            }
        }

        public new bool Panel2Collapsed
        {
            get { return base.Panel2Collapsed; }
            set
            {
                if (value)
                    base.Panel1Collapsed = false;
                base.Panel2Collapsed = value;
            }
        }
    }
}
