namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls;

    /// <summary>
    /// Interaction logic for HeaderBarControl.xaml
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1648:InheritDocMustBeUsedWithInheritingClass", Justification = "XAML <=> CS dependency.")]
    public sealed partial class HeaderBarControl
    {
        /// <summary>
        /// The application name when it's not resolved.
        /// </summary>
        private const string DefaultApplicationName = @"Zallanex software";

        /// <summary>
        /// The command used to open the start page.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Type", Justification = "It matches well its aim.")]
        public static readonly RoutedCommand OpenStartPage = new RoutedCommand("OpenStartPage", typeof(HeaderBarControl));

        /// <summary>
        /// The property holding the dirty state; false if the current project is up to date, true otherwise.
        /// </summary>
        public static readonly DependencyProperty IsProjectDirtyProperty =
            DependencyProperty.Register(
                "IsProjectDirty",
                typeof(bool),
                typeof(HeaderBarControl),
                new FrameworkPropertyMetadata(true));

        /// <summary>
        /// The property holding the readonly state;
        /// set to false if the current project can be modified (true otherwise).
        /// </summary>
        public static readonly DependencyProperty IsProjectReadOnlyProperty =
            DependencyProperty.Register(
                "IsProjectReadOnly",
                typeof(bool),
                typeof(HeaderBarControl),
                new UIPropertyMetadata(false));

        /// <summary>
        /// The property holding the current project name, including path and suffix.
        /// </summary>
        public static readonly DependencyProperty ProjectFullNameProperty =
            DependencyProperty.Register(
                "ProjectFullName",
                typeof(string),
                typeof(HeaderBarControl),
                new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// The property holding the current project name, including suffix but not path.
        /// </summary>
        public static readonly DependencyProperty ProjectNameProperty =
            DependencyProperty.Register(
                "ProjectName",
                typeof(string),
                typeof(HeaderBarControl),
                new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// The property holding the current application name.
        /// </summary>
        public static readonly DependencyProperty ApplicationNameProperty =
            DependencyProperty.Register(
                "ApplicationName",
                typeof(string),
                typeof(HeaderBarControl),
                new FrameworkPropertyMetadata(DefaultApplicationName));

        /// <summary>
        /// The property holding the status bar content.
        /// </summary>
        public static readonly DependencyProperty StatusBarProperty =
            DependencyProperty.Register(
                "StatusBar",
                typeof(object),
                typeof(HeaderBarControl),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// The property holding the project icon.
        /// </summary>
        public static readonly DependencyProperty ApplicationIconProperty =
            DependencyProperty.Register(
                "ApplicationIcon",
                typeof(DrawingBrush),
                typeof(HeaderBarControl),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// The property holding the quick access toolbar content.
        /// </summary>
        public static readonly DependencyProperty ToolBarProperty =
            DependencyProperty.Register(
                "ToolBar",
                typeof(object),
                typeof(HeaderBarControl),
                new UIPropertyMetadata());

        /// <summary>
        /// Gets or sets a value indicating whether the project state is dirty.
        /// </summary>
        /// <value>A Boolean value; <see langword="true"/> when the project state is dirty, <see langword="false"/> otherwise.</value>
        public bool IsProjectDirty
        {
            get
            {
                // The default is true, so a control that is not bound shows the project as dirty.
                return (bool)this.GetValue(IsProjectDirtyProperty);
            }

            set
            {
                // XAML and bindings call GetValue and SetValue directly and bypass these wrappers,
                // so logic added to any setter here would not run for them. Setting a local value
                // also replaces a one-way binding on the property.
                this.SetValue(IsProjectDirtyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the project is readonly.
        /// </summary>
        /// <value>A Boolean value; <see langword="true"/> when the project is readonly, <see langword="false"/> otherwise.</value>
        public bool IsProjectReadOnly
        {
            get
            {
                // The default is false, so an unbound control treats the project as modifiable.
                return (bool)this.GetValue(IsProjectReadOnlyProperty);
            }

            set
            {
                this.SetValue(IsProjectReadOnlyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the project path.
        /// </summary>
        /// <value>A string holding the path where the active project is.</value>
        public string ProjectFullName
        {
            get
            {
                // The default is an empty string, not null, so bindings to it see text even before
                // a project is set.
                return (string)this.GetValue(ProjectFullNameProperty);
            }

            set
            {
                this.SetValue(ProjectFullNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        /// <value>A string holding the active project name.</value>
        public string ProjectName
        {
            get
            {
                // The default is an empty string. Setting null is allowed because the property
                // type is string.
                return (string)this.GetValue(ProjectNameProperty);
            }

            set
            {
                this.SetValue(ProjectNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the application name.
        /// </summary>
        /// <value>The application name.</value>
        public string ApplicationName
        {
            get
            {
                // Returns DefaultApplicationName only while no value has been set. An explicit
                // null stays null, and ClearValue restores the constant.
                return (string)this.GetValue(ApplicationNameProperty);
            }

            set
            {
                this.SetValue(ApplicationNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the status bar.
        /// </summary>
        /// <value>An object holding the status bar content.</value>
        [SuppressMessage("Microsoft.Naming", "CA1720:RemoveTypeNameFromParameterName", MessageId = "value", Justification = "It's inherited from ProjectEnvironment.")]
        public object StatusBar
        {
            get
            {
                // Holds any object, with a null default; its display is left to the template.
                return this.GetValue(StatusBarProperty);
            }

            set
            {
                this.SetValue(StatusBarProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the project icon.
        /// </summary>
        /// <value>An object holding the icon.</value>
        public DrawingBrush ApplicationIcon
        {
            get
            {
                // The default is null, so consumers must handle a missing icon.
                return (DrawingBrush)this.GetValue(ApplicationIconProperty);
            }

            set
            {
                this.SetValue(ApplicationIconProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the toolbar.
        /// </summary>
        /// <value>An object holding the toolbar.</value>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Tools is too smart to be resolved such as a bug in WPF.")]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This WPF property should not be visible by custom control authors.")]
        public object ToolBar
        {
            get
            {
                // Holds any object, with a null default.
                return this.GetValue(ToolBarProperty);
            }

            set
            {
                this.SetValue(ToolBarProperty, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderBarControl"/> class.
        /// </summary>
        public HeaderBarControl()
        {
            // BtnMainIcon is assigned inside InitializeComponent, so the handler below can only be
            // attached after this call.
            this.InitializeComponent();
            // Routes the command from this control with a null parameter. If no ancestor has a
            // CommandBinding for OpenStartPage, the click does nothing.
            this.BtnMainIcon.Click += (s, e) => OpenStartPage.Execute(null, this);
        }
    }
}
