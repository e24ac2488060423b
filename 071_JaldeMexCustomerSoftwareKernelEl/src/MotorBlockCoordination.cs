using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    [Serializable]
    public enum MotorBlockCoordination : int
    {
        Undefined = 0,
        /// <summary>
        /// Implicit numbering from 1 after Undefined; inserting shifts later values.
        /// </summary>
        Type1,
        Type2,
        Total,
    }
}
