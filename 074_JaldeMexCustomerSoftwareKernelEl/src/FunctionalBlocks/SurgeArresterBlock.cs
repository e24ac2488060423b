using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    /// <summary>
    /// A surge protection block: a circuit breaker or fuse combination unit ahead of a surge
    /// arrester, connected to a distribution without wiring system.
    /// </summary>
    [Serializable]
    public class SurgeArresterBlock : FunctionalBlock, IHasFirstLVSwitchgear
    {
        private Interconnection innerSwitchgearItem;

        private NetSurgeArrester innerSurgeItem;

        private Terminal inputTerminal;

        internal SurgeArresterBlock()
            : base(WiringSystemChoice.Nothing)
        {
        }

        public static SurgeArresterBlock CreateSurgeArresterBlock(SwitchgearChoice switchgear, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            var result = new SurgeArresterBlock();

            result.SurgeItem = new NetSurgeArrester(ElectricalComponentFactory.Instance.CreateSurgeArrester(), result);

            FunctionalBlock.ChangeFirstSwitchgearType(result, null, switchgear);

            result.BlockType = functionalBlockType;

            result.UpdateChangeComponentIsapplicable();

            return result;
        }

        /// <summary>
        /// Brings a block saved before version 0.48 to the current choices: its switchgear choice
        /// is applicable as for a new block.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X48Compatibity()
        {
            this.UpdateChangeComponentIsapplicable();
        }

        public NetSurgeArrester SurgeItem
        {
            get { return innerSurgeItem; }
            set
            {
                DisconnectAll();

                if (innerSurgeItem != null)
                {
                    Remove(innerSurgeItem);
                }

                innerSurgeItem = value;

                if (value != null)
                {
                    Add(value);
                }

                ConnectAll();
            }
        }

        public Interconnection FirstLVSwitchgearItem
        {
            get { return innerSwitchgearItem; }
            set
            {
                if (innerSwitchgearItem != null)
                {
                    Remove(innerSwitchgearItem);
                }

                innerSwitchgearItem = value;

                if (value != null)
                {
                    Add(value);
                }
            }
        }

        public Terminal Input
        {
            get { return inputTerminal; }
            protected set { inputTerminal = value; }
        }

        public override TerminalDictionary AllTerminals
        {
            get
            {
                return new TerminalDictionary { { Input.Id, Input } };
            }
        }

        /// <summary>
        /// Nothing to set: the block has no wiring system.
        /// </summary>
        public override void SetDirectLinkForCableOrBts()
        {
        }

        protected override void ConnectAll()
        {
            if (FirstLVSwitchgearItem != null && SurgeItem != null)
            {
                Connect(SurgeItem.Input, FirstLVSwitchgearItem.SecondTerminal);
            }
        }

        protected override void UpdateAfterComponentAddOrRemove()
        {
            Input = FirstLVSwitchgearItem != null ? FirstLVSwitchgearItem.FirstTerminal : SurgeItem.Input;

            base.UpdateAfterComponentAddOrRemove();
        }
    }
}
