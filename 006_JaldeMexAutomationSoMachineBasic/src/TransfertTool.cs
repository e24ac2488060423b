namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Threading;

    using Microsoft.Practices.Prism.Events;
    using CommonServiceLocator;
    using Unity;
    using Unity.ServiceLocation;

    using NLog;
    using NLog.Config;
    using NLog.Targets;

    using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
    using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.UserFunctionObjectsRelations;
    using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.ProjectConsistency;
    using JaldeMex.Automation.SoMachineBasic.Business.Services.FunctionnalLevel;
    using JaldeMex.Automation.SoMachineBasic.Business.Services.IoProvider;
    using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
    using JaldeMex.Automation.SoMachineBasic.Business.Services.Usages;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.OperationParser.Engine;
    using JaldeMex.Automation.SoMachineBasic.Business.Services;
    using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
    using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog.CLICom;
    using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
    using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Lifecycle;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.NLogUsage;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.PersistenceLayer;
    using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;

    using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

    using ILogger = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log.ILogger;

    /// <summary>
    /// Console entry point that parses the command line, configures file logging, registers
    /// services, loads a default project and runs the script's transfer actions, then waits for
    /// Escape before exiting.
    /// </summary>
    public class TransfertTool
    {
        private static ILogger _logger;

        /// <summary>
        /// Public and static so the logging setup can write the default log path back into it,
        /// which the finally block later prints.
        /// </summary>
        public static CommandLine commandLine;

        /// <summary>
        /// Single-threaded apartment so that any COM or UI component used by the services runs on
        /// the apartment model it expects.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var exeTool = AppDomain.CurrentDomain.FriendlyName;
            var msg = "Start application " + exeTool;
            Util.Title(msg);
            Util.SubTitle(new string('-', msg.Length));

            ScriptAction scriptAction = null;
            commandLine = new CommandLine(exeTool);

            try
            {
                // Checked before being applied; a malformed command raises CommandLineException,
                // which prints the error and then the help text.
                commandLine.CheckCommand(args);
                commandLine.SetCommand(args);
                
                if (commandLine.Help)
                {
                    commandLine.DisplayHelp();
                }
                else
                {
                    //Parameters configuration
                    SetLoggingConfiguration(commandLine.logfileCommand);

                    // Logging
                    using (var manager = new NLogLoggerManager())
                    {
                        // The logger only exists once SetLoggingConfiguration has run, so anything
                        // that fails earlier falls back to Console output in the catch block.
                        _logger = LoggerManager.Get(typeof(TransfertTool).FullName);
                        _logger.LogDebug("Call Main with parameters : {0}", args);

                        _logger.LogInfo("without '-l' command, log file is created in the path of the current user's temporary folder with the name given by the key 'TransfertTool.LogFile' in Settings.xml", _logger);
                    
                        // Script
                        scriptAction = new ScriptAction();
                        // Script file and communication type are set before the services are
                        // registered, so a bad script path fails before the heavier
                        // initialisation.
                        scriptAction.InitScriptFile(commandLine.scriptCommand);
                        scriptAction.InitCommunicationType(commandLine.communicationTypeCommand);

                        // App initialization
                        Startup();
                        // Must come after Startup: App resolves IManagementLevelService through
                        // the ServiceLocator that Startup installs.
                        App();

                        // Init Actions
                        scriptAction.Init();

                        // Parse Actions
                        var fileContent = scriptAction.ReadScriptActions();
                        // Script content is lowered as a whole, so the action parser sees
                        // lower-case text regardless of how the script was typed.
                        fileContent = Util.Lower(fileContent);

                        // Execute Actions
                        scriptAction.ExecuteScriptActions(fileContent);
                    }
                }
            }
            catch (CommandLineException ex)
            {
                Util.DisplayError(ex.Message, _logger, true);
                commandLine.DisplayHelp();
            }
            catch (Exception ex)
            {
                // Marking the script as failed lets the finally block point the user to the log
                // file.
                if (scriptAction != null)
                {
                    scriptAction.IsOnError = true;
                }

                // Only the inner exception's message and stack are shown when one exists; the
                // outer exception's own message is then not reported.
                if (ex.InnerException != null)
                {
                    Util.DisplayError(ex.InnerException.Message, _logger);
                    Util.DisplayError(ex.InnerException.StackTrace, _logger);
                }
                else if (_logger != null)
                {
                    _logger.LogError(ex.Message, ex);
                }
                else
                {
                    // Reached when the failure happens before the logger is created, for example
                    // while setting up logging.
                    Console.WriteLine(ex.Message + ex.StackTrace);
                }
            }
            finally
            {
                // The log path is always set here unless the failure came before
                // SetLoggingConfiguration, because an empty -l value is replaced by the
                // temp-folder default.
                if (scriptAction != null
                    && scriptAction.IsOnError
                    && commandLine.logfileCommand != null)
                {
                    Util.Display(string.Format("Processing in error."));
                    Util.Display(string.Format("See log {0} for more information", commandLine.logfileCommand));
                }

                // Console exit
                ExitConsole();
            }
        }

        /// <summary>
        /// Blocks until Escape is pressed so the console window stays open to show the results;
        /// Environment.Exit(0) ends the process, so the exit code is 0 even after an error.
        /// </summary>
        private static void ExitConsole()
        {
            Console.WriteLine("Press ESC to exit...");
            while (true)
            {
                var key = Console.ReadKey(true);
                if (key.Key == ConsoleKey.Escape)
                {
                    Environment.Exit(0);
                }

                // Writing pressed key on console
                Console.WriteLine("{0} --- ", key.Key);
            }
        }

        /// <summary>
        /// Sends every logger, at the level from the TransferTool.LogLevel app setting, to one file
        /// target; this replaces any NLog configuration loaded from file.
        /// </summary>
        private static void SetLoggingConfiguration(string logFileName)
        {
            var config = new LoggingConfiguration();

            var logLevel = ConfigurationManager.AppSettings["TransferTool.LogLevel"];
            if (string.IsNullOrEmpty(logFileName))
            {
                // With no log file given, the file goes in the user's temp folder under the
                // TransferTool.LogFileName setting, and the path is stored back so error messages
                // can name it.
                logFileName = Path.Combine(Path.GetTempPath(), ConfigurationManager.AppSettings["TransferTool.LogFileName"]);
                commandLine.logfileCommand = logFileName;
            }

            var logFileTarget =
                new FileTarget
                {
                    FileName = logFileName,
                    Name = "logfile"
                };

            // LogLevel.FromString throws if the setting is missing or not a level name, and Main
            // catches that as a general error.
            config.LoggingRules.Add(new LoggingRule("*", LogLevel.FromString(logLevel), logFileTarget));
            LogManager.Configuration = config;

        }

        /// <summary>
        /// Builds and loads a new in-memory project at the highest management level, using the
        /// default CPU reference from the app settings.
        /// </summary>
        public static void App()
        {
            Util.Display("Init Application");

            // A culture already set on the context is kept; otherwise the preferred language is
            // used for both culture and UI culture.
            var cultureApplication = SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture;
            if (cultureApplication == null)
            {
                cultureApplication = LanguageHelper.RetrievePreferedLanguage();
                SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture = cultureApplication;
                SoMachineBasicContext.Instance.ApplicationContext.ApplicationUiCulture = cultureApplication;
            }

            // Both thread cultures are set so parsing, formatting and resource lookups all follow
            // the application culture.
            Thread.CurrentThread.CurrentUICulture = cultureApplication;
            Thread.CurrentThread.CurrentCulture = cultureApplication;

            ProjectDescriptor projectDescriptor = new ProjectDescriptor("TransfertTool", isNewProject: true);

            var managementLevelService = ServiceLocator.Current.GetInstance<IManagementLevelService>();
            projectDescriptor.ManagementLevel = managementLevelService.GetManagementLevelMax();
            // The CPU reference must be set before the consistency and CPU checks that follow,
            // because both read it.
            projectDescriptor.HardwareConfiguration.Plc.Cpu.Reference = ConfigurationManager.AppSettings["DefaultM221CPUReference"]; 

            ProjectConsistency.CheckProjectConsistency(projectDescriptor, false, false);

            PlcHelper.CheckCpu(projectDescriptor.HardwareConfiguration.Plc.Cpu.Reference, projectDescriptor);

            // Loaded again for this project's level after the checks, then the project becomes
            // current in the shared context.
            managementLevelService.Load(projectDescriptor.ManagementLevel);
            SoMachineBasicContext.Instance.CurrentProject.Load(projectDescriptor);
        }

        /// <summary>
        /// Creates the Unity container, makes it the global ServiceLocator, then registers the
        /// services in dependency order.
        /// </summary>
        public static void Startup()
        {
            Util.Display("Init Services");
            var container = new UnityContainer();
            var serviceLocator = new UnityServiceLocator(container);

            _logger.LogInfo("SetLocatorProvider");
            // Installed before any registration because several registrations below resolve
            // earlier services through this locator.
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            // Settings Service
            container.RegisterInstance<ISettingsService>(new SettingsService());

            // Project Dirty Service 
            _logger.LogInfo("Register ProjectDirtyService");
            var dirtyService = ProjectDirtyService.CreateInstance();
            container.RegisterInstance<IProjectDirtyService>(dirtyService);
            
            // Order matters: each service built from serviceLocator.GetInstance needs its
            // dependencies registered earlier in this block.
            Action<ReportProgressionDelegate> initAction = (report) =>
            {
                // The step total passed to report is the constant 20, and the reporter here does
                // nothing, so these messages are never shown.
                int countInit = 1;

                // Product Version Provider
                report("load Product version provider", countInit++, 20);
                _logger.LogInfo("Register IProductVersionProvider");
                container.RegisterInstance<IProductVersionProvider>(new ProductVersionProvider());

                // Binding Cli Catalog Service
                report("load Cli Catalog service", countInit++, 20);
                _logger.LogInfo("Register ICliCatalogService");
                container.RegisterInstance<ICliCatalogService>(CliCatalogService.Instance);

                // Binding Catalog manager
                report("load Catalog manager", countInit++, 20);
                _logger.LogInfo("Register ICatalogueService");
                container.RegisterInstance<ICatalogueService>(CatalogueService.CreateInstance(serviceLocator.GetInstance<ISettingsService>()));

                // Binding Catalog custom
                report("load Catalog custom", countInit++, 20);
                _logger.LogInfo("Register ICatalogCustom");
                container.RegisterInstance<ICatalogCustomService>(new CatalogCustomService());

                // Binding Management level manager  
                report("load Management level manager", countInit++, 20);
                _logger.LogInfo("Register IManagementLevelService");
                container.RegisterInstance<IManagementLevelService>(new ManagementLevelService(serviceLocator.GetInstance<ICatalogueService>()));

                // Binding Persistence serializer
                report("load Project manager", countInit++, 20);
                _logger.LogInfo("Register IProjectPersistence");
                container.RegisterInstance<ITypeSerializerProvider>(new XmlSerializerProvider(serviceLocator.GetInstance<IManagementLevelService>()));

                // Binding UserSettings Persistence Service
                report("load UserSettings Persistence manager", countInit++, 20);
                _logger.LogInfo("Register IUserSettingsPersistence");
                container.RegisterInstance<IUserSettingsPersistence>(new UserSettingsPersistence(serviceLocator.GetInstance<ITypeSerializerProvider>(), serviceLocator.GetInstance<IManagementLevelService>()));

                // Binding Project Persistence Service
                report("load Project persistence manager", countInit++, 20);
                _logger.LogInfo("Register IProjectPersistence");
                container.RegisterInstance<IProjectPersistence>(new ProjectPersistenceService(serviceLocator.GetInstance<ITypeSerializerProvider>(), serviceLocator.GetInstance<IManagementLevelService>()));
                
                // Binding Metadata Persistence Service
                report("load Metadata persistence manager", countInit++, 20);
                _logger.LogInfo("Register IMetadataPersistence");
                container.RegisterInstance<IMetadataPersistence>(new MetadataPersistence(serviceLocator.GetInstance<ITypeSerializerProvider>()));

                // Binding Debug trace provider
                report("load debug message service", countInit++, 20);
                _logger.LogInfo("Register IDebugMessageService");
                container.RegisterInstance<IDebugMessageService>(DebugMessageService.Instance);

                // Binding Context Service
                report("load project context manager", countInit++, 20);
                _logger.LogInfo("Register IProjectContext");
                container.RegisterInstance<ISoMachineBasicContext>(SoMachineBasicContext.Instance);

                // Binding Dialog manager
                report("load Notification manager", countInit++, 20);
                _logger.LogInfo("Register INotifyUser");
                // The console implementation answers confirmation prompts by reading from the
                // keyboard; it is shared with the code generator below.
                INotifyUser notifyUser = new global::TransfertTool.UserNotification();
                container.RegisterInstance<INotifyUser>(notifyUser);

                // Binding Code Validation Service
                report("load Code Validation manager", countInit++, 20);
                _logger.LogInfo("Register IValidationService");
                container.RegisterInstance<IValidationService>(ValidationService.Instance);

                // Binding Event aggregator manager
                report("load Event aggregator manager", countInit++, 20);
                _logger.LogInfo("Register IEventAggregator");
                container.RegisterInstance(typeof(IEventAggregator), new EventAggregator());

                // Load Management level
                var managementLevelService = serviceLocator.GetInstance<IManagementLevelService>();
                // The management level is loaded before the code generator and later services,
                // which are built against the current project.
                managementLevelService.Load(managementLevelService.GetManagementLevelMax());

                // Code generator manager 
                report("load Code generator manager", countInit++, 20);
                _logger.LogInfo("Register IAsyncCodeGeneratorService");
                container.RegisterInstance<IAsyncCodeGeneratorService>(AsyncCodeGeneratorService.CreateInstance(notifyUser, SoMachineBasicContext.Instance.CurrentProject));

                // Binding Scan list manager
                report("load Scanlist manager", countInit++, 20);
                _logger.LogInfo("Register IScanListService");
                container.RegisterInstance<IScanListService>(ScanListService.CreateInstance());

                // Binding Undo manager
                report("load Undo manager", countInit++, 20);
                _logger.LogInfo("Register IUndoManager and ITransactionHandler");
                container.RegisterInstance<IUndoManager>(new UndoManager() { MaxDepth = 10 });

                // Binding Transaction manager
                report("load Transaction manager", countInit++, 20);
                _logger.LogInfo("Register ITransactionManager");
                container.RegisterInstance<ITransactionManager>(new TransactionManager());

                // Binding Function block fcatories manager
                report("load Function block factories manager", countInit++, 20);
                _logger.LogInfo("Register IFunctionBlockFactoryManager");
                container.RegisterInstance<IFunctionBlockFactoryManager>(FunctionBlockFactoryManager.Instance);

                // IO provider service
                report("load IO provider manager", countInit++, 20);
                _logger.LogInfo("Register IIoProviderManager");
                container.RegisterInstance<IIoProviderManager>(IoProviderManager.Instance);
                
                _logger.LogInfo("Register HardwareErrorManagementService");
                container.RegisterInstance<IHardwareErrorManagementService>(HardwareErrorManagementService.HardwareErrorManagementServiceInstance);

                container.RegisterInstance<IProgramValidationService>(ProgramValidationService.Instance);

                container.RegisterInstance<ILoopsAndConditionsIndexService>(new LoopsAndConditionsIndexService());

                container.RegisterInstance<IUserFunctionObjectsRelation>(new UserFunctionObjectsRelation(SoMachineBasicContext.Instance.CurrentProject, SoMachineBasicContext.Instance.PlcObjects));

                container.RegisterInstance<IInstructionValidatorManager>(new InstructionValidatorManager(SoMachineBasicContext.Instance.CurrentProject));

                container.RegisterInstance<IProgramUsagesService>(new ProgramUsagesService(SoMachineBasicContext.Instance));
                container.RegisterInstance<IProgramWorkspaceController>(new ProgramWorkspaceController());

                container.RegisterInstance<IInstructionParserEngine>(new InstructionParserEngine(SoMachineBasicContext.Instance.CurrentProject, SoMachineBasicContext.Instance.ApplicationContext));
                container.RegisterInstance<IRisingFallingHandler>(new RisingFallingHandler(SoMachineBasicContext.Instance.CurrentProject));

                // Monitoring starts only after every service that could change the project is
                // registered.
                dirtyService.StartMonitoring(SoMachineBasicContext.Instance.CurrentProject);

                // Lifecycle observers are told startup is complete only after all services exist.
                LifecycleObserver.InformStarted();
            };

            initAction.Invoke(ReportProgressionImplementation);
        }

        /// <summary>
        /// Does nothing on purpose, because this console tool shows no startup progress.
        /// </summary>
        private static void ReportProgressionImplementation(string message, int currentStep, int maxSteps)
        {
        }

        public delegate void ReportProgressionDelegate(string message, int currentStep, int maxSteps);
    }
}
