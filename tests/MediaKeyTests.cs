/*
 * Opens the main window through MainFormFixture and adds two 30-second WAVs to the active
 * playlist. It starts a loop on the first and then sends key messages straight to the KeyboardHook
 * that main keeps in m_kh. A next-track key given only as an X keycode must move playback to the
 * second media. A second key, given only by its virtual key, must leave the player not looping.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using partydj.myclass;
using partydj.mycontrol;
using Xunit;

namespace partydj.tests
{
    public class MediaKeyTests
    {
        /// <summary>
        /// A key pressed in the program's window, as its message loop hands it to the hook main
        /// made.
        /// </summary>
        static void press(main m, int nVirtualKey, int nX11KeyCode)
        {
            // m_kh is private, so the hook is read by reflection.
            KeyboardHook kh = (KeyboardHook)typeof(main).GetField("m_kh", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
            // The lParam packs a repeat count of 1 in its low bits and the key code from bit 16
            // up. The virtual key goes in wParam.
            Message msg = Message.Create(m.Handle, 0x0100, (IntPtr)nVirtualKey, (IntPtr)(1 | (nX11KeyCode << 16)));
            // Calls the hook's filter directly rather than through a message loop, and ignores its
            // return value.
            kh.PreFilterMessage(ref msg);
        }

        static media add(playlist pl, string strPath)
        {
            media x = new media();
            x.m_strPath = strPath;
            pl.listView.m_Medias.Add(x);
            x.populate();
            // Raised once per media so the virtual list shows every entry.
            pl.listView.VirtualListSize++;
            return x;
        }

        [Fact]
        public void nextKeyPlaysTheNextMediaOfTheLoop()
        {
            main m = MainFormFixture.open(null);
            try
            {
                playlist pl = m.getActivePlaylist();
                media first = add(pl, StartupTests.makeWav("key1.wav", 30));
                media second = add(pl, StartupTests.makeWav("key2.wav", 30));
                // Plays from the first media's position in the list, which starts the loop that
                // the next key moves forward.
                staticplayer.play(pl.listView.m_Medias, pl.listView.m_Medias.IndexOf(first));
                Assert.True(MainFormFixture.waitFor(() => staticplayer.isPlaying() && staticplayer.getLastPlayedMedia() == first, 5000), staticplayer.getStatus());

                // Next track as Mono's X11 driver gives it: no virtual key, X keycode 171.
                press(m, 0, 171);
                Assert.True(MainFormFixture.waitFor(() => staticplayer.getLastPlayedMedia() == second, 5000), staticplayer.getStatus());

                press(m, 178, 0);
                Assert.False(staticplayer.isLooping());
            }
            finally
            {
                // Closes the window even when an assert fails.
                MainFormFixture.close(m);
            }
        }
    }
}
