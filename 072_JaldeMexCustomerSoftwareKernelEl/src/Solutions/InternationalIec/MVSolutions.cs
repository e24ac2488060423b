using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec
{
	public class MVProtectionSolutionFactory : Neutral.MVProtectionSolutionFactory
	{
		#region Methods
		/// <summary>
		/// IEC creates the shared Neutral MV protection solution unchanged.
		/// </summary>
		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.MVProtectionSolution CreateSolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.MVProtectionSolution();
		}


		#endregion

	}

	public class SurgeArresterSolutionFactory : Neutral.SurgeArresterSolutionFactory
	{
		/// <summary>
		/// Surge arresters also reuse the Neutral solution with no IEC-specific data.
		/// </summary>
		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SurgeArresterSolution CreateSurgeArresterSolution()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SurgeArresterSolution();
		}
	}

}
