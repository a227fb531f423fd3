/*
 * Window helpers that size a window as a fraction of the screen under the mouse cursor, set a
 * Win32 owner from a handle value, and bring a window to the front.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ZALLATRA.UI.Utils
{
    public static class WindowUtils
    {
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        public static void SetPositionAndSizes(this Window window, double scaleFactor, WindowStartupLocation windowStartupLocation = WindowStartupLocation.CenterScreen)
        {
            SetPositionAndSizes(window, scaleFactor, scaleFactor, windowStartupLocation);
        }

        public static void SetPositionAndSizes(this Window window, double heightScaleFactor, double widthScaleFactor, WindowStartupLocation windowStartupLocation = WindowStartupLocation.CenterScreen)
        {
            using System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);

            // Converts physical pixels to WPF device-independent units using the system's
            // horizontal DPI, which also scales the height.
            float dpiScale = graphics.DpiX / 96;

            System.Windows.Forms.Screen screen = GetScreen();

            window.WindowStartupLocation = windowStartupLocation;
            // Example: a 1920x1080 screen at 144 DPI gives dpiScale 1.5, so a factor of 0.5 makes
            // the window 640 wide and 360 high. Only the startup location is set, not Left or Top.
            window.Height = screen.Bounds.Height * heightScaleFactor / dpiScale;
            window.Width = screen.Bounds.Width * widthScaleFactor / dpiScale;
        }

        public static System.Windows.Forms.Screen GetScreen()
        {
            return System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Cursor.Position);
        }

        public static void SetOwner(this Window window, IntPtr ownerHandle)
        {
            WindowInteropHelper wih = new WindowInteropHelper(window);
            wih.Owner = ownerHandle;
        }

        public static void SetOwner(this Window window, string windowHandle)
        {
            // The string overload reads a decimal integer handle. Blank or unparseable text leaves
            // the owner unchanged.
            if (string.IsNullOrWhiteSpace(windowHandle) || !int.TryParse(windowHandle, out int windowHandleInt))
            {
                return;
            }

            WindowInteropHelper wih = new WindowInteropHelper(window);
            wih.Owner = new IntPtr(windowHandleInt);
        }

        private static void ActivateWindow(Window window)
        {
            try
            {
                if (!window.IsVisible) window.Show();
                if (window.WindowState == WindowState.Minimized) window.WindowState = WindowState.Normal;
                window.Activate();
                // Turning Topmost on and straight back off lifts the window above others without
                // leaving it pinned on top.
                window.Topmost = true;
                window.Topmost = false;
                window.Focus();
            }
            catch (Exception)
            {

            }
        }
    }
}
