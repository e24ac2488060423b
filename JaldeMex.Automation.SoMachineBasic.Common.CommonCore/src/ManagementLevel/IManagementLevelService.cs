namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// Knows the management levels and which one is in force.
    /// </summary>
    public interface IManagementLevelService
    {
        /// <summary>The highest level the catalogue offers.</summary>
        ManagementLevel GetManagementLevelMax();

        /// <summary>Makes this level the one in force.</summary>
        void Load(ManagementLevel level);

        /// <summary>The level in force.</summary>
        ManagementLevel CurrentLevel { get; }
    }
}
