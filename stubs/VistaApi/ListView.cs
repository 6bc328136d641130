// Stand-in for Vista_Api (Vista-styled common controls): ListView, the Windows Forms ListView.
namespace Vista_Api
{
    /// <summary>
    /// List view control (the Windows Forms one).
    /// </summary>
    public class ListView : System.Windows.Forms.ListView
    {
    }
}
