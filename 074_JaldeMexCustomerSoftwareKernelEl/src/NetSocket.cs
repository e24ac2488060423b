/*
 * Defines a serializable socket kind of NetLoad that adds no members of its own.
 */
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    [Serializable]
    public class NetSocket : NetLoad
    {
        /// <summary>
        /// Passes both arguments straight to the NetLoad constructor and does nothing else.
        /// </summary>
        public NetSocket(AbstractLoad electricalComponentItem, FunctionalBlock block) :
            base(electricalComponentItem, block)
        {
        }
    }
}
