/*
 * Drives the main window's status bar: a click on the seek bar, the equalizer and DSP windows, and
 * what those windows show when no player exists. The first two tests open the window with a
 * generated WAV through MainFormFixture and close it in finally; the last one clears
 * staticplayer's private state through reflection and restores the player afterwards. The field,
 * openForm and mouse helpers reach private fields, open forms and protected mouse handlers that
 * the tests cannot call directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using partydj.forms;
using partydj.myclass;
using syvovio.myclass;
using Xunit;

namespace partydj.tests
{
    public class StatusBarTests
    {
        /// <summary>
        /// A field of o's class, private ones too.
        /// </summary>
        public static object field(object o, string strName)
        {
            // Throws if the field does not exist on the object's own class, since GetField then
            // returns null.
            return o.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        public static T openForm<T>() where T : Form
        {
            // Returns the first open form of type T, or null when none is open.
            foreach (Form f in Application.OpenForms)
            {
                if (f is T)
                {
                    return (T)f;
                }
            }
            return null;
        }

        static void mouse(Control c, string strMethod, int x)
        {
            // Calls the protected OnMouseDown or OnMouseUp of Control with a left click at x and y
            // = 2, as a real click would arrive.
            typeof(Control).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 2, 0) });
        }

        /// <summary>
        /// A click on the middle of the seek bar opens the seek window and moves the playing
        /// position to the middle of the media.
        /// </summary>
        [Fact]
        public void seekBarClickSeeksAndOpensSeekWindow()
        {
            // A 40-second file, so the middle of the bar corresponds to 20 seconds.
            main m = MainFormFixture.open(new string[] { StartupTests.makeWav("seek.wav", 40) });
            try
            {
                Assert.True(MainFormFixture.waitFor(() => staticplayer.isPlaying() && staticplayer.getDuration() > 0, 5000));
                syvovio.mycontrol.MyToolStripProgressBar bar = (syvovio.mycontrol.MyToolStripProgressBar)field(m.StatusBarControl, "m_MyProgressBar");
                // The bar is only clicked once visible, so its width reflects the laid-out
                // control.
                Assert.True(MainFormFixture.waitFor(() => bar.Visible, 3000));
                Control c = bar.ProgressBar;
                mouse(c, "OnMouseDown", c.Width / 2);
                mouse(c, "OnMouseUp", c.Width / 2);
                Assert.NotNull(openForm<seek>());
                // Allows 3 seconds either side of 20; the position string is shown if the check
                // fails.
                Assert.True(MainFormFixture.waitFor(() => Math.Abs(staticplayer.getPosition() - 20) < 3, 3000), staticplayer.getPositionString());
            }
            finally
            {
                MainFormFixture.close(m);
            }
        }

        /// <summary>
        /// A moved equalizer slider reaches the internal player and the stored equalizer, which the
        /// next start restores; a DSP control reaches the player's DSP chain.
        /// </summary>
        [Fact]
        public void equalizerAndEffectsReachThePlayerAndSettings()
        {
            main m = MainFormFixture.open(new string[] { StartupTests.makeWav("eq.wav", 20) });
            try
            {
                Assert.True(MainFormFixture.waitFor(() => staticplayer.isPlaying(), 5000));
                m.StatusBarControl.showEqualizer();
                eq e = openForm<eq>();
                Assert.NotNull(e);
                TrackBar band = null;
                // Picks the first TrackBar in the window's control order as the band that is moved
                // and checked.
                foreach (Control c in e.Controls)
                {
                    if (c is TrackBar && band == null)
                    {
                        band = (TrackBar)c;
                    }
                }
                band.Value = 7;
                Assert.Equal(7, (int)staticplayer.getEqualizerValues()[0]);
                ArrayList restored = new ArrayList();
                settings.restoreEqualizerValues(ref restored);
                // The stored equalizer holds 11 values, the first of which is the band just moved.
                Assert.Equal(11, restored.Count);
                Assert.Equal(7, (int)restored[0]);

                m.StatusBarControl.showDsp();
                dsp d = syvovio.mycontrol.statusbar.m_dsp;
                Assert.True(d.Visible);
                d.trackBarGain.Value = 6;
                // Compared to 6 decimal places.
                Assert.Equal(6, ((bassplayer)staticplayer.m_Player).m_DSPGain.Gain_dBV, 6);
                // Moved back to 0 so the stored equalizer is flat again for later runs.
                band.Value = 0;
            }
            finally
            {
                MainFormFixture.close(m);
            }
        }

        /// <summary>
        /// Before any player exists, the equalizer and effects windows answer with the message.
        /// </summary>
        [Fact]
        public void equalizerAndEffectsWithoutAPlayerShowTheMessage()
        {
            using (MainFormFixture fx = new MainFormFixture())
            {
                player p = staticplayer.m_Player;
                // The private static current player and last played media are cleared too, so
                // nothing still holds a player.
                foreach (string strField in new string[] { "m_CurrentPlayer", "m_LastPlayedMedia" })
                    typeof(staticplayer).GetField(strField, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                staticplayer.m_Player = null;
                int nMessages = 0;
                try
                {
                    foreach (Action show in new Action[] { fx.m_Main.StatusBarControl.showEqualizer, fx.m_Main.StatusBarControl.showDsp })
                    {
                        // Registered before each show call; the handler counts and closes a
                        // message box, and returns false for other forms.
                        MainFormFixture.whenShown(delegate(Form f)
                        {
                            if (!f.GetType().Name.Contains("MessageBox"))
                                return false;
                            nMessages++;
                            f.Close();
                            return true;
                        });
                        show();
                    }
                }
                finally
                {
                    // Restored in finally so later tests get the player back even if a show call
                    // throws.
                    staticplayer.m_Player = p;
                }
                Assert.Equal(2, nMessages);
            }
        }
    }
}
