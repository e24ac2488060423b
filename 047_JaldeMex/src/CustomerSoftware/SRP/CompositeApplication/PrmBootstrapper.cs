/*
 * A bootstrapper whose splash step runs the splash view model's live-update actions first, but
 * only for a registered user, before launching the splash screen. It also forwards an open-project
 * command to the shell view when that view is a Shell.
 */
using System.Windows;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.Shell;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.SplashScreen.ViewModel;
using JaldeMex.CustomerSoftware.SRP.XamlSplashScreen;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    internal class PrmBootstrapper : Bootstrapper
    {
        private readonly bool _isRegistered;

        internal PrmBootstrapper(bool isRegistered, SplashContext splashContext)
            : base(splashContext)
        {
            _isRegistered = isRegistered;
        }

        protected override void ShowSplashScreen()
        {
            // The cast requires the base's splash context to be a SplashScreenViewModel, or it
            // throws InvalidCastException.
            if (_isRegistered)
            {
                ((SplashScreenViewModel)_splashContext).ProcessLiveUpdateActions();
            }

            LaunchSplashScreen();
        }

        public void RaisedOpenProjectCommand()
        {
            // The as-cast yields null for any other shell view type, so the command is then
            // skipped.
            var shell = this._shellview as Shell;
            if (shell != null) shell.RaisedOpenProjectCommand();
        }
    }
}
