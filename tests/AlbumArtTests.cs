using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using partydj.myclass;
using stubs.servers.amazon;
using Xunit;

namespace partydj.tests
{
    /// <summary>
    /// Album art of the playing media, looked up by the information panel's worker through the
    /// product search proxy, against the stand-in search server on a loopback port.
    /// </summary>
    public class AlbumArtTests : IDisposable
    {
        amazonserver m_Server;
        string m_strFolder;
        main m_Main;

        public AlbumArtTests()
        {
            m_strFolder = Path.Combine(Path.GetTempPath(), "partydj_art_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strFolder);
            using (Bitmap b = new Bitmap(7, 5))
            {
                b.Save(Path.Combine(m_strFolder, "Some Artist - Some Album.png"), ImageFormat.Png);
            }
            m_Server = new amazonserver(MainFormFixture.freePort(), m_strFolder);
            partydj.Properties.Settings.Default["partydj_com_amazon_webservices_AWSECommerceService"] = m_Server.Url;
            m_Main = new main();
        }

        public void Dispose()
        {
            m_Main.Dispose();
            m_Server.stop();
            Directory.Delete(m_strFolder, true);
        }

        /// <summary>
        /// Runs the information panel's look-up for a media of that artist and album and gives
        /// the art URL it leaves for the panel.
        /// </summary>
        string infoPanelArtUrl(string strArtist, string strAlbum, object worker = null)
        {
            media m = new media();
            m.m_strArtist = strArtist;
            m.m_strAlbum = strAlbum;
            m.m_strTitle = "Some Title";
            typeof(main).GetMethod("lyricsWorker_DoWork", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Main, new object[] { worker, new System.ComponentModel.DoWorkEventArgs(m) });
            return (string)typeof(main).GetField("m_strAlbumArtUrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_Main);
        }

        [Fact]
        public void artUrlOfAlbumWithImageIsReturnedAndLoads()
        {
            string strUrl = infoPanelArtUrl("some artist", "Some Album");
            Assert.StartsWith("http://127.0.0.1:", strUrl);
            using (PictureBox pb = new PictureBox())
            {
                pb.Load(strUrl);
                Assert.Equal(new Size(7, 5), pb.Image.Size);
            }
        }

        [Fact]
        public void albumWithoutImageLeavesNoArt()
        {
            Assert.Equal("", infoPanelArtUrl("Some Artist", "Another Album"));
            media m = new media();
            m.m_strArtist = "Some Artist";
            m.m_strAlbum = "Another Album";
            using (PictureBox pb = new PictureBox())
            {
                myutility.setAlbumArt(pb, m);
                Assert.Equal("", pb.ImageLocation);
            }
        }

        /// <summary>
        /// A lookup for an earlier song that ends after the current song's leaves the current art.
        /// </summary>
        [Fact]
        public void earlierLookupEndingLateLeavesTheCurrentArt()
        {
            media m = new media();
            m.m_strArtist = "Some Artist";
            m.m_strAlbum = "Some Album";
            m.m_strTitle = "Some Title";
            // started off the UI thread, as a loop's play starts it
            System.Threading.Thread t = new System.Threading.Thread(() => m_Main.populateInfoPanel(m));
            t.Start();
            t.Join();
            Assert.True(runningprogram.waitFor(() => MainFormFixture.field<string>(m_Main, "m_strAlbumArtUrl") != "", 10000));
            Assert.StartsWith("http://127.0.0.1:", infoPanelArtUrl("Some Artist", "Another Album", new object()));
        }
    }
}
