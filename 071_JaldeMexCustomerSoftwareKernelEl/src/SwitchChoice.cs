using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Types of protection switch
    /// </summary>
    [Serializable()]
    public enum SwitchChoice
    {
        /// <summary>
        /// Switch
        /// </summary>
        Switch,
        /// <summary>
        /// Circuit breaker
        /// </summary>
        CircuitBreaker,
        /// <summary>
        /// No switch
        /// </summary>
        Nothing,
        CIRCUITBREAKER,
        NONE,
        NoDevice,
        SWITCH,
        none,
        Changeover = 8,
        Disconnector = 9,
        LoadBreakSwitch = 10
    }
}
