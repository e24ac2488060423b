using System;
using System.Globalization;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using NLog;
using JaldeMex.AppPreferences;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Common.Toolkit;
using Application = System.Windows.Application;
using Timer = System.Timers.Timer;

namespace JaldeMex.eConfigure.Tools.CatalogImport
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        private Timer _timer;
        private readonly ICommand _closeCommand;
        public ICommand CloseCommand => _closeCommand;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// autoStart and autoClose are passed on to the wizard. ConfigureServices must run before
        /// InitializeComponent, because InitializeComponent constructs the wizard, whose
        /// CatalogImportProc resolves services from DIHelper.
        /// </summary>
        public MainWindow(bool autoStart, bool autoClose)
        {
            try
            {
                _logger.Info("Application started");

                ConfigureServices();

                SetApplicationLanguage();
                InitializeComponent();

                _logger.Info(String.Format("AutoStart={0}", autoStart));
                _logger.Info(String.Format("AutoClose={0}", autoClose));

                CatalogImportWizard.AutoStart = autoStart;
                CatalogImportWizard.AutoClose = autoClose;

                Closed += MainWindow_Closed;

                _closeCommand = new DelegateCommand(CloseCommandExecute);
                var viewModel = new MainWindowViewModel();
                DataContext = viewModel;
                DialogHeader.MouseLeftButtonDown += DialogHeader_MouseLeftButtonDown;



                // The window is kept on top for one second after startup; the one-shot timer then
                // clears Topmost.
                Topmost = true;
                _timer = new Timer {Interval = 1000, AutoReset = false};
                _timer.Elapsed += Timer_Elapsed;
                _timer.Start();

                _logger.Info("Application initialized");
            }
            catch (Exception exc)
            {
                _logger.Fatal(exc);
                throw;
            }
            
        }

        private void ConfigureServices()
        {
            JaldeMex.Omega.Configuration.DIHelper.AddSingleton<JaldeMex.Omega.Configuration.IConfigSettings, JaldeMex.Omega.Configuration.ConfigSettings>();
            JaldeMex.Omega.Configuration.DIHelper.AddSingleton<JaldeMex.AppPreferences.IRegistryHelper, JaldeMex.AppPreferences.RegistryHelper>();
        }
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so Topmost must be
            // changed through the Dispatcher.
            Dispatcher.Invoke(() =>
            {
                Topmost = false;
                _timer.Elapsed -= Timer_Elapsed;
                _timer.Dispose();
                _timer = null;
            });
        }

        private void SetApplicationLanguage()
        {
            string language;
            try
            {
                // Falls back to en-US if the preferences cannot be read; an invalid culture name
                // still throws in CultureInfo.
                language = Preferences.Instance.Infos.Language;
            }
            catch (Exception exc)
            {
                _logger.Error(String.Format("{0}: {1}", exc.GetType(), exc.Message));
                language = "en-US";
            }

            _logger.Info("Set current culture to: " + language);

            Thread.CurrentThread.CurrentCulture = new CultureInfo(language);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            // Setting the default cultures makes threads started later, such as the wizard's
            // worker threads, use the same language for resources.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(language);
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(language);
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            _logger.Info("Application closed");
        }

        private void DialogHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CloseCommandExecute()
        {
            _logger.Info("Close button clicked");
            // Closing the application shuts it down entirely, even while an import thread may
            // still be running.
            Application.Current.Shutdown();
        }
    }
}
