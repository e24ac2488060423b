using N_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BelgiumNfc
{
    /// <summary>
    /// Belgium reuses the French active conductor sizing unchanged.
    /// </summary>
    public class ActiveConductorSizingController : N_Sizing::ActiveConductorSizingController
    {
        /// <summary>
        /// Initializes a new instance of the ActiveConductorSizingController class.
        /// </summary>
        protected internal ActiveConductorSizingController() : base()
        {
        }
    }
}
