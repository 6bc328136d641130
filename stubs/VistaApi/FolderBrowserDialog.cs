// Stand-in for Vista_Api (Vista-styled common dialogs): FolderBrowserDialog, handing on to the
// Windows Forms FolderBrowserDialog (sealed, so wrapped).
using System.ComponentModel;
using System.Windows.Forms;

namespace Vista_Api
{
    /// <summary>
    /// Lets the user pick a folder.
    /// </summary>
    public class FolderBrowserDialog : Component
    {
        private System.Windows.Forms.FolderBrowserDialog m_Dialog = new System.Windows.Forms.FolderBrowserDialog();

        public string SelectedPath
        {
            get { return m_Dialog.SelectedPath; }
            set { m_Dialog.SelectedPath = value; }
        }

        public DialogResult ShowDialog()
        {
            return m_Dialog.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Dialog.Dispose();
            base.Dispose(disposing);
        }
    }
}
