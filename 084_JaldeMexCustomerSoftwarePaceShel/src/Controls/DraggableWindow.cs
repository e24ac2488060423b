using System.Windows;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Semi-transparent borderless window that follows the mouse during a drag, offset from the
    /// cursor by PositionMargin.
    /// </summary>
    public class DraggableWindow : Window
    {
        private const int PositionMargin = 20;


        private readonly Window parentWindow;
        private readonly UIElement parentControl;

        private bool isDragging;

        public bool IsDragging
        {
            get { return isDragging; }
        }

        public DraggableWindow(UIElement parentControl)
        {
            // The parent control must already be in a window's visual tree, otherwise parentWindow
            // is null and dragging throws.
            parentWindow = TreeHelper.FindVisualAncestor<Window>(parentControl);
            this.parentControl = parentControl;

            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Opacity = 0.7;
            ShowInTaskbar = false;
            Focusable = false;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        public void StartDrag()
        {
            isDragging = true;
            var mousePosition = Mouse.GetPosition(parentWindow);

            // Add elements position and margins.
            mousePosition.X += parentWindow.Left + PositionMargin;
            // Converts the cursor from window coordinates to screen coordinates: a cursor at
            // (100, 50) in a window at (200, 300) gives (320, 370).
            mousePosition.Y += parentWindow.Top + PositionMargin;

            Left = mousePosition.X;
            Top = mousePosition.Y;

            parentControl.DragOver += OnParentControlDragOver;
            parentWindow.CaptureMouse();
            Show();

            // The owner is set after Show and only once, so this window stays above its parent for
            // later drags.
            if (Owner == null)
            {
                Owner = parentWindow;
            }
        }

        public void StopDrag()
        {
            isDragging = false;
            ContainerElementViewControl.IsDragging = false;

            parentControl.DragOver -= OnParentControlDragOver;
            parentWindow.ReleaseMouseCapture();
            Hide();
        }

        private void OnParentControlDragOver(object sender, DragEventArgs e)
        {
            var mousePosition = e.GetPosition(parentWindow);
            var isMaximized = parentWindow.WindowState == WindowState.Maximized;

            // Outside the parent window's bounds the position is frozen on that axis, unless the
            // parent is maximized.
            if (isMaximized || (mousePosition.X > 0 && mousePosition.X < parentWindow.ActualWidth))
            {
                Left = (mousePosition.X + parentWindow.Left + PositionMargin);
            }

            if (isMaximized || (mousePosition.Y > 0 && mousePosition.Y < parentWindow.ActualHeight))
            {
                Top = (mousePosition.Y + parentWindow.Top + PositionMargin);
            }
        }
    }
}
