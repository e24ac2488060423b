using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

using JaldeMex.CustomerSoftware.Pace.Shell.Tools.Interop;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Tools
{
    /// <summary>
    /// Class used to manage border-less Window.
    /// We use a specific RESIZE management because of problems of mapping images.
    /// WM_GETMINMAXINFO specify intervthe size of window during RESIZE event.
    /// Thius we hook windows WndProc event managed by Wpf.       
    /// </summary>
    public class BorderLessWindow : System.Windows.Window
    {
        public BorderLessWindow()
        {
            this.SourceInitialized += this.OnSourceInitialized;
            this.Loaded += BorderLessWindow_Loaded;

        }

        /// <summary>
        /// The minimum size is set on Loaded, after the window content has been applied.
        /// </summary>
        void BorderLessWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.MinHeight = 450;
            this.MinWidth = 320;
        }

        /// <summary>
        /// Hook Windows WndProc method. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSourceInitialized(object sender, EventArgs e)
        {
            // The handle exists only from SourceInitialized onward, so the hook is installed here
            // and not in the constructor.
            IntPtr handle = (new WindowInteropHelper(this)).Handle;

            HwndSource hwndSource = HwndSource.FromHwnd(handle);

            if (hwndSource != null)
                hwndSource.AddHook(this.WindowProc);

        }

        /// <summary>
        /// Overloading WndProc event.
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam,
                                  IntPtr lParam, ref bool handled)
        {
            // The screen is looked up on every message, even when the message is not
            // WM_GETMINMAXINFO.
            Screen currentScreen = Screen.FromHandle((new WindowInteropHelper(this)).Handle);

            switch (msg)
            {
                case (int)WM.WM_GETMINMAXINFO:
                    // WM_GETMINMAXINFO is answered from the monitor holding the window, so a
                    // maximised borderless window keeps its size within that screen. Marking it
                    // handled stops the default processing from overwriting the values.
                    NativeMethods.WmGetMinMaxInfo(hwnd, lParam, currentScreen.Primary);
                    handled = true;
                    break;
            }

            // Zero is returned for every message. Messages left unhandled still fall through to
            // the normal window processing.
            return IntPtr.Zero;
        }

    }
}
