using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using QuateRel.Utils.FlashWindowUtils;

namespace QuateRel.Utils
{
    /// <summary>
    /// Flashes the game's window on the taskbar to draw the player back. Only Windows can flash a
    /// window; on any other system every call does nothing and returns false.
    /// </summary>
    public class FlashWindow : IFlashWindow
    {
        // FLASHWINFO flags: flash caption and taskbar button, keep flashing until the window comes
        // to the foreground, or stop.
        private const uint FlashAll = 3;
        private const uint FlashUntilForeground = 12;
        private const uint FlashStop = 0;

        private FlashWindow()
        {
        }

        public static IFlashWindow Instance { get; } = new FlashWindow();

        /// <summary>
        /// Flashes until the window comes to the foreground.
        /// </summary>
        public bool Flash()
        {
            return Call(FlashAll | FlashUntilForeground, uint.MaxValue);
        }

        public bool Flash(uint count)
        {
            return Call(FlashAll, count);
        }

        /// <summary>
        /// Flashes until Stop is called.
        /// </summary>
        public bool Start()
        {
            return Call(FlashAll, uint.MaxValue);
        }

        public bool Stop()
        {
            return Call(FlashStop, 0);
        }

        private static bool Call(uint flags, uint count)
        {
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }

            var windowHandle = Process.GetCurrentProcess().MainWindowHandle;
            if (windowHandle == IntPtr.Zero)
            {
                return false;
            }

            var info = new FlashWindowInfo
            {
                Size = (uint)Marshal.SizeOf<FlashWindowInfo>(),
                WindowHandle = windowHandle,
                Flags = flags,
                Count = count,
                Timeout = 0,
            };
            return FlashWindowEx(ref info);
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FlashWindowEx(ref FlashWindowInfo info);

        [StructLayout(LayoutKind.Sequential)]
        private struct FlashWindowInfo
        {
            public uint Size;
            public IntPtr WindowHandle;
            public uint Flags;
            public uint Count;
            public uint Timeout;
        }
    }
}
