using System;
using System.IO;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    public class StartupTests
    {
        /// <summary>
        /// A silent 16-bit stereo WAV of nSeconds in the temp folder; returns its path.
        /// </summary>
        public static string makeWav(string strName, int nSeconds)
        {
            string strPath = Path.Combine(Path.GetTempPath(), "partydj_" + strName);
            int nData = nSeconds * 44100 * 4;
            using (BinaryWriter w = new BinaryWriter(File.Create(strPath)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + nData);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)2);
                w.Write(44100);
                w.Write(44100 * 4);
                w.Write((short)4);
                w.Write((short)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
                w.Write(nData);
                w.Write(new byte[nData]);
            }
            return strPath;
        }

        [Fact]
        public void fileOnCommandLineIsAddedAndPlayed()
        {
            string strWav = makeWav("cmdline.wav", 5);
            main m = MainFormFixture.open(new string[] { strWav });
            try
            {
                Assert.True(MainFormFixture.waitFor(() => staticplayer.isPlaying(), 5000));
                Assert.Equal(strWav, staticplayer.getLastPlayedMedia().m_strPath);
                Assert.Contains(staticplayer.getLastPlayedMedia(), m.getActivePlaylist().listView.m_Medias.ToArray());
            }
            finally
            {
                MainFormFixture.close(m);
            }
        }
    }
}
