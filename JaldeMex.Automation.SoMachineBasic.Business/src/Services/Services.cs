using System;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// The application's settings.
    /// </summary>
    public interface ISettingsService
    {
    }

    public class SettingsService : ISettingsService
    {
    }

    /// <summary>
    /// Tells whether the current project changed since it was loaded or saved.
    /// </summary>
    public interface IProjectDirtyService
    {
        bool IsDirty { get; }

        void StartMonitoring(ProjectDescriptor project);
    }

    public class ProjectDirtyService : IProjectDirtyService
    {
        private ProjectDescriptor monitoredProject;

        private ProjectDirtyService()
        {
        }

        public static ProjectDirtyService CreateInstance()
        {
            return new ProjectDirtyService();
        }

        public bool IsDirty { get; private set; }

        /// <summary>Watches this project from now on, as unchanged.</summary>
        public void StartMonitoring(ProjectDescriptor project)
        {
            monitoredProject = project;
            IsDirty = false;
        }
    }

    /// <summary>
    /// Collects the controller's debug messages.
    /// </summary>
    public interface IDebugMessageService
    {
    }

    public class DebugMessageService : IDebugMessageService
    {
        private static readonly DebugMessageService instance = new DebugMessageService();

        public static DebugMessageService Instance
        {
            get { return instance; }
        }
    }

    /// <summary>
    /// Validates the project's code.
    /// </summary>
    public interface IValidationService
    {
    }

    public class ValidationService : IValidationService
    {
        private static readonly ValidationService instance = new ValidationService();

        public static ValidationService Instance
        {
            get { return instance; }
        }
    }

    /// <summary>
    /// Keeps the scan list of the project's network devices.
    /// </summary>
    public interface IScanListService
    {
    }

    public class ScanListService : IScanListService
    {
        public static ScanListService CreateInstance()
        {
            return new ScanListService();
        }
    }

    /// <summary>
    /// Manages the hardware errors the controller reports.
    /// </summary>
    public interface IHardwareErrorManagementService
    {
    }

    public class HardwareErrorManagementService : IHardwareErrorManagementService
    {
        private static readonly HardwareErrorManagementService instance = new HardwareErrorManagementService();

        public static HardwareErrorManagementService HardwareErrorManagementServiceInstance
        {
            get { return instance; }
        }
    }

    /// <summary>
    /// Checks on the project's controller.
    /// </summary>
    public static class PlcHelper
    {
        /// <summary>
        /// The project needs a CPU reference (the default one comes from the settings); none
        /// raises InvalidOperationException.
        /// </summary>
        public static void CheckCpu(string cpuReference, ProjectDescriptor project)
        {
            if (string.IsNullOrWhiteSpace(cpuReference))
            {
                throw new InvalidOperationException("No CPU reference for project " + project.Name);
            }
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.FunctionnalLevel
{
    using System.Linq;
    using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

    /// <summary>
    /// The management levels; the highest is the last of ManagementLevel.
    /// </summary>
    public class ManagementLevelService : IManagementLevelService
    {
        private readonly ICatalogueService catalogueService;

        public ManagementLevelService(ICatalogueService catalogueService)
        {
            this.catalogueService = catalogueService;
        }

        public ManagementLevel CurrentLevel { get; private set; }

        public ManagementLevel GetManagementLevelMax()
        {
            return System.Enum.GetValues(typeof(ManagementLevel)).Cast<ManagementLevel>().Max();
        }

        public void Load(ManagementLevel level)
        {
            CurrentLevel = level;
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IoProvider
{
    /// <summary>
    /// Gives the I/O objects of the project's hardware.
    /// </summary>
    public interface IIoProviderManager
    {
    }

    public class IoProviderManager : IIoProviderManager
    {
        private static readonly IoProviderManager instance = new IoProviderManager();

        public static IoProviderManager Instance
        {
            get { return instance; }
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Indexes the loops and conditions of the program.
    /// </summary>
    public interface ILoopsAndConditionsIndexService
    {
    }

    public class LoopsAndConditionsIndexService : ILoopsAndConditionsIndexService
    {
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Usages
{
    using JaldeMex.Automation.SoMachineBasic.Entities;

    /// <summary>
    /// Finds where the program's objects are used.
    /// </summary>
    public interface IProgramUsagesService
    {
    }

    public class ProgramUsagesService : IProgramUsagesService
    {
        private readonly ISoMachineBasicContext context;

        public ProgramUsagesService(ISoMachineBasicContext context)
        {
            this.context = context;
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    using JaldeMex.Automation.SoMachineBasic.Entities;

    /// <summary>
    /// Handles the rising and falling edges of the program's contacts.
    /// </summary>
    public interface IRisingFallingHandler
    {
    }

    public class RisingFallingHandler : IRisingFallingHandler
    {
        private readonly ProjectDescriptor project;

        public RisingFallingHandler(ProjectDescriptor project)
        {
            this.project = project;
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The program workspace.
    /// </summary>
    public interface IProgramWorkspaceController
    {
    }

    public class ProgramWorkspaceController : IProgramWorkspaceController
    {
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.OperationParser.Engine
{
    using JaldeMex.Automation.SoMachineBasic.Entities;

    /// <summary>
    /// Parses the program's operation instructions.
    /// </summary>
    public interface IInstructionParserEngine
    {
    }

    public class InstructionParserEngine : IInstructionParserEngine
    {
        private readonly ProjectDescriptor project;
        private readonly ApplicationContext applicationContext;

        public InstructionParserEngine(ProjectDescriptor project, ApplicationContext applicationContext)
        {
            this.project = project;
            this.applicationContext = applicationContext;
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    using JaldeMex.Automation.SoMachineBasic.Entities;

    /// <summary>
    /// Validates the program.
    /// </summary>
    public interface IProgramValidationService
    {
    }

    public class ProgramValidationService : IProgramValidationService
    {
        private static readonly ProgramValidationService instance = new ProgramValidationService();

        public static ProgramValidationService Instance
        {
            get { return instance; }
        }
    }

    /// <summary>
    /// Validates the program's instructions.
    /// </summary>
    public interface IInstructionValidatorManager
    {
    }

    public class InstructionValidatorManager : IInstructionValidatorManager
    {
        private readonly ProjectDescriptor project;

        public InstructionValidatorManager(ProjectDescriptor project)
        {
            this.project = project;
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.UserFunctionObjectsRelations
{
    using JaldeMex.Automation.SoMachineBasic.Entities;

    /// <summary>
    /// Relates user functions to the objects they use.
    /// </summary>
    public interface IUserFunctionObjectsRelation
    {
    }

    public class UserFunctionObjectsRelation : IUserFunctionObjectsRelation
    {
        private readonly ProjectDescriptor project;
        private readonly PlcObjects plcObjects;

        public UserFunctionObjectsRelation(ProjectDescriptor project, PlcObjects plcObjects)
        {
            this.project = project;
            this.plcObjects = plcObjects;
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.ProjectConsistency
{
    using JaldeMex.Automation.SoMachineBasic.Entities;

    /// <summary>
    /// Makes a project whole: every part it must have is there.
    /// </summary>
    public static class ProjectConsistency
    {
        /// <summary>
        /// Adds the hardware, controller, CPU and global properties a project lacks.
        /// </summary>
        public static void CheckProjectConsistency(ProjectDescriptor project, bool isLoading, bool notifyUser)
        {
            if (project.HardwareConfiguration == null)
            {
                project.HardwareConfiguration = new HardwareConfiguration();
            }
            if (project.HardwareConfiguration.Plc == null)
            {
                project.HardwareConfiguration.Plc = new Plc();
            }
            if (project.HardwareConfiguration.Plc.Cpu == null)
            {
                project.HardwareConfiguration.Plc.Cpu = new Cpu();
            }
            if (project.GlobalProperties == null)
            {
                project.GlobalProperties = new GlobalProperties();
            }
        }
    }
}
