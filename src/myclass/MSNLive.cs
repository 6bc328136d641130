/*
 * Publishes a status text to every open top-level window of class MsnMsgrUIManager by sending it a
 * WM_COPYDATA message. Each public method builds one payload string, copies it to unmanaged memory
 * through VarPtr, and points the shared theData field at that copy. It then walks all matching
 * windows with FindWindowEx and sends each one the same block. The block is freed only after the
 * walk has ended. removeMSNMessage sends a fixed payload, and the setters splice the caller's text
 * into a fixed template for their category.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace partydj.myclass
{
    class MSNLive
    {
        /// <summary>
        /// Window handles are passed as int, and lParam is marshalled as a pointer to the caller's
        /// COPYDATASTRUCT.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(int Hwnd, int wMsg, int wParam, ref COPYDATASTRUCT lParam);
        [DllImport("user32", EntryPoint = "FindWindowA")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32", EntryPoint = "FindWindowExA")]
        private static extern int FindWindowExA(int hWnd1, int hWnd2, string lpsz1, string lpsz2);

        /// <summary>
        /// Where user32 has no FindWindowExA (not on Windows), no messenger window is found.
        /// </summary>
        private static int FindWindowEx(int hWnd1, int hWnd2, string lpsz1, string lpsz2)
        {
            try
            {
                return FindWindowExA(hWnd1, hWnd2, lpsz1, lpsz2);
            }
            catch (EntryPointNotFoundException)
            {
                return 0;
            }
            catch (DllNotFoundException)
            {
                return 0;
            }
        }
        /// <summary>
        /// Standard Win32 message number for WM_COPYDATA.
        /// </summary>
        private const short WM_COPYDATA = 0X4A;

        /// <summary>
        /// Field order matches the Win32 COPYDATASTRUCT: a caller-chosen tag, a byte count, and a
        /// pointer to the bytes.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// Shared by every sender method; each call overwrites all three fields before sending.
        /// </summary>
        public COPYDATASTRUCT theData;

        public void removeMSNMessage()
        {
            string message;
            int wind = 0;

            // The doubled backslashes are literal backslash characters in the text; only the final
            // "\0" appended here is a real NUL character.
            message = "\\0Music\\00\\0{0} - {1}\\0\\0\\0\\0WMContentID\\0" + "\0";
            theData.dwData = (IntPtr)1351;
            theData.lpData = VarPtr(message);
            // The text is sent as UTF-16, so the byte count is two per char, trailing NUL
            // included; a 40-char payload gives 80.
            theData.cbData = message.Length * 2;
            do
            {
                // Passing the previous handle as the child-after argument returns the next
                // matching top-level window, and 0 ends the walk.
                wind = FindWindowEx(0, wind, "MsnMsgrUIManager", null);
                if (wind > 0)
                {
                    SendMessage(wind, WM_COPYDATA, 0, ref theData);
                }
            }
            while (wind != 0);
            // SendMessage blocks until each receiver has handled the message, so the block is no
            // longer read when it is freed here.
            Marshal.FreeHGlobal(theData.lpData);

        }

        public void setMSNMusic(string message)
        {
            string theSongName;
            int wind = 0;

            // The caller's text goes unescaped between the fixed segments; an empty message still
            // yields a well-formed payload.
            theSongName = "\\0Music\\01\\0{0}\\0" + message + "\\0\\0\\0WMContentID\\0" + "\0";
            theData.dwData = (IntPtr)1351;
            theData.lpData = VarPtr(theSongName);
            theData.cbData = theSongName.Length * 2;
            do
            {
                wind = FindWindowEx(0, wind, "MsnMsgrUIManager", null);
                if (wind > 0)
                {
                    SendMessage(wind, WM_COPYDATA, 0, ref theData);
                }
            }
            while (wind != 0);
            Marshal.FreeHGlobal(theData.lpData);

        }

        public void setMSNGame(string message)
        {
            string theSongName;
            int wind = 0;

            theSongName = "\\0Games\\01\\0{0}\\0" + message + "\\0\\0\\0WMContentID\\0" + "\0";
            theData.dwData = (IntPtr)1351;
            theData.lpData = VarPtr(theSongName);
            theData.cbData = theSongName.Length * 2;
            do
            {
                wind = FindWindowEx(0, wind, "MsnMsgrUIManager", null);
                if (wind > 0)
                {
                    SendMessage(wind, WM_COPYDATA, 0, ref theData);
                }
            }
            while (wind != 0);
            Marshal.FreeHGlobal(theData.lpData);
        }

        public void setMSNOffice(string message)
        {
            string theSongName;
            int wind = 0;

            theSongName = "\\0Office\\01\\0{0}\\0" + message + "\\0\\0\\0WMContentID\\0" + "\0";
            theData.dwData = (IntPtr)1351;
            theData.lpData = VarPtr(theSongName);
            theData.cbData = theSongName.Length * 2;
            do
            {
                wind = FindWindowEx(0, wind, "MsnMsgrUIManager", null);
                if (wind > 0)
                {
                    SendMessage(wind, WM_COPYDATA, 0, ref theData);
                }
            }
            while (wind != 0);
            Marshal.FreeHGlobal(theData.lpData);
        }

        /// <summary>
        /// Returns the address of an unmanaged UTF-16 copy of the text, which the collector neither
        /// moves nor reclaims; the caller frees it with Marshal.FreeHGlobal after sending.
        /// </summary>
        public IntPtr VarPtr(string e)
        {
            return Marshal.StringToHGlobalUni(e);
        }

    }
}
