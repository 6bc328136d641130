using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using partydj.myclass;
using syvovio.myclass;

namespace partydj.tests
{
    /// <summary>
    /// Builds the main form as Program.Main does (settings restored, main made and registered,
    /// internal player, shown) and closes it on Dispose. With bFresh the stored settings and
    /// playlist list are removed first, as on a first start.
    /// </summary>
    public class MainFormFixture : IDisposable
    {
        public main m_Main;

        public MainFormFixture() : this(true)
        {
        }

        public MainFormFixture(bool bFresh)
        {
            if (bFresh)
            {
                File.Delete(Path.Combine(Application.StartupPath, "partydj.config"));
                File.Delete(Path.Combine(Application.StartupPath, "partydj.playlists"));
                File.Delete(Path.Combine(Application.StartupPath, "library.pdj"));
                settings.clearPlaylistPaths();
            }
            settings.restore();
            m_Main = new main();
            Program.m_MainForm = m_Main;
            staticplayer.m_Player = new bassplayer();
            m_Main.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// A folder of its own under the temp folder, emptied first.
        /// </summary>
        public static string makeFolder(string strName)
        {
            string strPath = Path.Combine(Path.GetTempPath(), "partydj_" + strName);
            if (Directory.Exists(strPath))
            {
                Directory.Delete(strPath, true);
            }
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        /// <summary>
        /// A TCP port on this machine that nothing listens on now.
        /// </summary>
        public static int freePort()
        {
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int nPort = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return nPort;
        }

        /// <summary>
        /// Writes a silent 8 kHz 16-bit mono WAV of nSeconds.
        /// </summary>
        public static string makeWav(string strPath, int nSeconds)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            int nData = 8000 * 2 * nSeconds;
            using (BinaryWriter w = new BinaryWriter(File.Create(strPath)))
            {
                w.Write(new char[] { 'R', 'I', 'F', 'F' });
                w.Write(36 + nData);
                w.Write(new char[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                w.Write(16000);
                w.Write((short)2);
                w.Write((short)16);
                w.Write(new char[] { 'd', 'a', 't', 'a' });
                w.Write(nData);
                w.Write(new byte[nData]);
            }
            return strPath;
        }

        /// <summary>
        /// Lets queued UI work (BeginInvoke, timers) run for up to nMs or until bDone holds.
        /// </summary>
        public static void pump(int nMs, Func<bool> bDone)
        {
            DateTime end = DateTime.Now.AddMilliseconds(nMs);
            while (DateTime.Now < end && (bDone == null || !bDone()))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs bAct (on the UI thread, inside the modal loop) on the first shown form it takes
        /// (returns true for); for answering the dialogs a job opens.
        /// </summary>
        public static void whenShown(Func<Form, bool> bAct)
        {
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && bAct(f))
                    {
                        t.Stop();
                        return;
                    }
                }
            };
            t.Start();
        }

        /// <summary>
        /// Answers the next file dialog (open or save) with strPath.
        /// </summary>
        public static void answerFileDialog(string strPath)
        {
            whenShown(delegate(Form f)
            {
                if (f.GetType().FullName != "System.Windows.Forms.CommonDialog+DialogForm")
                {
                    return false;
                }
                Button ok = null;
                foreach (Control c in f.Controls)
                {
                    ComboBox cbo = c as ComboBox;
                    if (cbo != null && cbo.DropDownStyle == ComboBoxStyle.DropDown && cbo.GetType() == typeof(ComboBox))
                    {
                        cbo.Text = strPath;
                    }
                    if (c is Button && (c.Text == "Save" || c.Text == "Open" || c.Text == "OK"))
                    {
                        ok = (Button)c;
                    }
                }
                ok.PerformClick();
                return true;
            });
        }

        /// <summary>
        /// A private field of o (a form's control, for instance).
        /// </summary>
        public static T field<T>(object o, string strName)
        {
            return (T)o.GetType().GetField(strName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
        }

        public void Dispose()
        {
            m_Main.Close();
            m_Main.Dispose();
            Application.DoEvents();
        }

        public static main open(string[] args)
        {
            myutility.initializeEvaluation();
            settings.restore();
            main m = new main();
            m.m_Args = args;
            Program.m_MainForm = m;
            if (settings.m_strPlayer == "internal")
            {
                staticplayer.m_Player = new bassplayer();
            }
            else if (settings.m_strPlayer == "slim")
            {
                staticplayer.m_Player = new slimplayer();
            }
            else
            {
                staticplayer.m_Player = new mediaplayer();
            }
            m.Show();
            pump(300);
            return m;
        }

        /// <summary>
        /// Runs the UI thread's messages for about nMilliseconds, raising Idle as a message loop
        /// does when its queue is empty.
        /// </summary>
        public static void pump(int nMilliseconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < nMilliseconds)
            {
                Application.DoEvents();
                Application.RaiseIdle(EventArgs.Empty);
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps until bCondition holds or nMilliseconds have passed; returns whether it holds.
        /// </summary>
        public static bool waitFor(Func<bool> bCondition, int nMilliseconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!bCondition() && sw.ElapsedMilliseconds < nMilliseconds)
            {
                Application.DoEvents();
                Application.RaiseIdle(EventArgs.Empty);
                System.Threading.Thread.Sleep(10);
            }
            return bCondition();
        }

        public static void close(main m)
        {
            staticplayer.stopLoop();
            staticplayer.stop();
            m.Close();
            m.Dispose();
            Program.m_MainForm = null;
        }
    }
}
