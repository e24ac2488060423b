using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Network component of a synchronous generator source.
    /// </summary>
    [Serializable]
    public class NetSynchronousGenerator : NetSource
    {
        public NetSynchronousGenerator(SynchronousGenerator synchronousGenerator, FunctionalBlock block)
            : base(synchronousGenerator, block, ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator)
        {
        }

        /// <summary>
        /// An access to the electrical equipment.
        /// </summary>
        public SynchronousGenerator ElectricalComponent
        {
            get { return base.ElectricalComponent as SynchronousGenerator; }
            set { base.ElectricalComponent = value; }
        }
    }
}
