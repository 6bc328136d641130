using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

using partydj.myclass;
using syvovio.myclass;

namespace partydj
{
    static class Program
    {
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, // handle to destination window 
          uint Msg,        // message 
          int wParam,      // first message parameter 
          int lParam       // second message parameter 
        );

        public static main m_MainForm=null;

        public static string m_strVersion = "9.3.0.1";
        public static Guid m_UID = Guid.NewGuid();
        public static long m_lNumberOfConnections = 5;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            // UI-thread exceptions go to a handler that does nothing, so the application keeps
            // running after them.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.DoEvents();

            //Create global stuff
            main m_main=null;

            //Initialize components
            myutility.initializeEvaluation();
            // Registration happens before any player is created, because bassplayer may be chosen
            // below.
            Un4seen.Bass.BassNet.Registration("registration@example.com", "BASS_REGISTRATION_KEY");
            SharePodLib.SharePod.SetLicence("Example Licensee", "SHAREPOD_LICENCE_KEY");

            Process p;

            //When argument sent, check if partydj is already running and send the parameter to
            //that instance
            if (Args.Length > 0)
            {
                p = getRunningInstance();
                if(p!=null)
                {
                    Clipboard.SetData("stringbajo", Args[0]);
                    SendMessage((int)p.MainWindowHandle, ShellDll.Win32.WM_ADDSONG, 0, 0);
                    return;
                }
                // Under Mono the running instance is not found by name and there is no user32: the
                // path goes over the pipe that instance reads.
                if (main.sendAddSong(Args[0]))
                {
                    return;
                }

            }

            //Restore settings
            settings.restore();

            //Create and run window
            m_main = new main();
            m_main.m_Args = Args;
            Program.m_MainForm = m_main;

            // An unrecognised player setting builds mediaplayer and stores "mediaplayer" in the
            // settings, so the next start picks the same player.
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
                settings.m_strPlayer = "mediaplayer";
            }

            staticplayer.setVolume(settings.getVolume());

            //Get usualEqualizer values
            System.Collections.ArrayList values = new System.Collections.ArrayList();
            settings.restoreEqualizerValues(ref values);
            // An empty list leaves the player's equalizer untouched.
            if (values.Count > 0)
            {
                staticplayer.setEqualizer(values);
            }

            Application.Run(m_main);
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Returns the first other process with the same name, or null when this is the only one.
        /// </summary>
        public static Process getRunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                    return process;
            }
            return null;
        }
    }
}
