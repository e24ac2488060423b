using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral
{
    /// <summary>
    /// Interface that represents a distribution component
    /// </summary>
    public interface IDistributionComponent
    {
        /// <summary>
        /// Gets the Ks factor
        /// </summary>
        DoubleElectricalProperty Ks { get; }
    }
}
