using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Runtime.InteropServices;

namespace Theme.Unofficial.ViewBase
{
    /// <summary>
    /// Borderless main window: the template provides the caption buttons, a draggable title and
    /// eight resize thumbs, and a message hook keeps maximize within the monitor's work area.
    /// </summary>
    public class ZallanexWindow : Window
    {
        private Button _minimizeButton = null;
        private Button _maximizeButton = null;
        private Button _closeButton = null;
        private Label _windowTitle = null;
        private Thumb _leftTopThumb = null;
        private Thumb _rightTopThumb = null;
        private Thumb _leftBottomThumb = null;
        private Thumb _rightBottomThumb = null;
        private Thumb _leftThumb = null;
        private Thumb _rightThumb = null;
        private Thumb _bottomThumb = null;
        private Thumb _topThumb = null;

        [DllImport("user32")]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

        [DllImport("User32")]
        internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        public ZallanexWindow()
        {
            SetResourceReference(StyleProperty, "ZallanexWindowStyle");
            Loaded += OnWindowLoaded;
            // The hook needs a window handle, which exists from SourceInitialized on and not yet
            // in the constructor.
            SourceInitialized += OnSourceInitialized;
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            System.Windows.Interop.HwndSource.FromHwnd(handle).AddHook(WindowProc);
        }

        /// <summary>
        /// Each template part is optional; a missing one only leaves its action unwired.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            ControlTemplate templete = Template;
            _minimizeButton = templete.FindName("minimizeButton", this) as Button;
            _maximizeButton = templete.FindName("maximizeButton", this) as Button;
            _closeButton = templete.FindName("closeButton", this) as Button;
            _windowTitle = templete.FindName("windowTitle", this) as Label;
            _leftThumb = templete.FindName("leftThumb", this) as Thumb;
            _topThumb = templete.FindName("topThumb", this) as Thumb;
            _rightThumb = templete.FindName("rightThumb", this) as Thumb;
            _bottomThumb = templete.FindName("bottomThumb", this) as Thumb;
            _leftTopThumb = templete.FindName("leftTopThumb", this) as Thumb;
            _rightTopThumb = templete.FindName("rightTopThumb", this) as Thumb;
            _leftBottomThumb = templete.FindName("leftBottomThumb", this) as Thumb;
            _rightBottomThumb = templete.FindName("rightBottomThumb", this) as Thumb;

            if (_minimizeButton != null)
            {
                _minimizeButton.Click += OnWindowMinimize;
            }
            if (_maximizeButton != null)
            {
                _maximizeButton.Click += OnWindowMaximize;
            }
            if (_closeButton != null)
            {
                _closeButton.Click += OnWindowClose;
            }
            if (_windowTitle != null)
            {
                _windowTitle.MouseDown += OnWindowTitleMouseDown;
                _windowTitle.MouseDoubleClick += OnWindowTitleMouseDoubleClick;
            }
            if (_leftThumb != null)
            {
                _leftThumb.DragDelta += LeftDragDelta;
            }
            if (_topThumb != null)
            {
                _topThumb.DragDelta += TopDragDelta;
            }
            if (_rightThumb != null)
            {
                _rightThumb.DragDelta += RightDragDelta;
            }
            if (_bottomThumb != null)
            {
                _bottomThumb.DragDelta += BottomDragDelta;
            }
            if (_leftTopThumb != null)
            {
                _leftTopThumb.DragDelta += LeftTopDragDelta;
            }
            if (_rightTopThumb != null)
            {
                _rightTopThumb.DragDelta += RightTopDragDelta;
            }
            if (_leftBottomThumb != null)
            {
                _leftBottomThumb.DragDelta += LeftBottomDragDelta;
            }
            if (_rightBottomThumb != null)
            {
                _rightBottomThumb.DragDelta += RightBottomDragDelta;
            }
        }

        /// <summary>
        /// Dragging the left edge moves Left and changes Width in opposite directions so the right
        /// edge stays put.
        /// </summary>
        private void LeftDragDelta(object sender, DragDeltaEventArgs e)
        {
            double width = Width;
            double left = Left;

            width -= e.HorizontalChange;
            left += e.HorizontalChange;

            // Clamped to MinWidth, the left edge is pulled back by the shortfall so the right edge
            // does not move. Example: Left 100, Width 300, MinWidth 250, drag +80 gives width 220
            // and left 180; Width becomes 250 and Left 180 + (220 - 250) = 150, so the right edge
            // stays at 400.
            if (width < MinWidth)
            {
                Width = MinWidth;
                Left = left + (width - Width);
            }
            else
            {
                Width = width;
                Left = left;
            }
        }

        private void TopDragDelta(object sender, DragDeltaEventArgs e)
        {
            double height = Height;
            double top = Top;

            height -= e.VerticalChange;
            top += e.VerticalChange;

            // Same clamp as the left edge, applied to the top: the bottom edge stays fixed when
            // MinHeight is reached.
            if (height < MinHeight)
            {
                Height = MinHeight;
                Top = top + (height - Height);
            }
            else
            {
                Height = height;
                Top = top;
            }
        }

        /// <summary>
        /// The left edge stays fixed, so only Width changes, clamped at MinWidth.
        /// </summary>
        private void RightDragDelta(object sender, DragDeltaEventArgs e)
        {
            double width = Width;

            width += e.HorizontalChange;

            if (width < MinWidth)
            {
                Width = MinWidth;
            }
            else
            {
                Width = width;
            }
        }

        private void BottomDragDelta(object sender, DragDeltaEventArgs e)
        {
            double height = Height;

            height += e.VerticalChange;

            if (height < MinHeight)
            {
                Height = MinHeight;
            }
            else
            {
                Height = height;
            }
        }

        /// <summary>
        /// Corner resize combines the left-edge and top-edge rules; each axis is clamped on its
        /// own.
        /// </summary>
        private void LeftTopDragDelta(object sender, DragDeltaEventArgs e)
        {
            double width = Width;
            double height = Height;
            double left = Left;
            double top = Top;

            width -= e.HorizontalChange;
            left += e.HorizontalChange;
            height -= e.VerticalChange;
            top += e.VerticalChange;

            if (width < MinWidth)
            {
                Width = MinWidth;
                Left = left + (width - Width);
            }
            else
            {
                Width = width;
                Left = left;
            }
            if (height < MinHeight)
            {
                Height = MinHeight;
                Top = top + (height - Height);
            }
            else
            {
                Height = height;
                Top = top;
            }
        }

        /// <summary>
        /// Combines the right-edge rule for width with the top-edge rule for height and Top.
        /// </summary>
        private void RightTopDragDelta(object sender, DragDeltaEventArgs e)
        {
            double width = Width;
            double height = Height;
            double top = Top;

            width += e.HorizontalChange;
            height -= e.VerticalChange;
            top += e.VerticalChange;

            if (width < MinWidth)
            {
                Width = MinWidth;
            }
            else
            {
                Width = width;
            }
            if (height < MinHeight)
            {
                Height = MinHeight;
                Top = top + (height - Height);
            }
            else
            {
                Height = height;
                Top = top;
            }
        }

        /// <summary>
        /// Combines the left-edge rule for width and Left with the bottom-edge rule for height.
        /// </summary>
        private void LeftBottomDragDelta(object sender, DragDeltaEventArgs e)
        {
            double width = Width;
            double height = Height;
            double left = Left;

            width -= e.HorizontalChange;
            left += e.HorizontalChange;
            height += e.VerticalChange;

            if (width < MinWidth)
            {
                Width = MinWidth;
                Left = left + (width - Width);
            }
            else
            {
                Width = width;
                Left = left;
            }

            if (height < MinHeight)
            {
                Height = MinHeight;
            }
            else
            {
                Height = height;
            }
        }

        /// <summary>
        /// Only the size changes because the top-left corner stays put.
        /// </summary>
        private void RightBottomDragDelta(object sender, DragDeltaEventArgs e)
        {
            double width = Width;
            double height = Height;

            height += e.VerticalChange;
            width += e.HorizontalChange;

            if (width < MinWidth)
            {
                Width = MinWidth;
            }
            else
            {
                Width = width;
            }
            if (height < MinHeight)
            {
                Height = MinHeight;
            }
            else
            {
                Height = height;
            }
        }

        private void OnWindowClose(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnWindowMaximize(object sender, RoutedEventArgs e)
        {
            // Maximizing from Minimized is never reached here because the button cannot be clicked
            // while minimized; any non-Normal state goes back to Normal.
            WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
        }

        private void OnWindowMinimize(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void OnWindowTitleMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed) DragMove();
        }

        private void OnWindowTitleMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
        }

        /// <summary>
        /// Static hook: it uses only the handle and message data and no state of the window
        /// instance.
        /// </summary>
        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0024:    // WM_GETMINMAXINFO
                    WmGetMinMaxInfo(hwnd, lParam);
                    // Marking it handled stops default processing from replacing the adjusted
                    // values.
                    handled = true;
                    break;
            }

            // Zero is the result expected for a processed WM_GETMINMAXINFO.
            return (IntPtr)0;
        }

        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));


            // MONITOR_DEFAULTTONEAREST: a window off every screen still gets the nearest monitor,
            // not a null handle.
            const int MonitorDefaulttonearest = 0x00000002;
            IntPtr monitor = MonitorFromWindow(hwnd, MonitorDefaulttonearest);

            if (monitor != IntPtr.Zero)
            {
                MONITORINFO monitorInfo = new MONITORINFO();
                // Its return value is ignored; on failure the rectangles stay zero and the
                // maximize size becomes 0 by 0.
                GetMonitorInfo(monitor, monitorInfo);
                RECT rcWorkArea = monitorInfo.rcWork;
                RECT rcMonitorArea = monitorInfo.rcMonitor;

                // ptMaxPosition is relative to the monitor, so it is the work area's offset from
                // the monitor origin. Example: a taskbar 40 high on top gives y = 40.
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                // The maximized size is the work area, so a maximized borderless window does not
                // cover the taskbar. Example: a 1920 by 1080 monitor with that taskbar gives 1920
                // by 1040.
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
            }

            // Writes the changed structure back into the caller's buffer, which is how the message
            // returns its answer.
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public static readonly RECT Empty = new RECT();

            public int Width
            {
                // Width is absolute, but Height is not, so an inverted rectangle gives a negative
                // Height.
                get { return Math.Abs(right - left); }
            }
            public int Height
            {
                get { return bottom - top; }
            }

            public RECT(int left, int top, int right, int bottom)
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }

            public RECT(RECT rcSrc)
            {
                left = rcSrc.left;
                top = rcSrc.top;
                right = rcSrc.right;
                bottom = rcSrc.bottom;
            }

            public bool IsEmpty
            {
                get
                {
                    // Any zero or inverted extent on either axis counts as empty.
                    return left >= right || top >= bottom;
                }
            }

            public override string ToString()
            {
                // Empty is the all-zero rectangle, so any zero rectangle prints as empty.
                if (this == Empty)
                {
                    return "RECT {Empty}";
                }
                return "RECT { left : " + left + " / top : " + top + " / right : " + right + " / bottom : " + bottom + " }";
            }

            public override bool Equals(object obj)
            {
                if (!(obj is RECT)) return false;
                return (this == (RECT)obj);
            }

            public override int GetHashCode()
            {
                // A plain sum, so rectangles with the same total hash alike; Equals still tells
                // them apart.
                return left.GetHashCode() + top.GetHashCode() + right.GetHashCode() + bottom.GetHashCode();
            }

            public static bool operator ==(RECT rect1, RECT rect2)
            {
                return (rect1.left == rect2.left && rect1.top == rect2.top && rect1.right == rect2.right && rect1.bottom == rect2.bottom);
            }

            public static bool operator !=(RECT rect1, RECT rect2)
            {
                return !(rect1 == rect2);
            }
        }

        /// <summary>
        /// A class, not a struct, so it goes to GetMonitorInfo by reference and the native call can
        /// fill it in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class MONITORINFO
        {
            /// <summary>
            /// The native call reads cbSize to know the layout, so it must match the marshalled
            /// size.
            /// </summary>
            public Int32 cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            public RECT rcMonitor = new RECT();
            public RECT rcWork = new RECT();
            public int dwFlags = 0;
        }

        /// <summary>
        /// Field order must follow the native MINMAXINFO layout for the marshalling in
        /// WmGetMinMaxInfo to read and write the right fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        };
    }
}
