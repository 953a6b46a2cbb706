/*
 * Declares user32 window functions through P/Invoke. FindWindow looks up a top-level window by
 * class or title, IsIconic tells whether it is minimized, ShowWindow with SHOWWINDOW_RESTORE
 * restores it and SetForegroundWindow brings it forward.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraRix
{
    /// <summary>
    /// user32 entry points for bringing the running copy of a program to the front (GlobalConst).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// 9 is the Win32 SW_RESTORE value for nCmdShow.
        /// </summary>
        public const int SHOWWINDOW_RESTORE = 9;

        /// <summary>
        /// Unicode marshalling passes the strings as UTF-16 and binds to the wide entry point.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
