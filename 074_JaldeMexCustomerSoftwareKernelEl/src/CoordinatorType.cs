using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// How a switch coordinator ties the states of the switches it coordinates.
    /// </summary>
    [Serializable]
    public enum CoordinatorType
    {
        NoEffect,
        Inverter,
        MutualSource,
        Synchronized,
        CoordinatorForInterBusBar = 4
    }
}
