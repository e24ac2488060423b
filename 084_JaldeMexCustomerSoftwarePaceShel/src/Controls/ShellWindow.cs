using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

using Syncfusion.Windows.Tools.Controls;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls;

using JaldeMex.CustomerSoftware.IdqsFoundations.Context;

using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;

using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram;


using JaldeMex.CustomerSoftware.Pace.Shell.Model;

using JaldeMex.CustomerSoftware.Pace.Shell.Tools.Interop;

using ResourceHelperStartPage = JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Resources.StartPageResource;

using Controls = JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using DialogBox = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// This is the main shell window of the application
    /// It contains at least the container control, the header bar, start page and the task selector controls
    /// </summary>
    public class ShellWindow : Window
    {
        #region Attributes

        /// <summary>
        /// True if the window and all its child controls are loaded
        /// </summary>
        private Boolean isWindowLoaded;

        /// <summary>
        /// Indicates if the applicationd is closing or not
        /// </summary>
        private Boolean isClosing;

        /// <summary>
        /// not null after loading, found in the visual tree
        /// </summary>
        private ContainerControl container;

        /// <summary>
        /// not null after loading, found in the visual tree
        /// </summary>
        private HeaderBarControl header;

        /// <summary>
        /// not null after loading, found in the visual tree
        /// </summary>
        private StartPageControl startpage;

        /// <summary>
        /// not null after loading, found in the visual tree
        /// </summary>
        private TaskSelectorControl taskSelector;

        /// <summary>
        /// not null after loading, found in the visual tree
        /// </summary>
        private ViewSelectorControl viewSelector;

        /// <summary>
        /// Contains all the tasks registered in a singleton way
        /// </summary>
        private readonly UserTaskManager userTaskManager;

        #region Tracking / Logging

        /// <summary>
        /// Tracking service
        /// </summary>
        private ITrackingService trackingService;

        /// <summary>
        /// The tracking logger
        /// </summary>
        private TrackingLogger<ICollection<System.IO.FileInfo>> trackingLogger;

        /// <summary>
        /// Tracking info GUID
        /// </summary>
        private Guid trackingInfoGuid;

        #endregion Tracking / Logging

        #endregion Attributes

        #region Properties

        protected UserTaskManager UserTaskManager
        {
            get
            {
                return userTaskManager;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ShellWindow()
        {
            // Initialize internal attributes
            trackingInfoGuid = Guid.NewGuid();

            // No system chrome; maximized size comes from the WM_GETMINMAXINFO hook rather than
            // from Windows.
            WindowStyle = System.Windows.WindowStyle.None;
            ResizeMode = ResizeMode.CanMinimize;

            #region Tracking system

            // Try to get an Tracking service from the global context
            trackingService = GlobalExecutionContext.Instance.TryGetService(typeof(ITrackingService)) as ITrackingService;

            // If an Tracking service is registered, do not re-initialize it
            if (trackingService == null)
            {
                // Retrieve Tracking settings from the settings file
                string kName = Properties.Settings.Default.ImprovementProgramApplicationName;
                // Each tracking setting is required only when no tracking service is registered
                // yet; an empty value stops the window from being constructed.
                if (String.IsNullOrEmpty(kName))
                    throw new ArgumentException("Shell.ImprovementProgramApplicationName not filled in settings.");
                string kCountry = Properties.Settings.Default.ImprovementProgramCountryName;
                if (String.IsNullOrEmpty(kCountry))
                    throw new ArgumentException("Shell.ImprovementProgramCountryName not filled in settings.");
                string kVersion = Properties.Settings.Default.ImprovementProgramVersionName;
                if (String.IsNullOrEmpty(kVersion))
                    throw new ArgumentException("Shell.ImprovementProgramVersionName not filled in settings.");
                string kTracesPath = Properties.Settings.Default.ImprovementProgramTrackingPath;
                if (String.IsNullOrEmpty(kTracesPath))
                    throw new ArgumentException("Shell.ImprovementProgramTrackingPath not filled in settings.");

                ApplicationIdentifier kApplicationId = new ApplicationIdentifier(System.Diagnostics.Process.GetCurrentProcess().Id);
                kApplicationId.Name = kName;
                kApplicationId.Country = kCountry;
                kApplicationId.Version = kVersion;
                // The instance number is always 1 for the shell; the process id tells instances
                // apart.
                kApplicationId.InstanceNumber = 1;

                string kServerTypeStr = Properties.Settings.Default.ImprovementProgramServerType;
                TrackingServerType kServerType;
                try
                {
                    // Enum.Parse is case-sensitive here, and a null or empty setting also throws
                    // ArgumentException, which is reported as a settings error.
                    kServerType = (TrackingServerType)Enum.Parse(typeof(TrackingServerType), kServerTypeStr);
                }
                catch (ArgumentException)
                {
                    // Here, if Enum.Parse fails, throw an exception explaining settings are not filled in correctly
                    throw new ArgumentException("Shell.ImprovementProgramServerType not correctly filled in settings. It should be a TrackingServerType value, like Project or Production.");
                }
                trackingService = new TrackingService(kApplicationId, kServerType);

                trackingService.RecordsService.TrackingPath = kTracesPath;
                trackingService.RecordsService.FilesSubdirectory = string.Empty;
                // Registered globally so later windows reuse this service instead of building
                // another one.
                GlobalExecutionContext.Instance.SetService(typeof(ITrackingService), "TrackingService", trackingService);
            }

            // Customer program logger
            trackingLogger = new TrackingLogger<ICollection<System.IO.FileInfo>>(trackingService);

            #endregion Tracking system

            #region Tracking application start

            // This will create a session record, that will be exploited to calculate 'tracking usage'
            SendApplicationStartToTracking();

            #endregion Tracking application start

            // Prevent using specialized syncfusion DockHeader class to unmaximize on double click on border
            EventManager.RegisterClassHandler(typeof(DockHeaderPresenter), DockHeaderPresenter.PreviewMouseDownEvent, new MouseButtonEventHandler(this.DockHeaderClick));

            this.CommandBindings.Add( new CommandBinding( HeaderBarControl.OpenStartPage, OpenStartPageExecute ) );
            this.CommandBindings.Add(new CommandBinding(TaskSelectorControl.DetachTaskCommand, OnDetachTaskCommandExecute));
            this.CommandBindings.Add(new CommandBinding(TaskSelectorControl.AttachTaskCommand, OnAttachTaskCommandExecute));
            this.CommandBindings.Add(new CommandBinding(ContainerElementViewControl.DetachViewCommand, OnDetachViewCommandExecute));
            this.CommandBindings.Add(new CommandBinding(ContainerElementViewControl.AttachViewCommand, OnAttachViewCommandExecute));

            Loaded += OnWindowLoaded;
            SizeChanged += OnSizeChanged;
            this.StateChanged += new EventHandler( ShellWindow_StateChanged );

            Closing += (s, e) =>
                           {
                               // give focus to the current window, so that the check of unsaved modifications is done for the tasks of the user
                               // proper to this window
                               this.Focus();
                               // Closing first goes through ApplicationCommands.Close so its
                               // handlers can check unsaved work; the window close is cancelled
                               // and the command decides. The isClosing flag lets the second pass,
                               // started by CloseApplication, fall through to the teardown branch.
                               if (!isClosing && ApplicationCommands.Close != null && ApplicationCommands.Close.CanExecute(null, null))
                               {
                                   e.Cancel = true;
                                   ApplicationCommands.Close.Execute(null, null);
                               }
                               else
                               {
                                   // Detached views and tasks are brought back before the docking
                                   // manager is closed, so nothing is left hosted outside it when
                                   // it shuts down.
                                   DetachedTasksAndViewsManager.ReintegrateAllViews();
                                   DetachedTasksAndViewsManager.ReintegrateAllTasks();

                                   container.CloseDockingManager();

                                   // Reached only when the close command cannot run or shutdown is
                                   // already under way; CloseApplication itself runs only once.
                                   CloseApplication();
                               }
                           };

            // These are static events, so every shell window greys out while any message dialog is
            // open.
            DialogBox.MessageDialogBox.DialogBoxOpening += (s, e) => { DisableShellWindowControls(); };

            // Waits until the dispatcher has processed Loaded-priority work before enabling again,
            // so controls come back after the dialog has been torn down.
            DialogBox.MessageDialogBox.DialogBoxClosed += (s, e) => { DispatcherHelper.WaitForPriority(System.Windows.Threading.DispatcherPriority.Loaded); EnableShellWindowControls(); };

            // Initialize task manager
            userTaskManager = new UserTaskManager();
        }

        /// <summary>
        /// Send application start command to the tracking service
        /// </summary>
        private void SendApplicationStartToTracking()
        {
            // Assert service is registered
            // Exception is raised by service if not available during constructor call
            Boolean kTrackingWasEnabled = trackingService.Enabled;

            // Start Tracking service to communicate with database
            if (!kTrackingWasEnabled)
                trackingService.StartService();

            // Send application session record
            trackingLogger.LogApplicationSession(ApplicationSessionEventKind.StartProcess, trackingInfoGuid, string.Empty);
            // The record is committed while the service is started; it is stopped again only if it
            // was stopped before, so a running service keeps its state.
            trackingService.Commit();

            // Stop Tracking service to release database connection
            if (!kTrackingWasEnabled)
                trackingService.StopService();          
        }

        /// <summary>
        /// Send application stop command to the tracking service
        /// </summary>
        private void SendApplicationStopToTracking()
        {
            // Assert service is registered
            // Exception is raised by service if not available during constructor call
            Boolean kTrackingWasEnabled = trackingService.Enabled;

            // Start Tracking service to communicate with database
            if (!kTrackingWasEnabled)
                trackingService.StartService();

            // Send application session record
            trackingLogger.LogApplicationSession(ApplicationSessionEventKind.StopProcess, trackingInfoGuid, string.Empty);
            // Same start/commit/stop pattern as at application start, so the start and stop
            // records share trackingInfoGuid and pair into one session.
            trackingService.Commit();

            // Stop Tracking service to release database connection
            if (!kTrackingWasEnabled)
                trackingService.StopService();
        }

        #endregion Constructors

        #region Methods

        #region WinForms

        /// <summary>
        /// Call the <see cref="Hide"/> method on all <see cref="WindowsFormsContainer"/>.
        /// </summary>
        public void HideWinforms()
        {
            // WinForms content draws above WPF content, so hosted forms are hidden while a dialog
            // is shown over them.
            List<WindowsFormsContainer> winformsContainersList = TreeHelper.FindVisualChildren<WindowsFormsContainer>(this);
            winformsContainersList.ForEach(winformsContainer => winformsContainer.Hide());
        }

        /// <summary>
        /// Call the Restore method on all <see cref="WindowsFormsContainer"/>.
        /// </summary>
        public void RestoreWinforms()
        {
            List<WindowsFormsContainer> winformsContainersList = TreeHelper.FindVisualChildren<WindowsFormsContainer>(this);
            winformsContainersList.ForEach(winformsContainer => winformsContainer.Restore());
        }

        #endregion WinForms

        protected virtual void DisableShellWindowControls()
        {
            // Before Loaded the child fields are still null, so both toggles do nothing.
            if (!isWindowLoaded)
                return;

            container.IsEnabled = false;
            header.IsEnabled = false;
            // startpage does not need to be disabled, only hidden
            taskSelector.IsEnabled = false;
            // The view selector is optional in the visual tree and may be null.
            if (viewSelector != null)
            {
                viewSelector.IsEnabled = false;
            }
            HideWinforms();
        }

        protected virtual void EnableShellWindowControls()
        {
            if (!isWindowLoaded)
                return;
            container.IsEnabled = true;
            header.IsEnabled = true;
            // startpage does not need to be disabled, only hidden
            taskSelector.IsEnabled = true;
            if (viewSelector != null)
            {
                viewSelector.IsEnabled = true;
            }
            RestoreWinforms();
        }

        /// <summary>
        /// Closes the shell windows
        /// Offers a ready update for installation, records the application stop and then shuts down the application
        /// </summary>
        public void CloseApplication()
        {
            if (!isClosing)
            {
                // Set before the dialog and shutdown, so the Closing handler raised by Shutdown
                // takes the teardown branch and does not re-enter.
                isClosing = true;

                // Manage launch of liveupdate installation before closing
                if (this.startpage != null && this.startpage.DataContext is Shell.ViewModel.StartPageViewModel)
                {
                    var startPageViewModel = this.startpage.DataContext as Shell.ViewModel.StartPageViewModel;
                    if (startPageViewModel.LiveUpdateViewModel != null &&
                        startPageViewModel.LiveUpdateViewModel.IsUpdateReadyForInstallation &&
                        !startPageViewModel.LiveUpdateViewModel.IsInstallingUpdate)
                    {
                        // Configure Message box
                        DialogBox.DialogButtonResult result;
                        if (startPageViewModel.LiveUpdateViewModel.IsUpdateCritical)
                        {
                            // The message is formatted with RemainingLaunches minus one, so 3
                            // remaining launches are shown as 2.
                            result = DialogBox.MessageDialogBox.ShowDialog(ResourceHelperStartPage.msgUpdateInstallationTitle, String.Format(ResourceHelperStartPage.msgCriticalUpdateAvailableCanInstall, startPageViewModel.LiveUpdateViewModel.RemainingLaunches - 1), Pace.ShellToolkit.Controls.DialogBox.DialogIcon.Warning, DialogBox.DialogButtons.OKCancel);
                            // Cancelling a critical update is recorded on the view model;
                            // cancelling a normal update records nothing.
                            if (result == DialogBox.DialogButtonResult.Cancel)
                                startPageViewModel.LiveUpdateViewModel.RegisterCriticalUpdateNotInstalled();
                        }
                        else
                        {
                            result = DialogBox.MessageDialogBox.ShowDialog(ResourceHelperStartPage.msgUpdateInstallationTitle, ResourceHelperStartPage.msgUpdateAvailableCanInstall, DialogBox.DialogIcon.Information, DialogBox.DialogButtons.OKCancel);
                        }

                        // If clic on ok: start update installation
                        if(result == DialogBox.DialogButtonResult.OK)
                            startPageViewModel.LiveUpdateViewModel.StartUpdateInstallation();
                    }
                }

                SendApplicationStopToTracking();

                // Shutdown raises Closing again on this window; isClosing is already true, so only
                // the teardown runs.
                Application.Current.Shutdown();
            }
        }

        #region Command handlers

        private static void OnDetachViewCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            IUserView view = null;

            // The view comes from the view selector's parameter, or else from the docking header
            // that raised the command.
            ViewSelector.ViewModel.ViewStatusViewModel viewStatusViewModel = e.Parameter as ViewSelector.ViewModel.ViewStatusViewModel;
            if (viewStatusViewModel != null)
            {
                view = viewStatusViewModel.View;
            }
            else
            {
                ContainerElementViewControl viewContainer = RetrieveViewControl(e.OriginalSource as Visual);
                if (viewContainer != null)
                {
                    view = viewContainer.UserView;
                }
            }

            if (view != null)
            {
                DetachedTasksAndViewsManager.DetachView(view);
            }
        }

        private static void OnAttachViewCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            ContainerElementViewControl viewContainer = RetrieveViewControl(e.OriginalSource as Visual);
            if (viewContainer != null)
            {
                IUserView view = viewContainer.UserView;
                if (view != null)
                {
                    DetachedTasksAndViewsManager.AttachView(view);
                }
            }
        }

        private static ContainerElementViewControl RetrieveViewControl(Visual toggleButton)
        {
            if (toggleButton != null)
            {
                // Walks from the clicked header button up to its DockHeaderPresenter, then to the
                // enclosing DockPanel, then down to the view control; any missing step gives null.
                DockHeaderPresenter headerPresenter = TreeHelper.FindVisualAncestor<DockHeaderPresenter>(toggleButton);
                if (headerPresenter != null)
                {
                    System.Windows.Controls.DockPanel contentPanel = TreeHelper.FindVisualAncestor<System.Windows.Controls.DockPanel>((Visual)headerPresenter);
                    if (contentPanel != null)
                    {
                        return TreeHelper.FindVisualChild<ContainerElementViewControl>(contentPanel);
                    }
                }
            }
            return null;
        }

        private void OnDetachTaskCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TaskSelector.ViewModel.TaskViewModel taskViewModel = e.Parameter as TaskSelector.ViewModel.TaskViewModel;
            if (taskViewModel != null)
            {
                // The selected task is taken out of the container first, then handed to the detach
                // manager.
                if (this.taskSelector.TaskSelected == taskViewModel.Task)
                {
                    this.container.DetachSelectedTask();
                }

                DetachedTasksAndViewsManager.DetachTask(taskViewModel);
            }
        }

        private static void OnAttachTaskCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            IUserTask userTask;

            // Task from a TaskSelector's View
            if (e.Parameter is TaskSelector.ViewModel.TaskViewModel)
                userTask = ((TaskSelector.ViewModel.TaskViewModel)e.Parameter).Task;

            // Task from HeaderBar's Extracted Items
            else
                userTask = e.Parameter as IUserTask;

            if (userTask != null)
                DetachedTasksAndViewsManager.AttachTask(userTask);
        }

        private void DockHeaderClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Here prevent Syncfusion DockPresenter specialized class to unmaximize window on double click in DockPresenter
            if (e != null && e.ClickCount >= 2)
                e.Handled = true;

            // Voluntarily skip further processing - otherwise it may be restored...
        }

        private void ShellWindow_StateChanged( object sender, EventArgs e )
        {
            if (this.WindowState == WindowState.Maximized)
            {
                // Resizing is allowed only while the window is not maximized.
                ResizeMode = ResizeMode.CanMinimize;
            }
            else
            {
                ResizeMode = ResizeMode.CanResize;
            }
        }

        private void OpenStartPageExecute( object sender, ExecutedRoutedEventArgs re )
        {
            DisableShellWindowControls();

            // Opening it from the header makes the start page closable; it is hidden again when
            // closed, and the controls stay disabled until then.
            startpage.CanClose = true;
            startpage.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Keeps the window from getting smaller than its minimum height and width
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Checks ActualHeight and ActualWidth against the minimums and pushes them back when a
            // resize goes below.
            if (e.HeightChanged && ActualHeight < MinHeight)
            {
                Height = MinHeight;
            }
            if (e.WidthChanged && ActualWidth < MinWidth)
            {
                Width = MinWidth;
            }
        }

        private void OnWindowLoaded(Object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, for example after re-parenting; setup must run only
            // once.
            if (isWindowLoaded)
                return;

            isWindowLoaded = true;

            FindChildrenInVisualTree();

            // The start page is shown on load, so the shell stays disabled until it is closed.
            DisableShellWindowControls();

            if (startpage != null)
            {
                startpage.StartPageClosing += new EventHandler<RoutedEventArgs>(OnStartPageClosing);
            }

            taskSelector.SelectedTaskChanged += new EventHandler<RoutedEventArgs>(TaskselectorSelectedTaskChanged);
            taskSelector.SelectedTaskChanging += new EventHandler<Controls.TaskSelector.ViewModel.TaskChangingCancellableRoutedEventArgs>(OnTaskChanging);
            container.ContainerElementMaximize += new EventHandler<MaximizeContainerElementEventArgs>(OnContainerMaximizeContainerElement);

            // Tasks are handed to the container only after the children are found, then the
            // selection is refreshed by hand because no change event has fired yet.
            container.SetTasks(userTaskManager.Tasks);

            // Force refresh
            TaskselectorSelectedTaskChanged(null, null);

            // Hide all manager on loaded - needed by all because all needed loaded to get properties correctly...
            List<ContainerElementViewControl> viewContainers = TreeHelper.FindVisualChildren<ContainerElementViewControl>(this);
            // Set on every view container after all are loaded, since their properties are only
            // correct once all have loaded.
            viewContainers.ForEach(elem => { elem.HideOnLoaded = true; } );
        }

        private static void OnTaskChanging(Object sender, Controls.TaskSelector.ViewModel.TaskChangingCancellableRoutedEventArgs e)
        {
            // The wait cursor is cleared here on cancel, otherwise in
            // TaskselectorSelectedTaskChanged.
            ShellToolkit.Controls.Input.SECursor.OverrideCursor = Cursors.Wait;

            DetachedTasksAndViewsManager.CheckExtractedTasks(e);

            if (!e.Cancel)
            {
                // OldSelectedTask is used without a null check, so a task must already be selected
                // when the selection changes.
                DetachedTasksAndViewsManager.HideExtractedViews(e.OldSelectedTask.Task);
            }
            else
            {
                ShellToolkit.Controls.Input.SECursor.OverrideCursor = null;
            }
        }

        private void TaskselectorSelectedTaskChanged(Object sender, RoutedEventArgs e)
        {
            IUserTask task = taskSelector.TaskSelected;
            if (task != null)
            {
                if (this.viewSelector != null)
                {
                    this.viewSelector.Task = task;

                    // After having binded the Task to the ViewSelector, we have to make visible the new one
                    if ( task.IsDetached || task.AvailableViews.Count < 2 )
                    {
                        this.viewSelector.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.viewSelector.Visibility = Visibility.Visible;
                    }
                }

                if (container.SelectedTask != null)
                {
                    // The handler is moved from the old task to the new one so only the selected
                    // task raises state updates.
                    container.SelectedTask.TaskStateChanged -= this.OnTaskStateChanged;
                }

                container.SelectedTask = task;

                container.SelectedTask.TaskStateChanged += this.OnTaskStateChanged;

                DetachedTasksAndViewsManager.ShowExtractedViews(task);
            }

            ShellToolkit.Controls.Input.SECursor.OverrideCursor = null;
        }

        private void OnTaskStateChanged(Object sender, EventArgs e)
        {
            if (this.taskSelector.TaskSelected != null && this.viewSelector != null)
            {
                this.viewSelector.Visibility = this.taskSelector.TaskSelected.IsDetached ? Visibility.Collapsed : Visibility.Visible;

                Model.IUserTask task = sender as Model.IUserTask;
                // A task reattached while selected is put back into the container.
                if (task != null && !task.IsDetached && this.taskSelector.TaskSelected == task)
                {
                    this.container.SelectedTask = task;
                }
            }
        }

        /// <summary>
        /// Sets the fields of this object by searching into the visual tree for the children objects
        /// </summary>
        private void FindChildrenInVisualTree()
        {
            // Container, header, start page and task selector are required; a missing one fails
            // the Loaded handler.
            container = TreeHelper.FindVisualChild<ContainerControl>(this);
            if (container == null)
            {
                throw new InvalidOperationException("Cannot find the GlobalContainerControl in the visual tree of the main window");
            }

            header = TreeHelper.FindVisualChild<HeaderBarControl>(this);
            if (header == null)
            {
                throw new InvalidOperationException("Cannot find the HeaderBarControl in the visual tree of the main window");
            }
            startpage = TreeHelper.FindVisualChild<StartPageControl>(this);
            if (startpage == null)
            {
                throw new InvalidOperationException("Cannot find the StartPageControl in the visual tree of the main window");
            }

            taskSelector = TreeHelper.FindVisualChild<TaskSelectorControl>(this);
            if (taskSelector == null)
            {
                throw new InvalidOperationException("Cannot find the TaskSelectorControl in the visual tree of the main window");
            }

            viewSelector = TreeHelper.FindVisualChild<ViewSelectorControl>(this);
            // The ViewSelectorControl is not already mandatory as not all TaskViews needs the ViewSelector
        }

        private void OnContainerMaximizeContainerElement(Object sender, MaximizeContainerElementEventArgs e)
        {
            taskSelector.Visibility = e.IsMaximized ? Visibility.Collapsed : Visibility.Visible;
            if (this.viewSelector != null)
            {
                this.viewSelector.IsEnabled = !e.IsMaximized;
            }
        }

        private void OnStartPageClosing(Object sender, RoutedEventArgs e)
        {
            // Lets Loaded-priority dispatcher work finish before the controls are enabled again.
            DispatcherHelper.WaitForPriority( System.Windows.Threading.DispatcherPriority.Loaded );

            EnableShellWindowControls();

        }

        #endregion Command handlers

        /// <summary>
        /// Hooks the window proc messages to handle the window size while maximized, then maximizes the window.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The hook must be added once the handle exists, which is why it is done in
            // OnSourceInitialized.
            IntPtr handle = (new WindowInteropHelper(this)).Handle;
            HwndSource source = HwndSource.FromHwnd(handle);
            if (source != null)
            {
                source.AddHook(new HwndSourceHook(WindowProc));
            }

            // Once the window is finally inialized, we need to set the state as maximized
            // This will wait for the correct screen area is available (taskbar etc)
            this.WindowState = System.Windows.WindowState.Maximized;
        }

        /// <summary>
        /// Handles the maximized size of the application window
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case NativeMethods.WM_GETMINMAXINFO:
                    //Update max window size
                    NativeMethods.WmGetMinMaxInfo(hwnd, lParam);
                    // The message is marked handled so the default handling does not overwrite the
                    // computed sizes.
                    handled = true;
                    break;
            }

            return IntPtr.Zero;
        }

        #endregion Methods
    }
}
