using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.LiveUpdate;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Resources;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using log4net;

namespace JaldeMex.CustomerSoftware.Pace.Shell.ViewModel
{
    /// <summary>
    /// View model contains all logic needed for LiveUpdate information
    /// </summary>
    public class LiveUpdateViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LiveUpdateViewModel"/> class.
        /// </summary>
        /// <param name="liveUpdateService">The live update service.</param>
        /// <param name="registrationViewModel"></param>
        public LiveUpdateViewModel(ILiveUpdateService liveUpdateService, RegistrationViewModel registrationViewModel)
        {
            // Both dependencies are required. The service is subscribed to at once, and the
            // registration model is read on every automatic check.
            if (liveUpdateService == null)
            {
                throw new ArgumentNullException("liveUpdateService");
            }
            if (registrationViewModel == null)
            {
                throw new ArgumentNullException("registrationViewModel");
            }
            
            this.liveUpdateService   = liveUpdateService;
            this.registrationViewModel = registrationViewModel;
            // The pass-through properties read the service's live state and have no notification
            // of their own, so most handlers end with RaisePropertyChanged.
            this.liveUpdateService.CheckUpdateCompleted  += OnUpdateServiceCheckUpdateCompleted;
            this.liveUpdateService.DownloadCompleted     += OnLiveUpdateServiceDownloadCompleted;
            this.liveUpdateService.DownloadPaused        += OnLiveUpdateServiceDownloadPaused;
            this.liveUpdateService.DownloadProgressChanged += OnLiveUpdateServiceDownloadProgressChanged; ;
            this.liveUpdateService.DownloadStarted       += OnLiveUpdateServiceOnDownloadStarted;

            // Starts as a manual check. Only ProcessLiveUpdateAutomaticActions sets the flag, and
            // the check completion handler clears it.
            isAutomaticCheck = false;
            // Publishes the service's initial state to bindings made before any event arrives.
            RaisePropertyChanged();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [is any update available].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is any update available]; otherwise, <c>false</c>.
        /// </value>
        public bool IsAnyUpdateAvailable
        {
            get
            {
                return this.isAnyUpdateAvailable;
            }

            private set
            {
                // Notification fires only on an actual change.
                if (value != this.isAnyUpdateAvailable)
                {
                    this.isAnyUpdateAvailable = value;
                    this.OnPropertyChanged("IsAnyUpdateAvailable");
                }
            }
        }

        /// <summary>
        /// Gets the command to start downloading temporary copy of MSI.
        /// </summary>
        /// <value>The start download command.</value>
        public ICommand StartDownloadCommand
        {
            get
            {
                // Created once on first access; the same instance is returned afterwards, so
                // bindings keep one command.
                if (startDownloadCommand == null)
                {
                    startDownloadCommand = new RelayCommand(StartDownloadExecute, StartDownloadCanExecute);
                }

                return startDownloadCommand;
            }
        }

        /// <summary>
        /// Gets the command to start installation of temporary copy of MSI.
        /// </summary>
        /// <value>The start install command.</value>
        public ICommand StartInstallCommand
        {
            get
            {
                if (startInstallCommand == null)
                {
                    startInstallCommand = new RelayCommand(InstallDownloadExecute, InstallDownloadCanExecute);
                }

                return startInstallCommand;
            }
        }

        /// <summary>
        /// Gets update download progress.
        /// </summary>
        /// <value>The update download progress percentage value.</value>
        public int UpdateDownloadProgress
        {
            get { return this.downloadProgress; }
            private set
            {
                // Only a changed percentage raises the notification.
                if (value != this.downloadProgress)
                {
                    this.downloadProgress = value;
                    this.OnPropertyChanged("UpdateDownloadProgress");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether update is ready for installation.
        /// </summary>
        /// <value>
        /// <c>true</c> if update is ready for installation; otherwise, <c>false</c>.
        /// </value>
        public bool IsUpdateReadyForInstallation
        {
            get
            {
                return this.liveUpdateService.IsUpdateReadyForInstallation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether update is critical.
        /// </summary>
        /// <value>
        /// <c>true</c> if update is critical; otherwise, <c>false</c>.
        /// </value>
        public bool IsUpdateCritical
        {
            get
            {
                // Critical if the current update information is mandatory. Otherwise it is
                // critical if a downloaded update is waiting and was stored as critical. That
                // stored flag is loaded at start-up and cleared when a new automatic check begins.
                bool result = this.liveUpdateService.UpdateInformation != null &&
                              this.liveUpdateService.UpdateInformation.IsMandatory;
                if (!result)
                {
                    result = this.IsUpdateReadyForInstallation && this.isReadyUpdateDataCritical;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether update installation is in progress.
        /// </summary>
        /// <value>
        /// <c>true</c> if update installation operation is in progress; otherwise, <c>false</c>.
        /// </value>
        public bool IsInstallingUpdate
        {
            get
            {
                return this.liveUpdateService.IsInstallingUpdate;
            }
        }

        /// <summary>
        /// Gets a value indicating whether update is in download.
        /// </summary>
        /// <value>
        /// <c>true</c> if update downloading operation is in progress; otherwise, <c>false</c>.
        /// </value>
        public bool IsDownloadInProgress
        {
            get
            {
                return this.liveUpdateService.IsDownloadInProgress;
            }
        }

        /// <summary>
        /// Gets a value indicating whether update check is in progress.
        /// </summary>
        /// <value>
        /// <c>true</c> if update check operation is in progress; otherwise, <c>false</c>.
        /// </value>
        public bool IsCheckingUpdate
        {
            get
            {
                return this.liveUpdateService.IsCheckingUpdate;
            }
        }

        /// <summary>
        /// Gets or sets the date of the previous update.
        /// </summary>
        /// <value>The previous update date of type <see cref="DateTime"/>.</value>
        public DateTime PreviousAutomaticUpdateDate
        {
            get; set;
        }

        /// <summary>
        /// Gets a value indicating whether liveupdate is currently doing anything that might require more time for application to test for updates, to download, or to install them.
        /// </summary>
        /// <value>
        /// <c>true</c> if liveupdate is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsLiveUpdateActive
        {
            get
            {
                // True while any stage from checking to installing is pending, including an update
                // that is available but not yet downloaded.
                return this.liveUpdateService.IsCheckingUpdate ||
                       this.liveUpdateService.IsDownloadInProgress ||
                       this.IsAnyUpdateAvailable ||
                       this.liveUpdateService.IsUpdateInformationAvailable ||
                       this.liveUpdateService.IsUpdateReadyForInstallation ||
                       this.liveUpdateService.IsInstallingUpdate;
            }
        }

        /// <summary>
        /// Gets a value indicating whether application can start or not
        /// </summary>
        /// <value>
        /// <c>true</c> if Application is ready for starting ; otherwise, <c>false</c>.
        /// </value>
        public bool CanStartApplication
        {
            get
            {
                // Read from stored data on every access, never cached. A counter of 1 allows the
                // start; once RegisterCriticalUpdateNotInstalled lowers it to 0, it does not.
                var updateData = LiveUpdateData.GetCurrentUpdateData();

                return updateData.RemainingLaunchWithoutCriticalUpdate > 0;
            }
        }

        /// <summary>
        /// gets Remaining application launches before pop-up display
        /// </summary>
        public int RemainingLaunches
        {
            get
            {
                // Can be zero or negative once the allowed launches are used up.
                var updateData = LiveUpdateData.GetCurrentUpdateData();
                return updateData.RemainingLaunchWithoutCriticalUpdate;
            }
        }

        #endregion

        #region Evenements

        /// <summary>
        /// Occurs when [live update service download completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="downloadCompletedEventArgs"><see cref="DownloadCompletedEventArgs"/>containing event data.</param>
        private void OnLiveUpdateServiceDownloadCompleted(object sender, DownloadCompletedEventArgs downloadCompletedEventArgs)
        {
            if (downloadCompletedEventArgs != null)
            {
                // A cancelled or failed download resets progress to 0 and leaves stored data
                // untouched. Only errors are logged.
                if (downloadCompletedEventArgs.Cancelled || downloadCompletedEventArgs.Error != null)
                {
                    this.UpdateDownloadProgress = 0;
                    if (downloadCompletedEventArgs.Error != null)
                    {
                        ILog log = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateError");
                        log.Debug("Error on LiveUpdate download", downloadCompletedEventArgs.Error);
                    }
                }
                else
                {
                    this.UpdateDownloadProgress = 100;

                    var currentSender = sender as ILiveUpdateService;
                    if (currentSender != null)
                    {
                        // Update remaining launch counter
                        var updateData = LiveUpdateData.GetCurrentUpdateData();                        

                        // New update ? 
                        if (currentSender.UpdateInformation.Identifier != updateData.LastFoundUpdateId)
                        {
                            // Reinit launch counter
                            updateData.RemainingLaunchWithoutCriticalUpdate = Shell.Properties.Settings.Default.LiveUpdateMaxLaunchWithoutInstallingCriticalUpdate;
                        }

                        // The identifier is stored after the comparison; storing it first would
                        // make every download look like a repeat.
                        updateData.LastFoundUpdateId = currentSender.UpdateInformation.Identifier;
                        // This flag persists across launches and becomes isReadyUpdateDataCritical
                        // on the next start.
                        updateData.IsReadyUpdateCritical = currentSender.IsUpdateInformationAvailable
                                                           && currentSender.UpdateInformation != null
                                                           && currentSender.UpdateInformation.IsMandatory;
                        LiveUpdateData.StoreUpdateData(updateData);
                    }
                }
            }

            // Runs for every outcome, including null arguments.
            RaisePropertyChanged();
        }

        /// <summary>
        /// Occurs when [live update service on download started].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs"><see cref="EventArgs"/>containing event data.</param>
        private void OnLiveUpdateServiceOnDownloadStarted(object sender, EventArgs eventArgs)
        {
            // The display restarts from 0 whenever the service reports a download start.
            UpdateDownloadProgress = 0;
            RaisePropertyChanged();
        }

        /// <summary>
        /// Occurs when [live update service download progress changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="progressChangedEventArgs"><see cref="ProgressChangedEventArgs"/>containing event data.</param>
        private void OnLiveUpdateServiceDownloadProgressChanged(object sender, ProgressChangedEventArgs progressChangedEventArgs)
        {
            // Only the percentage changes here. The other properties and command state are not
            // refreshed on each progress tick.
            if (progressChangedEventArgs != null)
            {
                // Update property value.
                UpdateDownloadProgress = progressChangedEventArgs.ProgressPercentage;
            }
        }

        /// <summary>
        /// Occurs when [live update service download paused].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs"><see cref="EventArgs"/>containing event data.</param>
        private void OnLiveUpdateServiceDownloadPaused(object sender, EventArgs eventArgs)
        {
            RaisePropertyChanged();
        }

        /// <summary>
        /// Occurs when [update service check update completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="checkUpdateCompletedEventArgs">The <see cref="CheckUpdateCompletedEventArgs"/> instance containing the event data.</param>
        private void OnUpdateServiceCheckUpdateCompleted(object sender, CheckUpdateCompletedEventArgs checkUpdateCompletedEventArgs)
        {
            // A foreign sender or missing arguments skip all state changes, but isAutomaticCheck
            // is still cleared below.
            ILiveUpdateService currentSender = sender as ILiveUpdateService;

            if (currentSender != null && checkUpdateCompletedEventArgs != null)
            {
                if (checkUpdateCompletedEventArgs.Error == null && !checkUpdateCompletedEventArgs.Cancelled)
                {
                    ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
                    logger.Debug("Check for update successfully completed...");

                    this.IsAnyUpdateAvailable = checkUpdateCompletedEventArgs.IsUpdateAvailable;

                    var updateData                = LiveUpdateData.GetCurrentUpdateData();
                    // Written only after a successful, non-cancelled check. The successive-error
                    // alert measures from this date.
                    updateData.LastSuccessfulCheckDate = DateTime.Now;

                    LiveUpdateData.StoreUpdateData(updateData);
                    
                    // two situations:
                    // 1. Check has been triggered automatically -> download update automatically depending parameters
                    // 2. Check has been done on user's request -> nothing to do, download process will run when user will click on Download button
                    bool isAutomaticDownload = isAutomaticCheck && Shell.Properties.Settings.Default.LiveUpdateAutomaticDownload;
                    if (checkUpdateCompletedEventArgs.IsUpdateAvailable == true)
                    {

                        // Launch automatic download depend settings...
                        if (isAutomaticDownload)
                        {
                            logger.Debug("Starting automatic download...");
                            currentSender.StartDownloadUpdate();
                        }
                        // ...or nothing (notification will be made is start page and user will have to manually start download).
                    }
                }
                else
                {
                    // Failed or cancelled, nothing available.
                    this.IsAnyUpdateAvailable = false;

                    // Check for Successive errors
                    if (checkUpdateCompletedEventArgs.Error != null)
                    {
                        ILog log = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateError");
                        log.Debug("Error on LiveUpdate check for update", checkUpdateCompletedEventArgs.Error);
                        
                        // The alert needs an automatic check, a positive day limit and at least
                        // one earlier success (MinValue means none). Example: last success on day
                        // 1, limit 7, attempt on day 9: day 8 is before day 9, so the warning
                        // shows.
                        int     alertDayMaxPeriodLimit  = Shell.Properties.Settings.Default.LiveUpdateAlertPeriodLimit;
                        var     updateData                = LiveUpdateData.GetCurrentUpdateData();
                        if (isAutomaticCheck && alertDayMaxPeriodLimit > 0 && updateData.LastSuccessfulCheckDate != DateTime.MinValue)
                        {
                            if (updateData.LastSuccessfulCheckDate.AddDays(alertDayMaxPeriodLimit) < updateData.LastCheckAttemptDate)
                            {
                                // Too many days since last successful check...
                                MessageDialogBox.ShowDialog(StartPageResource.txtLiveUpdateSearchTitle,
                                    StartPageResource.txtLiveUpdateAutomaticSearchSuccessiveErrorDetails,
                                    DialogIcon.Warning, DialogButtons.OK);
                            }
                        }
                        
                    }
                }
            }

            // Cleared after every completion, so a later check the user requests does not raise
            // the automatic-check alert.
            isAutomaticCheck = false;

            RaisePropertyChanged();

            if (this.waitForAnswer)
            {
                this.waitForAnswer = false;
            }
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Call this to make sure that we respect ViewModelBase contract.
        /// </summary>
        private void RaisePropertyChanged()
        {
            // These properties read the service directly and have no notification of their own, so
            // they are re-announced together.
            this.OnPropertyChanged("IsUpdateReadyForInstallation");
            this.OnPropertyChanged("IsUpdateCritical");
            this.OnPropertyChanged("IsInstallingUpdate");
            this.OnPropertyChanged("IsLiveUpdateActive");
            this.OnPropertyChanged("IsDownloadInProgress");
            this.OnPropertyChanged("IsCheckingUpdate");
            
            RelayCommand.CommandManagerInvalidateRequerySuggested();
            
            // External listeners are told last, after bindings have been updated.
            OnLiveUpdateStatusChanged();
        }

        /// <summary>
        /// Starts the download command on execute.
        /// </summary>
        private void StartDownloadExecute()
        {
            // Checked again because Execute can be called directly, without the binding's
            // CanExecute.
            if (StartDownloadCanExecute())
            {
                ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
                logger.Debug("Starting download...");
                this.liveUpdateService.StartDownloadUpdate();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Attempt to verify if LiveUpdate is able to download
        /// </summary>
        /// <returns></returns>
        private bool StartDownloadCanExecute()
        {
            // Allowed when an update is available and no download is running, or the running one
            // is paused. So the command also applies to a paused download.
            return this.IsAnyUpdateAvailable && (!this.liveUpdateService.IsDownloadInProgress || this.liveUpdateService.IsDownloadPaused);
        }

        /// <summary>
        /// Install download command on execute.
        /// </summary>
        private void InstallDownloadExecute()
        {
            // The installation is started before closing, so the application exits only after the
            // installer has been asked to run.
            if (InstallDownloadCanExecute())
            {
                StartUpdateInstallation();

                // Close Application after starting LiveUpdate setup.
                ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
                logger.Debug("Closing application automatically...");

                if (ApplicationCommands.Close != null)
                {
                    // No category for this command...so hardcode a version != null !!!
                    ApplicationCommands.Close.Execute(null, null);
                }

                // Shutdown application will close LiveUpdate too.
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Start the update installation function
        /// </summary>
        public void StartUpdateInstallation()
        {
            ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
            logger.Debug("Starting update installation...");
            this.liveUpdateService.StartUpdateInstallation();
        }

        /// <summary>
        /// Verify if install button can be enabled.
        /// </summary>
        /// <returns></returns>
        private bool InstallDownloadCanExecute()
        {
            // Disabled while an installation runs, so a repeated click does not start a second
            // one.
            return this.IsUpdateReadyForInstallation && !this.IsInstallingUpdate;
        }        
        
        
        #endregion

        #region Private fields
        /// <summary>
        /// Instance of liveUpdate service
        /// </summary>
        private readonly ILiveUpdateService liveUpdateService;
        private readonly RegistrationViewModel registrationViewModel;
        private RelayCommand startDownloadCommand;
        private RelayCommand startInstallCommand;

        private int         downloadProgress;
        private bool        isAnyUpdateAvailable;
        private bool        isAutomaticCheck;
        private bool        waitForAnswer;
        private bool        automaticCheckAlreadyCompleted;
        private bool        isReadyUpdateDataCritical;

        #endregion

        /// <summary>
        /// Process LiveUpdate automatic actions, usually de update task.
        /// This call is done asynchronously for better start-up performances.
        /// Should be called AFTER ShellTask history Initialization.
        /// </summary>
        public void ProcessLiveUpdateAutomaticActions(bool asynchronousProcessing)
        {
            // The work runs once per instance; later calls only refresh the notifications.
            if (!automaticCheckAlreadyCompleted)
            {
                ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
                logger.Debug("Processing automatic actions...");

                // Set before the check starts, so a repeated call or a throwing check cannot start
                // a second one.
                automaticCheckAlreadyCompleted = true;

                int launchCheckFrequency = Shell.Properties.Settings.Default.LiveUpdateCheckFrequency;

                // Check for automatic check
                var updateData = LiveUpdateData.GetCurrentUpdateData();
                PreviousAutomaticUpdateDate = updateData.LastCheckAttemptDate;

                // Loads the critical flag saved by the last successful download.
                isReadyUpdateDataCritical = updateData.IsReadyUpdateCritical;
                
                // Needs a current registration and no update already waiting to install. Then any
                // one of these: a stored update id, a frequency of 0 (every launch), or a positive
                // frequency with no automatic check yet or more than that many days since the last
                // attempt. Example: frequency 7, last attempt on the 1st at 10:00: a launch on the
                // 8th checks only after 10:00, since the comparison is strict.
                bool automaticCheckToLaunch = this.registrationViewModel.IsRegistered
                                              && !this.registrationViewModel.IsRegistrationExpired
                                              && !liveUpdateService.IsUpdateReadyForInstallation
                                              && (!string.IsNullOrEmpty(updateData.LastFoundUpdateId)
                                                  || launchCheckFrequency == 0
                                                  || (launchCheckFrequency > 0 
                                                      && (!updateData.AtLeastOneAutomaticCheck ||
                                                            (
                                                            DateTime.Compare(DateTime.Now, updateData.LastCheckAttemptDate.AddDays(launchCheckFrequency)) > 0))));
                if (automaticCheckToLaunch)
                {
                    ILog logger1 = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
                    logger1.Debug("Starting automatic check for updates...");
                    
                    // Store Automatic check release
                    updateData.AtLeastOneAutomaticCheck = true;
                    // The attempt date is stored before the check runs, so a failed check still
                    // counts toward the frequency. The error alert compares against this attempt.
                    updateData.LastCheckAttemptDate = DateTime.Now;
                    PreviousAutomaticUpdateDate = updateData.LastCheckAttemptDate;
                    LiveUpdateData.StoreUpdateData(updateData);

                    isAutomaticCheck = true;
                    // Cleared so IsUpdateCritical no longer relies on the earlier download's flag
                    // while the new check is pending.
                    isReadyUpdateDataCritical = false;
                    
                    // Synchronous mode feeds the completion handler directly with the result or
                    // the check exception. Other exception types reach the caller.
                    if (!asynchronousProcessing)
                    {
                        try
                        {
                            bool updateToBeInstalled = this.liveUpdateService.CheckUpdate();
                            this.OnUpdateServiceCheckUpdateCompleted(this.liveUpdateService, new CheckUpdateCompletedEventArgs(updateToBeInstalled, false));                            
                        }
                        catch (LiveUpdateCheckUpdatesException ex)
                        {
                            this.OnUpdateServiceCheckUpdateCompleted(this.liveUpdateService, new CheckUpdateCompletedEventArgs(ex));
                        }
                    }
                    else
                    {
                        // Returns at once; the service raises CheckUpdateCompleted later.
                        liveUpdateService.StartCheckUpdate();
                    }
                }
            }
            
            RaisePropertyChanged();
        }

        /// <summary>
        /// Stores if update is ready and forced while launching shell
        /// </summary>
        public void RegisterCriticalUpdateNotInstalled()
        {
            ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
            logger.Debug("Critical update not installed on closing application...");

            var updateData = LiveUpdateData.GetCurrentUpdateData();
            // No lower bound: each call lowers the stored counter by one. Example: 1 becomes 0,
            // which makes CanStartApplication false; a further call gives -1.
            updateData.RemainingLaunchWithoutCriticalUpdate--;
            LiveUpdateData.StoreUpdateData(updateData);
        }

        #region Evenements
        /// <summary>
        /// Informs any external party interested in live update status evolution.
        /// </summary>
        public event EventHandler LiveUpdateStatusChanged;

        /// <summary>
        /// Raises the live update status changed event.
        /// </summary>
        private void OnLiveUpdateStatusChanged()
        {
            if (LiveUpdateStatusChanged != null)
                LiveUpdateStatusChanged(this, new EventArgs());
        }    

        #endregion
    }
}
