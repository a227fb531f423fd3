/*
 * Keeps at most one open window per window type and places the cable tray and mounting system
 * windows next to each other. ShowWindow either restores the existing instance or builds a new
 * one. It prefers a constructor taking a Context, owns the window by the process main window,
 * shows it, records it in a static dictionary and then lets a callback position it. Each window
 * removes itself on close, so a later call creates a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using ZALLATRA.Logic.Model;
using ZALLATRA.UI.Utils;

namespace ZALLATRA.UI.Windows
{
    public static class AppWindows
    {
        private const int DefaultTopMargin = 200;
        /// <summary>
        /// Keyed by concrete window type; an entry lives from registration until that window's
        /// Closed event.
        /// </summary>
        private static readonly Dictionary<Type, Window> Windows = new Dictionary<Type, Window>();
        private static readonly Type CreateCableTrayWindowType = typeof(CreateCableTrayWindow);
        private static readonly Type MountingSystemWindowType = typeof(MountingSystemWindow);
        
        public static void ShowCreateCableTrayWindow(Context context)
        {
            ShowWindow<CreateCableTrayWindow>(
                context, 
                (screen, createCableTrayWindow) =>
                {
                    if (Windows.TryGetValue(MountingSystemWindowType, out Window mountingSystemWindow))
                    {
                        createCableTrayWindow.Left = mountingSystemWindow.Left;

                        // Space above the mounting system window on this screen. For example,
                        // screen Y 0, Top 500 and new Height 300 give 500, which beats both 300
                        // and 200, so the new window sits directly above at Top 200. Otherwise it
                        // goes directly below.
                        double freeSpace = mountingSystemWindow.Top - screen.Bounds.Y;
                        if (freeSpace > createCableTrayWindow.Height && freeSpace > DefaultTopMargin)
                        {
                            createCableTrayWindow.Top =
                                mountingSystemWindow.Top - createCableTrayWindow.Height;
                        }
                        else
                        {
                            createCableTrayWindow.Top =
                                mountingSystemWindow.Top + mountingSystemWindow.Height;
                        }
                    }
                    else
                    {
                        SetDefaultPosition(createCableTrayWindow, screen);
                    }
                });
        }
        
        public static void ShowMountingSystemWindow(Context context)
        {
            ShowWindow<MountingSystemWindow>(
                context, 
                (screen, mountingSystemWindow) =>
                {
                    if (Windows.TryGetValue(CreateCableTrayWindowType, out Window createCableTrayWindow))
                    {
                        mountingSystemWindow.Left = createCableTrayWindow.Left;
                        
                        // The new window's bottom is measured from the screen's top. For example,
                        // screen Y 0 and height 1080 with tray Top 600 and Height 300 and new
                        // Height 300 give 1200, which is not below 1080. So it goes above at Top
                        // 300.
                        if (createCableTrayWindow.Top + createCableTrayWindow.Height + mountingSystemWindow.Height - screen.Bounds.Y < screen.Bounds.Height)
                        {
                            mountingSystemWindow.Top = 
                                createCableTrayWindow.Top + createCableTrayWindow.Height;
                        }
                        else
                        {
                            mountingSystemWindow.Top = 
                                createCableTrayWindow.Top - mountingSystemWindow.Height;
                        }
                    }
                    else
                    {
                        SetDefaultPosition(mountingSystemWindow, screen);
                    }
                });
        }
        
        public static void ShowQuantitiesWindow(Context context)
        {
            ShowWindow<QuantitiesWindow>(context);
        }
        
        private static void SetDefaultPosition(Window window, System.Windows.Forms.Screen screen)
        {
            // For example, screen X 0, width 1920 and window width 600 give Left 660.
            window.Left = screen.Bounds.X + (screen.Bounds.Width - window.Width) / 2;
            window.Top = screen.Bounds.Y + DefaultTopMargin;
        }
        
        private static void ShowWindow<TWindow>(Context context, Action<System.Windows.Forms.Screen, TWindow> newWindowCallback = null) where TWindow: Window, new()
        {
            Type windowType = typeof(TWindow);
            // A repeat request for an open type creates nothing; it restores a minimized window,
            // brings it forward and skips the positioning callback.
            if (Windows.TryGetValue(windowType, out Window window))
            {
                window.WindowState = WindowState.Normal;
                window.Activate();
                return;
            }
            
            System.Windows.Forms.Screen screen = WindowUtils.GetScreen();

            System.Reflection.ConstructorInfo ctor = windowType.GetConstructor(new[] {typeof(Context)});
            // Types without a (Context) constructor are built with new() and never receive the
            // context.
            TWindow newWindow = ctor != null ? (TWindow) ctor.Invoke(new object[] {context}) : new TWindow();
        
            newWindow.Closed += (_, _) => Windows.Remove(windowType);
            WindowUtils.SetOwner(newWindow, Process.GetCurrentProcess().MainWindowHandle.ToString());
            newWindow.Show();
            
            Windows.Add(windowType, newWindow);
            
            // Runs after Show and after registration, so positions are set on an already visible
            // window.
            newWindowCallback?.Invoke(screen, newWindow);
        }
    }
}
