using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This type represents the coupling device between 2 bus sections in a busbar (distribution) element.
    /// </summary>
    [Serializable]
    public enum CouplerChoice : int
    {
        /// <summary>
        /// A standard moulded case circuit breaker or air circuit breaker device. Allow to mimic a bolted link when closed.
        /// </summary>
        CircuitBreaker = 0,
        /// <summary>
        /// A cable if some routing constraint prevent to cope sections together.
        /// </summary>
        Cable =1,
        /// <summary>
        /// A busbar or board interconnection if some routing constraint prevent to cope sections together.
        /// </summary>
        Bts =2,
        /// <summary>
        /// A switch disconnector if status display is required.
        /// </summary>
        Switch=3,
    }
}
