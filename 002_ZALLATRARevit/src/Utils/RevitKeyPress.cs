using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZALLATRA.Revit.Utils
{
    /// <summary>
    /// Posts key presses to Revit's main window, as if the user pressed them.
    /// </summary>
    public static class RevitKeyPress
    {
        private const uint WM_KEYDOWN = 0x0100;
        private const uint WM_KEYUP = 0x0101;

        /// <summary>
        /// Windows virtual-key codes.
        /// </summary>
        public enum Keys
        {
            Esc = 0x1B
        }

        /// <summary>
        /// Posts the key count times. Only Windows has the window to post to; elsewhere nothing is sent.
        /// </summary>
        public static void Post(Keys key, int count)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;

            var handle = Process.GetCurrentProcess().MainWindowHandle;

            for (var i = 0; i < count; i++)
            {
                PostMessage(handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
                PostMessage(handle, WM_KEYUP, (IntPtr)key, IntPtr.Zero);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    }
}
