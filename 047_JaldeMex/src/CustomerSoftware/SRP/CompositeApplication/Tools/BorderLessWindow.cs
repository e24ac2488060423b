using System;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Tools.Interop;
using System.Windows;
using System.Windows.Interop;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Tools
{
    public class BorderLessWindow : Pace.Shell.Controls.ShellWindow
    {

        public BorderLessWindow()
        {
            SourceInitialized += OnSourceInitialized;
            this.Loaded += new RoutedEventHandler(BorderLessWindow_Loaded);
        }

        void BorderLessWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Minimum size is applied on load so that it overrides values set by the base window
            // or its style.
            MinHeight = 450;
            MinWidth = 320;
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            var handle = new WindowInteropHelper(this).Handle;

            //Add our hook procedure so that we can respond to OS messages
            var source = HwndSource.FromHwnd(handle);
            if (source != null)
                source.AddHook(WindowProc);
        }

        /// <summary>
        /// Every message is passed on with a zero result; only the min/max size request is marked
        /// handled.
        /// </summary>
        IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            switch (msg)
            {
                case 0x0024: /* WM_GETMINMAXINFO */
                    // The maximized size and position are computed for the screen holding the
                    // window, so a borderless window does not cover the taskbar.
                    NativeMethods.WmGetMinMaxInfo(hwnd, lParam, screen.Primary);

                    handled = true;
                    break;
            }

            return IntPtr.Zero;
        }
    }
}
