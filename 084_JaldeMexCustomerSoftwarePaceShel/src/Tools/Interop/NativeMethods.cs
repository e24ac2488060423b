/*
 * Keeps the WM_GETMINMAXINFO message number and two obsolete WmGetMinMaxInfo overloads that pass a
 * window handle and message lParam on to the ShellToolkit version.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools.Interop
{
    public static class NativeMethods
    {
        /// <summary>The message Windows sends to ask a window for its maximized size and position.</summary>
        public const int WM_GETMINMAXINFO = 0x0024;

        [Obsolete("Moved. Use method in ShellToolkit.Tools.Interop.NativeMethods class instead")]
        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam, bool isPrimary)
        {
            // Both overloads make this same call, so the isPrimary value never changes the
            // outcome.
            ShellToolkit.Tools.Interop.NativeMethods.WmGetMinMaxInfo(hwnd, lParam);
        }

        [Obsolete("Moved. Use method in ShellToolkit.Tools.Interop.NativeMethods class instead")]
        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            ShellToolkit.Tools.Interop.NativeMethods.WmGetMinMaxInfo(hwnd, lParam);
        }
    }
}
