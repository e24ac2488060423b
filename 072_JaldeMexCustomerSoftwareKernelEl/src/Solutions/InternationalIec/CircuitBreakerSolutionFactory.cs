using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec
{
    /// <summary>
    /// IEC breakers are plain Neutral CircuitBreakerSolution instances; any standard-specific
    /// handling comes from StandardTypeOf, not from the type.
    /// </summary>
    public class CircuitBreakerSolutionFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolutionFactory
    {
        protected internal CircuitBreakerSolutionFactory()
        {
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution CreateCircuitBreakerSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution();
        }
    }
}
