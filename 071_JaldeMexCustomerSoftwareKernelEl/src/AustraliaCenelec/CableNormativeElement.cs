using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.AustraliaCenelec
{
	/// <summary>
	/// This reader is responsible to return the different normative value of the EN-60364-5-52 :2009 regulation needed for the cable electrical calculations
	/// </summary>
    [CoverageExclude]
	public class CableNormativeElement : EuropeCenelec.CableNormativeElement
	{
        /// <summary>
        /// Adds nothing to the European element; it exists so the Australian factory returns a type
        /// of its own.
        /// </summary>
        protected internal CableNormativeElement()
            : base()
        {
        }
	}
}
