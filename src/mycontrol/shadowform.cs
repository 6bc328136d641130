using System;
using System.Windows.Forms;

namespace partydj.mycontrol
{
    /// <summary>
    /// Base form of the main window, the video window and the burn dialog: a plain form whose
    /// window class asks for a drop shadow.
    /// </summary>
    public class shadowform : Form
    {
        private const int CS_DROPSHADOW = 0x00020000;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }
    }
}
