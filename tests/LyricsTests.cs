/*
 * Writes a lyrics file named "Artist - Title.txt" into a folder served by lyricsserver on a free
 * port, and points the LyricsServer setting at it. It then plays two media in the shared running
 * program. The first has a matching artist and title, and the test checks that richTextBoxLyrics
 * shows the file's text. The second has no file, and the panel must fall back to "No lyrics...".
 * All control reads go through runningprogram.ui, so they run on the window's thread.
 */
using System.IO;
using System.Windows.Forms;
using partydj.myclass;
using partydj.mycontrol;
using stubs.servers.lyrics;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// Lyrics of the playing media in the information panel, looked up on the stand-in lyrics
    /// server that the LyricsServer setting points at.
    /// </summary>
    public class LyricsTests
    {
        [Fact]
        public void playingMediaShowsItsLyricsFileAndMediaWithoutOneGetsNoLyrics()
        {
            string strFolder = MainFormFixture.makeFolder("lyrics");
            File.WriteAllText(Path.Combine(strFolder, "Some Artist - Some Title.txt"), "First line of the song\nSecond line");
            lyricsserver s = new lyricsserver(MainFormFixture.freePort(), strFolder);
            partydj.Properties.Settings.Default["LyricsServer"] = s.Url;
            try
            {
                main f = runningprogram.start();
                runningprogram.quiet();
                RichTextBox txtLyrics = (RichTextBox)runningprogram.field(f, "richTextBoxLyrics");
                playlist pl = runningprogram.newPlaylist(runningprogram.wav("ly_song.wav", 20), runningprogram.wav("ly_other.wav", 20));
                media song = (media)pl.listView.m_Medias[0];
                media other = (media)pl.listView.m_Medias[1];
                // The artist is given in lower case while the file name is capitalised, so the
                // lookup must match without regard to case.
                song.m_strArtist = "some artist";
                song.m_strTitle = "Some Title";
                other.m_strArtist = "Some Artist";
                other.m_strTitle = "Another Title";

                // play is called on the UI thread, like the program's own calls.
                runningprogram.ui(() => staticplayer.play(song));
                // Waits up to 10 seconds for the exact text. If it fails, the message shows what
                // the box held at the end.
                Assert.True(runningprogram.waitFor(() => runningprogram.ui(() => txtLyrics.Text) == "First line of the song\nSecond line", 10000), runningprogram.ui(() => txtLyrics.Text));

                runningprogram.ui(() => staticplayer.play(other));
                Assert.True(runningprogram.waitFor(() => runningprogram.ui(() => txtLyrics.Text) == "No lyrics...", 10000), runningprogram.ui(() => txtLyrics.Text));
            }
            finally
            {
                // Runs even when an assert fails, so playback stops and the server is shut down
                // for the next test.
                runningprogram.quiet();
                s.stop();
            }
        }
    }
}
