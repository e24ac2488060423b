using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec
{
	public class MVCableSolutionFactory : Neutral.MVCableSolutionFactory
	{
		/// <summary>
		/// MV cables use the shared Neutral solution under IEC.
		/// </summary>
		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.MVCableSolution CreateSolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.MVCableSolution();
		}
	}
}
