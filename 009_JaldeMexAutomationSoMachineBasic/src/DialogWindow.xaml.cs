/*
 * Implements a WPF message dialog that binds to itself: the constructor sets DataContext to this
 * window, so the Caption, Message, DefaultButton and Image setters raise PropertyChanged and the
 * XAML bindings refresh. Result is reset to None when the window loads. Each button activation
 * goes through one command binding, which stores the button's MessageDialogResult parameter in
 * Result and closes the window, so Result holds the chosen button once the window has closed. The
 * button Loaded handlers move keyboard focus to the button whose result matches DefaultButton.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.BrandIdentity.Common.Commands;
using JaldeMex.BrandIdentity.Windows;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    /// <summary>
    /// Window for message box.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class DialogWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying properties below; each is only changed through its
        /// property setter so that PropertyChanged fires.
        /// </summary>
        private string _caption;
        private object _message;
        private MessageDialogResult _defaultButton;
        private MessageDialogImage _image;

        /// <summary>
        /// ButtonGroup and Result are plain auto-properties that raise no PropertyChanged, so a
        /// binding to them does not see later changes.
        /// </summary>
        public MessageDialogButtonGroup ButtonGroup { get; set; }
        public MessageDialogResult Result { get; set; }

        /// <summary>
        /// Caption of the message dialog window.
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                // PropertyChanged is null while nothing is subscribed, and invoking it then would
                // throw.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Caption"));
                }
            }
        }

        /// <summary>
        /// Message of the message dialog window.
        /// </summary>
        public object Message
        {
            get { return _message; }
            set
            {
                _message = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Message"));
                }
            }
        }

        /// <summary>
        /// Default button of the message dialog window.
        /// </summary>
        public MessageDialogResult DefaultButton
        {
          get { return _defaultButton; }
          set
          {
            _defaultButton = value;
            if (PropertyChanged != null)
            {
              PropertyChanged(this, new PropertyChangedEventArgs("DefaultButton"));
            }
          }
        }

        public MessageDialogImage Image
        {
            get { return _image; }
            set
            {
                _image = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Image"));
                }
            }
        }

        /// <summary>
        /// The message dialog window constructor.
        /// </summary>
        public DialogWindow()
        {
            InitializeComponent();

            // A Result set before the window is shown is discarded here; if the window closes
            // without a button command, Result stays None.
            Loaded += (sender, e) => Result = MessageDialogResult.None;

            // Buttons that raise MessageDialogButtonActivate bubble up to this binding, so a
            // single handler serves every button.
            CommandBindings.Add(new CommandBinding(MessageDialogCommands.MessageDialogButtonActivate, OnMessageDialogCommandActivateExecuted));

            // Assigned after InitializeComponent, so bindings resolve against this window's own
            // properties.
            DataContext = this;
        }

        /// <summary>
        /// Handles the 'Activate' command of a message dialog window button (for example, the 'OK' button).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Contains the button's associated MessageDialogResult value.</param>
        private void OnMessageDialogCommandActivateExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be a boxed MessageDialogResult; any other value makes
            // this cast throw InvalidCastException, and the window then stays open.
            Result = (MessageDialogResult)e.Parameter;
            Close();
        }

        /// <summary>
        /// Focuses btn only when its result equals DefaultButton. For example, with DefaultButton =
        /// No, only the No button takes focus. A sender that is not a Button arrives as null and is
        /// ignored.
        /// </summary>
        private void OnButtonLoaded(Button btn, MessageDialogResult defaultButton)
        {
            if ((btn != null) && (DefaultButton == defaultButton))
            {
                btn.Focus();
            }
        }

        private void OnCancelButtonLoaded(object sender, RoutedEventArgs e)
        {
            OnButtonLoaded(sender as Button, MessageDialogResult.Cancel);
        }
        private void OnOkButtonLoaded(object sender, RoutedEventArgs e)
        {
            OnButtonLoaded(sender as Button, MessageDialogResult.Ok);
        }
        private void OnYesButtonLoaded(object sender, RoutedEventArgs e)
        {
            OnButtonLoaded(sender as Button, MessageDialogResult.Yes);
        }
        private void OnNoButtonLoaded(object sender, RoutedEventArgs e)
        {
            OnButtonLoaded(sender as Button, MessageDialogResult.No);
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by each notifying setter with that property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
