using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.BelgiumNfc
{
	/// <summary>
	/// The Belgium solution and conductor result must come from this same factory for the casts in
	/// CableSolution to hold.
	/// </summary>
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
