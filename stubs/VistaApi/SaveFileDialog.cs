// Stand-in for Vista_Api (Vista-styled common dialogs): SaveFileDialog, handing on to the Windows
// Forms SaveFileDialog (sealed, so wrapped).
namespace Vista_Api
{
    /// <summary>
    /// Lets the user pick the file to save to.
    /// </summary>
    public class SaveFileDialog : FileDialog
    {
        public SaveFileDialog()
            : base(new System.Windows.Forms.SaveFileDialog())
        {
        }

        public bool OverwritePrompt
        {
            get { return ((System.Windows.Forms.SaveFileDialog)m_Dialog).OverwritePrompt; }
            set { ((System.Windows.Forms.SaveFileDialog)m_Dialog).OverwritePrompt = value; }
        }
    }
}
