// Stand-in for ShellDll (Win32 declarations): only the constants the program uses.
namespace ShellDll
{
    /// <summary>
    /// Window messages the program sends and receives.
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// Sent by a second start (program.cs) to the running instance, which then adds and plays
        /// the path found on the clipboard.
        /// </summary>
        public const int WM_ADDSONG = 111;
    }
}
