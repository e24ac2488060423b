using System;
using System.Net;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.ViewModel
{
    /// <summary>
    /// Registration state of the application, read from its activation service: licence key, trial period
    /// and key validity. A state the service does not define (no trial granted) counts as expired.
    /// </summary>
    public class RegistrationViewModel : ViewModelBase
    {
        private readonly IActivationService activationService;
        private bool isValidCode;
        private bool isConnectionOk;
        private bool isRegistrationSucceeded;
        private bool isRegistrationCanceled;
        private bool isKeyValidationDone;
        private bool isKeyValidationRefused;
        private ICommand activateCommand;
        private ICommand goOnlineCommand;
        private ICommand continueCommand;

        public RegistrationViewModel(IActivationService activationService)
        {
            if (activationService == null)
            {
                throw new ArgumentNullException("activationService");
            }

            this.activationService = activationService;
            isRegistrationSucceeded = IsRegistered;
            // Heard, the service holds an accepted key by its validity period (Duration), not by the trial's mode.
            activationService.ActivationSucceeded += (sender, e) => OnPropertyChanged("IsRegistered");
        }

        /// <summary>The activation code typed by the user.</summary>
        public string ActivationCode { get; set; }

        /// <summary>A licence key has been activated.</summary>
        public bool IsRegistered
        {
            get { return !string.IsNullOrEmpty(activationService.State.LicenseKey); }
        }

        /// <summary>No licence key and the trial (launch count or period) is over.</summary>
        public bool IsTrialPeriodExpired
        {
            get { return !IsRegistered && IsPeriodOver; }
        }

        /// <summary>A licence key whose validity period is over.</summary>
        public bool IsRegistrationExpired
        {
            get { return IsRegistered && IsPeriodOver; }
        }

        private bool IsPeriodOver
        {
            get
            {
                IActivationState state = activationService.State;
                switch (state.RegistrationMode)
                {
                    case ModeEnumeration.Counting:
                        return state.RemainingCount <= 0;
                    case ModeEnumeration.Duration:
                        return DateTime.Now > state.MaximumDate;
                    default:
                        return true;
                }
            }
        }

        public bool IsValidCode
        {
            get { return isValidCode; }
            private set { isValidCode = value; OnPropertyChanged("IsValidCode"); }
        }

        public bool IsConnectionOk
        {
            get { return isConnectionOk; }
            private set { isConnectionOk = value; OnPropertyChanged("IsConnectionOk"); }
        }

        public bool IsRegistrationSucceeded
        {
            get { return isRegistrationSucceeded; }
            private set { isRegistrationSucceeded = value; OnPropertyChanged("IsRegistrationSucceeded"); }
        }

        public bool IsRegistrationCanceled
        {
            get { return isRegistrationCanceled; }
            private set { isRegistrationCanceled = value; OnPropertyChanged("IsRegistrationCanceled"); }
        }

        public bool IsKeyValidationDone
        {
            get { return isKeyValidationDone; }
            private set { isKeyValidationDone = value; OnPropertyChanged("IsKeyValidationDone"); }
        }

        public bool IsKeyValidationRefused
        {
            get { return isKeyValidationRefused; }
            private set { isKeyValidationRefused = value; OnPropertyChanged("IsKeyValidationRefused"); }
        }

        public Uri RegistrationWebsiteUriPost
        {
            get { return activationService.RegistrationService.RegistrationWebsitePost; }
        }

        public Uri RegistrationWebsiteUriGet
        {
            get { return activationService.RegistrationService.RegistrationWebsiteGet; }
        }

        public byte[] GetPostData()
        {
            return activationService.RegistrationService.GetPostData();
        }

        public ICommand ActivateCommand
        {
            get { return activateCommand ?? (activateCommand = new RelayCommand(Activate)); }
        }

        public ICommand GoOnlineCommand
        {
            get { return goOnlineCommand ?? (goOnlineCommand = new RelayCommand(GoOnline)); }
        }

        public ICommand ContinueCommand
        {
            get { return continueCommand ?? (continueCommand = new RelayCommand(Continue)); }
        }

        /// <summary>
        /// Activates the typed code through the activation service; the key is accepted only if the service
        /// accepts it.
        /// </summary>
        public void Activate()
        {
            bool valid = !string.IsNullOrEmpty(ActivationCode) && activationService.Activate(ActivationCode);
            IsValidCode = valid;
            if (valid)
            {
                OnPropertyChanged("IsRegistrationExpired");
                IsRegistrationSucceeded = true;
                IsKeyValidationDone = true;
            }
            else
            {
                IsKeyValidationRefused = true;
            }
        }

        /// <summary>
        /// Tries to reach the registration web site; the control then opens the registration form, or the
        /// offline dialog.
        /// </summary>
        public void GoOnline()
        {
            bool reachable;
            try
            {
                var request = WebRequest.Create(RegistrationWebsiteUriGet);
                request.Timeout = 10000;
                using (request.GetResponse())
                {
                    reachable = true;
                }
            }
            catch (WebException)
            {
                reachable = false;
            }
            catch (NotSupportedException)
            {
                reachable = false;
            }

            IsConnectionOk = reachable;
        }

        /// <summary>The user goes on without registering.</summary>
        public void Continue()
        {
            IsRegistrationCanceled = true;
        }
    }
}
