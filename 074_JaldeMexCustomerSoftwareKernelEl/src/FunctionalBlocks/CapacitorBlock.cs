using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    [Serializable]
    public class CapacitorBlock : FunctionalBlock,
        IHasFirstLVWiringSystem,
        IHasFirstLVSwitchgear
    {
        private Interconnection innerSwitchgearItem;
        private Interconnection innerWiringSystem;

        private NetCapacitor innerCapacitorItem;

        private Terminal inputTerminal;

        // constructor for subclasses that use wiring choice
        internal CapacitorBlock(WiringSystemChoice wiringSystem)
            : base(wiringSystem)
        {
        }

        public static CapacitorBlock CreateCapacitorBlock(SwitchgearChoice switchgear,
                                                          WiringSystemChoice wiringSystem,
                                                          CapacitorChoice capacitor,
                                                          FunctionalBlockTypeEnumeration functionalBlockType)
        {
            var result = new CapacitorBlock(wiringSystem);

            // Creating the capacitor
            result.ChangeCapacitorType(capacitor);

            // Creating the switchgear
            FunctionalBlock.ChangeFirstSwitchgearType(result, null, switchgear);

            // Creating the wiring system
            FunctionalBlock.ChangeFirstWiringSystemType(result, null, wiringSystem);

            result.BlockType = functionalBlockType;

            // update the ability to change components
            result.UpdateChangeComponentIsapplicable();

            return result;
        }

        public NetCapacitor CapacitorItem
        {
            get { return innerCapacitorItem; }
            set { innerCapacitorItem = value; }
        }

        public void ChangeCapacitorType(CapacitorChoice choice)
        {
            // Clearing all interconnections
            DisconnectAll();

            // Removing old capacitor
            if (CapacitorItem != null)
            {
                Remove(CapacitorItem);
                CapacitorItem = null;
            }

            // Creating the new capacitor: any choice but Nothing, a fixed bank included
            if (choice != CapacitorChoice.Nothing)
            {
                CapacitorItem = new NetCapacitor(ElectricalComponentFactory.Instance.CreateCapacitor(), this);
            }

            // adds the capacitor
            if (CapacitorItem != null)
            {
                Add(CapacitorItem);
            }

            // This method replace the previous capacitor with the new one
            // Applies to the capacitor the old network element interconnections
            ConnectAll();
        }

        #region FirstLVSwitchgearItem property

        public Interconnection FirstLVSwitchgearItem
        {
            get { return innerSwitchgearItem; }
            set
            {
                // Removing the old item first keeps one switchgear in the block; null clears the
                // slot without adding anything.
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

        #endregion

        #region FirstLVWiringSystemItem property

        public Interconnection FirstLVWiringSystemItem
        {
            get { return innerWiringSystem; }
            set
            {
                // Same replace rule as the switchgear: the old wiring system leaves the block
                // before the new one is added.
                if (innerWiringSystem != null)
                {
                    Remove(innerWiringSystem);
                }

                innerWiringSystem = value;

                if (value != null)
                {
                    Add(value);
                }
            }
        }

        #endregion

        #region Input property

        /// <summary>
        /// the input is the closest terminal from the power source
        /// </summary>
        public Terminal Input
        {
            get
            {
                return inputTerminal;
            }

            protected set
            {
                inputTerminal = value;
            }
        }

        #endregion

        #region override AllTerminals

        public override TerminalDictionary AllTerminals
        {
            get
            {
                // Throws if Input is null, e.g. when no switchgear, wiring system or capacitor was
                // ever added; the dictionary holds exactly one entry, the block input.
                return new TerminalDictionary { { Input.Id, Input } };
            }
        }

        #endregion

        #region Electrical network methods

        #region Protected override methods

        protected override void ConnectAll()
        {
            if (FirstLVSwitchgearItem != null)
            {
                if (FirstLVWiringSystemItem != null)
                {
                    // Adding an interconnection between the switchgear and the wiring system
                    Connect(FirstLVWiringSystemItem.FirstTerminal, FirstLVSwitchgearItem.SecondTerminal);
                }
                else
                {
                    if (CapacitorItem != null)
                    {
                        // With no wiring system the switchgear feeds the capacitor directly, so
                        // the block still forms one chain.
                        Connect(CapacitorItem.Input, FirstLVSwitchgearItem.SecondTerminal);
                    }
                }
            }

            // Independent of the switchgear branch: with a wiring system but no switchgear, the
            // chain is wiring system to capacitor only.
            if (FirstLVWiringSystemItem != null && CapacitorItem != null)
            {
                // Adding an interconnection between the capacitor and the wiring system
                Connect(CapacitorItem.Input, FirstLVWiringSystemItem.SecondTerminal);
            }
        }

        /// <summary>
        /// the input is the closest terminal from the power source
        /// </summary>
        protected virtual void ChangeInputTerminal()
        {
            if (FirstLVSwitchgearItem != null)
            {
                Input = FirstLVSwitchgearItem.FirstTerminal;
            }
            else
            {
                if (FirstLVWiringSystemItem != null)
                {
                    Input = FirstLVWiringSystemItem.FirstTerminal;
                }
                else
                {
                    // In this case, capacitor block are considered as a power source and the capacitor input is considered like the input. 
                    Input = CapacitorItem.Input;
                }
            }
        }

        protected override void UpdateAfterComponentAddOrRemove()
        {
            // update input terminal
            ChangeInputTerminal();

            base.UpdateAfterComponentAddOrRemove();
        }

        #endregion

        #region Public override methods

        public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
        {
            if (oldElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("oldElectricalNetworkComponent");
            }

            var oldComponentType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;

            if (this.CanComponentBeSwitched())
            {
                bool switched = false;

                // Components are matched by Id; only cable to busbar trunking and back is allowed
                // for the wiring system.
                if (innerWiringSystem != null && oldElectricalNetworkComponent.Id == innerWiringSystem.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable
                        && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                    {
                        ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Bts);
                        switched = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts
                            && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                    {
                        ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Cable);
                        switched = true;
                    }
                }

                // Checked only when the wiring system did not switch, so a single call changes at
                // most one component.
                if (!switched && innerSwitchgearItem != null && oldElectricalNetworkComponent.Id == innerSwitchgearItem.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker
                        && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                    {
                        ChangeFirstSwitchgearType(this, this, SwitchgearChoice.FuseCombinationUnit);
                        switched = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit
                            && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        ChangeFirstSwitchgearType(this, this, SwitchgearChoice.CircuitBreaker);
                        switched = true;
                    }
                }

                if (!switched)
                {
                    // Reached for an unknown component or an unsupported type pair; when switching
                    // is not allowed at all the block comes back unchanged without an exception.
                    throw new NotSupportedException();
                }

                // The block type follows the component swap, so a switched block still describes
                // its new components.
                BlockType = GetConvertedBlockTypeComponent(oldComponentType,
                                                           newComponentType,
                                                           1);
            }

            return this;
        }

        public override void ComputeNonPastedProperties()
        {
            if (this.CapacitorItem != null)
            {
                // Tells the pasted capacitor that its solution does not need to be computed.
                this.CapacitorItem.ElectricalComponent.SolutionNeedToBeComputed.Value = false;
            }
        }

        #endregion

        #endregion
    }
}
