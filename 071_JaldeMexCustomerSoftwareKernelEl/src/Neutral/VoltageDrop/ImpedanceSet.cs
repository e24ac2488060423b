using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop
{
    /// <summary>
    /// Represent an impedance set.
    /// </summary>
    [Serializable]
    public abstract class ImpedanceSet
    {
        /// <summary>
        /// Logs the values.
        /// </summary>
        public abstract string LogValues();
    }
}
