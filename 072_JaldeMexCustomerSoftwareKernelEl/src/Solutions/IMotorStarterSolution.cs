using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Summary description for IMotorStarterSolution.
    /// </summary>
    public interface IMotorStarterSolution
    {
        /// <summary>
        /// Implementers return the property object itself, so callers can read or change its
        /// values.
        /// </summary>
        StringCollectionElectricalProperty ThermalRelayOverloadClass { get; }
        string SolutionLabel { get; }
    }
}
