using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This type represents the interconnection device between 2 busbars or transformers.
    /// </summary>
    [Serializable]
    public enum InterconnectionChoice : int
    {
        /// <summary>
        /// A standard moulded case circuit breaker or air circuit breaker device. Allow to mimic a bolted link when closed.
        /// </summary>
        CircuitBreaker = 0,
        /// <summary>
        /// A standard fuse combination device in order to interconnect a the bus mesh or two board placed in distinct cabinets.
        /// </summary>
        FuseCombinationUnit =1,
        /// <summary>
        /// A cable if some routing constraint prevent to make mechanical connection.
        /// </summary>
        Cable = 2,

        /// <summary>
        /// A busbar or board interconnection if some routing constraint prevent to mecanically link together devices.
        /// </summary>
        Bts = 3,
        /// <summary>
        /// A switch disconnecor if status display is required.
        /// </summary>
        Switch = 4,
        CB,
        CB_CBL,
        FUS_CBL,
        Fuse,
        NoProtection_BTS,
        Direct = 10,
        Junction = 11,
        Link = 12
    }
}
