namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Possible discrimination states
    /// </summary>
    public enum DiscriminationStates
    {
        /// <summary>
        /// Electrical discrimination between the upstream breaker and the downstream breaker is obtained even in worst case.
        /// </summary>
        Full,

        /// <summary>
        /// Full discrimination is obtained between 0 A and ILimit,
        /// partial discrimination is obtained between ILimit and the breaking capacity of the downstream breaker.
        /// </summary>
        Partial,

        /// <summary>
        /// Electrical discrimination between the upstream breaker and the downstream breaker can not be obtained even in best case.
        /// </summary>
        None
    }
}
