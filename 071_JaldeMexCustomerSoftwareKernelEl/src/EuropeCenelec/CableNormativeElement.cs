namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;

    /// <summary>
    /// European cable element; it adds nothing to the international behaviour.
    /// </summary>
    public class CableNormativeElement : InternationalIec.CableNormativeElement
    {
        protected internal CableNormativeElement()
        {
        }
    }
}
