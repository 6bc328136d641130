using System.Windows.Forms;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    public class TrayTests
    {
        /// <summary>
        /// Started minimized, the window goes to the tray (hidden, tray icon shown); the tray
        /// menu's Restore brings it back. (Minimizing by hand needs a window manager, which Xvfb
        /// here has not.)
        /// </summary>
        [Fact]
        public void startMinimizedGoesToTrayAndRestoreComesBack()
        {
            settings.restore();
            settings.m_bStartMinimized = true;
            settings.store();
            main m = MainFormFixture.open(null);
            try
            {
                NotifyIcon icon = (NotifyIcon)StatusBarTests.field(m, "notifyIcon");
                Assert.True(MainFormFixture.waitFor(() => !m.Visible && icon.Visible, 3000), "tray " + m.Visible + icon.Visible);

                ((ToolStripMenuItem)StatusBarTests.field(m, "restoreToolStripMenuItem")).PerformClick();
                Assert.True(MainFormFixture.waitFor(() => m.Visible && !icon.Visible, 3000), "restored " + m.Visible + icon.Visible);
                Assert.Equal(FormWindowState.Normal, m.WindowState);
            }
            finally
            {
                MainFormFixture.close(m);
            }
            Assert.False(settings.m_bStartMinimized);
        }
    }
}
