using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public partial class ViewWindow
    {
        #region Constructors

        /// <summary>
        /// The Close command is bound so any control inside the window can close it through
        /// ApplicationCommands.Close.
        /// </summary>
        public ViewWindow()
        {
            InitializeComponent();
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, delegate { Close(); }));
        }

        #endregion

        #region static methods

        /// <summary>
        /// Shows the module of the assigned view and makes the view the data context; the detached
        /// windows manager reads the view back from that data context when the window closes.
        /// </summary>
        private static void OnUserViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as ViewWindow;

            if (window == null)
            {
                return;
            }

            if (window.UserView != null)
            {
                window.DataContext = window.UserView;
                window.contentHost.Content = window.UserView.Module;
            }
            else
            {
                // The data context is left on the previous view when the property is cleared, so
                // only the content is released.
                window.contentHost.Content = null;
            }
        }

        #endregion


        #region Properties
        /// <summary>
        /// Gets or sets the displayed user view.
        /// </summary>
        /// <value>The user view.</value>
        public IUserView UserView
        {
            get { return (IUserView)GetValue(UserViewProperty); }
            set { SetValue(UserViewProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="UserView"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UserViewProperty =
            DependencyProperty.Register("UserView", typeof(IUserView), typeof(ViewWindow),
                        new UIPropertyMetadata(null, OnUserViewChanged));
        #endregion
    }
}
