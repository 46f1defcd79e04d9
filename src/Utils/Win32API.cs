using System;
using System.Runtime.InteropServices;

namespace QuateRel.Utils
{
    /// <summary>
    /// Calls into the Windows user interface library. On any other system every call does nothing:
    /// GetActiveWindow returns a null handle and ShowWindow returns false.
    /// </summary>
    public static class Win32API
    {
        public static IntPtr GetActiveWindow()
        {
            return OperatingSystem.IsWindows() ? NativeGetActiveWindow() : IntPtr.Zero;
        }

        /// <summary>
        /// Shows, hides or resizes the window; command 0 hides it. Returns whether the window was
        /// visible before the call.
        /// </summary>
        public static bool ShowWindow(IntPtr windowHandle, int command)
        {
            return OperatingSystem.IsWindows() && windowHandle != IntPtr.Zero && NativeShowWindow(windowHandle, command);
        }

        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        private static extern IntPtr NativeGetActiveWindow();

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool NativeShowWindow(IntPtr windowHandle, int command);
    }
}
