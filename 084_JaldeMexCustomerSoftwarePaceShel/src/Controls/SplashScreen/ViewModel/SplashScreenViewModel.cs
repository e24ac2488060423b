using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
using JaldeMex.CustomerSoftware.Pace.LiveUpdate;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.SplashScreen.Resources;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;
using JaldeMex.CustomerSoftware.Pace.Shell.Framework;
using JaldeMex.CustomerSoftware.Pace.Shell.ViewModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using log4net;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.SplashScreen.ViewModel
{
   /// <summary>
   /// View model behind the splash screen. It holds the texts, the target progress value and a
   /// trailing "smooth" value that a timer moves toward the target. When both services are given,
   /// it also owns the registration and live update view models used at startup.
   /// </summary>
   public class SplashScreenViewModel : INotifyPropertyChanged, IDisposable
   {
      #region Constructor
      public SplashScreenViewModel(string applicationName, string version, string slogan, bool progressBarVisible, DrawingBrush brush, Action<Version, Version> changedVersionAction, IActivationService activationService, ILiveUpdateService liveUpdateService)
      {
         // An activation service alone is rejected. A live update service alone is accepted but
         // ignored, because the view models are built only when both are given.
         if (activationService != null && liveUpdateService == null)
         {
            throw new ArgumentNullException("liveUpdateService", "it is no use to provide an activation service without providing a live update service for the splash screen");
         }
         ApplicationName = applicationName;
         this.version = version;
         this.slogan = slogan;
         this.progressBarVisible = progressBarVisible;
         progressBarValue = 0.0;
         progressBarCaption = string.Empty;
         progressBarSmoothCaption = string.Empty;
         progressBarSmoothValue = 0.0;
         IsProgressIndeterminate = false;
         iconBrush = brush;
         //check version for awareness process
         string applicationUpdatedVersion = Settings.Default.LiveUpdatePublishVersion;
         if (changedVersionAction != null)
         {
            string storedVersion;
            try
            {
               // A missing key or a value of another type counts as a first run. The stored
               // version is then empty and the callback receives a null old version.
               storedVersion = UserData.GetApplicationData(true, true, false).Retrieve<string>(StoredPublishVersionKey);
            }
            catch (KeyNotFoundException)
            {
               storedVersion = string.Empty;
            }
            catch (InvalidCastException)
            {
               storedVersion = string.Empty;
            }

            if (storedVersion != applicationUpdatedVersion)
            {
               Version oldVersion = null;
               if (!string.IsNullOrEmpty(storedVersion))
               {
                  try
                  {
                     // A value the Version constructor rejects with an ArgumentException, such as
                     // the single component "3", is passed on as a null old version.
                     oldVersion = new Version(storedVersion);
                  }
                  catch (ArgumentException) { } //ignore it, the oldVersion will be null
               }
               Version newVersion = null;
               if (!string.IsNullOrEmpty(applicationUpdatedVersion))
               {
                  try
                  {
                     newVersion = new Version(applicationUpdatedVersion);
                  }
                  catch (ArgumentException) { } //ignore it, the newVersion will be null
               }
               // The action only runs when the current version parses, so the new version handed
               // to it is never null.
               if (newVersion != null)
               {
                  changedVersionAction(oldVersion, newVersion);
               }
            }
         }

         // This runs after the callback and whether or not a callback was given. A start without a
         // callback therefore takes in the change, and the next start compares against this
         // version. If the callback throws, nothing is stored and the next start reports the
         // change again.
         UserData.GetApplicationData(true, true, false).Store<string>(StoredPublishVersionKey, applicationUpdatedVersion, true);
         if (activationService != null && liveUpdateService != null)
         {
            registrationViewModel = new RegistrationViewModel(activationService);
            liveUpdateViewModel = new LiveUpdateViewModel(liveUpdateService, registrationViewModel);
         }
      }

      public SplashScreenViewModel(string applicationName, string version, string slogan, bool progressBarVisible, DrawingBrush brush)
         : this(applicationName, version, slogan, progressBarVisible, brush, null, null, null)
      {}
      #endregion

      #region SmoothProgressBarObserverPattern
      //Observer pattern, useful for the smooth progress bar
      readonly List<IObserver> observers = new List<IObserver>();

      /// <summary>
      /// Method used to add an observer
      /// </summary>
      /// <param name="observer">IObserver type object reference</param>
      public void AddObserver(IObserver observer)
      {
         // An observer added twice is still notified once.
         if (!observers.Contains(observer))
            observers.Add(observer);
      }

      /// <summary>
      /// Method used to call all observers attached at this object
      /// </summary>
      void NotifyObservers()
      {
         // This also runs from ProgressBarSmoothValue, which the timer sets on a thread pool
         // thread. Observers must not assume they are on the UI thread.
         foreach (IObserver observer in observers)
            observer.Notify();
      }
      #endregion

      #region TextboxAndPropertyChangedPattern
      #region Fields
      /// <summary>
      /// The constructors overwrite all of these except the caption, so these values hold only
      /// until construction finishes.
      /// </summary>
      private string applicationName = "Application Name";
      private string version = "Version xx.xx.xx";
      private string slogan = "Software's slogan or benefits";
      private bool progressBarVisible = true;
      private double progressBarValue = 30;
      private string progressBarCaption = "Loading...";
      private double progressBarSmoothValue = 30;
      private string progressBarSmoothCaption = string.Empty;

      public string ApplicationName
      {
         get
         {
            return applicationName;
         }

         set
         {
            applicationName = value;
            OnPropertyChanged("ApplicationName");
         }
      }

      private bool isProgressIndeterminate;
      public bool IsProgressIndeterminate
      {
         get { return isProgressIndeterminate; }
         set
         {
            isProgressIndeterminate = value;
            OnPropertyChanged("IsProgressIndeterminate");
         }
      }

      public string Version
      {
         get
         {
            return version;
         }

         set
         {
            version = value;
            OnPropertyChanged("Version");
         }
      }

      public string Slogan
      {
         get
         {
            return slogan;
         }

         set
         {
            slogan = value;
            OnPropertyChanged("Slogan");
         }
      }

      public bool ProgressBarVisible
      {
         get
         {
            return progressBarVisible;
         }

         set
         {
            progressBarVisible = value;
            OnPropertyChanged("ProgressBarVisible");
            OnPropertyChanged("ProgressBarVisibility");
         }
      }

      public double ProgressBarValue
      {
         get
         {
            return progressBarValue;
         }

         set
         {
            progressBarValue = value;
            OnPropertyChanged("ProgressBarValue");
            NotifyObservers();
            // Every assignment restarts the smooth animation from the current smooth value toward
            // the new target, even if the previous move has not finished.
            Timer_SmoothValue_Activate();
         }
      }

      public double ProgressBarSmoothValue
      {
         get { return progressBarSmoothValue; }
         // Only the timer callback sets this, so PropertyChanged for it is raised on a thread pool
         // thread.
         private set
         {
            progressBarSmoothValue = value;
            OnPropertyChanged("ProgressBarSmoothValue");
            NotifyObservers();
         }
      }

      /// <summary>
      /// this property comes because we want 3 states for customevents module visibility :
      /// - Visible (1)
      /// - Hidden (0), overlaping control workspace but not visible
      /// - Collapsed, exlused from control workspace, overlapingfree.
      /// So this property is set to the property progressBarVisible to allow this 3rd state.
      /// </summary>
      public Visibility ProgressBarVisibility
      {
         get
         {
            if (progressBarVisible == true)
            {
               return Visibility.Visible;
            }

            // False always maps to Hidden, never Collapsed, so the bar keeps its layout space. The
            // setter treats Collapsed and Hidden alike.
            return Visibility.Hidden;
         }

         set
         {
            if (value == Visibility.Visible)
               progressBarVisible = true;
            else
               progressBarVisible = false;
            OnPropertyChanged("ProgressBarVisible");
            OnPropertyChanged("ProgressBarVisibility");
         }
      }

      public string ProgressBarCaption
      {
         get
         {
            return progressBarCaption;
         }

         set
         {
            // The smooth caption trails by one step. Setting "A" first shows "A" at once. Setting
            // "B" next keeps "A" until the smooth value reaches the target, and then the timer
            // copies "B".
            if (string.IsNullOrEmpty(ProgressBarSmoothCaption))
            {
               ProgressBarSmoothCaption = value;
            }

            if (!string.IsNullOrEmpty(progressBarCaption))
            {
               ProgressBarSmoothCaption = progressBarCaption;
            }

            progressBarCaption = value;
            OnPropertyChanged("ProgressBarCaption");
         }
      }

      public string ProgressBarSmoothCaption
      {
         get
         {
            return progressBarSmoothCaption;
         }

         set
         {
            progressBarSmoothCaption = value;
            OnPropertyChanged("ProgressBarSmoothCaption");
         }
      }

      private double progressBarSmoothTimeToGo;
      public double ProgressBarSmoothTimeToGo
      {
         get { return progressBarSmoothTimeToGo; }
         // Values of 5 or less are ignored and the 350 ms default is used instead.
         set { progressBarSmoothTimeToGo = value; }
      }

      private readonly DrawingBrush iconBrush;
      public DrawingBrush IconBrush
      {
         get { return iconBrush; }
      }

      private readonly RegistrationViewModel registrationViewModel;
      public RegistrationViewModel GeneratedRegistrationViewModel
      {
         get { return registrationViewModel; }
      }

      private readonly LiveUpdateViewModel liveUpdateViewModel;
      public LiveUpdateViewModel GeneratedLiveUpdateViewModel
      {
         get { return liveUpdateViewModel; }
      }
      #endregion
      #endregion

      #region PropertyChanged Event
      public event PropertyChangedEventHandler PropertyChanged;

      private void OnPropertyChanged(string propertyName)
      {
         if (PropertyChanged != null)
         {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }
      }
      #endregion

      #region OperationOnPropertys
      private const string StoredPublishVersionKey = "StoredPublishVersionKey";

      #region Timer_For_SmoothValue
      /// <summary>
      /// Default time, in milliseconds, taken by the smooth value to reach the progress bar value.
      /// </summary>
      private const double SmoothProgressBarTime = 350;

      /// <summary>
      /// Timer used to manage our smooth move of the progress bar.
      /// </summary>
      private Timer timerSmoothValue;

      /// <summary>
      /// Change applied at every onTimerTick method call
      /// </summary>
      private double progressBarSmoothValueModification;

      /// <summary>
      /// Method used to activate the timer (this is called at each progress bar value update).
      /// </summary>
      private void Timer_SmoothValue_Activate()
      {
         //This is in milliseconds. Its the time we take to arrive to ProgressBarValue.
         double timeToUpdateProgressValues = SmoothProgressBarTime;
         // Values of 5 or less are too small to use as a duration, so the default stays.
         if (progressBarSmoothTimeToGo > 5)
         {
            //if the time is greater than 5, we support this new time to update the progress bar.
            timeToUpdateProgressValues = progressBarSmoothTimeToGo;
         }

         //Take the difference between old value and new one.
         double incrementToApply = progressBarValue - progressBarSmoothValue;
         // An existing timer is left running. Its next tick sees no difference and disposes
         // itself.
         if (incrementToApply == 0)
            //If the progress bar value is the same,  != do nothing.
         { return; }
         //compute theProgressBarValue tiemr interval to next modification.
         double timerAlarmInterval = timeToUpdateProgressValues / incrementToApply;

         double modification;
         const int minItems = 5;

         //if not large step to complete smooth progress bar, keep at small goals ...
         if (timerAlarmInterval < minItems)
         {
            // Large or negative increments end up here. The interval is fixed at 5 ms, so 350 ms
            // gives 70 ticks. An increment of 100 then moves 100/70, about 1.43, per tick, and -35
            // moves -0.5 per tick.
            timerAlarmInterval = minItems;
            //computer increment add/remove value.
            modification = timeToUpdateProgressValues / minItems;
            progressBarSmoothValueModification = incrementToApply / modification;
         }
         else
         {
            progressBarSmoothValueModification = Math.Sign(incrementToApply);
         }
         // Convert.ToInt32 rounds, so 35.7 ms becomes 36 ms.
         int timerAlarmIntervalInInt = Convert.ToInt32(timerAlarmInterval);
         // Only one timer may drive the smooth value, otherwise two would step it at once.
         if (timerSmoothValue != null)
            timerSmoothValue.Dispose();
         // The timer receives its own reference as state, so a tick stops only the timer that fired it.
         Timer[] firingTimer = new Timer[1];
         firingTimer[0] = new Timer(OnTimerTick, firingTimer, Timeout.Infinite, Timeout.Infinite);
         timerSmoothValue = firingTimer[0];
         timerSmoothValue.Change(timerAlarmIntervalInInt, timerAlarmIntervalInInt);
      }

      /// <summary>
      /// OnTimerTick method called at each timer alarm ticks.
      /// </summary>
      /// <param name="stateInfo">Objet type de sortie, pour que compteur Timer l'accepte.</param>
      private void OnTimerTick(Object stateInfo)
      {
         // copy ProgressBarValue not to be changed...
         double newProgressBarSmoothValue;
         double unifyValue = progressBarValue - progressBarSmoothValue;
         // smoothing progressbar until the end.
         if (Math.Abs(unifyValue) < 1)
         {
            // Fractional steps such as 1.43 rarely land exactly on the target, so a gap below 1
            // snaps to it.
            newProgressBarSmoothValue = progressBarValue;
         }
         else
         {
            newProgressBarSmoothValue = progressBarSmoothValue + progressBarSmoothValueModification;
         }

         ProgressBarSmoothValue = newProgressBarSmoothValue;

         //test smooth with big values to detect smooth value = progress bar value .
         if (progressBarSmoothValue == progressBarValue)
         {
            // The animation is finished here: the caption catches up and the timer stops itself.
            ProgressBarSmoothCaption = ProgressBarCaption;
            ((Timer[])stateInfo)[0].Dispose();
         }
      }
      #endregion
      #endregion

      #region Implicit Methods

      #region LiveUpdateProcess
      /// <summary>
      /// This method evaluates over the current registration/live update state for the user if it can start this 
      /// live udpate activtiy, and asks him for all questions it is needed
      /// </summary>
      public void ProcessLiveUpdateActions()
      {
         // registrationViewModel is created together with liveUpdateViewModel, so it is never null
         // when this check passes.
         if (liveUpdateViewModel != null && registrationViewModel.IsRegistered && !registrationViewModel.IsRegistrationExpired)
         {
            IsProgressIndeterminate = true;
            //until a response is made back, assume that we are gonna be doing some live update so leave the progress bar caption like 'checking for updates...'
            ProgressBarCaption = SplashScreenResource.checkingForUpdatesCaption;

            liveUpdateViewModel.ProcessLiveUpdateAutomaticActions(false);

            // If the check still runs in the background, no question is asked here and the caption
            // stays on "checking for updates".
            if (!liveUpdateViewModel.IsCheckingUpdate)
            {
               //if the LU is not checking for updates then its because at least a sync check has been made (result of check gets known synchronously 
               //or an error ocurred (when contact with store inside LU happens
               //in any case go a head and do the operations with the user

               //in any scenario the message to display will be changed so do it now
               AskQuestionsAboutUpdates();
            }
            // This is reset even when dialogs were shown or shutdown was requested.
            IsProgressIndeterminate = false;
         }
      }

      private void AskQuestionsAboutUpdates()
      {
         // The caption changes even when none of the branches below applies.
         ProgressBarCaption = SplashScreenResource.availableUpdateCaption;

         // In this case the application cannot start without the update. Declining, or an install
         // command that cannot run, shuts the application down.
         if (liveUpdateViewModel.IsUpdateReadyForInstallation && !liveUpdateViewModel.CanStartApplication)
         {
            //force an update installation with a synchronous user dialog
            ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
            logger.Debug("Update ready for installation and application can't be started...");
            DialogInformation information = new DialogInformation
            {
               DisplayMode = DialogDisplayMode.Modal,
               Title = SplashScreenResource.liveUpdateQuestionTitle,
               Footer = liveUpdateViewModel.PreviousAutomaticUpdateDate == DateTime.MinValue ? string.Empty : string.Format(CultureInfo.CurrentUICulture, SplashScreenResource.lastAutomaticCheckDateFooter, liveUpdateViewModel.PreviousAutomaticUpdateDate),
               //display here something indicating that is a critical update
               Instruction = SplashScreenResource.noMoreLaunchCriticalUpdateCaption,
               Icon = DialogIcon.Critical
            };
            information.AddButtonItem(new DialogButtonItem
            {
               Caption = SplashScreenResource.updateInstallNowLabel,
               Description = SplashScreenResource.updateInstallNowDetailsLabel,
               Result = DialogButtonResult.Yes
            });
            information.AddButtonItem(new DialogButtonItem
            {
               Caption = SplashScreenResource.updateDoNotInstallNowLabel,
               //no yet display the critical icon and no limitation with respect to allowed number of launches because application can't be started
               Description = SplashScreenResource.criticalUpdateDoNotInstallNowDetailsLabel,
               Result = DialogButtonResult.No
            });

            DialogButtonResult dialogResult = MessageDialogBox.ShowDialog(information);
            if (dialogResult == DialogButtonResult.Yes)
            {
               //launch code to install
               if (liveUpdateViewModel.StartInstallCommand.CanExecute(null))
               {
                  liveUpdateViewModel.StartInstallCommand.Execute(null);
               }
               else
               {
                  Application.Current.Shutdown();
               }
            }
            else
            {
               Application.Current.Shutdown();
            }
         }
         else if (liveUpdateViewModel.IsUpdateReadyForInstallation)
         {
            ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
            logger.Debug(string.Format(CultureInfo.InvariantCulture, "Update ready for installation and application can be started. Update critical status:{0}", liveUpdateViewModel.IsUpdateCritical));
            //ask the user if he/she wants to install the update available
            DialogInformation information = new DialogInformation
            {
               DisplayMode = DialogDisplayMode.Modal,
               Title = SplashScreenResource.liveUpdateQuestionTitle,
               Footer = liveUpdateViewModel.PreviousAutomaticUpdateDate == DateTime.MinValue ? string.Empty : string.Format(CultureInfo.CurrentUICulture, SplashScreenResource.lastAutomaticCheckDateFooter, liveUpdateViewModel.PreviousAutomaticUpdateDate),
               Instruction = SplashScreenResource.availableUpdateCaption,
               Icon = DialogIcon.Information
            };
            information.AddButtonItem(new DialogButtonItem
            {
               Caption = SplashScreenResource.updateInstallNowLabel,
               Description = SplashScreenResource.updateInstallNowDetailsLabel,
               Result = DialogButtonResult.Yes
            });
            information.AddButtonItem(new DialogButtonItem
            {
               Caption = SplashScreenResource.updateDoNotInstallNowLabel,
               Description = liveUpdateViewModel.IsUpdateCritical ? string.Format(CultureInfo.InvariantCulture, SplashScreenResource.updateDoNotInstallNowLimitedDetailsLabel, liveUpdateViewModel.RemainingLaunches) : SplashScreenResource.updateDoNotInstallNowDetailsLabel,
               Result = DialogButtonResult.No
            });

            DialogButtonResult dialogResult = MessageDialogBox.ShowDialog(information);
            if (dialogResult == DialogButtonResult.Yes)
            {
               //launch code to install
               if (liveUpdateViewModel.StartInstallCommand.CanExecute(null))
               {
                  liveUpdateViewModel.StartInstallCommand.Execute(null);
               }
               else
               {
                  Application.Current.Shutdown();
               }
            }
            else
            {
               //no matter the only option is that we won t do any other things and application will launch
               progressBarCaption = string.Empty;
               OnPropertyChanged("ProgressBarCaption");
            }
         }
         else if (liveUpdateViewModel.IsAnyUpdateAvailable && !Settings.Default.LiveUpdateAutomaticDownload)
         {
            ILog logger = LogManager.GetLogger("JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo");
            logger.Debug(string.Format(CultureInfo.InvariantCulture, "Update detected and asking for download authorization."));
            DialogInformation information = new DialogInformation
            {
               DisplayMode = DialogDisplayMode.Modal,
               Title = SplashScreenResource.liveUpdateQuestionTitle,
               Footer = liveUpdateViewModel.PreviousAutomaticUpdateDate == DateTime.MinValue ? string.Empty : string.Format(CultureInfo.CurrentUICulture, SplashScreenResource.lastAutomaticCheckDateFooter, liveUpdateViewModel.PreviousAutomaticUpdateDate),
               Instruction = SplashScreenResource.availableUpdateCaption,
               Icon = DialogIcon.Information
            };
            information.AddButtonItem(new DialogButtonItem
            {
               Caption = SplashScreenResource.downloadUpdateNowLabel,
               Description = SplashScreenResource.downloadUpdateNowDetailsLabel,
               Result = DialogButtonResult.Yes
            });
            information.AddButtonItem(new DialogButtonItem
            {
               Caption = SplashScreenResource.downloadUpdateLaterLabel,
               Description = SplashScreenResource.downloadUpdateLaterDetailsLabel,
               Result = DialogButtonResult.No
            });

            DialogButtonResult dialogResult = MessageDialogBox.ShowDialog(information);
            if (dialogResult == DialogButtonResult.Yes)
            {
               //launch code to download
               if (liveUpdateViewModel.StartDownloadCommand.CanExecute(null))
               {
                  liveUpdateViewModel.StartDownloadCommand.Execute(null);
               }
               else
               {
                  // If the download cannot start, the launch simply continues.
                  progressBarCaption = string.Empty;
                  OnPropertyChanged("ProgressBarCaption");
               }
            }
            else
            {
               //no matter the only option is that we won t do any other things and application will launch
               progressBarCaption = string.Empty;
               OnPropertyChanged("ProgressBarCaption");
            }
         }
      }
      #endregion

      #region IDisposablePattern
      private bool disposed;

      /// <summary>
      /// Only the explicit Dispose path disposes the timer. The finalizer path only marks the
      /// object as disposed.
      /// </summary>
      private void Dispose(bool disposing)
      {
         if (!disposed)
         {
            // If disposing equals true, dispose all managed and unmanaged resources.
            if (disposing)
            {
               // Dispose managed resources.
               if (timerSmoothValue != null)
                  timerSmoothValue.Dispose();
            }

            // Note disposing has been done.
            disposed = true;
         }
      }

      ~SplashScreenViewModel()
      {
         Dispose(false);
      }

      public void Dispose()
      {
         Dispose(true);
         // The timer is already released, so the finalizer has no work left.
         GC.SuppressFinalize(this);
      }
      #endregion
      #endregion
   }
}
