// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonSplitContainer, a
// Windows Forms SplitContainer (Panel1/Panel2, Panel1Collapsed/Panel2Collapsed, Orientation,
// SplitterMoved all come from it).
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Two panels with a movable splitter between them.
    /// </summary>
    public class KryptonSplitContainer : SplitContainer
    {
    }
}
