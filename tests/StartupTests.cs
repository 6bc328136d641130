using System;
using System.IO;
using System.Threading;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    public class StartupTests
    {
        /// <summary>
        /// A silent WAV of nSeconds in the temp folder; returns its path.
        /// </summary>
        public static string makeWav(string strName, int nSeconds)
        {
            return MainFormFixture.makeWav(Path.Combine(Path.GetTempPath(), "partydj_" + strName), nSeconds);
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
    
        /// <summary>
        /// The program's own entry point started again with a file finds the running main form,
        /// hands the file to it and returns; the first instance adds and plays it.
        /// </summary>
        [Fact]
        public void secondStartHandsItsFileToTheFirst()
        {
            string strWav = makeWav("second.wav", 5);
            main m = MainFormFixture.open(null);
            try
            {
                MainFormFixture.pump(300);
                Thread second = new Thread(() => typeof(main).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { strWav } }));
                second.SetApartmentState(ApartmentState.STA);
                second.IsBackground = true;
                second.Start();
                Assert.True(MainFormFixture.waitFor(() => !second.IsAlive, 5000));
                Assert.True(MainFormFixture.waitFor(() => staticplayer.isPlaying() && staticplayer.getLastPlayedMedia().m_strPath == strWav, 5000));
                Assert.Same(m, Program.m_MainForm);
            }
            finally
            {
                MainFormFixture.close(m);
            }
        }
    }
}
