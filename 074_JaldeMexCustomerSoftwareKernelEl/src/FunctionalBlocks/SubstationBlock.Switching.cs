using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    public partial class SubstationBlock
    {
        #region Methods

        /// <summary>
        /// Updates the change component isapplicable for the substationblock.
        /// </summary>
        public override void UpdateChangeComponentIsapplicable()
        {
            // The base sets the common components; this method then covers the two extra LV slots.
            base.UpdateChangeComponentIsapplicable();

            if (this.innerSecondWiringSystem != null)
            {
                // A second wiring system can always be switched between cable and busbar.
                this.innerSecondWiringSystem.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
            }

            if (this.innerThirdSwitchgear != null)
            {
                // Whether the second switchgear may change between breaker and fuse depends on the
                // block type.
                this.innerThirdSwitchgear.ElectricalComponent.ComponentChangeChoice.IsApplicable = this.IsCircuitBreakerChangeToFuseEnabled(this.BlockType);
            }
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Gets the fusecombinationunit or circuitbreaker.
        /// </summary>
        /// <value>The LVFuseChoice or LVCircuitBreakerChoice.</value>
        public Interconnection FirstCircuitBreakerOrFuseCombinationUnitNetworkComponent
        {
            get
            {
                return InnerSecondSwitchgear;
            }
        }

        /// <summary>
        /// Gets the second circuit breaker or fuse choice network component.
        /// </summary>
        /// <value>The LVFuseChoice or LVCircuitBreakerChoice.</value>
        public Interconnection SecondCircuitBreakerOrFuseCombinationUnitNetworkComponent
        {
            get
            {
                return this.innerThirdSwitchgear;
            }
        }
        #endregion Properties

        #region Internal Methods
        /// <summary>
        /// Returns a SubstationBlock whose oldElectricalNetworkComponent is replaced with a new one whose type is passed in.
        /// </summary>
        /// <param name="oldElectricalNetworkComponent">The ElectricalNetworkComponent to remove.</param>
        /// <param name="newComponentType">The last component type.</param>
        /// <returns>Return the new SubstationBlock.</returns>
        public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent,
                                                                           ElectricalNetworkComponentTypeEnumeration newComponentType)
        {
            // Rejects null before its component is used to find the position in the block.
            if (oldElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("oldElectricalNetworkComponent");
            }

            // The position is read before any switching, because switching replaces the component
            // and the new block type is worked out from the old position.
            int positionInGroup = SubstationBlock.getLinkPositionInBlock(this,
                                               oldElectricalNetworkComponent.ElectricalComponent);
            ElectricalNetworkComponentTypeEnumeration oldComponentType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;

            // When switching is not allowed the block is returned unchanged and no exception is
            // thrown.
            if (this.CanComponentBeSwitched())
            {
                bool componentTypeIsChanged = false;

                // Case of source wiring system
                if (this.InnerWiringSystem != null &&
                    oldElectricalNetworkComponent.Id == this.InnerWiringSystem.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable &&
                        newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                    {
                        ChangeFirstWiringSystemType(
                            this,
                            this,
                            WiringSystemChoice.Bts);

                        componentTypeIsChanged = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts &&
                            newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                    {
                        ChangeFirstWiringSystemType(
                            this,
                            this,
                            WiringSystemChoice.Cable);

                        componentTypeIsChanged = true;
                    }
                }
                // Case of second wiring system
                if (((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem != null &&
                    oldElectricalNetworkComponent.Id == ((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable &&
                        newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                    {
                        ChangeSecondWiringSystemType(
                            this,
                            this,
                            WiringSystemChoice.Bts);

                        componentTypeIsChanged = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts &&
                            newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                    {
                        ChangeSecondWiringSystemType(
                            this,
                            this,
                            WiringSystemChoice.Cable);

                        componentTypeIsChanged = true;
                    }
                }

                // Case of First switchgear
                if (!componentTypeIsChanged &&
                    this.InnerSecondSwitchgear != null &&
                    oldElectricalNetworkComponent.Id == this.InnerSecondSwitchgear.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker &&
                        newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                    {
                        ChangeFirstSwitchgearType(
                            this,
                            this,
                            SwitchgearChoice.Fuse);

                        componentTypeIsChanged = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit &&
                            newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        ChangeFirstSwitchgearType(
                            this,
                            this,
                            SwitchgearChoice.CircuitBreaker);

                        componentTypeIsChanged = true;
                    }
                }
                // Case of second switchgear
                if (!componentTypeIsChanged &&
                    this.innerThirdSwitchgear != null &&
                    oldElectricalNetworkComponent.Id == this.innerThirdSwitchgear.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker &&
                        newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                    {
                        ChangeSecondSwitchgearType(
                            this,
                            this,
                            SwitchgearChoice.Fuse);

                        componentTypeIsChanged = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit &&
                            newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        ChangeSecondSwitchgearType(
                            this,
                            this,
                            SwitchgearChoice.CircuitBreaker);

                        componentTypeIsChanged = true;
                    }
                }
                // An id that matches no slot, or a type pair other than cable/busbar or
                // breaker/fuse, ends here.
                if (!componentTypeIsChanged)
                {
                    throw new NotSupportedException();
                }

                // The block type is recomputed from the old type, the new type and the position
                // captured before the switch.
                BlockType = GetConvertedBlockTypeComponent(oldComponentType,
                                                            newComponentType,
                                                            positionInGroup);
            }
            return this;
        }

        #endregion Internal Methods
    }
}
