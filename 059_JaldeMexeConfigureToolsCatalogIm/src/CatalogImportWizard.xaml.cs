using System;
using System.Threading;
using System.Windows.Input;
using NLog;
using JaldeMex.AppPreferences;
using JaldeMex.Omega.AppPreferences.Ets;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.AppSettings.CatalogImport;
using JaldeMex.eConfigure.Tools.CatalogImport.Resources;
using System.Windows.Controls;
using System.Windows;

namespace JaldeMex.eConfigure.Tools.CatalogImport
{
    /// <summary>
    /// Interaction logic for CatalogImportWizard.xaml
    /// </summary>
    public partial class CatalogImportWizard : UserControl
    {
        /// <summary>
        /// The property is registered under the name "CloseCommand", which is the name XAML
        /// bindings use.
        /// </summary>
        public static readonly DependencyProperty CloseButtonClickCommandProperty =
                DependencyProperty.Register("CloseCommand",
                typeof(ICommand),
                typeof(CatalogImportWizard),
                new UIPropertyMetadata(null));

        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseButtonClickCommandProperty); }
            set { SetValue(CloseButtonClickCommandProperty, value); }
        }

        private readonly CatalogImportWizardViewModel _viewModel;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly CatalogImportProc _proc;
        private int _closeTimeout;
        private readonly ICommand _importCommand;

        public ICommand ImportCommand
        {
            get { return _importCommand; }
        }

        public CatalogImportWizard()
        {
            InitializeComponent();
            var etsHelper = new EtsHelper(new RegistryHelper());
            _proc = new CatalogImportProc(etsHelper);
            _importCommand = new DelegateCommand(ImportCatalogExecuted);
            Loaded += CatalogImportWizard_Loaded;

            _viewModel = new CatalogImportWizardViewModel();
            DataContext = _viewModel;
        }

        public bool AutoStart { get; set; }
        public bool AutoClose { get; set; }

        private void CatalogImportWizard_Loaded(object sender, RoutedEventArgs e)
        {
            // All checks run off the UI thread, so the view model is updated from a worker thread
            // and relies on its change notifications reaching the bindings.
            new Thread(delegate () // runs on separate thread because of using new syncrone context in progressbar dialog 
            {
                _logger.Info("CatalogImportWizard.Loaded()");

                try
                {
                    // Version 0.0.0 from the installed version file is shown as unknown.
                    _viewModel.CurrentCatalogVersion = _proc.CurrentCatalogVersion == new Version(0, 0, 0) ? Resources_CatalogImport.txtUnknown : _proc.CurrentCatalogVersion.ToString();
                    _proc.CheckInstallationConditions();
                    _viewModel.ImportCatalogVersion = _proc.ImportCatalogVersion.ToString();

                    _proc.CheckCatalogDowngrade();
                    _proc.CheckApplicationCompatibility();

                    _logger.Info("No issues found. Catalog can be imported.");
                    // With AutoStart the buttons stay disabled here, because ImportCatalog enables
                    // Close itself when it finishes.
                    if (!AutoStart)
                    {
                        _viewModel.ImportButtonEnabled = true;
                        _viewModel.CloseButtonEnabled = true;
                    }
                }
                catch (CatalogImportException exc)
                {
                    switch (exc.Code)
                    {
                        case CatalogImportErrorCode.BadCatalogVersionFile:
                            _viewModel.ErrorMessage = Resources_CatalogImport.txtCatalogSoftwareVersion;
                            break;
                        case CatalogImportErrorCode.CatalogVersionError:
                            _viewModel.ErrorMessage = Resources_CatalogImport.txtCatalogVersionError;
                            break;
                        case CatalogImportErrorCode.NoApplicationInstalled:
                            _viewModel.ErrorMessage = Resources_CatalogImport.txtNoApplicationInstalledError;
                            break;
                        case CatalogImportErrorCode.BadCatalogArchiveFile:
                            _viewModel.ErrorMessage = Resources_CatalogImport.txtSoftwareNotInstalledError;
                            break;
                        default:
                            _viewModel.ErrorMessage = exc.Message;
                            break;
                    }
                    _viewModel.CloseButtonEnabled = true;
                    _logger.Error(exc.Message);
                    return;
                }
                catch (Exception exc)
                {
                    _viewModel.ErrorMessage = Resources_CatalogImport.txtPreparingGeneralError;
                    _viewModel.CloseButtonEnabled = true;
                    _logger.Fatal(exc);
                    return;
                }
                finally
                {
                    _logger.Info("CatalogImportWizard.Loaded() done");
                }

                try
                {
                    // AutoStart imports only when the checks above passed (their catch blocks return).
                    if (AutoStart)
                    {
                        _logger.Info("Catalog Import started automatically");
                        ImportCatalog();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }).Start();
        }

        private void ImportCatalogExecuted()
        {
            _logger.Info("Catalog Import button clicked");
            ImportCatalog();
        }

        private void ImportCatalog()
        {
            // Nested worker thread. Both buttons are disabled for the whole import, and Close is
            // enabled again in finally.
            new Thread(delegate () // runs on separate thread because of using new syncrone context in progressbar
            {
                _viewModel.CloseButtonEnabled = false;
                _viewModel.ImportButtonEnabled = false;
                try
                {
                    using (new WaitCursor())
                    {
                        _viewModel.ErrorMessage = string.Empty;
                        _viewModel.ProgressBarVisibility = Visibility.Visible;

                        _proc.Import(delegate (int percentage)
                        {
                            try
                            {
                                _viewModel.ProgressPercentage = percentage;
                            }
                            catch (Exception e)
                            {
                                _logger.Fatal(e);
                            }
                        }, delegate (string name)
                        {
                            try
                            {
                                _viewModel.ProgressPercentage = 0;
                                _viewModel.InformationMessage = string.Format(Resources_CatalogImport.txtImportingCatalog, name);
                            }
                            catch (Exception e)
                            {
                                _logger.Fatal(e);
                            }
                        });
                        _viewModel.InformationMessage = Resources_CatalogImport.txtCatalogLoaded;
                    }
                }
                catch (CatalogImportException)
                {
                    // The close countdown lasts 5 seconds only after a failure. On success it
                    // stays 0, so AutoClose closes after about 200 ms.
                    _closeTimeout = 5;
                    _viewModel.ErrorMessage = Resources_CatalogImport.txtCatalogImportError;
                }
                catch (Exception exc)
                {
                    _closeTimeout = 5;
                    _viewModel.ErrorMessage = Resources_CatalogImport.txtImportGeneralError;
                    _logger.Fatal(exc);
                }
                finally
                {
                    _viewModel.CloseButtonEnabled = true;
                }

                if (AutoClose)
                {
                    for (int i = _closeTimeout; i > 0; i--)
                    {
                        _viewModel.CloseButtonTitle = string.Format("{0} ({1}s)", Resources_CatalogImport.btnClose, i);
                        Thread.Sleep(1000);
                    }

                    _viewModel.CloseButtonTitle = Resources_CatalogImport.btnClose ?? "";
                    Thread.Sleep(200);
                    // CloseCommand is invoked on the UI thread. If MainWindow has not bound it, it
                    // is null and this throws.
                    this.Dispatcher.Invoke(() => CloseCommand.Execute(this));
                }
            }).Start();
        }
    }
}
