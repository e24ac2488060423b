namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec
{
    /// <summary>
    /// Transformer sizing here is exactly the IEC behaviour.
    /// </summary>
    public class PowerTransformerSizingController : InternationalIec.PowerTransformerSizingController
    {
        protected internal PowerTransformerSizingController()
        {
        }
    }
}
