using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Theme.Unofficial.ViewBase
{
    /// <summary>
    /// Themed replacement for the system message box: message and caption are resource keys, the
    /// chosen button comes back as a MessageBoxResult, and the parts are wired from the template
    /// once it has loaded.
    /// </summary>
    public class ZallanexMessageBox : Window
    {
        private Button _closeButton = null;
        private Border _icon = null;
        private TextBlock _text = null;
        private Button _button1 = null;
        private Button _button2 = null;
        private Button _button3 = null;
        private Label _windowTitle = null;
        private MessageBoxButton _buttons = MessageBoxButton.OK;
        private MessageBoxImage _imge = MessageBoxImage.None;
        private string _message = "";
        private string _title = "";

        public ZallanexMessageBox()
        {
            // A resource reference, not a direct lookup, so the style is resolved from the
            // resources in scope and follows a theme change.
            SetResourceReference(StyleProperty, "ZallanexMessageBoxStyle");
            Loaded += OnWindowLoaded;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        
        public ZallanexMessageBox(string msg): this()
        {
           
            try
            {
                // The message is a resource key; a found resource that is not a string gives null
                // here.
                _message = FindResource(msg) as string;
            }
            catch (ResourceReferenceKeyNotFoundException e)
            {
                // With no resource under that key, the key itself is shown as the message text.
                _message = e.Key as string;
            }
        }
        
        public ZallanexMessageBox(string msg, string title): this(msg)
        {
            try
            {
                // The caption follows the same rule as the message: resource value if found,
                // otherwise the key as given.
                _title = FindResource(title) as string;
            }
            catch (ResourceReferenceKeyNotFoundException e)
            {
                _title = e.Key as string;
            }
        }
        
        public ZallanexMessageBox(string msg, string title, MessageBoxButton buttons): this(msg, title)
        {
            _buttons = buttons;
        }
        
        public ZallanexMessageBox(string msg, string title, MessageBoxButton buttons, MessageBoxImage icon): this(msg, title, buttons)
        {
            _imge = icon;
        }

        /// <summary>
        /// Blocks until the window closes, then returns whatever Result the last button click or
        /// the default left in place.
        /// </summary>
        public MessageBoxResult Popup()
        {
            ShowDialog();
            return Result;
        }

        public static MessageBoxResult Show(string msg)
        {
            return new ZallanexMessageBox(msg).Popup();
        }
        
        public static MessageBoxResult Show(string msg, string title)
        {
            return new ZallanexMessageBox(msg, title).Popup();
        }
        
        public static MessageBoxResult Show(string msg, string title, MessageBoxButton buttons)
        {
            return new ZallanexMessageBox(msg, title, buttons).Popup();
        }
        
        public static MessageBoxResult Show(string msg, string title, MessageBoxButton buttons, MessageBoxImage icon)
        {
            return new ZallanexMessageBox(msg, title, buttons, icon).Popup();
        }
        
        /// <summary>
        /// Set to a default when the window loads and overwritten by each button click; closing
        /// with no button click returns that default.
        /// </summary>
        public MessageBoxResult Result { set; get; }

        /// <summary>
        /// Template parts only exist after the template is applied, so they are looked up here
        /// rather than in the constructor.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            _closeButton = Template.FindName("closeButton", this) as Button;
            _windowTitle = Template.FindName("windowTitle", this) as Label;
            _text = Template.FindName("text", this) as TextBlock;
            _icon = Template.FindName("icon", this) as Border;
            _button1 = Template.FindName("button1", this) as Button;
            _button2 = Template.FindName("button2", this) as Button;
            _button3 = Template.FindName("button3", this) as Button;

            if (_windowTitle != null)
            {
                _windowTitle.MouseDown += OnWindowTitleMouseDown;
            }
            if (_button1 != null)
            {
                _button1.Click += _button1_Click;
            }
            if (_button2 != null)
            {
                _button2.Click += _button2_Click;
            }
            if (_button3 != null)
            {
                _button3.Click += _button3_Click;
            }
            
            Title = _title;

            // The icon and button parts are used without a null check, so the template must supply
            // "icon", "text" and "button1" to "button3".
            if (_imge == MessageBoxImage.Asterisk)
            {
                _icon.SetResourceReference(Border.BackgroundProperty, "SEShape_StatusColorS_Information");
            }
            else if (_imge == MessageBoxImage.Question)
            {
                _icon.SetResourceReference(Border.BackgroundProperty, "SEShape_StatusColorS_Question");
            }
            else if (_imge == MessageBoxImage.Stop)
            {
                _icon.SetResourceReference(Border.BackgroundProperty, "SEShape_StatusColorS_Stop");
            }
            else if (_imge == MessageBoxImage.Exclamation)
            {
                _icon.SetResourceReference(Border.BackgroundProperty, "SEShape_StatusColorS_Warning");
            }
            else
            {
                // Hand, Error and Warning share values with Stop and Exclamation and match those
                // branches; None gets no background.
                _icon.Background = null;
            }

            if (_buttons == MessageBoxButton.OK)
            {
                _button1.SetResourceReference(ContentProperty, "OKButton");
                _button2.Visibility = Visibility.Hidden;
                _button3.Visibility = Visibility.Hidden;
                // Closing an OK-only box without a click reports Cancel, not OK.
                Result = MessageBoxResult.Cancel;
            }
            else if (_buttons == MessageBoxButton.OKCancel)
            {
                _button1.SetResourceReference(ContentProperty, "OKButton");
                _button2.SetResourceReference(ContentProperty, "CancelButton");
                _button3.Visibility = Visibility.Hidden;
                Result = MessageBoxResult.Cancel;
            }
            else if (_buttons == MessageBoxButton.YesNo)
            {
                _button1.SetResourceReference(ContentProperty, "YESButton");
                _button2.SetResourceReference(ContentProperty, "NOButton");
                _button3.Visibility = Visibility.Hidden;
                // YesNo has no cancel choice, so closing without a click reports No.
                Result = MessageBoxResult.No;
            }
            else if (_buttons == MessageBoxButton.YesNoCancel)
            {
                _button1.SetResourceReference(ContentProperty, "YESButton");
                _button2.SetResourceReference(ContentProperty, "NOButton");
                _button3.SetResourceReference(ContentProperty, "CancelButton");
                Result = MessageBoxResult.Cancel;
            }

            _text.Text = _message;
        }

        private void _button1_Click(object sender, RoutedEventArgs e)
        {
            // Button1 is the affirmative button in every layout: OK for OK and OKCancel, Yes for
            // YesNo and YesNoCancel.
            if (_buttons == MessageBoxButton.OKCancel || _buttons == MessageBoxButton.OK)
            {
                Result = MessageBoxResult.OK;
            }
            else
            {
                Result = MessageBoxResult.Yes;
            }
            Close();
        }

        private void _button2_Click(object sender, RoutedEventArgs e)
        {
            // Button2 is Cancel only in OKCancel; in the Yes layouts it is No.
            if (_buttons == MessageBoxButton.OKCancel)
            {
                Result = MessageBoxResult.Cancel;
            }
            else
            {
                Result = MessageBoxResult.No;
            }
            Close();
        }

        private void _button3_Click(object sender, RoutedEventArgs e)
        {
            // Button3 is shown only in the YesNoCancel layout, where it means Cancel.
            Result = MessageBoxResult.Cancel;
            Close();
        }

        private void OnWindowTitleMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed) DragMove();
        }
    }
}
