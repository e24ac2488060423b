using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    /// <summary>
    /// ISizeUpstreamToUps is nullable, so "not given" stays distinct from a current of 0.
    /// </summary>
    public class CircuitBreakerSizingWishes : ProtectionSizingWishes
    {
        #region private variables

        /// <summary>
        /// CircuitBreakerItem is the only property here marked NotAutomaticallyAddToSizingCaching.
        /// Keep the attribute with the property if it is moved or renamed.
        /// </summary>
        private CircuitBreaker _circuitBreakerItem;
        private bool _isOptimizedSizingDisabled;

        #endregion

        /// <summary>
        /// Gets or sets the circuit breaker item for which Ics performance will be used
        /// for Ips Sizing.
        /// </summary>
        /// <value>
        /// The circuit breaker item.
        /// </value>
        [NotAutomaticallyAddToSizingCaching]
        public CircuitBreaker CircuitBreakerItem
        {
            get { return _circuitBreakerItem; }
            set { _circuitBreakerItem = value; }
        }

        /// <summary>
        /// Gets or sets is the optimized sizing by calling assemblies
        /// </summary>
        /// <value>
        ///   <c>true</c> if to disable optimized sizing; otherwise, <c>false</c>.
        /// </value>
        public bool IsOptimizedSizingDisabled
        {
            get { return _isOptimizedSizingDisabled; }
            set { _isOptimizedSizingDisabled = value; }
        }

        /// <summary>
        /// Gets or sets the i size for the circuit breaker upstream to UPS.
        /// </summary>
        /// <value>
        /// The i size for the circuit breaker upstream to UPS.
        /// </value>
        public double? ISizeUpstreamToUps { get; set; }
    }
}
