using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec
{
	public class CableSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolutionFactory
    {
        /// <summary>
        /// Returns the IEC ConductorResult, so impedance updates go through the IEC cast and
        /// lookups.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult CreateConductorResult()
        {
            return new ConductorResult();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolution CreateSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolution();
        }
    }
}
