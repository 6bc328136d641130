// Stand-in for Vista_Api (Vista-styled common dialogs): OpenFileDialog, handing on to the Windows
// Forms OpenFileDialog (sealed, so wrapped).
using System.ComponentModel;
using System.Windows.Forms;

namespace Vista_Api
{
    /// <summary>
    /// Lets the user pick one or more files to open.
    /// </summary>
    public class OpenFileDialog : Component
    {
        private System.Windows.Forms.OpenFileDialog m_Dialog = new System.Windows.Forms.OpenFileDialog();

        public bool Multiselect
        {
            get { return m_Dialog.Multiselect; }
            set { m_Dialog.Multiselect = value; }
        }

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

        public string[] FileNames
        {
            get { return m_Dialog.FileNames; }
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
