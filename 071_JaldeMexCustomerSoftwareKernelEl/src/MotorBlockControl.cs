using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Kind of motor control device
    /// </summary>
    [Serializable]
    public enum MotorBlockControl : int
    {
        /// <summary>
        /// Manual is the default at zero.
        /// </summary>
        Manual = 0,
        RemoteControl = 1,
    }
}
