using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Motor command types
    /// </summary>
    [Serializable()]
    public enum MotorCommandChoice
    {
        /// <summary>
        /// Variable speed drive
        /// </summary>
        VariableSpeedDrive,
        /// <summary>
        /// Soft starter
        /// </summary>
        SoftStarter,
        /// <summary>
        /// Nothing
        /// </summary>
        Nothing,
        Bts,
        None,
        DirectOnLine = 5
    }
}
