using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen
{
    /// <summary>
    /// Uses the Cenelec behaviour unchanged for the Dutch rules.
    /// </summary>
    [CoverageExclude]
    public class CableNormativeElement : EuropeCenelec.CableNormativeElement
    {
    }
}
