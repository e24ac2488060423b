using System;
using Theme.Unofficial.ViewBase;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Tools.Interop
{
    /// <summary>
    /// Window messages answered for borderless windows.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Answers WM_GETMINMAXINFO so that a maximized borderless window fills the work area of
        /// its monitor; the monitor code is the theme window's.
        /// </summary>
        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            ZallanexWindow.WmGetMinMaxInfo(hwnd, lParam);
        }

        /// <summary>
        /// The work area of the window's own monitor is used whether or not it is the primary one.
        /// </summary>
        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam, bool isPrimary)
        {
            WmGetMinMaxInfo(hwnd, lParam);
        }
    }
}
