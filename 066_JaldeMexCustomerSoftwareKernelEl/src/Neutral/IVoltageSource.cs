using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral
{
    /// <summary>
    /// Interface that represents a source which as voltage
    /// </summary>
    public interface IVoltageSource
    {
        /// <summary>
        /// Gets the rated voltage
        /// </summary>
        VoltageElectricalProperty Vr { get; }
    }
}
