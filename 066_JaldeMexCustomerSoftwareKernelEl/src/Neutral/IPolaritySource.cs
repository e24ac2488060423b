using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral
{
    /// <summary>
    /// Interface that represents a source which as polarity
    /// </summary>
    public interface IPolaritySource
    {
        /// <summary>
        /// Clone of Polarity
        /// </summary>
        StringCollectionElectricalProperty Polarity { get; }
    }
}
