using Neutral = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BrazilCenelec.Utilities
{
    /// <summary>
    /// Brazil uses the EuropeCenelec controllers unchanged.
    /// </summary>
    public class ElectricalEquipmentSizingFactory : EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory
    {
    }
}
