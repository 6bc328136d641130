// Stand-in for Vista_Api (Vista-styled common dialogs): SaveFileDialog, handing on to the Windows
// Forms SaveFileDialog (sealed, so wrapped).
using System.ComponentModel;
using System.Windows.Forms;

namespace Vista_Api
{
    /// <summary>
    /// Lets the user pick the file to save to.
    /// </summary>
    public class SaveFileDialog : Component
    {
        private System.Windows.Forms.SaveFileDialog m_Dialog = new System.Windows.Forms.SaveFileDialog();

        public string Filter
        {
            get { return m_Dialog.Filter; }
            set { m_Dialog.Filter = value; }
        }

        public string InitialDirectory
        {
            get { return m_Dialog.InitialDirectory; }
            set { m_Dialog.InitialDirectory = value; }
        }

        public string FileName
        {
            get { return m_Dialog.FileName; }
            set { m_Dialog.FileName = value; }
        }

        public bool OverwritePrompt
        {
            get { return m_Dialog.OverwritePrompt; }
            set { m_Dialog.OverwritePrompt = value; }
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return m_Dialog.ShowDialog(owner);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Dialog.Dispose();
            base.Dispose(disposing);
        }
    }
}
