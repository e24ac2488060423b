namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// The copy of a functional block: its id and type, its kept properties and the copies of its
    /// network components in the block's sorted order.
    /// </summary>
    public class FunctionalBlockCopy : ElectricalPropertyOwnerCopy
    {
        private readonly List<ElectricalNetworkComponentCopy> innerElectricalNetworkComponentToCopy = new List<ElectricalNetworkComponentCopy>();

        public FunctionalBlockCopy(FunctionalBlock functionalBlock)
            : base(functionalBlock)
        {
            this.FunctionalBlockCopyGuid = functionalBlock.Id;
            this.BlockType = functionalBlock.BlockType;
            foreach (ElectricalNetworkComponent electricalNetworkComponent in functionalBlock.SortedElectricalComponents())
            {
                this.innerElectricalNetworkComponentToCopy.Add(new ElectricalNetworkComponentCopy(electricalNetworkComponent));
            }
        }

        public Guid FunctionalBlockCopyGuid { get; private set; }

        public FunctionalBlockTypeEnumeration BlockType { get; private set; }

        public List<ElectricalNetworkComponentCopy> InnerElectricalNetworkComponentToCopy
        {
            get { return this.innerElectricalNetworkComponentToCopy; }
        }
    }
}
