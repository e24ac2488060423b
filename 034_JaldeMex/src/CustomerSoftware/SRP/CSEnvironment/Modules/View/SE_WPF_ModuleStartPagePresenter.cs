#region Using directives

using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using CSEnvironnementSettings = JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;


#endregion

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// The presenter for the start page. It creates or opens projects through the GUI controller's
    /// use cases, hides itself through IsViewVisible and CloseStartPageEvent, and keeps the
    /// tracking and hardware acceleration options in CSEnvironnementSettings.
    /// </summary>
    public class SE_WPF_ModuleStartPagePresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleStartPagePresenter
    {
        #region Constantes

        /// <summary>
        /// The key used in the configuration file to declare the tracking as allowed
        /// </summary>
        private const string TRACKING_KEY = "Tracking.ImprovementProgram";

        #endregion

        #region Delegates

        /// <summary>
        /// Delegate to Open action
        /// </summary>
        public delegate void OpenEventHandler();
        #endregion

        #region Events

        /// <summary>
        /// Open event
        /// </summary>
        public event OpenEventHandler OpenEventRaised;

        #endregion

        #region Public method

        /// <summary>
        /// Open a new project
        /// </summary>
        public void NewProject()
        {
            bool isLaunchOk = false;

            JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.StartWaitCursor();

            // Load New Project
            GUIUseCaseNewProject gUseCaseNewProject = (GUIUseCaseNewProject)
                JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.GetUseCase(GuiUseCaseType.NewProject);
            // When the use case is not found, isLaunchOk stays false and the start page is closed
            // through the failure branch.
            if (gUseCaseNewProject != null)
            {
                // New Project => no content here, file name is not !
                isLaunchOk = gUseCaseNewProject.LaunchUseCase(string.Empty);
            }

            // Close StartPage
            CloseStartPage(isLaunchOk, string.Empty);

            JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.StopWaitCursor();
        }

        /// <summary>
        /// Open an existing project
        /// </summary>
        /// <param name="RequestedFileName">The SRP file name selected to be opened</param>
        /// <returns></returns>
        public bool OpenProject(string RequestedFileName)
        {
            // In case of user already modify startPage RecentFileList, filename should be verify.
            if (RequestedFileName.Length > 0 && (!File.Exists(RequestedFileName)))
            {
                // Display a messageBox error
                DialogInformationExt msg = new DialogInformationExt()
                {
                    Title = SeLocExtension.GetStringFromKey("RDA_MessageBoxTitle", Session.GuiController.GuiResourceManager),
                    Instruction = string.Format(CultureInfo.CurrentUICulture, SeLocExtension.GetStringFromKey("FileNotFound",
                                                                          Session.GuiController.GuiResourceManager), RequestedFileName),
                    Icon = DialogIcon.Error
                };

                msg.AddButtonItem(new DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", Session.GuiController.GuiResourceManager), Result = DialogButtonResult.OK });

                Session.GuiController.ShowSynchronousErrorMessage(msg);

                // Remove from Mru
                Session.GuiController.RemoveFileFromMru(RequestedFileName);

                // Returns before the wait cursor is started, so there is nothing to stop on this
                // path.
                return false;
            }

            JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.StartWaitCursor();

            // Load Request Project
            GUIUseCaseOpenProject gUseCaseOpenProject = (GUIUseCaseOpenProject)
                JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.GetUseCase(GuiUseCaseType.OpenProject);
            if (gUseCaseOpenProject != null)
            {
                bool isLaunchOk = gUseCaseOpenProject.LaunchUseCase(RequestedFileName);

                if (!isLaunchOk)
                {
                    //In the case of an incompatibility between the regulation files of the project and the versions of the installed regulation files,
                    //the message should not be displayed by the StartPage operation because the message is displayed in GUIUseCaseOpenProject::LaunchUseCase method.
                    //When the project is launched, several important information messages may be useful. They will be displayed in the messages tab application.
                    bool isMessageRegulationAreaIncompatible = false;
                    // Starts true, so the dialog below is shown unless a message proves otherwise;
                    // a PersistenceObject message means the open use case already reported this
                    // failure.
                    bool isMessageOpenPersistenceObjectFailed = true;
                    // The notifier's current messages are read right after LaunchUseCase returns,
                    // so only what that call left in the list decides which dialog, if any, is
                    // shown here.
                    foreach (LocalizedMessage message in MessagesNotifier.Instance.Messages)
                    {
                        // A regulation area mismatch is reported by the open use case itself, so
                        // the start page stays silent for it whatever other messages exist.
                        if (message.Identifier == "CTRL.USECASE.OPENPROJECT.ERROR.REGULATIONAREA")
                        {
                            isMessageRegulationAreaIncompatible = true;
                        }
                        else if (message.Identifier.StartsWith("PersistenceObject", StringComparison.OrdinalIgnoreCase))
                        {
                            //In the case that message displayed is the same as the one displayed in GUIUseCaseOpenProject::LaunchProject method,
                            //the message should not be displayed by the StartPage.
                            isMessageOpenPersistenceObjectFailed = false;
                        }
                    }

                    // The cursor is stopped before the synchronous dialog so the user does not see
                    // a wait cursor while the dialog waits for input.
                    JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.StopWaitCursor();

                    // Display a messageBox error when the project failed to be launched
                    if (!isMessageRegulationAreaIncompatible)
                    {
                        if (isMessageOpenPersistenceObjectFailed)
                        {
                            //In the case that message displayed is not the same as the one displayed in GUIUseCaseOpenProject::LaunchProject method
                            DialogInformationExt msg = new DialogInformationExt()
                            {
                                Title = SeLocExtension.GetStringFromKey("RDA_MessageBoxTitle", Session.GuiController.GuiResourceManager),
                                Instruction = String.Format(CultureInfo.CurrentUICulture, SeLocExtension.GetStringFromKey("OpenFileFailed",
                                                                                    Session.GuiController.GuiResourceManager), RequestedFileName),
                                Icon = DialogIcon.Error
                            };

                            msg.AddButtonItem(new DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", Session.GuiController.GuiResourceManager), Result = DialogButtonResult.OK });

                            Session.GuiController.ShowSynchronousErrorMessage(msg);
                        }
                    }

                    // The start page stays in place on failure and no open-completed event is
                    // published.
                    return false;
                }

                // Notify of Sucessful project opening
                EventAggregator.GetEvent<OpenProjectCompletedEvent>().Publish(
                    new OpenProjectCompletedEventArgs(RequestedFileName));
            }

            // Close StartPage
            CloseStartPage(true, RequestedFileName);

            JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.StopWaitCursor();

            // Reset the modified flag of the current project
            Session.IsCurrentProjectModified = false;

            return true;
        }

        /// <summary>
        /// Close the start page after a project has been launched
        /// </summary>
        /// <param name="IsLaunchOK">The result of the opening project</param>
        /// <param name="RequestedFileName">The SRP file name selected to be opened</param>
        /// <returns></returns>
        public void CloseStartPage(bool IsLaunchOK, string RequestedFileName)
        {
            // Close StartPage
            if (IsLaunchOK)
            {
                // Notify of New project
                EventAggregator.GetEvent<NewProjectCompletedEvent>().Publish(
                    new NewProjectCompletedEventArgs(Session.GuiController.ProjectPathName, true));
                IsViewVisible = false;
                CanClose = true;
                EventAggregator.GetEvent<CloseStartPageEvent>().Publish(
                    new CloseStartPageEventArgs());
            }
            else
            {
                // Notify of New project faillure
                EventAggregator.GetEvent<NewProjectCompletedEvent>().Publish(
                    new NewProjectCompletedEventArgs(RequestedFileName, false));

                IsViewVisible = false;
                EventAggregator.GetEvent<CloseStartPageEvent>().Publish(
                    new CloseStartPageEventArgs());
            }
            // Lets the dispatcher process work down to Render priority, so the hidden view is
            // redrawn before the caller continues with the wait cursor.
            JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.WaitForPriority(System.Windows.Threading.DispatcherPriority.Render);
        }

        /// <summary>
        /// Close the Start Page by the user
        /// </summary>
        public void UserCloseStartPage()
        {
            // The close event is published before the view is hidden, the reverse of
            // CloseStartPage; no project event is raised here.
            EventAggregator.GetEvent<CloseStartPageEvent>().Publish(
                new CloseStartPageEventArgs());
            IsViewVisible = false;
            CanClose = true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// If the IsViewVisible is true the view will be shown. If false, the view will be hidden.

        /// This property is databound to the view's IsViewVisible, allowing the view
        /// to notify this presenter of whether or not the view is showing.
        /// </summary>
        public bool IsViewVisible
        {
            get
            {
                return _IsViewVisible;
            }
            set
            {
                _IsViewVisible = value;
                OnPropertyChanged("IsViewVisible");
            }
        }

        /// <summary>
        /// Allow to know if the module can closed 
        /// </summary>
        public bool CanClose { get; set; }

        /// <summary>
        /// Get the most recently used files to open a project
        /// </summary>
        public ObservableCollection<FileSystemInfo> RecentFileList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the tracking must be enabled or disabled
        /// This is databound to the view's IsTrackingEnabled to allow enabling or disabling the tracking
        /// </summary>
        public bool IsTrackingEnabled
        {
            get
            {
                return isTrackingEnabled;
            }
            set
            {
                // The guard keeps a repeated value from republishing the event and rewriting the
                // settings file.
                if (isTrackingEnabled != value)
                {
                    isTrackingEnabled = value;
                    // Every real change publishes the event and saves the settings before the
                    // binding is notified.
                    EnableTracking(value);
                    OnPropertyChanged("IsTrackingEnabled");
                }
            }
        }

        public bool IsHardwareAccelerated
        {
            get
            {
                return isHardwareAccelerated;
            }
            set
            {
                // Each real change is saved at once, so the choice survives a restart even if the
                // page is never closed.
                if (isHardwareAccelerated != value)
                {
                    isHardwareAccelerated = value;
                    CSEnvironnementSettings.CSEnvironnementSettings.Instance.IsHardwareAccelerated = value;
                    CSEnvironnementSettings.CSEnvironnementSettings.Instance.Save();
                    OnPropertyChanged("IsHardwareAccelerated");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tracking can be changed by the user
        /// This is databound to the view's AllowTrackingModification to allow the tracking modification
        /// </summary>
        public bool AllowTrackingModification
        {
            get
            {
                return allowTrackingModification;
            }
            set
            {
                if (allowTrackingModification != value)
                {
                    allowTrackingModification = value;
                    OnPropertyChanged("AllowTrackingModification");
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SE_WPF_ModuleStartPagePresenter"/> class.
        /// </summary>
        /// <param name="eventaggregator">Event aggregator to be used on this module.</param>
        public SE_WPF_ModuleStartPagePresenter(IEventAggregator eventaggregator) : base(eventaggregator)
        {
            // Get the lasts project opened
            RecentFileList = JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.LstMru;

            // Subscribe to open the page
            OpenStartPageEvent openStartPageEvent = EventAggregator.GetEvent<OpenStartPageEvent>();
            // UIThread delivery is needed because the handlers change bound properties and open
            // dialogs.
            openStartPageEvent.Subscribe(OpenStartPageHandler, ThreadOption.UIThread);

            EventAggregator.GetEvent<ShortcutNewProjectCompletedEvent>().Subscribe(ShortcutNewProjectPageHandler, ThreadOption.UIThread);
            EventAggregator.GetEvent<ShortcutOpenProjectCompletedEvent>().Subscribe(ShortcutOpenProjectPageHandler, ThreadOption.UIThread);

            // Initialize tracking information
            bool isTrackingAvailable = bool.Parse(System.Configuration.ConfigurationManager.AppSettings[TRACKING_KEY]);
            InitOptions(isTrackingAvailable);
        }
        #endregion

        #region Private methods as

        /// <summary>
        /// Initializes the tracking information (availability and current state)
        /// </summary>
        /// <param name="trackingAvailable">A value indicating whether the tracking is available</param>
        private void InitOptions(bool trackingAvailable)
        {
            if (trackingAvailable)
            {
                // The field starts false, so the setter only fires when tracking ends up enabled;
                // then the enable event is published and the settings are saved during
                // construction. When it stays false, nothing is published or saved.
                this.IsTrackingEnabled = !CSEnvironnementSettings.CSEnvironnementSettings.Instance.IsTrackingDisabledByUser;
            }
            else
            {
                // When the program is not available, the user's stored choice is ignored and left
                // untouched.
                this.IsTrackingEnabled = false;
            }

            // The user may change tracking whenever it is available. For example, unavailable
            // tracking gives false and false; available and not disabled by the user gives true
            // and true.
            this.AllowTrackingModification = trackingAvailable;

            // Set through the field so construction neither rewrites the settings file nor raises
            // a change notification.
            this.isHardwareAccelerated = CSEnvironnementSettings.CSEnvironnementSettings.Instance.IsHardwareAccelerated;
        }




        /// <summary>
        /// Enables or disables the tracking (raises the event)
        /// </summary>
        /// <param name="doEnabletracking">A value indicating whether to enable the tracking</param>
        public void EnableTracking(bool doEnabletracking)
        {
            // Notify the event in order to enable or disable the tracking in the CTX module
            EnableTrackingEvent enableTrackingEvent = EventAggregator.GetEvent<EnableTrackingEvent>();
            // The event goes out before the setting is saved, so subscribers react even if saving
            // fails.
            enableTrackingEvent.Publish(new EnableTrackingEventArgs(doEnabletracking));

            // Save the information in the settings
            CSEnvironnementSettings.CSEnvironnementSettings.Instance.IsTrackingDisabledByUser = !doEnabletracking;
            CSEnvironnementSettings.CSEnvironnementSettings.Instance.Save();
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// OpenStartPageEvent event handler to open the StartPage
        /// </summary>
        /// <param name="e">OpenStartPageEventArg</param>
        private void OpenStartPageHandler(OpenStartPageEventArgs e)
        {
            // A null argument keeps the current CanClose and still shows the page.
            if (e != null)
            {
                CanClose = e.CanClose;
            }
            IsViewVisible = true;
        }


        /// <summary>
        /// ShortcutNewProjectCompletedEvent event handler to open a new project
        /// </summary>
        /// <param name="e">ShortcutNewProjectCompletedEventArgs</param>
        private void ShortcutNewProjectPageHandler(ShortcutNewProjectCompletedEventArgs e)
        {
            NewProject();
        }

        /// <summary>
        /// ShortcutOpenProjectCompletedEvent event handler to open a project
        /// </summary>
        /// <param name="e">ShortcutOpenProjectCompletedEventArgs</param>
        private void ShortcutOpenProjectPageHandler(ShortcutOpenProjectCompletedEventArgs e)
        {
            // Raise the open event
            OpenEventRaised();
        }
        #endregion

        #region Private Members

        /// <summary>
        /// If the IsViewVisible is true the view will be shown. If false, the view will be hidden.
        /// </summary>
        private bool _IsViewVisible;
      
        /// <summary>
        /// The tracking is enabled
        /// </summary>
        private bool isTrackingEnabled;

        /// <summary>
        /// The hardware acceleration is enabled
        /// </summary>
        private bool isHardwareAccelerated;

        /// <summary>
        /// The tracking can be modified by the user
        /// </summary>
        private bool allowTrackingModification;
        #endregion
    }
}
