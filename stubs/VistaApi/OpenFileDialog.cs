// Stand-in for Vista_Api (Vista-styled common dialogs): OpenFileDialog, handing on to the Windows
// Forms OpenFileDialog (sealed, so wrapped).
namespace Vista_Api
{
    /// <summary>
    /// Lets the user pick one or more files to open.
    /// </summary>
    public class OpenFileDialog : FileDialog
    {
        public OpenFileDialog()
            : base(new System.Windows.Forms.OpenFileDialog())
        {
        }

        public bool Multiselect
        {
            get { return ((System.Windows.Forms.OpenFileDialog)m_Dialog).Multiselect; }
            set { ((System.Windows.Forms.OpenFileDialog)m_Dialog).Multiselect = value; }
        }

        public string[] FileNames
        {
            get { return m_Dialog.FileNames; }
        }
    }
}
