/*
 * Runs the startup registration and login flow, then gets an activation service for the resulting
 * token. ManagePrmRegistration checks registration and internet access, shows modal dialogs and
 * the OAuth login window, and checks any returned token against the handler's user endpoint. An
 * unregistered user must confirm and be online. Cancelling, being offline or failing validation
 * throws InvalidLicenseException or ApplicationException, which callers must handle. A registered
 * user who is offline or gets no token receives a placeholder token so startup continues.
 * CreatePostRegistrationSplashContext reads the activation service that ManagePrmRegistration
 * stores, so it must be called afterwards.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Views;
using JaldeMex.CustomerSoftware.SRP.XamlSplashScreen;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Tools
{
    public class PrmRegistrationManager
    {
        #region Private Attributes

        /// <summary>
        /// Display strings read from app settings in the constructor; used as dialog titles and as
        /// splash screen text.
        /// </summary>
        private readonly string _appName;
        private readonly string _appVersion;
        private readonly string _appSlogan;
        /// <summary>
        /// Replaced by the value StoreRegistration returns in ValidateUser; stays empty until a
        /// validation succeeds.
        /// </summary>
        private string _userName = "";
        /// <summary>
        /// Set only when the user starts out unregistered, so the login-success dialog appears
        /// once, on first registration, and is then cleared.
        /// </summary>
        private bool _showRegistrationDialog;
        /// <summary>
        /// Token handed to the activation service: the validated token, the placeholder string, or
        /// null when neither path sets it.
        /// </summary>
        private string _token;
        private readonly PRMRegistrationHandler _registrationHandler;
        /// <summary>
        /// Assigned at the end of ManagePrmRegistration; GetActivationService returns null before
        /// that.
        /// </summary>
        private IActivationService _activationService;

        #endregion

        #region Constructor

        internal PrmRegistrationManager()
        {
            SetApplicationInformation(out _appName, out _appVersion, out _appSlogan);
            _registrationHandler = new PRMRegistrationHandler();
        }

        #endregion

        #region Get Information

        private static void SetApplicationInformation(out string appName, out string appVersion, out string appSlogan)
        {
            appName = ConfigurationManager.AppSettings["Application.Name"];
            // Version text spans two lines, e.g. Version 2.1 and Country FR give "V 2.1", a
            // newline, then "FR"; a missing key adds nothing, since concatenating null yields an
            // empty string.
            appVersion = "V " + ConfigurationManager.AppSettings["Application.Version"] + Environment.NewLine + ConfigurationManager.AppSettings["Application.Country"];
            appSlogan = ConfigurationManager.AppSettings["Slogan"];
        }

        #endregion

        #region REST component Logic (log in, request token)

        /// <summary>
        /// Determine whether an User is registered
        /// </summary>
        /// <returns>whether a user is registered</returns>
        public bool IsRegistered()
        {
            return _registrationHandler.IsUserRegistered();
        }

        public IActivationService GetActivationService()
        {
            // Returns null until ManagePrmRegistration has completed without throwing.
            return _activationService;
        }

        /// <summary>
        /// Main process
        /// </summary>
        public void ManagePrmRegistration()
        {
            // Unregistered user: the consent dialog comes first and throws on Cancel; internet is
            // then required and offline throws after the notice.
            if (!_registrationHandler.IsUserRegistered())
            {
                _showRegistrationDialog = true;
                HandleRegistrationRequired();
                if (PRMRegistrationHandler.IsInternetAvailable())
                {
                    UserLoginAndValidation(false);
                }
                else
                {
                    HandleNoInternetConnection();
                }
            }
            else
            {
                // A registered user is never blocked: offline, login is skipped and the
                // placeholder token is used.
                if (PRMRegistrationHandler.IsInternetAvailable())
                {
                    UserLoginAndValidation(true);
                }
                else
                {
                    _token = "Let it pass";
                }
            }

            // Reached only on paths that did not throw; the token may be the validated value, the
            // placeholder or null.
            _activationService = ActivationServices.Instance.GetActivationService(_token);
        }

        private void ShowLoginInfoDialog(string message)
        {
            var registrationConfirmationDialog = new DialogInformation
            {
                Title = _appName,
                Instruction = message,
                ExclusiveOptions = false,
                Icon = DialogIcon.Information
            };

            registrationConfirmationDialog.AddButtonItem(new DialogButtonItem
            {
                Caption = CompositeApplicationResource.Msg_OK,
                Result = DialogButtonResult.OK
            });

            // Shows the main window, which is passed as the owner of the topmost, screen-centred
            // dialog.
            Application.Current.MainWindow.Show();

            var dialog = new DialogWindow(Application.Current.MainWindow, registrationConfirmationDialog)
            {
                Topmost = true,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            dialog.ShowDialog();
        }

        private void UserLoginAndValidation(bool isUserRegistered)
        {
            // Modal: blocks until the OAuth window closes, either after the redirect supplies a
            // token or, for a registered user, on its timeout.
            var oAuthWindow = new OAuthWindow(_registrationHandler, isUserRegistered);
            oAuthWindow.ShowDialog();

            if (!string.IsNullOrEmpty(oAuthWindow.AuthenticationToken))
            {
                // The token is kept only if the user endpoint accepts it and the registration is
                // stored.
                if (ValidateUser(oAuthWindow.AuthenticationToken))
                    _token = oAuthWindow.AuthenticationToken;
                
                // True only on the first-registration path, because ManagePrmRegistration sets the
                // flag only for an unregistered user.
                if (_showRegistrationDialog)
                {
                    ShowLoginInfoDialog(string.Format(CompositeApplicationResource.Msg_LoginSuccess, _userName));
                    _showRegistrationDialog = false; //Clear this flag so that the dialog will not come up again.
                }
            }
            else
            {
                // No token: a registered user continues with the placeholder, while an
                // unregistered user sees the error and gets InvalidLicenseException.
                if(isUserRegistered)
                {
                    _token = "Let it pass";
                    return;
                }
                
                ShowErrorDialog();
            }
        }

        private void ShowErrorDialog()
        {
            var errorDialog = new DialogInformation()
            {
                Title = _appName,
                Instruction = CompositeApplicationResource.Msg_ValidationFailed,
                ExclusiveOptions = false,
                Icon = DialogIcon.Information
            };

            errorDialog.AddButtonItem(new DialogButtonItem()
            {
                Caption = CompositeApplicationResource.Msg_OK,
                Result = DialogButtonResult.OK
            });
            MessageDialogBox.ShowDialog(errorDialog);
            // Throws after the user dismisses the error dialog, so ManagePrmRegistration never
            // assigns the activation service.
            throw new InvalidLicenseException();

        }

        /// <summary>
        /// Sends the token as the Authorization header to the handler's user URL, then passes the
        /// JSON body to StoreRegistration, which returns the user name. Any exception (network,
        /// HTTP error status through WebException, or storing) returns false and leaves _userName
        /// unchanged.
        /// </summary>
        private bool ValidateUser(string token)
        {
            try
            {
                var request = WebRequest.Create(_registrationHandler.OAuthUserUrl);
                request.Headers.Add("Authorization",token);

                // The using blocks dispose of the response and its stream even when reading or
                // storing throws.
                using (var response = request.GetResponse())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        var json = reader.ReadToEnd();
                        _userName = _registrationHandler.StoreRegistration(json);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion 

        #region REST component methods
        /// <summary>
        /// Asks the user to confirm registration. OK returns and the flow continues; Cancel throws
        /// InvalidLicenseException before any login is tried.
        /// </summary>
        private void HandleRegistrationRequired()
        {
            var userQueryDialog = new DialogInformation()
            {
                Title = _appName,
                Instruction = CompositeApplicationResource.Msg_RegistrationRequired,
                ExclusiveOptions = false,
                Icon = DialogIcon.Question
            };


            userQueryDialog.AddButtonItem(new DialogButtonItem()
            {
                Caption = CompositeApplicationResource.Msg_OK,
                Result = DialogButtonResult.OK
            });

            userQueryDialog.AddButtonItem(new DialogButtonItem()
            {
                Caption = CompositeApplicationResource.Msg_Cancel,
                Result = DialogButtonResult.Cancel
            });


            Application.Current.MainWindow.Show();

            var dialog = new DialogWindow(Application.Current.MainWindow, userQueryDialog)
            {
                Topmost = true,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            dialog.ShowDialog();
            var result = dialog.Result;
            if (result == DialogButtonResult.Cancel)
            {
                throw new InvalidLicenseException();
            }
        }

        /// <summary>
        /// Tells the user that internet access is needed, then throws ApplicationException; only
        /// unregistered users reach this.
        /// </summary>
        private void HandleNoInternetConnection()
        {
            var noInternetDialog = new DialogInformation()
            {
                Title = _appName,
                Instruction = CompositeApplicationResource.Msg_NoInternet,
                ExclusiveOptions = false,
                Icon = DialogIcon.Information
            };

            noInternetDialog.AddButtonItem(new DialogButtonItem()
            {
                Caption = CompositeApplicationResource.Msg_OK,
                Result = DialogButtonResult.OK
            });
            
            MessageDialogBox.ShowDialog(noInternetDialog);
            throw new ApplicationException();

        }
        #endregion


        /// <summary>
        /// Builds the splash context with the activation service from ManagePrmRegistration and the
        /// current live-update service, using the settings strings and the icon brush from the
        /// shared splash resource dictionary.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        public SplashContext CreatePostRegistrationSplashContext()
        {

            var loadComponent = Application.LoadComponent(new Uri("/JaldeMex.SRP.SplashScreen;component/Resource/CommonResources.xaml", UriKind.RelativeOrAbsolute));
            var splashDictionary = loadComponent as ResourceDictionary;
            
            var liveUpdateService = ActivationServices.Instance.GetLiveUpdateService();
            var splashContext = new SplashContext(_appName, _appVersion, _appSlogan, true, (DrawingBrush)splashDictionary["SEShapeSoftwareIcon"], null, _activationService, liveUpdateService);
            // Stores both view models generated by the context in the ActivationServices
            // singleton.
            ActivationServices.Instance.StoreLiveUpdateViewModel(splashContext.GeneratedLiveUpdateViewModel);
            ActivationServices.Instance.StoreRegistrationViewModel(splashContext.GeneratedRegistrationViewModel);
            return splashContext;
        }
    }
}
