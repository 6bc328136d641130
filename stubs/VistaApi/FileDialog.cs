// Stand-in for Vista_Api (Vista-styled common dialogs): what its open and save dialogs share,
// handing on to a Windows Forms FileDialog.
using System.ComponentModel;
using System.Windows.Forms;

namespace Vista_Api
{
    /// <summary>
    /// A file dialog wrapping the Windows Forms one (whose dialogs are sealed).
    /// </summary>
    public abstract class FileDialog : Component
    {
        protected System.Windows.Forms.FileDialog m_Dialog;

        protected FileDialog(System.Windows.Forms.FileDialog dialog)
        {
            m_Dialog = dialog;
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
