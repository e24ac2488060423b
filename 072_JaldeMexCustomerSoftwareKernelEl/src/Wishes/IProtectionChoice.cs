namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes
{
    /// <summary>
    /// Interface for ProtectionChoice.
    /// </summary>
    public interface IProtectionChoice
    {
        /// <summary>
        /// Gets or sets the circuit breaker range.
        /// </summary>
        /// <value>The circuit breaker range.</value>
        string CircuitBreakerRange { get; set; }

        /// <summary>
        /// Gets or sets the circuit breaker designation.
        /// </summary>
        /// <value>The circuit breaker designation.</value>
        string CircuitBreakerDesignation { get; set; }

        /// <summary>
        /// Gets or sets the circuit breaker rating.
        /// </summary>
        /// <value>The circuit breaker rating.</value>
        double CircuitBreakerRating { get; set; }

        /// <summary>
        /// Gets or sets poles.
        /// </summary>
        /// <value>Poles.</value>
        PolesTypeEnum Poles { get; set; }

        /// <summary>
        /// Gets or sets the Protection designation.
        /// </summary>
        /// <value>The Protection designation.</value>
        string ProtectionDesignation { get; set; }

        /// <summary>
        /// Gets or sets the Protection rating.
        /// </summary>
        /// <value>The Protection rating.</value>
        double ProtectionRating { get; set; }

        /// <summary>
        /// Gets or sets the trip class.
        /// </summary>
        /// <value>The trip class.</value>
        string TripClass { get; set; }
    }
}
