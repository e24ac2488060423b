namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec
{
    using System.Xml.XPath;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

    /// <summary>
    /// European transformer element; it keeps the international behaviour unchanged.
    /// </summary>
    public class PowerTransformerNormativeElement : InternationalIec.PowerTransformerNormativeElement
    {

        protected internal PowerTransformerNormativeElement()
        {
        }




    }
}
