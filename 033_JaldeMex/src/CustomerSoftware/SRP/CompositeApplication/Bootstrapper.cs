/*
 * Starts the WPF composite application. The base Unity bootstrapper calls ConfigureContainer, then
 * CreateShell, then InitializeModules. Startup modules are listed in application configuration,
 * and IShellView is mapped to Shell, so resolving ShellPresenter yields the main window, over
 * which a splash screen is shown. InitializeModules requires .NET Framework 3.5.30729 or later in
 * the registry. It then loads and initializes each startup module while moving the splash progress
 * bar, reads the shared electrical resources, empties the application's temp folder and ends at
 * 100 percent. The splash context created in CreateShell is used by InitializeModules and released
 * in Dispose, so CreateShell must run first.
 */
using System;
using System.Globalization;
using System.Windows;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.UnityExtensions;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using JaldeMex.CustomerSoftware.SRP.XamlSplashScreen;
using System.Configuration;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using System.Windows.Threading;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    class Bootstrapper : UnityBootstrapper, IDisposable
    {
        /// <summary>
        /// Created in CreateShell, updated throughout InitializeModules, and disposed by
        /// Dispose(true).
        /// </summary>
        private SplashContext _SplashContext;
        /// <summary>
        /// Looks up the localized splash captions and framework warning texts by key from the
        /// bootstrapper resources.
        /// </summary>
        private readonly ComponentResourceManager _CRM = new ComponentResourceManager(typeof(BootstrapperResource));

        /// <summary>
        /// The view resolved in CreateShell; it is cast to Window for the splash screen, so the
        /// mapped view type must be a Window.
        /// </summary>
        private IShellView _shellview;

        /// <summary>
        /// Supplies the startup module list from the module settings in application configuration.
        /// </summary>
        protected override IModuleEnumerator GetModuleEnumerator()
        {
            var moduleCatalog = new ConfigurationStore();
            return new ConfigurationModuleEnumerator(moduleCatalog);


        }
        protected override void ConfigureContainer()
        {
            // The mapping is registered before base.ConfigureContainer runs, so resolving
            // ShellPresenter later injects a Shell as its IShellView.
            Container.RegisterType<IShellView, Shell>();
            base.ConfigureContainer();
        }

        protected override DependencyObject CreateShell()
        {

           
            // Resolving the presenter through the container builds the Shell view through the
            // IShellView mapping.
            var shell = Container.Resolve<ShellPresenter>();
            _shellview = shell.View;
           
            
            // Name, version (prefixed with "V "), country and slogan come from appSettings; a
            // missing key gives null for that text.
            _SplashContext = new SplashContext(ConfigurationManager.AppSettings["Application.Name"], "V " + ConfigurationManager.AppSettings["Application.Version"], ConfigurationManager.AppSettings["Application.Country"], ConfigurationManager.AppSettings["Slogan"], true);


            // The splash is attached to the shell window before the shell is returned, so it
            // exists before InitializeModules starts reporting progress.
            WindowSplash.ShowSplashScreen((Window)_shellview, _SplashContext);
           
          
            return _shellview as DependencyObject;
            
           

        }

        protected override void InitializeModules()
        {
            // this methods it use for load the skeleton modules
            Double percentmodule;
//--------------------------------------------------------------FrameWork--------------------------------------------------------//
            bool found = false;
            // Looks for any framework under the NDP setup key whose Version value is 3.5.30729 or
            // higher; if the key is missing, found stays false.
            using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP"))
            if (ndpKey != null)
            {
                string[] subKeys = ndpKey.GetSubKeyNames();
                for (int indans = 0; indans < subKeys.Length; indans++)
                {
                    object versionObject;
                    using (RegistryKey subKey = ndpKey.OpenSubKey(subKeys[indans]))
                        versionObject = subKey.GetValue("Version");
                    // Subkeys without a Version value are skipped.
                    if (versionObject != null)
                    {
                        // get the version of the framework, example: (3.5.30729.01), (4.0.30319)
                        string[] versionString = versionObject.ToString().Split('.');
                        // Only the first three parts are compared: 3.5.30729.01 becomes 3.5.30729
                        // and passes, while 2.0.50727 fails. Values with fewer than three parts
                        // are ignored.
                        if (versionString.Length > 2)
                        {
                            // try to convert version code to version numbers.
                            var version = new System.Version(Convert.ToInt32(versionString[0], CultureInfo.CurrentCulture),
                                                                Convert.ToInt32(versionString[1], CultureInfo.CurrentCulture),
                                                                Convert.ToInt32(versionString[2], CultureInfo.CurrentCulture));

                            // check for framework client 3.5 or greater
                            if (version >= new System.Version(3, 5, 30729))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }
            // Without a qualifying framework the user is warned and the application shuts down
            // before any module is loaded.
            if (!found)
            {
                MessageBox.Show(_CRM.GetStringFromKey("Msg_RequestedFrameworkMessage"), _CRM.GetStringFromKey("Msg_RequestedFrameworkTitle"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                Application.Current.Shutdown();
                return;
            }


//---------------------------------------------------------------------------------------------------------------------------------//
            string message;

            message = _CRM.GetStringFromKey("Msg_LoadingModules");
            _SplashContext.ProgressBarCaption = message;
            // Progress starts at 10 percent. The smooth time is 2200 here, 1000 while data is
            // read, and 100 at the end.
            _SplashContext.ProgressBarSmoothTimeToGo = 1000.0 * 2.2;
            _SplashContext.ProgressBarValue = 10;

            message = _CRM.GetStringFromKey("Msg_ReadingData");
            _SplashContext.ProgressBarCaption = message;
            _SplashContext.ProgressBarSmoothTimeToGo = 1000.0;

            IModuleEnumerator modEum = UnityContainerHelper.TryResolve<IModuleEnumerator>(Container);
            if (modEum == null)
                Application.Current.Shutdown();
            IModuleLoader modulesLoader = UnityContainerHelper.TryResolve<IModuleLoader>(Container);
            if (modulesLoader == null)
                Application.Current.Shutdown();

            // Puts the configured startup modules in the order the loader needs before their
            // assemblies are loaded.
            var moduleInfo = modulesLoader.GetModulesLoadOrder(modEum.GetStartupLoadedModules());

            // Modules share 80 points between 10 and 90 percent. 80 / Count is integer division
            // done before the conversion: with 3 modules each step is 26, giving 36, 62 and 88.
            percentmodule = Convert.ToDouble(80 / moduleInfo.Count);
            #region Loading and initializing modules with splashcontext
            IEnumerable<ModuleInfo> loadedModules = modulesLoader.LoadAssembliesAndTypes(moduleInfo);
            var percent = 1; //Utilisé pour l'affichage du splashscreen

            foreach (var modinfo in loadedModules)
            {
                // Every startup module must implement ISRPBaseModule. The lookup and cast sit
                // outside the try, so only failures inside InitializeModule reach
                // HandleModuleLoadError.
                Type modType = modulesLoader.initializedModules[modinfo.ModuleType];
                ISRPBaseModule objMod = (ISRPBaseModule)modulesLoader.CreateModule(modType);

                try
                {
                    
                    #region Loading and initializing modules with splashcontext
                    {
                        objMod.InitializeModule();      
                        // percent counts the modules initialized so far, so the bar grows by one
                        // step per module after the 10 percent start.
                        _SplashContext.ProgressBarValue = percentmodule * percent + 10;
                        percent++;
                        // Waits at Background dispatcher priority after each progress update
                        // before the next module starts.
                        WPFHelpers.WaitForPriority(DispatcherPriority.Background);
                        
                    }
                    #endregion
                }

                catch (Exception ex)
                {
                    // A failing module is passed to the loader's error handler with its assembly
                    // name, and its progress step is skipped. The loop goes on with the next
                    // module unless that handler throws.
                    modulesLoader.HandleModuleLoadError(modinfo, modType.Assembly.FullName, ex);
                }
            }
            #endregion


            // This caption is shown only after the shared resources below have been read, together
            // with the 90 percent value.
            message = _CRM.GetStringFromKey("Msg_InitializeDatabaseObjects");

            #region  Init the singleton resources for parameterset and functions
            NormativeElementReader.SetParameterBuilder(ElectricalPropertyBuilder.ParameterBuilderInstance);           // The method use for initialize the parameterset electricalproperty
            // Reading each shared resource and dictionary runs its getter now, during startup,
            // while the splash screen is up.
            var topology = ElectricalTopologyResources.Instance;
            var equipment = ElectricalEquipmentResources.Instance;
            var solution = ElectricalSolutionResources.Instance;
            var bckgreffdico = DictionnaryLoadingTool.BackgroundDico;
            var cableefficiencyfactor = DictionnaryLoadingTool.CableDico;
            var conduitdico = DictionnaryLoadingTool.ConduitDico;
            var bckgreffdicoexceptionList = DictionnaryLoadingTool.BackgroundExceptionList;


      
            #endregion
            _SplashContext.ProgressBarCaption = message;
            _SplashContext.ProgressBarValue = 90;

            MotorStarterSizingWishes motorStarterSizingWishes = new MotorStarterSizingWishes
            {
                Vr = LVNetworkFeeder.GetDefaultVr,
            };
            var motorStarterChoiceController = new MotorStarterChoiceController(motorStarterSizingWishes);
            
            #region Remove all files into TempFiles
            /**
             * correction of defect #15147:
             * System-To-System : Crash case ECT and SPT in a same ecodial studies
             * Removing all files into TempFiles at initialisation to prevent conflicts.
             * */
            try
            {
                // Only files directly inside the temp folder are deleted and subfolders stay. A
                // failure part way through leaves the remaining files in place.
                string filePathTemp = PathHelper.GetTempPathInApplicationData("");
                if (Directory.Exists(filePathTemp))
                {
                    string[] files = Directory.GetFiles(filePathTemp);
                    //Delete all files into the current directory.
                    foreach (string f in files)
                    {
                        File.Delete(f);
                    }
                }
            }
            catch
            {
                // Do nothing, because it can not prevent the main process.
                // (MSDN: File.Delete Method (String)  http://msdn.microsoft.com/en-us/library/system.io.file.delete.aspx)
            }
            #endregion
            
            #region delete waiting process
            message = _CRM.GetStringFromKey("Msg_FinishingLoading");
            _SplashContext.ProgressBarCaption = message;
            _SplashContext.ProgressBarValue = 95;
            // Holds the UI thread for half a second at 95 percent before the final caption.
            Thread.Sleep(500);
            _SplashContext.ProgressBarSmoothTimeToGo = 1000.0 / 10;

            message = _CRM.GetStringFromKey("Msg_IsReady");
            // The ready caption is the configured application name followed by the localized ready
            // text.
            _SplashContext.ProgressBarCaption = ConfigurationManager.AppSettings["Application.Name"] + " " + message;
            _SplashContext.ProgressBarValue = 100;
            #endregion
        }
        # region Dispose method
        /// <summary>
        /// Disposes the splash context through Dispose(true) and then suppresses finalization for
        /// this object.
        /// </summary>
        public void Dispose()
        {            
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <overloads>
        /// <para>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources of an object.</para>
        /// </overloads>
        /// <summary>
        ///   <para>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</para>
        /// </summary>        
        /// <param name="disposing">A <see langword="Boolean" /> value indicating that this method IS allowed to free managed resources.</param>
        /// <remarks>
        ///   <para>This method should use the value of the <paramref name="disposing" /> parameter to determine where it is called from.</para>
        /// </remarks>
        private void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true, which is the only value passed
            // here.
            if (disposing)
            {                
                this._SplashContext.Dispose();
            }
        }
        #endregion      
    }
}
