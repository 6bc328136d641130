// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonGroupPanel, the
// client panel of a KryptonHeaderGroup (a Windows Forms Panel holding the group's controls).
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The area below a header group's heading; child controls go in its Controls.
    /// </summary>
    public class KryptonGroupPanel : Panel
    {
    }
}
