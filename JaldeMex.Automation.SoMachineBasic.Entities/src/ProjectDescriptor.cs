using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// A project of the PLC tool: its name, management level, hardware and global properties.
    /// </summary>
    public class ProjectDescriptor
    {
        public ProjectDescriptor(string name, bool isNewProject)
        {
            Name = name;
            HardwareConfiguration = new HardwareConfiguration();
            GlobalProperties = new GlobalProperties();
        }

        /// <summary>An empty project, loaded later with Load.</summary>
        public ProjectDescriptor()
            : this(string.Empty, true)
        {
        }

        public string Name { get; set; }

        public ManagementLevel ManagementLevel { get; set; }

        public HardwareConfiguration HardwareConfiguration { get; set; }

        public GlobalProperties GlobalProperties { get; set; }

        /// <summary>
        /// Takes over the content of another project (this instance stays the one that the
        /// services hold).
        /// </summary>
        public void Load(ProjectDescriptor project)
        {
            Name = project.Name;
            ManagementLevel = project.ManagementLevel;
            HardwareConfiguration = project.HardwareConfiguration;
            GlobalProperties = project.GlobalProperties;
        }
    }

    /// <summary>
    /// The hardware of a project.
    /// </summary>
    public class HardwareConfiguration
    {
        public HardwareConfiguration()
        {
            Plc = new Plc();
        }

        public Plc Plc { get; set; }
    }

    /// <summary>
    /// The controller of a project.
    /// </summary>
    public class Plc
    {
        public Plc()
        {
            Cpu = new Cpu();
        }

        public Cpu Cpu { get; set; }
    }

    /// <summary>
    /// The CPU of the controller, by its catalogue reference.
    /// </summary>
    public class Cpu
    {
        public string Reference { get; set; }
    }

    /// <summary>
    /// Properties of the whole project.
    /// </summary>
    public class GlobalProperties
    {
        public GlobalProperties()
        {
            UnitId = "1";
        }

        /// <summary>The Modbus unit id the controller answers to.</summary>
        public string UnitId { get; set; }
    }
}
