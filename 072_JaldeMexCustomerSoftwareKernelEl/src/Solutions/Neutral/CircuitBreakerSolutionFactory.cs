namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Interface which must be implemented by CircuitBreaker Solution generic factory.
    /// </summary>
    public abstract class CircuitBreakerSolutionFactory
    {
        /// <summary>
        /// Creates a solution.
        /// </summary>
        public abstract CircuitBreakerSolution CreateCircuitBreakerSolution();

        /// <summary>
        /// Gets the current circuit breaker solution factory.
        /// </summary>
        public static CircuitBreakerSolutionFactory Instance => ElectricalSolutionRessources.Instance.CircuitBreakerSolutionFactory;
    }
}
