namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Resources;
    using JaldeMex.CustomerSoftware.Pace.Shell.ViewModel;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
    using JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit;

    /// <summary>
    /// StartPage contains AboutBox associated to an application.
    /// </summary>
    public sealed partial class StartPageControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageControl" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public StartPageControl()
        {
            // The named elements used below (AboutBox, the tab buttons, btnClose) exist only after
            // this call, so handler wiring must stay after it.
            this.InitializeComponent();

            // The CanExecute handler gates Escape and the close button on CanClose; without this
            // binding the command would never be enabled on this control.
            CommandBindings.Add(new CommandBinding(CloseStartPageCommand, this.CloseStartPageExecute, this.CloseStartPageCanExecute));
            CommandBindings.Add(new CommandBinding(GoBackToAboutBoxCommand, this.GoBackToAboutBoxExecute));

            // Re-subscribing on every data context change is what keeps registration and
            // live-update handlers attached to the current view model only.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.StartPageControl_DataContextChanged);
            this.AboutBox.LicenseOpening += this.OnLicenseOpening;
            this.AboutBox.TechnicalInformationOpening += this.OnTechnicalInformationOpening;
            this.AboutBox.ImprovementProgramOpening += this.OnImprovementProgramOpening;

            // Manage auto-closing of Start Page
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.StartPageControl_IsVisibleChanged);

            // Manage check of buttons when starting project
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(this.StartPageControl_IsEnabledChanged);
        }

        /// <summary>
        /// The view model currently subscribed to; kept so its handlers can be detached when the
        /// data context changes.
        /// </summary>
        private StartPageViewModel startPageViewModel;
        /// <summary>
        /// Starts true so that the first inactive status runs the minimize storyboard; the border
        /// is assumed enlarged until told otherwise.
        /// </summary>
        private bool liveUpdatePreviousStatusIsActive = true;
        /// <summary>
        /// Snapshot of the tab button states taken when the control is disabled and restored when
        /// it is enabled again; bool? because ToggleButton.IsChecked is nullable.
        /// </summary>
        private bool? btnOpenProjectWasChecked = false;
        private bool? btnOptionstWasChecked = false;
        private bool? btnSamplesWasChecked = false;
        private bool? btnTutorialsWasChecked = false;
        /// <summary>
        /// Startup-only registration animations must run once, for the first view model, not on
        /// every later data context change.
        /// </summary>
        private bool firstStart = true;

        /// <summary>
        /// While disabled the page is forced onto the About tab; the previous tab selection is
        /// remembered so it comes back once the control is enabled.
        /// </summary>
        private void StartPageControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled)
            {
                this.BtnOpenProject.IsChecked = this.btnOpenProjectWasChecked;
                this.BtnOptions.IsChecked = this.btnOptionstWasChecked;
                this.BtnSamples.IsChecked = this.btnSamplesWasChecked;
                this.BtnTutorials.IsChecked = this.btnTutorialsWasChecked;
            }
            else
            {
                this.btnOpenProjectWasChecked = this.BtnOpenProject.IsChecked;
                this.btnOptionstWasChecked = this.BtnOptions.IsChecked;
                this.btnSamplesWasChecked = this.BtnSamples.IsChecked;
                this.btnTutorialsWasChecked = this.BtnTutorials.IsChecked;

                // Set after the snapshot is taken so the forced About selection does not overwrite
                // the remembered state.
                this.BtnAbout.IsChecked = true;
            }
        }

        /// <summary>
        /// Hiding the page by any means, not just the close command, raises StartPageClosing;
        /// showing it moves keyboard focus to the close button so Escape and Enter reach it.
        /// </summary>
        private void StartPageControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Action focusAction = null;

            // Uses Visibility rather than IsVisible, so a page hidden only because an ancestor is
            // hidden does not raise the closing event.
            if (this.Visibility == Visibility.Collapsed || this.Visibility == Visibility.Hidden)
            {
                this.RaiseEvent(new CloseStartPageEventArgs(StartPageClosingEvent, string.Empty));
            }

            // Focus is requested only when the close button is enabled, since a disabled element
            // cannot take keyboard focus.
            if (this.Visibility == Visibility.Visible && this.btnClose.IsEnabled)
            {
                // force focus on close button
                this.Dispatcher.BeginInvoke(focusAction ?? (focusAction = delegate 
                    { 
                        this.btnClose.Focusable = true;
                        this.btnClose.Focus(); 
                        Keyboard.Focus(this.btnClose); 
                    }), DispatcherPriority.Render);
            }
        }

        /// <summary>
        /// Handlers on the old view model are removed before the new one is read, so a replaced
        /// view model can no longer drive this control's animations.
        /// </summary>
        private void StartPageControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // unregister events on current data context
            if (this.startPageViewModel != null)
            {
                // RegistrationViewModel is dereferenced without a check, so every
                // StartPageViewModel assigned here must carry a non-null registration view model.
                this.startPageViewModel.RegistrationViewModel.PropertyChanged -= this.RegistrationViewModel_PropertyChanged;
                if (startPageViewModel.LiveUpdateViewModel != null)
                {
                    startPageViewModel.LiveUpdateViewModel.LiveUpdateStatusChanged -= OnLiveUpdateStatusChanged;
                }
                this.startPageViewModel = null;
            }

            // register events on new data context
            this.startPageViewModel = this.DataContext as StartPageViewModel;
            if (this.startPageViewModel != null)
            {
                this.startPageViewModel.RegistrationViewModel.PropertyChanged += this.RegistrationViewModel_PropertyChanged;
                // Startup state is applied only for the very first view model; later ones react
                // only through property change notifications.
                if (this.firstStart)
                {
                    this.CheckRegistrationStateStart(this.startPageViewModel.RegistrationViewModel);
                    this.firstStart = false;
                }
                if (startPageViewModel.LiveUpdateViewModel != null)
                {
                    // Border state is synced to the current status before subscribing, so a view
                    // model that is already active shows the enlarged border without waiting for
                    // an event.
                    UpdateLiveUpdateBorderStatus(startPageViewModel.LiveUpdateViewModel);
                    startPageViewModel.LiveUpdateViewModel.LiveUpdateStatusChanged += OnLiveUpdateStatusChanged;
                }
                else
                {
                    // No live-update view model counts as inactive; the flag check keeps the
                    // minimize storyboard from replaying when it is already minimized.
                    if (liveUpdatePreviousStatusIsActive)
                    {
                        MinimizeUpdateBorder();
                        liveUpdatePreviousStatusIsActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// Storyboards run only on a real transition of the tracked state, so repeated
        /// notifications with the same status do not restart the animation.
        /// </summary>
        private void UpdateLiveUpdateBorderStatus(LiveUpdateViewModel viewModel)
        {
            if (viewModel.IsLiveUpdateActive && liveUpdatePreviousStatusIsActive == false)
            {
                EnlargeUpdateBorder();
                liveUpdatePreviousStatusIsActive = true;
            }
            else if (( viewModel.IsLiveUpdateActive == false ) && ( liveUpdatePreviousStatusIsActive == true ))
            {
                MinimizeUpdateBorder();
                liveUpdatePreviousStatusIsActive = false;
            }
        }

        /// <summary>
        /// The sender is used rather than the stored view model; events from anything other than a
        /// LiveUpdateViewModel are ignored.
        /// </summary>
        private void OnLiveUpdateStatusChanged(object sender, EventArgs eventArgs)
        {
            LiveUpdateViewModel liveUpdateViewModel = sender as LiveUpdateViewModel;
            if (liveUpdateViewModel != null)
            {
                UpdateLiveUpdateBorderStatus(liveUpdateViewModel);
            }
        }

        private void EnlargeUpdateBorder()
        {
            // FindResource throws when the key is missing, so the null check only covers a
            // resource that exists but is not a Storyboard.
            System.Windows.Media.Animation.Storyboard resource = this.FindResource("LiveUpdate_SetActive") as System.Windows.Media.Animation.Storyboard;

            if (resource != null)
            {
                resource.Begin();
            }
        }

        private void MinimizeUpdateBorder()
        {
            System.Windows.Media.Animation.Storyboard resource = this.FindResource("LiveUpdate_SetInactive") as System.Windows.Media.Animation.Storyboard;

            if (resource != null)
            {
                resource.Begin();
            }
        }

        /// <summary>
        /// Each branch reacts to one named property and also requires its new value, so a flag
        /// being cleared plays no animation.
        /// </summary>
        private void RegistrationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RegistrationViewModel registrationViewModel = sender as RegistrationViewModel;

            // The sender is cast without a null check and dereferenced in the conditions, so this
            // handler assumes it is raised only by a RegistrationViewModel.
            if (e.PropertyName == "IsKeyValidationDone" && registrationViewModel.IsKeyValidationDone)
            {
                System.Windows.Media.Animation.Storyboard resource = this.FindResource("StbKeyValidated") as System.Windows.Media.Animation.Storyboard;

                if (resource != null)
                {
                    resource.Begin();
                }
            }
            else if (e.PropertyName == "IsKeyValidationRefused" && registrationViewModel.IsKeyValidationRefused && registrationViewModel.IsTrialPeriodExpired)
            {
                System.Windows.Media.Animation.Storyboard resource = this.FindResource("StbKeyNotValidatedTrialPeriodExpired") as System.Windows.Media.Animation.Storyboard;

                if (resource != null)
                {
                    resource.Begin();
                }
            }
            else if (e.PropertyName == "IsKeyValidationRefused" && registrationViewModel.IsKeyValidationRefused && !registrationViewModel.IsTrialPeriodExpired)
            {
                System.Windows.Media.Animation.Storyboard resource = this.FindResource("StbKeyNotValidatedTrialPeriodNotExpired") as System.Windows.Media.Animation.Storyboard;

                if (resource != null)
                {
                    resource.Begin();
                }
            }
            else if (e.PropertyName == "IsRegistrationSucceeded" || e.PropertyName == "IsRegistrationCanceled" || e.PropertyName == "IsRegistrationExpired" || e.PropertyName == "IsTrialPeriodExpired")
            {
                this.CheckRegistrationState(sender as RegistrationViewModel);
            }
        }

        /// <summary>
        /// Checks the registration state at startup (graphical resources).
        /// </summary>
        /// <param name="registrationViewModel">View model of the registration.</param>
        private void CheckRegistrationStateStart(RegistrationViewModel registrationViewModel)
        {
            System.Windows.Media.Animation.Storyboard resource = null;

            if (registrationViewModel != null)
            {
                // Expired trial and expired registration both lock the Options, Samples and
                // Tutorials tabs and force the About tab, leaving only About reachable.
                if (registrationViewModel.IsTrialPeriodExpired)
                {
                    resource = this.FindResource("TrialPeriodExpired") as System.Windows.Media.Animation.Storyboard;

                    this.BtnOptions.IsEnabled = false;
                    this.BtnSamples.IsEnabled = false;
                    this.BtnAbout.IsChecked = true;
                    this.BtnTutorials.IsEnabled = false;
                }
                else if (registrationViewModel.IsRegistrationSucceeded && !registrationViewModel.IsRegistrationExpired)
                {
                    resource = this.FindResource("Registration_OK_Start") as System.Windows.Media.Animation.Storyboard;
                }
                else if (registrationViewModel.IsRegistrationCanceled)
                {
                    resource = this.FindResource("HideRegistration") as System.Windows.Media.Animation.Storyboard;
                }
                else if (registrationViewModel.IsRegistrationExpired)
                {
                    resource = this.FindResource("RegistrationExpired") as System.Windows.Media.Animation.Storyboard;

                    this.BtnOptions.IsEnabled = false;
                    this.BtnSamples.IsEnabled = false;
                    this.BtnAbout.IsChecked = true;
                    this.BtnTutorials.IsEnabled = false;
                }
            }

            // No matching state, or a null view model, leaves resource null and plays nothing.
            if (resource != null)
                resource.Begin();
        }

        /// <summary>
        /// Checks the registration state when called (graphical resources).
        /// </summary>
        /// <param name="registrationViewModel">View model of the registration.</param>
        private void CheckRegistrationState(RegistrationViewModel registrationViewModel)
        {
            System.Windows.Media.Animation.Storyboard resource = null;

            if (registrationViewModel != null)
            {
                if (registrationViewModel.IsRegistrationSucceeded && !registrationViewModel.IsRegistrationExpired)
                {
                    resource = this.FindResource("Registration_OK") as System.Windows.Media.Animation.Storyboard;

                    // A tab button is shown and enabled only when its content is a UIElement that
                    // is itself enabled; null or non-UIElement content collapses the button.
                    UIElement tmp = Options as UIElement;
                    // Check if Options is not null and enabled
                    if (tmp != null && tmp.IsEnabled)
                    {
                        this.BtnOptions.Visibility = System.Windows.Visibility.Visible;
                        this.BtnOptions.IsEnabled = true;
                    }
                    else
                    {
                        this.BtnOptions.Visibility = System.Windows.Visibility.Collapsed;
                        this.BtnOptions.IsEnabled = false;
                    }
                    // Check if Samples is not null and enabled
                    tmp = Samples as UIElement;
                    if (tmp != null && tmp.IsEnabled)
                    {
                        this.BtnSamples.Visibility = System.Windows.Visibility.Visible;
                        this.BtnSamples.IsEnabled = true;
                    }
                    else
                    {
                        this.BtnSamples.Visibility = System.Windows.Visibility.Collapsed;
                        this.BtnSamples.IsEnabled = false;
                    }
                    // Check if Tutorials is not null and enabled
                    tmp = Tutorials as UIElement;
                    if (tmp != null && tmp.IsEnabled)
                    {
                        this.BtnTutorials.Visibility = System.Windows.Visibility.Visible;
                        this.BtnTutorials.IsEnabled = true;
                    }
                    else
                    {
                        this.BtnTutorials.Visibility = System.Windows.Visibility.Collapsed;
                        this.BtnTutorials.IsEnabled = false;
                    }
                }
                else if (registrationViewModel.IsRegistrationCanceled)
                {
                    resource = this.FindResource("HideRegistration") as System.Windows.Media.Animation.Storyboard;
                }
                else if (registrationViewModel.IsRegistrationExpired)
                {
                    resource = this.FindResource("RegistrationExpired") as System.Windows.Media.Animation.Storyboard;

                    this.BtnOptions.IsEnabled = false;
                    this.BtnSamples.IsEnabled = false;
                    this.BtnAbout.IsChecked = true;
                    this.BtnTutorials.IsEnabled = false;
                }
            }

            if (resource != null)
                resource.Begin();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Using a DependencyProperty as the backing store for ExpandProjects.
        /// This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty ExpandProjectsProperty =
            DependencyProperty.Register("ExpandProjects", typeof(bool), typeof(StartPageControl), new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether to expand projects.
        /// </summary>
        /// <value><c>true</c> to expand projects; otherwise, <c>false</c>.</value>
        public bool ExpandProjects
        {
            get { return (bool)this.GetValue(StartPageControl.ExpandProjectsProperty); }
            
            set { this.SetValue(StartPageControl.ExpandProjectsProperty, value); }
        }

        /// <summary>
        /// Icon of the application displayed on the StartPage.
        /// </summary>
        public static readonly DependencyProperty ApplicationIconProperty =
            DependencyProperty.Register("ApplicationIcon", typeof(DrawingBrush), typeof(StartPageControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the icon of the application (lauched on the StartPage)
        /// </summary>
        /// <value>The application icon.</value>
        public DrawingBrush ApplicationIcon
        {
            get { return (DrawingBrush)this.GetValue(StartPageControl.ApplicationIconProperty); }
            set { this.SetValue(StartPageControl.ApplicationIconProperty, value); }
        }

        /// <summary>
        /// Name of the application displayed on the StartPage.
        /// </summary>
        public static readonly DependencyProperty ApplicationNameProperty =
            DependencyProperty.Register("ApplicationName", typeof(string), typeof(StartPageControl), new FrameworkPropertyMetadata("Zallanex software"));

        /// <summary>
        /// Gets or sets the name of the application (launched on the StartPage)
        /// </summary>
        /// <value>The application name.</value>
        public string ApplicationName
        {
            get { return (string)this.GetValue(StartPageControl.ApplicationNameProperty); }
            set { this.SetValue(StartPageControl.ApplicationNameProperty, value); }
        }
        /// <summary>
        /// Application code displayed in the About Box
        /// </summary>
        public static readonly DependencyProperty ApplicationCodeProperty =
            DependencyProperty.Register("ApplicationCode", typeof(string), typeof(StartPageControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the application code  (displayed in the About Box)
        /// </summary>
        /// <value>The application ID.</value>
        public string ApplicationCode
        {
            get { return (string)this.GetValue(StartPageControl.ApplicationCodeProperty); }
            set { this.SetValue(StartPageControl.ApplicationCodeProperty, value); }
        }


        /// <summary>
        /// Software family name displayed in the About Box.
        /// </summary>
        public static readonly DependencyProperty SoftwareFamilyProperty =
            DependencyProperty.Register("SoftwareFamily", typeof(string), typeof(StartPageControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Software family name displayed in the About Box.
        /// </summary>
        public string SoftwareFamily
        {
            get { return (string)this.GetValue(StartPageControl.SoftwareFamilyProperty); }
            set { this.SetValue(StartPageControl.SoftwareFamilyProperty, value); }
        }

        /// <summary>
        ///  Product range displayed in the About Box.
        /// </summary>
        public static readonly DependencyProperty ProductRangeProperty =
            DependencyProperty.Register("ProductRange", typeof(string), typeof(StartPageControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        ///  Product range displayed in the About Box.
        /// </summary>
        public string ProductRange
        {
            get { return (string)this.GetValue(StartPageControl.ProductRangeProperty); }
            set { this.SetValue(StartPageControl.ProductRangeProperty, value); }
        }

        /// <summary>
        /// Version of the application displayed on the StartPage and in the About Box.
        /// </summary>
        public static readonly DependencyProperty ApplicationVersionProperty =
            DependencyProperty.Register("ApplicationVersion", typeof(string), typeof(StartPageControl), new FrameworkPropertyMetadata("1.0"));

        /// <summary>
        /// Gets or sets the version of the application (launched on the StartPage and displayed in the About Box)
        /// </summary>
        /// <value>The application version.</value>
        public string ApplicationVersion
        {
            get { return (string)this.GetValue(StartPageControl.ApplicationVersionProperty); }
            set { this.SetValue(StartPageControl.ApplicationVersionProperty, value); }
        }

        /// <summary>
        /// The key of the application displayed in the About Box.
        /// If value is not null, it is displayed and the build number is not displayed 
        /// otherwise the LicenceKey is displayed and build number  replaced the LicenceKey
        /// </summary>
        public static readonly DependencyProperty LicenceKeyProperty =
            DependencyProperty.Register("LicenceKey", typeof(string), typeof(StartPageControl), new FrameworkPropertyMetadata("xxxx-xxxx-xxxx-xxxx"));

        /// <summary>
        /// Gets or sets the licence key. Only displayed in the AboutBox if has been set.
        /// If value is not null, it is displayed and the build number is not displayed 
        /// otherwise the LicenceKey is displayed and build number  replaced the LicenceKey
        /// </summary>
        public string LicenceKey
        {
            get { return (string)this.GetValue(StartPageControl.LicenceKeyProperty); }
            set { this.SetValue(StartPageControl.LicenceKeyProperty, value); }
        }
        /// <summary>
        /// Eula of the application to display it on Start Page (if value set)
        /// </summary>
        public static readonly DependencyProperty EulaProperty =
            DependencyProperty.Register("Eula", typeof(Eula), typeof(StartPageControl), new UIPropertyMetadata(null, OnEulaChanged));

        /// <summary>
        /// Gets or sets the eula of the application.
        /// </summary>
        /// <value>The eula.</value>
        public Eula Eula
        {
            get { return (Eula)this.GetValue(StartPageControl.EulaProperty); }
            set { this.SetValue(StartPageControl.EulaProperty, value); }
        }

        /// <summary>
        /// The about box shows the eula on its License tab, shown while there is one.
        /// </summary>
        private static void OnEulaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var aboutBox = ((StartPageControl)d).AboutBox;
            aboutBox.eula = (Eula)e.NewValue;
            aboutBox.SetTabLicenseVisible(e.NewValue != null);
            aboutBox.FillEula();
        }

        /// <summary>
        /// ImprovementPrograms of the application to display it on Start Page (if value set)
        /// </summary>
        public static readonly DependencyProperty ImprovementProgramsProperty =
            DependencyProperty.Register("ImprovementPrograms", typeof(IEnumerable<ImprovementProgram>), typeof(StartPageControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the ImprovementPrograms of the application.
        /// </summary>
        /// <value>The ImprovementPrograms.</value>
        public IEnumerable<ImprovementProgram> ImprovementPrograms
        {
            get { return (IEnumerable<ImprovementProgram>)this.GetValue(StartPageControl.ImprovementProgramsProperty); }
            set { this.SetValue(StartPageControl.ImprovementProgramsProperty, value); }
        }
        /// <summary>
        /// Whether Improvement Program option is visible.
        /// </summary>
        public static readonly DependencyProperty IsImprovementProgramVisibleProperty =
            DependencyProperty.Register("IsImprovementProgramVisible", typeof(bool), typeof(StartPageControl), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Is Improvement Program option visible
        /// </summary>
        public bool IsImprovementProgramVisible
        {
            get { return (bool)this.GetValue(StartPageControl.IsImprovementProgramVisibleProperty); }
            set { this.SetValue(StartPageControl.IsImprovementProgramVisibleProperty, value); }
        }

        /// <summary>
        /// Whether StartPage is closeable.
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.Register("CanClose", typeof(bool), typeof(StartPageControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StartPageControl"/> can close.
        /// </summary>
        /// <value><c>true</c> if can close; otherwise, <c>false</c>.</value>
        public bool CanClose
        {
            get { return (bool)this.GetValue(StartPageControl.CanCloseProperty); }
            set { this.SetValue(StartPageControl.CanCloseProperty, value); }
        }

        /// <summary>
        /// Files to display in the LastUsedFiles listbox.
        /// </summary>
        public static readonly DependencyProperty RecentFilesProperty =
            DependencyProperty.Register("RecentFiles", typeof(IEnumerable<FileSystemInfo>), typeof(StartPageControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the recent files.
        /// </summary>
        /// <value>The recent files.</value>
        public IEnumerable<FileSystemInfo> RecentFiles
        {
            get { return (IEnumerable<FileSystemInfo>)this.GetValue(StartPageControl.RecentFilesProperty); }
            set { this.SetValue(StartPageControl.RecentFilesProperty, value); }
        }

        /// <summary>
        /// Liste des components existants pour une application
        /// </summary>
        public static readonly DependencyProperty ComponentsProperty =
            DependencyProperty.Register("Components", typeof(IEnumerable<Component>), typeof(StartPageControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the components.
        /// </summary>
        /// <value>The components.</value>
        public IEnumerable<Component> Components
        {
            get { return (IEnumerable<Component>)this.GetValue(StartPageControl.ComponentsProperty); }
            set { this.SetValue(StartPageControl.ComponentsProperty, value); }
        }

        /// <summary>
        /// Optionnal control displayed in Options tab.
        /// </summary>
        public static readonly DependencyProperty OptionsProperty =
            DependencyProperty.Register("Options", typeof(object), typeof(StartPageControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public object Options
        {
            get { return this.GetValue(StartPageControl.OptionsProperty); }
            set { this.SetValue(StartPageControl.OptionsProperty, value); }
        }

        /// <summary>
        /// Optionnal control displayed in Tutorials tab.
        /// </summary>
        public static readonly DependencyProperty TutorialsProperty =
            DependencyProperty.Register("Tutorials", typeof(object), typeof(StartPageControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the tutorials.
        /// </summary>
        /// <value>The tutorials.</value>
        public object Tutorials
        {
            get { return this.GetValue(StartPageControl.TutorialsProperty); }
            set { this.SetValue(StartPageControl.TutorialsProperty, value); }
        }

        /// <summary>
        /// Optionnal control displayed in Samples tab.
        /// </summary>
        public static readonly DependencyProperty SamplesProperty =
            DependencyProperty.Register("Samples", typeof(object), typeof(StartPageControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the samples.
        /// </summary>
        /// <value>The samples.</value>
        public object Samples
        {
            get { return this.GetValue(StartPageControl.SamplesProperty); }
            set { this.SetValue(StartPageControl.SamplesProperty, value); }
        }

        #endregion


        #region RoutedEvent StartPageClosing

        /// <summary>
        /// Occurred when StartPage is closing.
        /// </summary>
        public event EventHandler<RoutedEventArgs> StartPageClosing
        {
            add { this.AddHandler(StartPageClosingEvent, value); }

            remove { this.RemoveHandler(StartPageClosingEvent, value); }
        }

        /// <summary>
        /// New instance of RoutedEvent StartPageClosingEvent
        /// </summary>
        public static readonly RoutedEvent StartPageClosingEvent = EventManager.RegisterRoutedEvent("StartPageClosing", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(StartPageControl));

        #endregion

        #region Command CloseStartPageCommand

        /// <summary>
        /// New instance of CloseStartPageCommand.
        /// </summary>
        public static readonly RoutedCommand CloseStartPageCommand = InitializeCloseStartPageCommand();

        /// <summary>
        /// Initialises CloseStartPageCommand.
        /// </summary>
        /// <returns></returns>
        private static RoutedCommand InitializeCloseStartPageCommand()
        {
            // Escape key to close start page
            InputGestureCollection inputs = new InputGestureCollection();
            // Escape is bound on the command itself, so it fires wherever this control's command
            // bindings are in the focus route.
            inputs.Add(new KeyGesture(Key.Escape));

            return new RoutedCommand("CloseStartPageCommand", typeof(StartPageControl), inputs);
        }

        /// <summary>
        /// Notifies if CloseStartPageCommand can be executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void CloseStartPageCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Marked handled so an outer binding for the same command cannot override the decision
            // made from CanClose.
            e.CanExecute = this.CanClose;
            e.Handled = true;
        }

        /// <summary>
        /// Closes the start page control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="re">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void CloseStartPageExecute(object sender, ExecutedRoutedEventArgs re)
        {
            // Closing only collapses the control; the StartPageClosing event is raised by the
            // visibility change handler.
            this.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Command GoBackToAboutBoxCommand

        /// <summary>
        /// New instance of GoBackToAboutBoxCommand
        /// </summary>
        public static readonly RoutedCommand GoBackToAboutBoxCommand = InitializeGoBackToAboutBoxCommand();

        /// <summary>
        /// Initializes GoBackToAboutBoxCommand.
        /// </summary>
        /// <returns></returns>
        private static RoutedCommand InitializeGoBackToAboutBoxCommand()
        {
            return new RoutedCommand("GoBackToAboutBoxCommand", typeof(StartPageControl));
        }

        /// <summary>
        /// Closes License, Technical information and Improvement program views and starts back on About Box view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void GoBackToAboutBoxExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The single storyboard returns from license, technical information and improvement
            // program views alike.
            System.Windows.Media.Animation.Storyboard resource = this.FindResource("BtnBackToAbout") as System.Windows.Media.Animation.Storyboard;
            if (resource != null)
            {
                resource.Begin();
            }
        }

        #endregion

        #region Events on click

        /// <summary>
        /// Called when technical information are asked by AboutBox.
        /// Switching to story board displaying Technical information
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data</param>
        private void OnTechnicalInformationOpening(object sender, EventArgs e)
        {
            System.Windows.Media.Animation.Storyboard resource = this.FindResource("DisplayTechnicalInformations") as System.Windows.Media.Animation.Storyboard;

            if (resource != null)
            {
                resource.Begin();
            }
        }

        /// <summary>
        /// Called when license is asked by AboutBox.
        /// Switching to story board displaying License information
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data</param>
        private void OnLicenseOpening(object sender, EventArgs e)
        {
            System.Windows.Media.Animation.Storyboard resource = this.FindResource("DisplayLicenceAgreement") as System.Windows.Media.Animation.Storyboard;

            if (resource != null)
            {
                resource.Begin();
            }
        }

        /// <summary>
        /// Called when improvement program is asked by AboutBox.
        /// Switching to story board displaying Improvement program information
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data</param>
        private void OnImprovementProgramOpening(object sender, EventArgs e)
        {
            System.Windows.Media.Animation.Storyboard resource = this.FindResource("DisplayImprovementProgram") as System.Windows.Media.Animation.Storyboard;

            if (resource != null)
            {
                resource.Begin();
            }
        }

        /// <summary>
        /// Hypertext link Why register Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HypertextLinkWhyRegisterClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Resource strings store line breaks as the literal two characters backslash and n, so
            // they are converted to real newlines before display.
            MessageDialogBox.ShowDialog(
                StartPageResource.dlgWhyRegisterTitle,
                StartPageResource.dlgWhyRegisterQuestion,
                StartPageResource.dlgWhyRegisterContent.Replace(@"\n", "\n"),
                DialogIcon.Information,
                DialogButtons.YesNo,
                true,
                false);

        }

        #endregion

    }
}
