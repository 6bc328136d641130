/*
 * Drives the running program's broadcasting from its own menus and dialogs. The first test loops a
 * generated WAV and points the central-service URL at a port where nothing listens. It then starts
 * a broadcast on a free port and connects a raw TCP client as a listener. It checks the status
 * bar's listener count going to 1 and back to 0, and that stopping frees the port. The second test
 * toggles the microphone menu item on and off twice. The finally block restores the URL and the
 * broadcasting state whether or not the asserts pass.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using partydj.myclass;
using syvovio.myclass;
using Xunit;

namespace partydj.tests
{
    public class BroadcastingTests
    {
        [Fact]
        public void broadcastAcceptsAListenerCountedInTheStatusBarAndStopFreesThePort()
        {
            main f = runningprogram.start();
            runningprogram.quiet();
            loopSong(runningprogram.wav("bc_song.wav", 20));
            // no central service answers here: the report fails and the broadcast goes on
            string strUrl = f.m_pc.Url;
            f.m_pc.Url = "http://127.0.0.1:" + MainFormFixture.freePort() + "/partydj_central.asmx";
            int nPort = MainFormFixture.freePort();
            bassplayer b = (bassplayer)staticplayer.m_Player;
            try
            {
                // the panel as Playback>Broadcasting shows it (modal)
                f.BeginInvoke((MethodInvoker)delegate { ((ToolStripItem)runningprogram.field(f, "broadcastingPanelToolStripMenuItem")).PerformClick(); });
                Assert.True(runningprogram.waitFor(() => runningprogram.ui(() => main.m_Broadcasting.Visible), 5000), "panel shown");
                runningprogram.ui(() =>
                {
                    main.m_Broadcasting.textBoxPort.Text = nPort.ToString();
                    ((Button)runningprogram.field(main.m_Broadcasting, "btnStart")).PerformClick();
                });
                Assert.True(b.isBroadcasting());

                using (TcpClient c = new TcpClient())
                {
                    c.Connect(IPAddress.Loopback, nPort);
                    // 18 is the byte length of the request: 14 for "GET / HTTP/1.0" plus 4 for the
                    // two CRLFs.
                    c.GetStream().Write(Encoding.ASCII.GetBytes("GET / HTTP/1.0\r\n\r\n"), 0, 18);
                    // 15 bytes is exactly the length of "HTTP/1.0 200 OK", the status line
                    // compared below.
                    byte[] arr = new byte[15];
                    // With a 3 s timeout a server that stops sending makes Read throw instead of
                    // hanging the test.
                    c.GetStream().ReadTimeout = 3000;
                    c.GetStream().Read(arr, 0, arr.Length);
                    Assert.Equal("HTTP/1.0 200 OK", Encoding.ASCII.GetString(arr));
                    ToolStripItem btnRadioDJ = (ToolStripItem)runningprogram.field(f.StatusBarControl, "btnRadioDJ");
                    Assert.True(runningprogram.waitFor(() => runningprogram.ui(() => btnRadioDJ.Text) == "1 listeners", 5000), "one listener shown");
                    // a listener that keeps reading stays counted
                    DateTime dtmEnd = DateTime.Now.AddSeconds(3);
                    // The test reads for 3 s. Every pass must get audio bytes and still see "1
                    // listeners", so a listener that keeps reading is never dropped from the
                    // count.
                    while (DateTime.Now < dtmEnd)
                    {
                        Assert.True(c.GetStream().Read(new byte[4096], 0, 4096) > 0, "audio read");
                        Assert.Equal("1 listeners", runningprogram.ui(() => btnRadioDJ.Text));
                    }
                    // After the client hangs up, the count has up to 5 s to drop to "0 listeners".
                    c.Close();
                    Assert.True(runningprogram.waitFor(() => runningprogram.ui(() => btnRadioDJ.Text) == "0 listeners", 5000), "none shown after hanging up");
                }

                runningprogram.ui(() =>
                {
                    ((Button)runningprogram.field(main.m_Broadcasting, "btnStop")).PerformClick();
                    ((Button)runningprogram.field(main.m_Broadcasting, "btnClose")).PerformClick();
                });
                Assert.False(b.isBroadcasting());
                // TcpListener.Start throws SocketException if the port is still bound, so a clean
                // Start and Stop proves that stopping the broadcast released it.
                TcpListener l = new TcpListener(IPAddress.Loopback, nPort);
                l.Start();
                l.Stop();
            }
            finally
            {
                // These steps run even after a failed assert. stopBroadcasting is called again in
                // case Stop was never reached.
                runningprogram.ui(() => main.m_Broadcasting.Hide());
                b.stopBroadcasting();
                f.m_pc.Url = strUrl;
                runningprogram.quiet();
            }
        }

        [Fact]
        public void microphoneItemStartsAndStopsRecordingAgainAndAgain()
        {
            main f = runningprogram.start();
            // Two rounds show that recording can be started again after it has been stopped.
            for (int i = 0; i < 2; i++)
            {
                runningprogram.click(f, "useMicrophoneToolStripMenuItem");
                Assert.True(f.useMicrophoneToolStripMenuItem.Checked);
                runningprogram.click(f, "useMicrophoneToolStripMenuItem");
                Assert.False(f.useMicrophoneToolStripMenuItem.Checked);
            }
        }

        /// <summary>
        /// The helper builds a playlist from the file and loops it on the UI thread. It fails
        /// unless playback starts within 3 s.
        /// </summary>
        static void loopSong(string strPath)
        {
            partydj.mycontrol.playlist pl = runningprogram.newPlaylist(strPath);
            runningprogram.ui(() => pl.loop());
            Assert.True(runningprogram.waitFor(() => staticplayer.isPlaying(), 3000));
        }
    }
}
