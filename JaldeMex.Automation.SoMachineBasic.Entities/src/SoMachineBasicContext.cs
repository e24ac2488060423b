using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The shared state of the application.
    /// </summary>
    public interface ISoMachineBasicContext
    {
        ApplicationContext ApplicationContext { get; }

        ProjectDescriptor CurrentProject { get; }

        PlcObjects PlcObjects { get; }
    }

    /// <summary>
    /// The one context of the application: its culture, the current project and its objects.
    /// </summary>
    public class SoMachineBasicContext : ISoMachineBasicContext
    {
        private static readonly SoMachineBasicContext instance = new SoMachineBasicContext();

        private SoMachineBasicContext()
        {
            ApplicationContext = new ApplicationContext();
            CurrentProject = new ProjectDescriptor();
            PlcObjects = new PlcObjects();
        }

        public static SoMachineBasicContext Instance
        {
            get { return instance; }
        }

        public ApplicationContext ApplicationContext { get; private set; }

        public ProjectDescriptor CurrentProject { get; private set; }

        public PlcObjects PlcObjects { get; private set; }
    }

    /// <summary>
    /// The cultures the application works in; null until set.
    /// </summary>
    public class ApplicationContext
    {
        public CultureInfo ApplicationCulture { get; set; }

        public CultureInfo ApplicationUiCulture { get; set; }
    }

    /// <summary>
    /// The objects (memories, function blocks) of the current project's program.
    /// </summary>
    public class PlcObjects
    {
    }
}
