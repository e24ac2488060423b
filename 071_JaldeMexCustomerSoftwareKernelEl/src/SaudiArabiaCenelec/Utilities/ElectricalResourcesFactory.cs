using System.Xml.Xsl;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SaudiArabiaCenelec.Utilities
{
    [CoverageExclude]
    public class ElectricalResourcesFactory : EuropeCenelec.Utilities.ElectricalResourcesFactory
    {
        protected ElectricalResourcesFactory()
            : base()
        {
        }

        /// <summary>
        /// Overrides the factory hook so this area gets its own CableNormativeElement, which adds
        /// the depth factor lookup.
        /// </summary>
        protected override Neutral.CableNormativeElement CreateCableNormativeElement()
        {
            return new CableNormativeElement();
        }
    }
}
