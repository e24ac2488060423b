/*
 * Wraps an inner logo field control and forwards each of its own dependency properties to it
 * through property-changed callbacks, so a host can bind Logo, IsRequired, Name, IsRestricted,
 * CanUseZallanexTrademark and IsReadonly on this user control. Setting Logo builds a new
 * LogoViewModel and makes it the inner control's DataContext, while the other properties are
 * copied straight onto same-named properties of the inner control. WPF runs these callbacks only
 * when the effective value changes, so a property left at its default (null, false or empty) never
 * pushes anything to the inner control.
 */
using System.Windows;
using System.Windows.Controls;

using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Interaction logic for LogoControl.xaml
    /// </summary>
    public sealed partial class LogoControl : UserControl
    {
        #region Dependency properties   

        /// <summary>
        /// Its callback runs when the Logo value changes; a null new value leaves the inner
        /// control's current DataContext in place.
        /// </summary>
        public static readonly DependencyProperty LogoProperty = 
            DependencyProperty.Register(
                "Logo",
                typeof(Logo),
                typeof(LogoControl),
                new UIPropertyMetadata(null, new PropertyChangedCallback(OnLogoPropertyChanged)));

        public Logo Logo
        {
            get { return (Logo)this.GetValue(LogoProperty); }
            set { this.SetValue(LogoProperty, value); }
        }

        /// <summary>
        /// The view model is given the inner control's IsRestricted as it stands when Logo changes;
        /// a later IsRestricted change updates the inner control through its own callback but does
        /// not rebuild this view model, so IsRestricted has to be set before Logo for the view
        /// model to start with it.
        /// </summary>
        private static void OnLogoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LogoControl logoControl = d as LogoControl;
            Logo logo = e.NewValue as Logo;

            if (logoControl != null && logo != null)
            {
                logoControl.logoFieldControl.DataContext = new LogoViewModel(logo, logoControl.logoFieldControl.IsRestricted);
            }
        }
        
        /// <summary>
        /// Mirrored into the inner control's IsRequired; the cast in the callback relies on the
        /// property being registered for the sealed LogoControl type, so the sender is a
        /// LogoControl.
        /// </summary>
        public static readonly DependencyProperty IsRequiredProperty = 
            DependencyProperty.Register(
                "IsRequired",
                typeof(bool),
                typeof(LogoControl),
                new UIPropertyMetadata(false, new PropertyChangedCallback(OnIsRequiredPropertyChanged)));

        public bool IsRequired
        {
            get { return (bool)this.GetValue(IsRequiredProperty); }
            set { this.SetValue(IsRequiredProperty, value); }
        }

        private static void OnIsRequiredPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LogoControl logoControl = d as LogoControl;
            bool isRequired = (bool)e.NewValue;
            logoControl.logoFieldControl.IsRequired = isRequired;
        }

        /// <summary>
        /// Registered under the name Name and forwarded to the inner control's Name; the callback
        /// turns the new value into text with ToString.
        /// </summary>
        public static readonly DependencyProperty NameProperty = 
            DependencyProperty.Register(
                "Name",
                typeof(string),
                typeof(LogoControl),
                new UIPropertyMetadata(string.Empty, new PropertyChangedCallback(OnNamePropertyChanged)));

        public string Name
        {
            get { return (string)this.GetValue(NameProperty); }
            set { this.SetValue(NameProperty, value); }
        }

        private static void OnNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LogoControl logoControl = d as LogoControl;
            string name = e.NewValue.ToString();
            logoControl.logoFieldControl.Name = name;
        }
        
        /// <summary>
        /// Copied to the inner control's IsRestricted; see the Logo callback for how the order of
        /// setting this and Logo affects the view model.
        /// </summary>
        public static readonly DependencyProperty IsRestrictedProperty = 
            DependencyProperty.Register(
                "IsRestricted",
                typeof(bool),
                typeof(LogoControl),
                new UIPropertyMetadata(false, new PropertyChangedCallback(OnIsRestrictedPropertyChanged)));

        public bool IsRestricted
        {
            get { return (bool)this.GetValue(IsRestrictedProperty); }
            set { this.SetValue(IsRestrictedProperty, value); }
        }

        private static void OnIsRestrictedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LogoControl logoControl = d as LogoControl;
            bool isRestricted = (bool)e.NewValue;
            logoControl.logoFieldControl.IsRestricted = isRestricted;
        }

        /// <summary>
        /// Copied unchanged to the inner control's CanUseZallanexTrademark each time it changes.
        /// </summary>
        public static readonly DependencyProperty CanUseZallanexTrademarkProperty =
            DependencyProperty.Register(
                "CanUseZallanexTrademark",
                typeof(bool),
                typeof(LogoControl),
                new UIPropertyMetadata(false, new PropertyChangedCallback(OnCanUseZallanexTrademarkPropertyChanged)));

        public bool CanUseZallanexTrademark
        {
            get { return (bool)this.GetValue(CanUseZallanexTrademarkProperty); }
            set { this.SetValue(CanUseZallanexTrademarkProperty, value); }
        }

        private static void OnCanUseZallanexTrademarkPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LogoControl logoControl = d as LogoControl;
            bool canUseZallanexTrademark = (bool)e.NewValue;
            logoControl.logoFieldControl.CanUseZallanexTrademark = canUseZallanexTrademark;
        }

        /// <summary>
        /// Copied unchanged to the inner control's IsReadonly each time it changes.
        /// </summary>
        public static readonly DependencyProperty IsReadonlyProperty = 
            DependencyProperty.Register(
                "IsReadonly",
                typeof(bool),
                typeof(LogoControl),
                new UIPropertyMetadata(false, new PropertyChangedCallback(OnIsReadonlyPropertyChanged)));

        public bool IsReadonly
        {
            get { return (bool)this.GetValue(IsReadonlyProperty); }
            set { this.SetValue(IsReadonlyProperty, value); }
        }

        private static void OnIsReadonlyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LogoControl logoControl = d as LogoControl;
            bool isReadonly = (bool)e.NewValue;
            logoControl.logoFieldControl.IsReadonly = isReadonly;
        }
        #endregion

        /// <summary>
        /// InitializeComponent creates logoFieldControl from the XAML, which every callback above
        /// writes to.
        /// </summary>
        public LogoControl()
        {
            InitializeComponent();
        }
    }
}
