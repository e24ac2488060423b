/*
 * Runs the application's startup on top of the Unity bootstrapper. The constructor builds the
 * splash context from the app settings and the activation services. ConfigureContainer maps the
 * shell view, and CreateShell resolves the presenter and shows the splash over the shell window.
 * InitializeModules checks the registry for .NET Framework 3.5.30729 or later, loads the module
 * assemblies in load order and initializes the non-screen modules while moving the splash progress
 * bar, then initializes the screen modules, touches the resource singletons and empties the temp
 * folder. The splash context is the shared state: the constructor creates it before the other
 * steps use it, and Dispose releases it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using System.Windows.Media.Effects;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource;
using System.IO.IsolatedStorage;
using Infra = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.XamlSplashScreen;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.SplashScreen.ViewModel;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using System.Resources;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using System.Reflection;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    internal class Bootstrapper
        : UnityBootstrapper
        , IDisposable
    {
        /// <summary>
        /// Assigned only in CreateSplashContext. The shell creation, the module loop and Dispose
        /// all read it afterwards without a null check.
        /// </summary>
        private SplashContext _splashContext = null;
        /// <summary>
        /// Taken from the resolved presenter. ShowSplashScreen casts it to Window, so the type
        /// registered for IShellView has to derive from Window.
        /// </summary>
        private IShellView _shellview = null;
        #region State
        /// <summary>
        /// Looks up the localized splash captions and the framework warning by key from
        /// BootstrapperResource.
        /// </summary>
        readonly System.ComponentModel.ComponentResourceManager _CRM = new System.ComponentModel.ComponentResourceManager(typeof(BootstrapperResource));
        #endregion
        #region Constructors

        /// <summary>
        /// Builds the splash context at construction, so it already exists when the base class
        /// later calls CreateShell and InitializeModules.
        /// </summary>
        internal Bootstrapper()
        {
            CreateSplashContext();

        }

        #endregion

        #region Overides Public Methods
        #region UnityBootstrapper
        /// <summary>
        /// create a Module Enumerator
        /// </summary>
        /// <returns></returns>
        protected override IModuleEnumerator GetModuleEnumerator()
        {
            // The list of modules and their settings is read from the application configuration
            // through ConfigurationStore.
            ConfigurationStore store = new ConfigurationStore();
            return new ConfigurationModuleEnumerator(store);
        }
        /// <summary>
        /// ConfigureContainer
        /// </summary>
        protected override void ConfigureContainer()
        {
            // Registered before base.ConfigureContainer, so that when ShellPresenter is resolved
            // its IShellView parameter becomes a Shell.
            base.Container.RegisterType<IShellView, Shell>();
            base.ConfigureContainer();
        }
        /// <summary>
        /// CreateShell
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject CreateShell()
        {
            // Unity builds the presenter and a Shell for its constructor argument, since
            // ShellPresenter itself is not registered.
            var presenter = base.Container.Resolve<ShellPresenter>();

            _shellview = presenter.View;
            // The splash is attached to the shell window before the shell goes back to the base
            // class, so it is up while the modules load.
            ShowSplashScreen();
            return _shellview as System.Windows.DependencyObject;
        }
        private void ShowSplashScreen()
        {
            // Live-update actions are processed before the splash window is shown.
            _splashContext.ProcessLiveUpdateActions();
            WindowSplash.ShowSplashScreen((System.Windows.Window)_shellview,
                                          _splashContext);

        }

        private void CreateSplashContext()
        {
            // Loads the shared XAML resources from the splash screen assembly. The `as` cast gives
            // null when the loaded component is not a ResourceDictionary.
            ResourceDictionary commonResources = Application.LoadComponent(new Uri("/JaldeMex.SRP.SplashScreen;component/Resource/CommonResources.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary;

            string appName = ConfigurationManager.AppSettings["Application.Name"];
            // For example, Application.Version "2.1" and Application.Country "FR" give "V 2.1", a
            // newline, then "FR".
            string appTitleVersionCountry = "V " + ConfigurationManager.AppSettings["Application.Version"] + System.Environment.NewLine + ConfigurationManager.AppSettings["Application.Country"];
            string appSlogan = ConfigurationManager.AppSettings["Slogan"];
            var ActivationService = Infra.CommonTools.ActivationServices.Instance.GetActivationService();
            var LiveUpdateService = Infra.CommonTools.ActivationServices.Instance.GetLiveUpdateService();


            if (commonResources != null)
            {
                // The icon is the brush under the key SEShapeSoftwareIcon, cast to DrawingBrush.
                // Both services come from the ActivationServices singleton.
                _splashContext = new JaldeMex.CustomerSoftware.SRP.XamlSplashScreen.SplashContext(appName,
                                                                       appTitleVersionCountry,
                                                                       appSlogan,
                                                                       true,
                                                                       (DrawingBrush)commonResources["SEShapeSoftwareIcon"],
                                                                       null,
                                                                       ActivationService,
                                                                       LiveUpdateService);
            }
            // The view models made by the splash context are kept on the ActivationServices
            // singleton, so they stay reachable after the splash is gone.
            Infra.CommonTools.ActivationServices.Instance.StoreLiveUpdateViewModel(_splashContext.GeneratedLiveUpdateViewModel);
            Infra.CommonTools.ActivationServices.Instance.StoreRegistrationViewModel(_splashContext.GeneratedRegistrationViewModel);
        }
        #endregion

        #region Modules
        /// <summary>
        /// initialize and load all module
        /// </summary>
        protected override void InitializeModules()
        {
            #region Necessary Framework check
            // Each subkey under NDP stands for one installed framework version, for example v3.5
            // or v4.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");
            bool requestedFrameworkFound = false;
            #region MyRegion
            if (key != null)
            {
                String[] versionSubKeys = key.GetSubKeyNames();
                for (int i = 0; i < versionSubKeys.Length; i++)
                {
                    // From 4.0 on, the version is held by the version key's "Full" profile.
                    Microsoft.Win32.RegistryKey versionKey = key.OpenSubKey(versionSubKeys[i]);
                    // A subkey with neither a Version value nor a Full subkey holding one is
                    // skipped.
                    Object objInstall = versionKey.GetValue("Version") ?? versionKey.OpenSubKey("Full")?.GetValue("Version");
                    if (objInstall != null)
                    {
                        String ver = objInstall.ToString();
                        // Only the first three parts count. "3.5.30729.4926" becomes 3.5.30729,
                        // which equals the threshold and passes, while "3.5.21022.8" fails on the
                        // build number.
                        String[] versionNumbers = ver.Split(new Char[] { '.' });

                        // Values with fewer than three parts, such as "3.5", never match.
                        if (versionNumbers.Length > 2)
                        {
                            System.Version currentVersion = new System.Version(Convert.ToInt32(versionNumbers[0], System.Globalization.CultureInfo.CurrentCulture),
                                Convert.ToInt32(versionNumbers[1], System.Globalization.CultureInfo.CurrentCulture),
                                Convert.ToInt32(versionNumbers[2], System.Globalization.CultureInfo.CurrentCulture));
                            // 3.5.30729 => 3.5 sp1
                            if (currentVersion >= new System.Version("3.5.30729"))
                            {
                                requestedFrameworkFound = true;
                                // Stops at the first subkey that meets the minimum.
                                break;
                            }
                        }
                    }
                }
            }
            #endregion
            #endregion
            // This also applies when the NDP key is missing. The localized warning is shown, a
            // shutdown is requested, and the return skips all module loading.
            if (!requestedFrameworkFound)
            {
                MessageBox.Show(Infra.CommonTools.SeLocExtension.GetStringFromKey("Msg_RequestedFrameworkMessage", _CRM), Infra.CommonTools.SeLocExtension.GetStringFromKey("Msg_RequestedFrameworkTitle", _CRM), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                Application.Current.Shutdown();
                return;
            }

            #region Module Loading

            // The first loading stage sets the bar to 10. The module loop then raises it from
            // there.
            String message = Infra.CommonTools.SeLocExtension.GetStringFromKey("Msg_LoadingModules", _CRM);
            this._splashContext.ProgressBarCaption = message;
            this._splashContext.ProgressBarSmoothTimeToGo = 2200;
            this._splashContext.ProgressBarValue = 10;

            message = Infra.CommonTools.SeLocExtension.GetStringFromKey("Msg_ReadingData", _CRM);
            this._splashContext.ProgressBarCaption = message;
            this._splashContext.ProgressBarSmoothTimeToGo = 1000;

            // Resolved from the container rather than kept from GetModuleEnumerator, so whatever
            // was registered under IModuleEnumerator is used.
            IModuleEnumerator _moduleEnumerator = UnityContainerHelper.TryResolve<IModuleEnumerator>(base.Container);

            if (_moduleEnumerator == null)
            {
                Application.Current.Shutdown();
            }

            IModuleLoader modManager = UnityContainerHelper.TryResolve<IModuleLoader>(base.Container);
            if (modManager == null)
            {
                Application.Current.Shutdown();
            }

            // The startup modules are put into load order first. Then their assemblies are loaded
            // and their types resolved.
            var initialModules = _moduleEnumerator.GetStartupLoadedModules();
            var modulesInLoadOrder = modManager.GetModulesLoadOrder(initialModules);
            // Load all modules in specific order Assemblies And Types
            double coefProgressBar = Convert.ToDouble(80 / modulesInLoadOrder.Count);
            IEnumerable<ModuleInfo> moduleInfos = modManager.LoadAssembliesAndTypes(modulesInLoadOrder);
            // Counts the non-screen modules initialized so far. It starts at 1, so the first
            // success moves the bar to step + 10, and it grows only when InitializeModule
            // succeeds.
            int mloaded = 1;
            var screenModules = new List<ModuleInfo>();
            // The switch sorts modules by name: the listed screen modules are set aside and every
            // other module is created and initialized here.
            foreach (ModuleInfo m in moduleInfos)
            {
                // The listed modules (the working screens) are neither created nor initialized in this
                // loop and do not advance the progress bar: they are initialized after it.
                switch (m.ModuleName)
                {
                    case "Schematic":
                    case "DataTree":
                    case "DataGrid":
                    case "DataSolution":
                    case "ProtectionCurve":
                    case "NetworkDefinition":
                    case "CalculAlarme":
                    case "Report":
                    case "ElectricalNetwork":
                        screenModules.Add(m);
                        break;
                    default:
                        {
                            // The module's Type is looked up by ModuleType in the loader's
                            // initializedModules map. CreateModule runs outside the try, so a
                            // failure there does not go to HandleModuleLoadError.
                            Type t = modManager.initializedModules[m.ModuleType];
                            ISRPBaseModule module = (ISRPBaseModule)modManager.CreateModule(t);
                            try
                            {
                                // Init the current module
                                module.InitializeModule();
                                // With a step of 6, the third module to succeed sets the bar to 6
                                // * 3 + 10 = 28. Screen modules take up a share of the step but
                                // never add to it, so the bar stays below 90 until the jump to 90
                                // further down.
                                this._splashContext.ProgressBarValue = ((coefProgressBar) * mloaded) + 10;
                                mloaded = mloaded + 1;
                                JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools.WPFHelpers.WaitForPriority(System.Windows.Threading.DispatcherPriority.Background);

                            }
                            catch (Exception ex)
                            {
                                // The error goes to the loader together with the module info and
                                // its assembly name. The loop then goes on to the next module.
                                modManager.HandleModuleLoadError(m, t.Assembly.FullName, ex);
                            }
                        } break;
                } //switch
            }
            // The working screens, once the shell's task layout has made their views and the other modules
            // are in place, in load order: the electrical network after the sub-views it composes.
            foreach (ModuleInfo m in screenModules)
            {
                ((ISRPBaseModule)modManager.CreateModule(modManager.initializedModules[m.ModuleType])).InitializeModule();
            }
            // The caption is fetched here but set on the splash only after the resource singletons
            // below have been read.
            message = Infra.CommonTools.SeLocExtension.GetStringFromKey("Msg_InitializeDatabaseObjects", _CRM);
            // The parameter builder is set before the topology, equipment and solution resource
            // singletons are read.
            NormativeElementReader.SetParameterBuilder(ElectricalPropertyBuilder.ParameterBuilderInstance);
            // These locals and the dictionaries below are not used again in this method. The reads
            // only run their getters during the splash.
            ElectricalTopologyResources Ress1 = ElectricalTopologyResources.Instance;
            ElectricalEquipmentResources Ress2 = ElectricalEquipmentResources.Instance;
            ElectricalSolutionResources Ress3 = ElectricalSolutionResources.Instance;
            var BackGroundDico = JaldeMex.CustomerSoftware.SRP.Modules.Tools.DictionnaryLoadingTool.BackgroundDico;
            var CableDico = JaldeMex.CustomerSoftware.SRP.Modules.Tools.DictionnaryLoadingTool.CableDico;
            var ConduitDico = JaldeMex.CustomerSoftware.SRP.Modules.Tools.DictionnaryLoadingTool.ConduitDico;
            var BackgroundExceptionList = JaldeMex.CustomerSoftware.SRP.Modules.Tools.DictionnaryLoadingTool.BackgroundExceptionList;

            this._splashContext.ProgressBarCaption = message;
            this._splashContext.ProgressBarValue = 90;
            // A motor starter wish with the default Vr and a choice controller are built here and
            // not kept.
            MotorStarterSizingWishes wishes = new MotorStarterSizingWishes();

            wishes.Vr = LVNetworkFeeder.GetDefaultVr;
            MotorStarterChoiceController choicecontroller = new MotorStarterChoiceController(wishes);
            try
            {
                // Get the path of the temp directory
                string tmpDir = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers.PathHelper.GetTempPathInApplicationData(string.Empty);
                // We delete all the old temp files
                if (System.IO.Directory.Exists(tmpDir))
                {
                    // Only files directly inside the temp folder are deleted; subfolders stay.
                    // Because the catch is outside the loop, the first file that fails to delete
                    // leaves it and every file after it in place.
                    foreach (string file in System.IO.Directory.GetFiles(tmpDir))
                    {
                        System.IO.File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
                // nothing can be done. Files won't be deleted
            }

            message = Infra.CommonTools.SeLocExtension.GetStringFromKey("Msg_FinishingLoading", _CRM);
            this._splashContext.ProgressBarCaption = message;
            this._splashContext.ProgressBarValue = 95;

            // Just to let the time to the UI to update
            System.Threading.Thread.Sleep(500);

            // The closing stages run from 95 to 100.
            this._splashContext.ProgressBarSmoothTimeToGo = 100;

            message = Infra.CommonTools.SeLocExtension.GetStringFromKey("Msg_IsReady", _CRM);
            // The final caption is the configured Application.Name, a space, and the localized
            // "ready" text.
            this._splashContext.ProgressBarCaption = ConfigurationManager.AppSettings["Application.Name"] + " " + message;
            this._splashContext.ProgressBarValue = 100;
            #endregion
        }

        /// <summary>
        /// Dispose override,garbage collector work
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization. 
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed 
            // and unmanaged resources. 
            if (disposing)
            {
                // Dispose managed resources.
                _splashContext.Dispose();
            }

            // yet no reference to unmanaged object
        }
        #endregion
        #endregion
    }
}
