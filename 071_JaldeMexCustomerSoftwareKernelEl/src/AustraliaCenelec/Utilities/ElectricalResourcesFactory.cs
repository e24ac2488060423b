using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.AustraliaCenelec.Utilities
{
	/// <summary>
	/// Provide the read accessor of all Electric equipment declarations for Australia.
	/// </summary>
    [CoverageExclude]
	public class ElectricalResourcesFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory
	{
	    protected ElectricalResourcesFactory()
		{
		}

        /// <summary>
        /// This factory method returns the relevant cable normative element
        /// </summary>
        /// <returns>the relevant cable normative element</returns>
        protected override Neutral.CableNormativeElement CreateCableNormativeElement()
        {
            // Overrides the European element so Australia gets its own cable normative type.
            return new CableNormativeElement();
        }
    }
}
