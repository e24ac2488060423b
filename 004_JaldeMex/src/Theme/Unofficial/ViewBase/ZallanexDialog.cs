using System.Windows;
using System.Windows.Controls;

namespace Theme.Unofficial.ViewBase
{
    /// <summary>
    /// Dialog window with a themed style whose title bar can be dragged to move the window.
    /// </summary>
    public class ZallanexDialog : Window
    {
        private Button _closeButton = null;
        private Label _windowTitle = null;

        public ZallanexDialog()
        {
            SetResourceReference(StyleProperty, "ZallanexDialogStyle");
            Loaded += OnWindowLoaded;
        }

        /// <summary>
        /// Template parts can only be found once the template is applied at load; a template
        /// without a title part simply has no drag handle.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            ControlTemplate templete = Template;
            _closeButton = templete.FindName("closeButton", this) as Button;
            _windowTitle = templete.FindName("windowTitle", this) as Label;

            if (_windowTitle != null)
            {
                _windowTitle.MouseDown += OnWindowTitleMouseDown;
            }
        }

        private void OnWindowTitleMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove must only be called while the left button is pressed, or it throws.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed) DragMove();
        }
    }
}
