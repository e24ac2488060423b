using Solutions = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec
{
	public class CableSolutionFactory : Neutral.CableSolutionFactory
    {
        /// <summary>
        /// Yields the Cenelec ConductorResult, which behaves like the IEC one.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult CreateConductorResult()
        {
            return new ConductorResult();
        }

        #region Methods

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolution CreateSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolution();
        } 
        #endregion
    }
}
