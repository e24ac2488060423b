using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Unity;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.Kernel.Controller;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    #region Session class

    /// <summary>
    /// Session class
    /// </summary>
    public sealed class Session
    {
        /// <summary>
        /// ProjectHasChanged event
        /// </summary>
        public static event EventHandler<ProjectHasChangedEventArgs> ProjectHasChanged;

        #region attributes
        private static GUIController _GuiController;
        /// <summary>
        /// guiControllerInstance
        /// </summary>
        public static GUIController GuiController { get { return _GuiController; } }

        private static KernelController _KernelController;
        /// <summary>
        /// KernelController
        /// </summary>
        public static KernelController KernelController { get { return _KernelController; } }

        /// <summary>
        /// Modified project
        /// </summary>
        public static bool IsCurrentProjectModified
        {
            // A missing project reads as modified. The setter has no matching null check.
            get { return (CurrentProject == null ? true : CurrentProject.IsCurrentProjectModified); }
            set {
                // True only when the new value differs from the stored flag, so HasChanged reports
                // a flip rather than the new state. For example, it is true when the flag goes
                // from true to false and false when false is set again.
                bool previous = !(CurrentProject.IsCurrentProjectModified == value);
                CurrentProject.IsCurrentProjectModified = value;
                // This needs CreateGuiController to have run first. Otherwise every setter call,
                // including the ones made by OpenProject, NewProject and ClearProject, fails with
                // a NullReferenceException.
                _GuiController.NeedSave = value;
                ProjectHasChangedEventArgs e = new ProjectHasChangedEventArgs();
                e.HasChanged = previous;
                // The event is raised on every assignment, even when the value did not change, so
                // handlers must read HasChanged.
                if (ProjectHasChanged != null)
                {
                    // The sender is the singleton rather than null, because the members are
                    // static.
                    ProjectHasChanged(instance, e);
                }
            }
        }

        /// <summary>
        /// CurrentGuiProject
        /// </summary>
        public static GuiProject CurrentGuiProject { get { return CurrentProject.CurrentGuiProject; } set { CurrentProject.CurrentGuiProject = value; } }
        /// <summary>
        /// CurrentKernelProject
        /// </summary>
        public static KernelProject CurrentKernelProject { get { return CurrentProject.CurrentKernelProject; } set { CurrentProject.CurrentKernelProject = value; } }
        /// <summary>
        /// CurrentShematic
        /// </summary>
        public static SingleLineDiagramData CurrentShematic { get { return CurrentProject.CurrentShematic; } set { CurrentProject.CurrentShematic = value; } }

        /// <summary>
        /// CurrentProject, only session can use.
        /// </summary>
        private static PersistenceProject CurrentProject = new PersistenceProject();

        private static bool hideUncompleteBlocsInCurrentRealease;
        /// <summary>
        /// HideUncompleteBlocsInCurrentRealease
        /// </summary>
        public static bool HideUncompleteBlocsInCurrentRelease { get { return hideUncompleteBlocsInCurrentRealease; } set { hideUncompleteBlocsInCurrentRealease = value; } }

        private static bool areDebugInformationAvailable;
        /// <summary>
        /// AreDebugInformationAvailable
        /// </summary>
        public static bool AreDebugInformationAvailable { get { return areDebugInformationAvailable; } set { areDebugInformationAvailable = value; } }

        private static bool are431MvComponentAvailable;
        /// <summary>
        /// Are431MvComponentAvailable
        /// </summary>
        public static bool Are431MvComponentAvailable { get { return are431MvComponentAvailable; } set { are431MvComponentAvailable = value; } }

        private static bool isNeutralFileAvailable;
        /// <summary>
        /// IsNeutralFileAvailable
        /// </summary>
        public static bool IsNeutralFileAvailable { get { return isNeutralFileAvailable; } set { isNeutralFileAvailable = value; } }

        private static bool useProductionServices;
        /// <summary>
        /// UseProductionServices
        /// </summary>
        public static bool UseProductionServices { get { return useProductionServices; } set { useProductionServices = value; } }

        private static bool areDebugShortCircuitInformationsAvailable;
        /// <summary>
        /// AreDebugShortCircuitInformationsAvailable
        /// </summary>
        public static bool AreDebugShortCircuitInformationsAvailable { get { return areDebugShortCircuitInformationsAvailable; } set { areDebugShortCircuitInformationsAvailable = value; } }

        private static SortedDictionary<int, CultureInfo> availableReportCulture;
        /// <summary>
        /// AvailableReportCulture
        /// </summary>
        public static SortedDictionary<int, CultureInfo> AvailableReportCulture { get { return availableReportCulture; } }

        private static Dispatcher viewDispatcher;
        /// <summary>
        /// ViewDispatcher
        /// </summary>
        public static Dispatcher ViewDispatcher { get { return viewDispatcher; } set { viewDispatcher = value; } }


        /// <summary>
        /// This defaults to 0 until it is assigned.
        /// </summary>
        private static int maxFunctionalBlocksPerReport;
        /// <summary>
        /// maxFunctionalBlocksPerReport
        /// </summary>
        public static int MaxFunctionalBlocksPerReport { get { return maxFunctionalBlocksPerReport; } set { maxFunctionalBlocksPerReport = value; } }
        #endregion

        /// <summary>
        /// Read Only Getter
        /// </summary>
        /// <returns></returns>
        public static Session Getinstance()
        {
            // This always returns the instance built once by the static initializer, because the
            // constructor is private.
            return Session.instance;
        }

        /// <summary>
        /// The default constructor
        /// </summary>
        private Session()
        {
            // This is the only place the dictionary is created, since the property has no setter.
            // Report languages are kept sorted by their integer key.
            availableReportCulture = new SortedDictionary<int, CultureInfo>();
        }

        /// <summary>
        /// Create the unique instance of guiController.
        /// Only the first call creates it.
        /// guiController is created at application launch.
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="container"></param>
        public static bool CreateGuiController(IEventAggregator eventAggregator, IUnityContainer container)
        {
            // Calls after the first ignore their arguments and keep the existing controller.
            if (_GuiController == null)
            {
                _GuiController = new GUIController(eventAggregator, container);
            }
            // This is true after any call that does not throw.
            return _GuiController != null;
        }

        /// <summary>
        /// Create the unique instance of kernelController.
        /// Only the first call creates it.
        /// kernelController is created at application launch.
        /// </summary>
        public static bool CreateKernelController()
        {
            // Repeated calls keep the first KernelController.
            if (_KernelController == null)
            {
                _KernelController = new KernelController();
            }
            return _KernelController != null;
        }

        public static void RegisterKernelControllerUseCaseSteps()
        {
            // Both controllers must already have been created, because neither property is checked
            // for null here.
            GuiController.RegisterKernelControllerUseCaseSteps(KernelController);
        }

        /// <summary>
        /// Save the current project
        /// </summary>
        /// <param name="SaveProjectPath"></param>
        public static bool SaveCurrentProject(string SaveProjectPath)
        {
            // This saves the application settings, GUI project and schematic, but no import
            // result.
            return CurrentProject.SaveProject(SaveProjectPath, true, true, true, false, null);
        }

        /// <summary>
        /// Save the current project
        /// </summary>
        /// <param name="saveProjectPath"></param>
        /// <param name="saveAppSettings"></param>
        /// <param name="saveGuiProject"></param>
        /// <param name="saveShematic"></param>
        /// <param name="saveImportResult"></param>        
        public static bool SaveCurrentProject(string saveProjectPath, bool saveAppSettings, bool saveGuiProject, bool saveShematic, bool saveImportResult, IImportResult importResult)
        {
            return CurrentProject.SaveProject(saveProjectPath, saveAppSettings, saveGuiProject, saveShematic, saveImportResult, importResult);
        }

        /// <summary>
        /// Save the current project in the stream
        /// </summary>
        /// <param name="stream"></param>
        public static bool SaveCurrentProject(Stream stream)
        {
            return CurrentProject.SaveProjectAsStream(stream);
        }

        /// <summary>
        /// Open project in the file
        /// </summary>
        /// <param name="LoadProjectPath"></param>
        public static bool OpenProject(string LoadProjectPath)
        {
            bool isOpen = CurrentProject.LoadProject(LoadProjectPath);
            if (isOpen)
            {
                // The flag is reset only after a successful load. A failed load keeps the previous
                // modified state.
                IsCurrentProjectModified = false;
            }
            return isOpen;
        }

        /// <summary>
        /// Open project in the file
        /// </summary>
        /// <param name="LoadProjectStream">LoadProject file stream</param>
        public static bool OpenProject(Stream LoadProjectStream)
        {
            bool isOpen = CurrentProject.LoadProjectFromStream(LoadProjectStream);
            if (isOpen)
            {
                IsCurrentProjectModified = false;
            }
            return isOpen;
        }

        /// <summary>
        /// New an empty project
        /// </summary>
        public static bool NewProject()
        {
            bool isOpen = CurrentProject.NewProject();
            if (isOpen)
            {
                IsCurrentProjectModified = false;
            }
            return isOpen;
        }

        /// <summary>
        /// Clear project
        /// </summary>
        public static void ClearProject()
        {
            // The kernel's project goes too, as 063's open drops it when it refuses a file (a file it cannot read made it
            // throw before, and the kernel kept the previous network).
            _KernelController.CleanCurrentProject();
            // A new instance replaces the old one before the flag is reset, so the event compares
            // against the new project's flag.
            CurrentProject = new PersistenceProject();
            // Clearing counts as an unmodified state, and it also sets NeedSave to false on the
            // GUI controller.
            IsCurrentProjectModified = false;
        }

        #region application properties

        private static string _applicationExecutionPath = "";
        /// <summary>
        /// Defines the main application executable path.
        /// </summary>
        public static string ApplicationExecutionPath
        {
            get
            {
                // The computed path is cached, and the empty initial value is what triggers the
                // first lookup.
                if (string.IsNullOrEmpty(_applicationExecutionPath))
                {
                    _applicationExecutionPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                    if (_applicationExecutionPath.Contains(@"file:\"))
                    {
                        _applicationExecutionPath = _applicationExecutionPath.Replace(@"file:\", "");
                    }
                }

                return _applicationExecutionPath;
            }
        }

        /// <summary>
        /// Defines the application temporary directory path.
        /// </summary>
        public static string ApplicationTemporaryDirectoryPath
        {
            get
            {
                // ApplicationExecutionPath has no trailing separator, so one is added here. For
                // "C:\App" this gives "C:\App\Temp\". The folder is not created here.
                return ApplicationExecutionPath + @"\Temp\";
            }
        }

        /// <summary>
        /// Startup file path given on the command line
        /// </summary>
        public static string CommandLineArgStartupFilePath { get; set; }

        #endregion

        public static bool UserAnsweredOpenProject = false;
        public static bool UserAnswerOpenProject = false;

        #region singleton
        /// <summary>
        /// Static initializers run in textual order, so CurrentProject and the other initialized
        /// fields above are set before this constructor runs.
        /// </summary>
        private static Session instance = new Session();
        #endregion singleton
    }


    public class ProjectHasChangedEventArgs : EventArgs
    {
        private bool hasChanged;

        /// <summary>
        /// True when the last assignment to IsCurrentProjectModified changed its value.
        /// </summary>
        public bool HasChanged
        {
            get { return hasChanged; }
            set { hasChanged = value; }
        }

    }

    #endregion Session

}
