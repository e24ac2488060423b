using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.AustraliaCenelec
{
	/// <summary>
	/// Pairs the Australia solution with its conductor result so the casts in CableSolution hold.
	/// </summary>
	[CoverageExclude]
	public class CableSolutionFactory : Neutral.CableSolutionFactory
    {
    	public override Neutral.ConductorResult CreateConductorResult()
        {
            return new ConductorResult();
        }

    	public override Solutions.Neutral.CableSolution CreateSolution()
    	{
    		return new CableSolution();
    	}
    }
}
