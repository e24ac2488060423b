using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec
{
    public class CircuitBreakerSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolutionFactory
    {
        /// <summary>
        /// Cenelec breakers are the same Neutral solution type as the IEC ones.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution CreateCircuitBreakerSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution();
        }
    }
}
