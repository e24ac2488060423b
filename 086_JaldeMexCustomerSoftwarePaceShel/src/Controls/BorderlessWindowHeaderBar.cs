namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// The header of a window without system chrome: dragging it moves the window, and a
    /// double-click maximizes or restores it.
    /// </summary>
    public class BorderlessWindowHeaderBar : ContentControl
    {
        public BorderlessWindowHeaderBar()
        {
            // A transparent background makes the whole bar hit-testable.
            this.Background = Brushes.Transparent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Window window = Window.GetWindow(this);
            if (window == null)
            {
                return;
            }

            if (e.ClickCount == 2)
            {
                window.WindowState = window.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            }
            else
            {
                window.DragMove();
            }
        }
    }
}
