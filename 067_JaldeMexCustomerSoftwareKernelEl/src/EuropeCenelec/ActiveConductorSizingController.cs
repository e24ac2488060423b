namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec
{
    /// <summary>
    /// Provides the Cenelec Active Conductor sizing feature based on International IEC one.
    /// </summary>
    public class ActiveConductorSizingController : InternationalIec.ActiveConductorSizingController
    {
        protected internal ActiveConductorSizingController()
        {
        }
    }
}
