using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    public partial class SubstationBlock
    {
        #region Methods

        /// <summary>
        /// Connects all properties of this instance.
        /// </summary>
        protected override void ConnectAll()
        {
            // The MV chain is wired only when both the source and the transformer exist; the MV
            // cable is optional and, when absent, the protection feeds the transformer directly.
            if (this.InnerSource != null && this.InnerTransformer != null)
            {
                if (this.InnerMVCable != null)
                {
                    this.Connect(this.InnerSource.Output,
                                 this.InnerFirstSwitchgear.FirstTerminal);
                    this.Connect(this.InnerFirstSwitchgear.SecondTerminal,
                                 this.InnerMVCable.FirstTerminal);
                    this.Connect(this.InnerMVCable.SecondTerminal,
                                 this.InnerTransformer.FirstTerminal);
                }
                else
                {
                    this.Connect(this.InnerSource.Output,
                                 this.InnerFirstSwitchgear.FirstTerminal);
                    this.Connect(this.InnerFirstSwitchgear.SecondTerminal,
                                 this.InnerTransformer.FirstTerminal);
                }
            }

            // The first LV wiring system takes the transformer output, or the source output when
            // there is no transformer.
            if (this.FirstLVWiringSystemItem != null)
            {
                if (this.InnerTransformer != null)
                {
                    this.Connect(this.InnerTransformer.SecondTerminal,
                                 this.FirstLVWiringSystemItem.FirstTerminal);
                }
                else if (this.InnerSource != null)
                {
                    this.Connect(this.InnerSource.Output,
                                 this.FirstLVWiringSystemItem.FirstTerminal);
                }
            }
            if (this.FirstLVWiringSystemItem != null && this.InnerSecondSwitchgear != null)
            {
                this.Connect(this.FirstLVWiringSystemItem.SecondTerminal,
                             this.InnerSecondSwitchgear.FirstTerminal);
            }
            // Connects from FirstLVSwitchgearItem while the previous step connects into
            // InnerSecondSwitchgear, so the chain stays continuous only if both name the same
            // switchgear.
            if (this.FirstLVSwitchgearItem != null && this.innerSecondWiringSystem != null)
            {
                this.Connect(this.FirstLVSwitchgearItem.SecondTerminal,
                             ((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem.FirstTerminal);
            }
            // The third switchgear is connected only from the second wiring system, so a second
            // switchgear without a second wiring system is left unconnected.
            if (this.innerSecondWiringSystem != null && ((IHasSecondLVSwitchgear)this).SecondLVSwitchgearItem != null)
            {
                this.Connect(this.innerSecondWiringSystem.SecondTerminal,
                             this.innerThirdSwitchgear.FirstTerminal);
            }

            // Runs after all links exist so the block output is found from the final chain.
            this.UpdateOutputTerminal();
        }

        /// <summary>
        /// sourceBlockToKeep is cast to SubstationBlock for the LV changes, so it has to be a
        /// SubstationBlock or null.
        /// </summary>
        private static SubstationBlock CreateSubstationBlock(
            SubstationBlock sourceBlockToKeep,
            SourceChoice source,
            MVProtectionChoice mvProtection,
            MVCableChoice mvCable,
            WiringSystemChoice wiringSystem,
            SwitchgearChoice switchgear,
            WiringSystemChoice secondWiringSystem,
            SwitchgearChoice secondSwitchgear,
            FunctionalBlockTypeEnumeration functionalBlockType)
        {
            SubstationBlock substation = new SubstationBlock(wiringSystem);

            // The MV source, protection and cable are set before the LV wiring and switchgear, so
            // the LV parts are chained onto an existing MV side.
            substation.ChangeSourceType(sourceBlockToKeep, source);
            substation.ChangeMVProtectionType(sourceBlockToKeep, mvProtection);
            substation.ChangeMVCableType(sourceBlockToKeep, mvCable);
            SubstationBlock.ChangeFirstWiringSystemType(substation,
                                                       sourceBlockToKeep,
                                                        wiringSystem);
            SubstationBlock.ChangeFirstSwitchgearType(substation,
                                                      sourceBlockToKeep,
                                                      switchgear);
            SubstationBlock.ChangeSecondWiringSystemType(substation,
                                                        sourceBlockToKeep,
                                                        secondWiringSystem);
            SubstationBlock.ChangeSecondSwitchgearType(substation,
                                                      sourceBlockToKeep,
                                                      secondSwitchgear);
            // The block type is set before the applicability update because the third switchgear's
            // change rule depends on BlockType.
            substation.BlockType = functionalBlockType;

            substation.UpdateChangeComponentIsapplicable();

            return substation;
        }

        /// <summary>
        /// Creates the substation block.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="mvProtection">The mv protection.</param>
        /// <param name="mvCable">The mv cable.</param>
        /// <param name="wiringSystem">The wiring system.</param>
        /// <param name="switchgear">The switchgear.</param>
        /// <param name="secondWiringSystem">The second wiring system.</param>
        /// <param name="secondSwitchgear">The second switchgear.</param>
        /// <returns>Return the created SubstationBlock.</returns>
        public static SubstationBlock CreateSubstationBlock(
                                        SourceChoice source,
                                        MVProtectionChoice mvProtection,
                                        MVCableChoice mvCable,
                                        WiringSystemChoice wiringSystem,
                                        SwitchgearChoice switchgear,
                                        WiringSystemChoice secondWiringSystem,
                                        SwitchgearChoice secondSwitchgear)
        {
            // Uses UnknownBlockType when the caller gives no block type.
            return CreateSubstationBlock(source,
                                        mvProtection,
                                        mvCable,
                                        wiringSystem,
                                        switchgear,
                                        secondWiringSystem,
                                        secondSwitchgear,
                                        FunctionalBlockTypeEnumeration.UnknownBlockType);
        }

        /// <summary>
        /// Creates the substation block.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="mvProtection">The mv protection.</param>
        /// <param name="mvCable">The mv cable.</param>
        /// <param name="wiringSystem">The wiring system.</param>
        /// <param name="switchgear">The switchgear.</param>
        /// <param name="secondWiringSystem">The second wiring system.</param>
        /// <param name="secondSwitchgear">The second switchgear.</param>
        /// <returns>Return the created SubstationBlock.</returns>
        public static SubstationBlock CreateSubstationBlock(
                                        SourceChoice source,
                                        MVProtectionChoice mvProtection,
                                        MVCableChoice mvCable,
                                        WiringSystemChoice wiringSystem,
                                        SwitchgearChoice switchgear,
                                        WiringSystemChoice secondWiringSystem,
                                        SwitchgearChoice secondSwitchgear,
                                        FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // No existing block is passed, so every component is created new from the choices.
            return CreateSubstationBlock(null,
                                        source,
                                        mvProtection,
                                        mvCable,
                                        wiringSystem,
                                        switchgear,
                                        secondWiringSystem,
                                        secondSwitchgear,
                                        functionalBlockType);
        }
        #endregion Methods
    }
}
