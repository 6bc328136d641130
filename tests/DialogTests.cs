/*
 * Tests two modal dialogs opened from the main form's menus. Clicking a menu item blocks until its
 * dialog closes, so each test first queues a delegate with BeginInvoke. That delegate runs inside
 * the dialog's modal loop, finds the open dialog through StatusBarTests.openForm, changes a value
 * and presses a button. After the click returns, the test checks what was stored. MainFormFixture
 * opens and closes the main form around each test.
 */
using System;
using System.Windows.Forms;
using partydj.forms;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    public class DialogTests
    {
        /// <summary>
        /// Only direct children are searched, and the type must match exactly. A null strText
        /// matches any text, and null is returned when nothing fits.
        /// </summary>
        static Control find(Control parent, Type t, string strText)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.GetType() == t && (strText == null || c.Text == strText))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Tools > Options: a value changed and OK is stored; changed and Cancel is put back.
        /// </summary>
        [Fact]
        public void optionsOkStoresAndCancelLeaves()
        {
            main m = MainFormFixture.open(null);
            try
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)StatusBarTests.field(m, "optionsToolStripMenuItem");
                // The current value is remembered so the test can flip it and later try to flip it
                // back.
                bool bWas = main.m_Options.WarnIfDuplicate;

                m.BeginInvoke(new MethodInvoker(delegate
                {
                    main.m_Options.WarnIfDuplicate = !bWas;
                    ((Button)find(StatusBarTests.openForm<partydj.forms.options>(), typeof(Button), "OK")).PerformClick();
                }));
                menu.PerformClick();
                // A fresh options object restored from storage shows that OK saved the value, not
                // just kept it in memory.
                partydj.myclass.options stored = new partydj.myclass.options();
                stored.restore();
                Assert.Equal(!bWas, stored.WarnIfDuplicate);
                Assert.Equal(!bWas, main.m_Options.WarnIfDuplicate);

                m.BeginInvoke(new MethodInvoker(delegate
                {
                    // The value is changed back and then Cancel is pressed. The assert below
                    // expects !bWas, the value from when the dialog opened.
                    main.m_Options.WarnIfDuplicate = bWas;
                    ((Button)find(StatusBarTests.openForm<partydj.forms.options>(), typeof(Button), "Cancel")).PerformClick();
                }));
                menu.PerformClick();
                Assert.Equal(!bWas, main.m_Options.WarnIfDuplicate);
            }
            finally
            {
                MainFormFixture.close(m);
            }
        }

        /// <summary>
        /// Help > Register with a key that is not the user's: stored, and the program stays in
        /// evaluation. An empty name and key (a fresh install) is no registration either.
        /// </summary>
        [Fact]
        public void wrongRegistrationKeyStaysUnregistered()
        {
            // Clearing both fields gives the fresh-install case, which must not count as
            // registered.
            settings.m_strRegUsername = "";
            settings.m_strRegKey = "";
            Assert.False(myutility.isRegistered());
            main m = MainFormFixture.open(null);
            try
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)StatusBarTests.field(m, "registerToolStripMenuItem");
                string strMessage = null;
                m.BeginInvoke(new MethodInvoker(delegate
                {
                    register r = StatusBarTests.openForm<register>();
                    TextBox name = (TextBox)StatusBarTests.field(r, "txtUsername");
                    TextBox key = (TextBox)StatusBarTests.field(r, "txtKey");
                    name.Text = "Some One";
                    // The key is made for a different name than the one typed.
                    key.Text = myutility.encrypt("Someone Else", true);
                    // The answer is a message box; read and close it, then leave the dialog.
                    m.BeginInvoke(new MethodInvoker(delegate
                    {
                        foreach (Form f in Application.OpenForms)
                        {
                            if (f != r && f != m && f.Modal)
                            {
                                strMessage = f.Text;
                                f.Close();
                                break;
                            }
                        }
                        m.BeginInvoke(new MethodInvoker(delegate { r.Close(); }));
                    }));
                    ((Button)find(r, typeof(Button), "OK")).PerformClick();
                }));
                menu.PerformClick();
                // "Register" is the caption of the answer box recorded above.
                Assert.Equal("Register", strMessage);
                // The name is stored even though the key does not match it.
                Assert.Equal("Some One", settings.m_strRegUsername);
                Assert.False(myutility.isRegistered());
            }
            finally
            {
                // The registration is cleared and stored again so later tests start unregistered.
                settings.m_strRegUsername = "";
                settings.m_strRegKey = "";
                settings.store();
                MainFormFixture.close(m);
            }
        }
    }
}
