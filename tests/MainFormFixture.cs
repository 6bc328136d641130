using System;
using System.Diagnostics;
using System.Windows.Forms;
using partydj.myclass;
using syvovio.myclass;

namespace partydj.tests
{
    /// <summary>
    /// The main form built as Program.Main builds it: evaluation, settings restored, the form, the
    /// player chosen by settings, shown.
    /// </summary>
    static class MainFormFixture
    {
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
