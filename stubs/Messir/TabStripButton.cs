// Stand-in for Messir.Windows.Forms (a tab strip built on ToolStrip): TabStripButton, one tab of
// the strip, a Windows Forms ToolStripButton.
using System.Windows.Forms;

namespace Messir.Windows.Forms
{
    /// <summary>
    /// A tab of a tool strip used as a tab strip.
    /// </summary>
    public class TabStripButton : ToolStripButton
    {
    }
}
