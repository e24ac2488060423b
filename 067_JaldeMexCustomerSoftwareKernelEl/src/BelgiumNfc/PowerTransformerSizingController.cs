using N_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BelgiumNfc
{
    /// <summary>
    /// Belgium transformer sizing follows EuropeCenelec rather than the French chain.
    /// </summary>
    public class PowerTransformerSizingController : N_Sizing::PowerTransformerSizingController
    {
        protected internal PowerTransformerSizingController()
        {
        }
    }
}
