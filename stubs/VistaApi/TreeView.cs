// Stand-in for Vista_Api (Vista-styled common controls): TreeView, the Windows Forms TreeView.
namespace Vista_Api
{
    /// <summary>
    /// Tree view control (the Windows Forms one).
    /// </summary>
    public class TreeView : System.Windows.Forms.TreeView
    {
    }
}
