using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Network component of an asynchronous motor load.
    /// </summary>
    [Serializable]
    public class NetAsynchronousMotor : NetLoad
    {
        public NetAsynchronousMotor(AsynchronousMotor asynchronousMotor, FunctionalBlock block)
            : base(asynchronousMotor, block, ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor)
        {
        }
    }
}
