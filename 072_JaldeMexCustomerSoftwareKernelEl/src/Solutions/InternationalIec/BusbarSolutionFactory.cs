using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec
{
	/// <summary>
	/// Busbars reuse the Neutral solution unchanged under IEC.
	/// </summary>
	public class BusbarSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.BusbarSolutionFactory
    {
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.BusbarSolution CreateSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.BusbarSolution();
        }
    }
}
