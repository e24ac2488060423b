using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.PortugalIec
{
    /// <summary>
    /// Only the conductor result is overridden; the solution comes from the international IEC
    /// factory.
    /// </summary>
    public class CableSolutionFactory : InternationalIec.CableSolutionFactory
    {
    	/// <summary>
    	/// Returns the Portugal result, which carries the F2 layer and duct factors and the
    	/// installation method.
    	/// </summary>
    	public override Neutral.ConductorResult CreateConductorResult()
        {
            return new ConductorResult();
        }
    }
}
