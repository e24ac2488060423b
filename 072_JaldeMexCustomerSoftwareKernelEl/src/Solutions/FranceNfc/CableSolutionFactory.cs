using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc
{
	/// <summary>
	/// The France solution and conductor result must come from the same factory for the casts in
	/// CableSolution to hold.
	/// </summary>
	public class CableSolutionFactory : Solutions.Neutral.CableSolutionFactory
	{
		public override Solutions.Neutral.ConductorResult CreateConductorResult()
		{
			return new ConductorResult();
		}

		public override Solutions.Neutral.CableSolution CreateSolution()
		{
			return new CableSolution();
		}
	}
}
