using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using ElectricalEquipment.Utilities;

    [Serializable]
    public abstract class FunctionalBlock : ComponentsGroup, IHasElectricalProperty, IDeserializationCallback
    {
        #region Static Fields

        [NonSerialized]
        private static List<FunctionalBlockTypeEnumeration> _changeOfCircuitBreakerToFuseDisabledList;

        [NonSerialized]
        private static List<FunctionalBlockTypeEnumeration> _changeOfCableToBtsDisabledList;
        #endregion

        #region Fields

        private FunctionalBlockTypeEnumeration _blockType;
        private WiringSystemChoice wiringSystem;

        // Cache for SortedElectricalComponents
        [NonSerialized]
        private List<ElectricalNetworkComponent> sortedElectricalComponentsList;

        #endregion

        #region Events

        /// <summary>
        /// The handlers are not serialized, so listeners must subscribe again after
        /// deserialization.
        /// </summary>
        [field: NonSerialized]
        private event EventHandler changedItem;

        /// <summary>
        /// Occurs when an electrical component of the block has changed
        /// </summary>
        public event EventHandler Changed
        {
            add { changedItem += value; }
            remove { changedItem -= value; }
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionalBlock"/> class
        /// </summary>
        /// <param name="wiringSystem">the wiring system of the block</param>
        protected FunctionalBlock(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.WiringSystemChoice wiringSystem)
        {
            WiringSystem = wiringSystem;
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets all the terminals of the block
        /// </summary>
        public abstract TerminalDictionary AllTerminals { get; }

        /// <summary>
        /// Gets or sets the type of the block.
        /// </summary>
        public FunctionalBlockTypeEnumeration BlockType
        {
            get
            {
                return _blockType;
            }

            set
            {
                _blockType = value;
                // The applicability depends on the block type, so it is refreshed on every
                // assignment, even when the value is unchanged.
                UpdateChangeComponentIsapplicable();
            }
        }

        /// <summary>
        /// Gets or sets the owner electrical network
        /// </summary>
        public override ElectricalNetwork OwnerElectricalNetwork
        {
            get { return base.OwnerElectricalNetwork; }
            set
            {
                base.OwnerElectricalNetwork = value;
                // The base setter runs first so the refresh sees the new owner network.
                UpdateChangeComponentIsapplicable();
            }

        }

        /// <summary>
        /// Update the apllicibility of Fuse and CB
        /// </summary>
        public virtual void UpdateChangeComponentIsapplicable()
        {
            foreach (ElectricalNetworkComponent electricalNetworkComponent in ElectricalComponents.Values)
            {
                if ((electricalNetworkComponent.ElectricalComponent is CircuitBreaker) || (electricalNetworkComponent.ElectricalComponent is FuseCombinationUnit))
                {
                    electricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.IsApplicable = IsCircuitBreakerChangeToFuseEnabled(BlockType);
                }
                else
                {
                    electricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
                }
            }
        }

        /// <summary>
        /// Return the network component of type CircuitBreaker or FuseCombinationUnit
        /// </summary>
        public Interconnection CircuitBreakerOrFuseCombinationUnitNetworkComponent
        {
            // Returns the first breaker or fuse unit in dictionary order. A block holding both
            // returns whichever the dictionary enumerates first.
            get
            {
                foreach (ElectricalNetworkComponent electNetworkComponent in this.ElectricalComponents.Values)
                {
                    if (electNetworkComponent.ElectricalComponent is CircuitBreaker)
                    {
                        return electNetworkComponent as Interconnection;
                    }
                    else if (electNetworkComponent.ElectricalComponent is FuseCombinationUnit)
                    {
                        return electNetworkComponent as Interconnection;
                    }
                }

                return null;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Returns the most downstream component implementing ISwitchCoordinated. It reads the
        /// cache field directly, so it returns null until SortedElectricalComponents has run since
        /// the last invalidation.
        /// </summary>
        public ISwitchCoordinated DownstreamISwitchCoordinated
        {
            get
            {
                if (this.sortedElectricalComponentsList != null)
                {
                    // Reverses a copy so the cached order used by other callers is left untouched.
                    List<ElectricalNetworkComponent> reversSortedElectricalComponentsList = this.sortedElectricalComponentsList.ToList();
                    reversSortedElectricalComponentsList.Reverse();
                    foreach (ElectricalNetworkComponent electNetworkComponent in reversSortedElectricalComponentsList)
                    {
                        if (electNetworkComponent is ISwitchCoordinated)
                        {
                            return electNetworkComponent as ISwitchCoordinated;
                        }
                    }
                }

                return null;
            }
        }


        #endregion
        #region  Methods

        /// <summary>
        /// Collects breakers, then fuse units, then switches, in that order.
        /// </summary>
        public List<NetInterconnectionSwitch> RetrieveNetInterconnectionSwitchs()
        {
            List<NetInterconnectionSwitch> result = new List<NetInterconnectionSwitch>();
            foreach (ElectricalNetworkComponent electricalNetworkComponent in RetrieveNetworkComponents(ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker))
            {
                result.Add(electricalNetworkComponent as NetInterconnectionSwitch);
            }

            foreach (ElectricalNetworkComponent electricalNetworkComponent in RetrieveNetworkComponents(ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit))
            {
                result.Add(electricalNetworkComponent as NetInterconnectionSwitch);
            }

            foreach (ElectricalNetworkComponent electricalNetworkComponent in RetrieveNetworkComponents(ElectricalNetworkComponentTypeEnumeration.NetSwitch))
            {
                result.Add(electricalNetworkComponent as NetInterconnectionSwitch);
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list when no component of the type exists.
        /// </summary>
        public List<ElectricalNetworkComponent> RetrieveNetworkComponents(ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
        {
            List<ElectricalNetworkComponent> result = new List<ElectricalNetworkComponent>();
            foreach (ElectricalNetworkComponent electricalNetworkComponent in ElectricalComponents.Values)
            {
                if (electricalNetworkComponent.ElectricalNetworkComponentType == theElectricalNetworkComponentType)
                {
                    result.Add(electricalNetworkComponent);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first match in dictionary order, or null.
        /// </summary>
        public ElectricalNetworkComponent RetrieveNetworkComponent(ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
        {
            foreach (ElectricalNetworkComponent electricalNetworkComponent in ElectricalComponents.Values)
            {
                if (electricalNetworkComponent.ElectricalNetworkComponentType == theElectricalNetworkComponentType)
                {
                    return electricalNetworkComponent;
                }
            }

            return null;
        }


        /// <summary>
        /// Get Distribution component length.
        /// </summary>
        /// <returns>Distribution component length</returns>
        public double GetDistributionComponentLength()
        {
            double distributionComponentLength = 0;
            foreach (ElectricalNetworkComponent netElecComponent in ElectricalComponents.Values)
            {
                DistributedConstant distributedConstant = netElecComponent.ElectricalComponent as DistributedConstant;
                if (distributedConstant != null)
                {
                        distributionComponentLength += distributedConstant.Length.Value;
                }
            }

            return distributionComponentLength;
        }

        protected JaldeMex.CustomerSoftware.Kernel.ElectricalResources.WiringSystemChoice WiringSystem
        {
            get { return wiringSystem; }

            set { wiringSystem = value; }
        }

        /// <summary>
        /// Modify the block to be compatible KernelProject Dev 0.3
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X2Compatibity()
        {
            this.UpdateChangeComponentIsapplicable();
        }

        /// <summary>
        /// Set the no connecting and connecting of electrical equipment value for CB and Fuse
        /// </summary>
        public virtual void SetNoProtectionForCbOrFs()
        {
            // "No" means the block must keep a protective device. In that case "None" is dropped
            // from the allowed choices of the first LV switchgear and of the secondary one. "Full"
            // and "Partial" leave the choices as they are.
            NoProtectionApplicable noProtectionApplicable = this.ISPartOfValidFunctionalBlock();

            switch (noProtectionApplicable)
            {
                case NoProtectionApplicable.No:
                    {
                        if (((IHasFirstLVSwitchgear)this).FirstLVSwitchgearItem != null)
                        {
                            if (((IHasFirstLVSwitchgear)this).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                            {
                                NetCircuitBreaker cb = ((IHasFirstLVSwitchgear)this).FirstLVSwitchgearItem as NetCircuitBreaker;
                                if (cb != null)
                                {
                                    // Acts only when "None" is currently offered. Otherwise the
                                    // allowed list is left unchanged.
                                    if (cb.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                                    {
                                        // The current value is passed back so the choice keeps its
                                        // selection while its allowed list shrinks.
                                        string tempValueCb = cb.ElectricalComponent.ComponentChangeChoice.Value;
                                        var valuse = new List<string>();
                                        // Only the device kinds the choice already offered are
                                        // kept. No new option is introduced.
                                        if (cb.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
                                        {
                                            valuse.Add(SwitchgearChoice.CircuitBreaker.ToString());
                                        }

                                        if (cb.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
                                        {
                                            valuse.Add(SwitchgearChoice.Fuse.ToString());
                                        }

                                        cb.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valuse, tempValueCb);
                                    }
                                }
                            }

                            // This is a separate check rather than an else branch, but an item is
                            // only ever one of the two component types.
                            if (((IHasFirstLVSwitchgear)this).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                            {
                                NetFuseCombinationUnit fuse = ((IHasFirstLVSwitchgear)this).FirstLVSwitchgearItem as NetFuseCombinationUnit;
                                if (fuse != null)
                                {
                                    if (fuse.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                                    {
                                        string tempValueFuse = fuse.ElectricalComponent.ComponentChangeChoice.Value;
                                        var valuse = new List<string>();
                                        if (fuse.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
                                        {
                                            valuse.Add(SwitchgearChoice.CircuitBreaker.ToString());
                                        }

                                        if (fuse.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
                                        {
                                            valuse.Add(SwitchgearChoice.Fuse.ToString());
                                        }

                                        fuse.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valuse, tempValueFuse);
                                    }
                                }
                            }
                        }

                        // Subclasses with a second switchgear apply the same restriction there.
                        // The base implementation does nothing.
                        this.SetNoprotectionForSecondarySwitchgear();

                        break;
                    }

                case NoProtectionApplicable.Full:
                    break;

                case NoProtectionApplicable.Partial:
                    break;

                // Any value other than the three listed ones is rejected.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Virtual method to set the no protection for the secondarySwitchgear
        /// </summary>
        public virtual void SetNoprotectionForSecondarySwitchgear()
        {
        }

        /// <summary>
        /// Check if the electrical block is valid for the I-No-Protection applicability
        /// </summary>
        /// <returns>NoProtectionApplicable enum</returns>
        private NoProtectionApplicable ISPartOfValidFunctionalBlock()
        {
            NoProtectionApplicable result = NoProtectionApplicable.No;
            switch (this.BlockType)
            {
                case FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsCBInterconnexionBlockType:
                    result = NoProtectionApplicable.Full;
                    break;

                case FunctionalBlockTypeEnumeration.UnknownBlockType:
                case FunctionalBlockTypeEnumeration.BusbarDistributionBlockType:
                case FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.CableSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.BtsSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.RisingBTSDistributionBlockType:
                case FunctionalBlockTypeEnumeration.LightingBTSDistributionBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.Motor:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.SwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CableLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.BtsLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.FuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCouplerBlockType:
                case FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType:
                case FunctionalBlockTypeEnumeration.SwitchCouplerBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsCBCouplerBlockType:
                case FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsCapacitorBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.UpsBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerCBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerCBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerFuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerFuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerCBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerCBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerFuseBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerFuseBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType:
                case FunctionalBlockTypeEnumeration.FuseSurgeArresterBlockType:
                    result = NoProtectionApplicable.No;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return result;
        }

        /// <summary>
        /// Virtual method to set the DirectLink for the secondaryCableOrBts
        /// </summary>
        public virtual void SetDirectLinkForSecondaryCableOrBts()
        {
        }

        /// <summary>
        /// Set the direct link for cable or bts
        /// </summary>
        public virtual void SetDirectLinkForCableOrBts()
        {
            DirectLinkApplicable directLinkApplicable = this.ISDirectLinkValidForFunctionalBlock();

            switch (directLinkApplicable)
            {
                case DirectLinkApplicable.Yes:
                    break;

                case DirectLinkApplicable.No:
                    {
                        if (((IHasFirstLVWiringSystem)this).FirstLVWiringSystemItem != null)
                        {
                            if (((IHasFirstLVWiringSystem)this).FirstLVWiringSystemItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                            {
                                NetCable cable = ((IHasFirstLVWiringSystem)this).FirstLVWiringSystemItem as NetCable;
                                if (cable != null)
                                {
                                    // Acts only when "None" is offered. The current value is
                                    // preserved and only Cable and Bts are kept if they were
                                    // offered.
                                    if (cable.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(WiringSystemChoice.None.ToString()))
                                    {
                                        string tempValueCable = cable.ElectricalComponent.ComponentChangeChoice.Value;
                                        var valuse = new List<string>();
                                        if (cable.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(WiringSystemChoice.Cable.ToString()))
                                        {
                                            valuse.Add(WiringSystemChoice.Cable.ToString());
                                        }

                                        if (cable.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(WiringSystemChoice.Bts.ToString()))
                                        {
                                            valuse.Add(WiringSystemChoice.Bts.ToString());
                                        }

                                        cable.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valuse, tempValueCable);
                                    }
                                }
                            }

                            if (((IHasFirstLVWiringSystem)this).FirstLVWiringSystemItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                            {
                                NetBts bts = ((IHasFirstLVWiringSystem)this).FirstLVWiringSystemItem as NetBts;
                                if (bts != null)
                                {
                                    if (bts.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(WiringSystemChoice.None.ToString()))
                                    {
                                        string tempValueBts = bts.ElectricalComponent.ComponentChangeChoice.Value;
                                        var valuse = new List<string>();
                                        if (bts.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(WiringSystemChoice.Cable.ToString()))
                                        {
                                            valuse.Add(WiringSystemChoice.Cable.ToString());
                                        }

                                        if (bts.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(WiringSystemChoice.Bts.ToString()))
                                        {
                                            valuse.Add(WiringSystemChoice.Bts.ToString());
                                        }

                                        bts.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valuse, tempValueBts);
                                    }
                                }
                            }
                        }

                        // Subclasses with a second wiring system apply the same restriction there.
                        this.SetDirectLinkForSecondaryCableOrBts();
                        break;
                    }
            }
        }

        /// <summary>
        /// Check if the electrical block is valid for the DirectLink applicability
        /// </summary>
        /// <returns>DirectLinkApplicable enum</returns>
        private DirectLinkApplicable ISDirectLinkValidForFunctionalBlock()
        {
            DirectLinkApplicable result = DirectLinkApplicable.No;
            switch (this.BlockType)
            {
                case FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsSwitchLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsLvlvTransformerFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsVSDMotorLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerCBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerCBCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerFuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerFuseCableInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerCBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerCBBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBLvlvTransformerFuseBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseLvlvTransformerFuseBtsInterconnexionBlockType:
                    result = DirectLinkApplicable.Yes;
                    break;

                case FunctionalBlockTypeEnumeration.UnknownBlockType:
                case FunctionalBlockTypeEnumeration.BusbarDistributionBlockType:
                case FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.CBCableSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsSwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.CableSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.BtsSocketLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.RisingBTSDistributionBlockType:
                case FunctionalBlockTypeEnumeration.LightingBTSDistributionBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.Motor:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.SwitchInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CableLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.BtsLightingLoadBlockType:
                case FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableBtsInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.FuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCableFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsFuseInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseCableCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.FuseBtsCBInterconnexionBlockType:
                case FunctionalBlockTypeEnumeration.CBCouplerBlockType:
                case FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType:
                case FunctionalBlockTypeEnumeration.SwitchCouplerBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsCBCouplerBlockType:
                case FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType:
                case FunctionalBlockTypeEnumeration.CBBtsCapacitorBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSourceBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.UpsBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBCableFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseBtsCBSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBBtsFuseSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceCableFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsCBBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.BTSourceBtsFuseBtsSwitchSubstationBlockType:
                case FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType:
                case FunctionalBlockTypeEnumeration.FuseSurgeArresterBlockType:
                    result = DirectLinkApplicable.No;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Initializes this instance
        /// </summary>
        private void Initialize()
        {
            this.SubscribeEvents();
        }

        /// <summary>
        /// Subscribes all events
        /// </summary>
        private void SubscribeEvents()
        {
            this.UnsubscribeEvents();

            this.ElectricalComponents.ElectricalNetworkComponentAdded += this.ElectricalNetworkComponentDictionary_ElectricalNetworkComponentAdded;
            this.ElectricalComponents.ElectricalNetworkComponentRemoved += this.ElectricalNetworkComponentDictionary_ElectricalNetworkComponentRemoved;
        }

        /// <summary>
        /// Unsubscribes all events
        /// </summary>
        private void UnsubscribeEvents()
        {
            this.ElectricalComponents.ElectricalNetworkComponentAdded -= this.ElectricalNetworkComponentDictionary_ElectricalNetworkComponentAdded;
            this.ElectricalComponents.ElectricalNetworkComponentRemoved -= this.ElectricalNetworkComponentDictionary_ElectricalNetworkComponentRemoved;
        }

        /// <summary>
        /// Performs a custum deserialization
        /// </summary>
        /// <param name="sender">the sender object</param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);

            foreach (ElectricalProperty electricalProperty in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                electricalProperty.AssemblyResources = ElectricalTopologyResources.Instance;
            }

            this.SubscribeEvents();
        }

        /// <summary>
        /// Determine the possible IProtectApplication value for the functionnal block.
        /// </summary>
        /// <returns>The possible IProtectApplication enumeration value</returns>
        public List<IProtectApplication> DetermineIProtectApplication()
        {
            List<IProtectApplication> result = new List<IProtectApplication>();
            if (this is LoadBlock)
            {
                result.Add(IProtectApplication.Load);
            }
            else if (this is LightingBtsLoadBlock)
            {
                result.Add(IProtectApplication.ReservedForFuturUse);
            }
            else
            {
                result.Add(IProtectApplication.Load);
            }

            return result;
        }

        public virtual bool IsSourceBlock()
        {
            return false;
        }

        public virtual bool CanMutualize()
        {
            return true;
        }

        public virtual bool IsLoadBlock()
        {
            return false;
        }

        public virtual bool IsMotorBlock()
        {
            return false;
        }

        /// <summary>
        /// Tells if block is a kind of coupler block (one or more switches ends the block)
        /// </summary>
        /// <returns></returns>
        public virtual bool IsCouplerBlock()
        {
            return false;
        }

        public virtual bool isLVTransformerBlock()
        {
            return false;
        }

        public virtual bool IsLVNetworkFeederSourceBlock()
        {
            return false;
        }

        /// <summary>
        /// Returns the first cable in dictionary order, or null if the block has none.
        /// </summary>
        public virtual NetCable Cable
        {
            get
            {
                NetCable item = null;
                foreach (ElectricalNetworkComponent netElecComponent in ElectricalComponents.Values)
                {
                    item = netElecComponent as NetCable;
                    if (item != null)
                    {
                        break;
                    }
                }

                return item;
            }
        }

        /// <summary>
        /// Returns the first busbar in dictionary order, or null if the block has none.
        /// </summary>
        public virtual NetBts Bts
        {
            get
            {
                NetBts item = null;
                foreach (ElectricalNetworkComponent netElecComponent in ElectricalComponents.Values)
                {
                    item = netElecComponent as NetBts;
                    if (item != null)
                    {
                        break;
                    }
                }

                return item;
            }
        }

        /// <summary>
        /// Check if the CircuitBreaker to fuse change is enable in the functionalBlock.
        /// </summary>
        /// <param name="functionalBlockType">The functional block type</param>
        /// <returns>True if the change is enabled, False if the change is disabled</returns>
        protected bool IsCircuitBreakerChangeToFuseEnabled(FunctionalBlockTypeEnumeration functionalBlockType)
        {
            if (_changeOfCircuitBreakerToFuseDisabledList == null)
            {
                var result = new List<FunctionalBlockTypeEnumeration>();
                foreach (XmlNode xmlNode in NormativeElementCache.GetTable(string.Empty, "FunctionalBlock", "cases/DisableCircuitBreakerToFuseComponentChangeChoice").ChildNodes)
                {
                    if (xmlNode.Attributes == null)
                    {
                        break;
                    }

                    var funcBlockType = (FunctionalBlockTypeEnumeration)Enum.Parse(typeof(FunctionalBlockTypeEnumeration), xmlNode.Attributes["value"].Value);
                    result.Add(funcBlockType);
                }

                _changeOfCircuitBreakerToFuseDisabledList = result;
            }

            // Types listed in the table cannot switch between circuit breaker and fuse. Every
            // other type can.
            if (_changeOfCircuitBreakerToFuseDisabledList.Contains(functionalBlockType))
            {
                return false;
            }

            return true;
        }

        public bool IsConnectedDownstreamOfAnUps()
        {
            // Looks only at the first input terminal (Input or DirectUpsInput). It is true when
            // the component feeding that connection is a UPS.
            return this.FirstInputTerminal != null && this.FirstInputTerminal.ConnectedConnection != null && this.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput is NetUps;
        }

        public bool IsConnectedUpstreamOfAnUps()
        {
            // Looks only at the first output terminal. It is true when the connection feeds a UPS.
            return this.LastOutputTerminal != null && this.LastOutputTerminal.ConnectedConnection != null && this.LastOutputTerminal.ConnectedConnection.NetworkComponentInput is NetUps;
        }

        public NetUps UpStreamConnectedUps()
        {
            if (this.IsConnectedDownstreamOfAnUps())
            {
                return this.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput as NetUps;
            }

            return null;
        }

        public NetUps DownStreamConnectedUps()
        {
            if (this.IsConnectedUpstreamOfAnUps())
            {
                return this.LastOutputTerminal.ConnectedConnection.NetworkComponentInput as NetUps;
            }

            return null;
        }

        /// <summary>
        /// Check if the Cable to Bts change is enable in the functionalBlock.
        /// </summary>
        /// <param name="functionalBlockType">The functional block type</param>
        /// <returns>True if the change is enabled, False if the change is disabled</returns>
        protected static bool IsCableChangeToBtsEnabled(FunctionalBlockTypeEnumeration functionalBlockType)
        {
            if (_changeOfCableToBtsDisabledList == null)
            {
                var result = new List<FunctionalBlockTypeEnumeration>();
                foreach (XmlNode xmlNode in NormativeElementCache.GetTable(string.Empty, "FunctionalBlock", "cases/DisableCableToBtsComponentChangeChoice").ChildNodes)
                {
                    if (xmlNode.Attributes == null)
                    {
                        break;
                    }

                    var funcBlockType = (FunctionalBlockTypeEnumeration)Enum.Parse(typeof(FunctionalBlockTypeEnumeration), xmlNode.Attributes["value"].Value);
                    result.Add(funcBlockType);
                }

                _changeOfCableToBtsDisabledList = result;
            }

            if (_changeOfCableToBtsDisabledList.Contains(functionalBlockType))
            {
                return false;
            }

            return true;
        }

        #endregion
        #region Event Subscriptions

        /// <summary>
        /// This is called when an electrical network component is added to the functionnal block.
        /// </summary>
        private void ElectricalNetworkComponentDictionary_ElectricalNetworkComponentAdded(object sender, ElectricalNetworkComponentEventArgs e)
        {
            e.ElectricalNetworkComponent.ElectricalComponent.Changed += this.ElectricalComponent_Changed;
        }

        /// <summary>
        /// This is called when an electrical network component is removed from the functionnal block.
        /// </summary>
        private void ElectricalNetworkComponentDictionary_ElectricalNetworkComponentRemoved(object sender, ElectricalNetworkComponentEventArgs e)
        {
            e.ElectricalNetworkComponent.ElectricalComponent.Changed -= this.ElectricalComponent_Changed;
        }

        /// <summary>
        /// This is called when an Electrical Component is changed in the block
        /// </summary>
        private void ElectricalComponent_Changed(object sender, EventArgs e)
        {
            this.OnChanged();
        }

        /// <summary>
        /// Unsubscribing first prevents a duplicate handler, so each component change raises
        /// Changed only once.
        /// </summary>
        private void SubscribeToElectricalComponentChanged()
        {
            this.UnsubscribeToElectricalComponentChanged();

            foreach (ElectricalNetworkComponent electricalNetworkComponent in ElectricalComponents.Values)
            {
                electricalNetworkComponent.ElectricalComponent.Changed += this.ElectricalComponent_Changed;
            }
        }

        private void UnsubscribeToElectricalComponentChanged()
        {
            foreach (ElectricalNetworkComponent electricalNetworkComponent in ElectricalComponents.Values)
            {
                electricalNetworkComponent.ElectricalComponent.Changed -= this.ElectricalComponent_Changed;
            }
        }


        /// <summary>
        /// including network object events. To be called after an deserialization
        /// </summary>
        public virtual void RestoreEventsAfterDeserialization()
        {
            this.SubscribeToElectricalComponentChanged();
        }


        /// <summary>
        /// Forces the next SortedElectricalComponents call to rebuild the order. Call it whenever
        /// connections inside the block change.
        /// </summary>
        protected void InvalidateSortedElectricalComponentsList() {
            this.sortedElectricalComponentsList = null;
        }

        /// <summary>
        /// Sorts the ElectricalComponents regarding the connection list
        /// </summary>
        /// <returns>a List of ElectricalComponents sorted</returns>
        public List<ElectricalNetworkComponent> SortedElectricalComponents()
        {
            // Return cached result if available
            if (this.sortedElectricalComponentsList != null) {
                return this.sortedElectricalComponentsList;
            }

            // An empty block leaves this list empty, and that empty list is still cached.
            this.sortedElectricalComponentsList = new List<ElectricalNetworkComponent>();

            // No need for sorting if there's just one component
            if (this.ElectricalComponents.Count == 1) {
                this.sortedElectricalComponentsList.Add(
                    this.ElectricalComponents.Values.First());
                return this.sortedElectricalComponentsList;
            }

            // Add all components
            foreach (var component in this.ElectricalComponents.Values) {
                this.sortedElectricalComponentsList.Add(component);
            }

            // Iterates over a copy because the list being built is modified inside the loop. Each
            // component is taken out and put back next to a neighbour already placed. Example:
            // with A→B→C stored as C, A, B, C is taken out and put back after its upstream B,
            // giving A, B, C.
            foreach (ElectricalNetworkComponent currentElecNetworkComponent in
                    new List<ElectricalNetworkComponent>(this.ElectricalComponents.Values))
            {
                // The component is removed first, so IndexOf below only finds the neighbour and
                // never the component itself.
                this.sortedElectricalComponentsList.Remove(currentElecNetworkComponent);

                ElectricalNetworkComponent outputElecNetworkComponent = null;
                ElectricalNetworkComponent inputElecNetworkComponent = null;

                var inputTerminal = currentElecNetworkComponent.AllTerminals.GetFirstTerminal(TerminalType.Input);
                var outputTerminal = currentElecNetworkComponent.AllTerminals.GetFirstTerminal(TerminalType.Output);

                if (inputTerminal != null && inputTerminal.ConnectedConnection != null) {
                    var oppositeInputTerminal = inputTerminal.ConnectedConnection
                            .FindOppositeTerminal(inputTerminal);
                    // A neighbour counts only if it belongs to this block. Connections leading
                    // outside the block leave the component unplaced relative to them.
                    if (oppositeInputTerminal != null &&
                        this.ElectricalComponents.ContainsKey(oppositeInputTerminal.OwnerComponent.Id)) {
                        // The component on the far side of our input feeds us, so it sits upstream
                        // of the current component.
                        outputElecNetworkComponent = oppositeInputTerminal.OwnerComponent;
                    }
                }

                if (outputTerminal != null && outputTerminal.ConnectedConnection != null) {
                    var oppositeOutputTerminal = outputTerminal.ConnectedConnection
                            .FindOppositeTerminal(outputTerminal);
                    if (oppositeOutputTerminal != null &&
                        this.ElectricalComponents.ContainsKey(oppositeOutputTerminal.OwnerComponent.Id)) {
                        // The component on the far side of our output is fed by us, so it sits
                        // downstream of the current component.
                        inputElecNetworkComponent = oppositeOutputTerminal.OwnerComponent;
                    }
                }

                // The upstream neighbour takes precedence. The current component goes right after
                // it, or at the end if that neighbour is not in the list.
                if (outputElecNetworkComponent != null) {
                    int insertIndex = this.sortedElectricalComponentsList.IndexOf(outputElecNetworkComponent);
                    if (insertIndex > -1) {
                        this.sortedElectricalComponentsList.Insert(
                            insertIndex + 1, currentElecNetworkComponent);
                    }
                    else {
                        this.sortedElectricalComponentsList.Add(currentElecNetworkComponent);
                    }
                }
                else if (inputElecNetworkComponent != null) {
                    int insertIndex = this.sortedElectricalComponentsList.IndexOf(inputElecNetworkComponent);
                    if (insertIndex > -1) {
                        this.sortedElectricalComponentsList.Insert(
                            insertIndex, currentElecNetworkComponent);
                    }
                    else {
                        this.sortedElectricalComponentsList.Add(currentElecNetworkComponent);
                    }
                }
                else {
                    // A component with no connected neighbour inside the block is treated as the
                    // head of the chain.
                    this.sortedElectricalComponentsList.Insert(0, currentElecNetworkComponent);
                }
            }

            // Return cached result
            return this.sortedElectricalComponentsList;
        }

        /// <summary>
        /// Raises the Changed event
        /// </summary>
        protected void OnChanged()
        {
            // Raises nothing when no handler is attached.
            if (changedItem != null) {
                changedItem(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Determines if there's an empty Terminal of a given TerminalType
        /// </summary>
        /// <param name="theTerminalType">the terminal type</param>
        /// <returns>true if there's a empty terminal</returns>
        public virtual bool HasFreeTerminal(TerminalType theTerminalType)
        {
            var result = false;
            // verify the OuputTerminalCollection
            if (this.AllTerminals != null)
            {
                foreach (var outputTerminal in AllTerminals.Values)
                {
                    if (outputTerminal.Type == theTerminalType && outputTerminal.ConnectedConnection == null)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Calculates the number of terminal of a given type which are connected to a connection
        /// </summary>
        /// <param name="theTerminalType">the terminal type</param>
        /// <returns>the number of connected terminal</returns>
        public virtual int CalculateConnectedTerminalCount(TerminalType theTerminalType)
        {
            var result = 0;

            // verify the OuputTerminalCollection
            if (this.AllTerminals != null)
            {
                foreach (var port in AllTerminals.Values)
                {
                    if (port.Type == theTerminalType && port.ConnectedConnection != null)
                    {
                        result += 1;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets an <see cref="Terminal"/> which is an upstream connector
        /// </summary>
        public Terminal FirstInputTerminal
        {
            get
            {
                foreach (var terminal in AllTerminals.Values)
                {
                    // A direct UPS input also counts as an input, so UPS-related checks find it.
                    if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        return terminal;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets an <see cref="Terminal"/> which is an downstream connector
        /// </summary>
        public Terminal LastOutputTerminal
        {
            // Returns the first Output terminal in dictionary order, which is not necessarily the
            // last one physically.
            get
            {
                foreach (var terminal in AllTerminals.Values)
                {
                    if (terminal.Type == TerminalType.Output)
                    {
                        return terminal;
                    }
                }

                return null;
            }
        }

        public virtual bool IsDistributionBlock()
        {
            return false;
        }

        /// <summary>
        /// Returns the block with the given component switched to another type; a block that
        /// knows no such switch refuses it.
        /// </summary>
        public virtual FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A component can be switched only while no terminal of the block is connected.
        /// </summary>
        public virtual bool CanComponentBeSwitched()
        {
            foreach (var connectionNode in this.AllTerminals)
            {
                if (connectionNode.Value.ConnectedConnection != null)
                {
                    return false;
                }
            }

            return true;
        }

        public FunctionalBlockTypeEnumeration GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration fromFunctionalBlockTypeComponentName, FunctionalBlockTypeComponentNameEnumeration toFunctionalBlockTypeComponentName, int componentOccurenceIndex)
        {
            return ConvertBlockTypeComponent(this.BlockType, fromFunctionalBlockTypeComponentName, componentOccurenceIndex, toFunctionalBlockTypeComponentName);
        }

        /// <summary>
        /// Builds the target block type by renaming one component inside the enum name. Example:
        /// Cable to Bts at occurrence 1 turns CBCablePassiveLoadBlockType into
        /// CBBtsPassiveLoadBlockType. The rewritten name must be an existing
        /// FunctionalBlockTypeEnumeration member, or Enum.Parse throws ArgumentException.
        /// </summary>
        public static FunctionalBlockTypeEnumeration ConvertBlockTypeComponent(FunctionalBlockTypeEnumeration blockType, FunctionalBlockTypeComponentNameEnumeration fromFunctionalBlockTypeComponentName, int occurenceIndex, FunctionalBlockTypeComponentNameEnumeration toFunctionalBlockTypeComponentName)
        {
            string blockTypeName = blockType.ToString();
            var oldComponent = fromFunctionalBlockTypeComponentName.ToString();
            var newComponenet = toFunctionalBlockTypeComponentName.ToString();
            blockTypeName = ReplaceOccurrence(occurenceIndex, blockTypeName, oldComponent, newComponenet);

            return (FunctionalBlockTypeEnumeration)(Enum.Parse(typeof(FunctionalBlockTypeEnumeration), blockTypeName));
        }

        /// <summary>
        /// Replaces the occurrenceIndex-th match of oldValue in original with newValue; the index
        /// counts from 1. Example: original "CBCableCBInterconnexionBlockType", oldValue "CB",
        /// index 2. The split gives "", "Cable" and "InterconnexionBlockType". Position is 0 + 5 +
        /// 2 = 7, so the result is "CBCable" + newValue + "InterconnexionBlockType". Index 1 gives
        /// position 0, which is the first "CB".
        /// </summary>
        private static string ReplaceOccurrence(int occurenceIndex, string original, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(original))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(oldValue))
            {
                return original;
            }

            if (string.IsNullOrEmpty(newValue))
            {
                newValue = string.Empty;
            }

            var position = -1;
            // The split keeps at most 10 parts. Any matches past the ninth stay inside the last
            // part, so only the first nine can be targeted.
            var test = original.Split(new string[] { oldValue }, 10, StringSplitOptions.None);
            // There are always one more part than matches. Requesting more occurrences than the
            // parts allow throws NotSupportedException instead of returning the string unchanged.
            if (test.Count() >= occurenceIndex)
            {
                position = 0;
                for (var i = 0; i < occurenceIndex; i++)
                {
                    // Each step adds the text before the next match. From the second part on, it
                    // also adds the length of the match that separates the parts.
                    position += test[i].Length + ((i > 0) ? oldValue.Length : 0);
                }
            }
            else
            {
                throw new NotSupportedException();// Type cannot be convert with the oldComponent given
            }

            if (position >= 0)
            {
                // Removes exactly one match at the computed position and inserts the new text
                // there. All other matches stay as they are.
                return original.Remove(position, oldValue.Length).Insert(position, newValue);
            }

            return original;
        }

        /// <summary>
        /// Maps each network component type to its name token and then rewrites the block type.
        /// Types other than Bts, Cable, CB and Fuse map to Undefined, and that name is then looked
        /// up in the block type string.
        /// </summary>
        public FunctionalBlockTypeEnumeration GetConvertedBlockTypeComponent(ElectricalNetworkComponentTypeEnumeration from, ElectricalNetworkComponentTypeEnumeration to, int componentOccurenceIndex)
        {
            return GetConvertedBlockTypeComponent(GetcomponentTypeNameInBlockType(from), GetcomponentTypeNameInBlockType(to), componentOccurenceIndex);
        }

        /// <summary>
        /// Only the four components that appear as tokens in block type names are mapped. Every
        /// other type yields Undefined.
        /// </summary>
        private static FunctionalBlockTypeComponentNameEnumeration GetcomponentTypeNameInBlockType(ElectricalNetworkComponentTypeEnumeration electricalNetworkComponentType)
        {
            FunctionalBlockTypeComponentNameEnumeration result = FunctionalBlockTypeComponentNameEnumeration.Undefined;
            switch (electricalNetworkComponentType)
            {
                case ElectricalNetworkComponentTypeEnumeration.NetBts:
                    result = FunctionalBlockTypeComponentNameEnumeration.Bts;
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetCable:
                    result = FunctionalBlockTypeComponentNameEnumeration.Cable;
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker:
                    result = FunctionalBlockTypeComponentNameEnumeration.CB;
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit:
                    result = FunctionalBlockTypeComponentNameEnumeration.Fuse;
                    break;

                case ElectricalNetworkComponentTypeEnumeration.Undefined:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetLoad:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetLVSwitchBoard:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetSource:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetSwitch:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetLVPowerTransformer:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetLVNetworkFeeder:
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetVariableSpeedDrive:
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetCapacitor:
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor:
                    break;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Every component updates itself after a type switch. Only then are the change options
        /// refreshed, because the refresh reads component types.
        /// </summary>
        protected virtual void UpdateAfterComponentAddOrRemove()
        {
            foreach (ElectricalNetworkComponent electricalNetworkComponent in ElectricalComponents.Values)
            {
                electricalNetworkComponent.ElectricalComponent.UpdateAfterComponentTypeSwitch();
            }

            this.UpdateChangeComponentIsapplicable();
        }

        /// <summary>
        /// Refreshes cable and busbar options after a component type change. Behind a fuse unit,
        /// the sizing current is fixed to Ir and cannot be chosen. A wiring system set to "None" is
        /// left untouched.
        /// </summary>
        public virtual void UpdateAfterComponentSwitch()
        {
            foreach (ElectricalNetworkComponent electricalNetworkComponent in ElectricalComponents.Values)
            {
                if (electricalNetworkComponent.ElectricalComponent is Bts || electricalNetworkComponent.ElectricalComponent is Cable)
                {
                    if (electricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value != WiringSystemChoice.None.ToString())
                    {
                        ((DistributedConstant)electricalNetworkComponent.ElectricalComponent).SizingCurrentChoice.IsApplicable = !(CircuitBreakerOrFuseCombinationUnitNetworkComponent is NetFuseCombinationUnit);

                        if (CircuitBreakerOrFuseCombinationUnitNetworkComponent is NetFuseCombinationUnit)
                        {
                            ((DistributedConstant)electricalNetworkComponent.ElectricalComponent).SizingCurrentChoice.Value = SizingCurrent.Ir.ToString();
                        }
                    }
                }

                if (electricalNetworkComponent.DisplayedResult != null)
                {
                    // Assigning the value to itself runs the choice setter again with the current
                    // value.
                    electricalNetworkComponent.DisplayedResult.ManualChoice.Value = electricalNetworkComponent.DisplayedResult.ManualChoice.Value;
                }
            }
        }

        /// <summary>
        /// The owner is set before the base Add, so code run while adding already sees this block
        /// as owner. The options are recomputed afterwards for the new set of components.
        /// </summary>
        public override void Add(ElectricalNetworkComponent electricalComponentItem)
        {
            electricalComponentItem.OwnerFunctionalBlock = this;
            base.Add(electricalComponentItem);
            this.UpdateAfterComponentAddOrRemove();
        }

        public override void Remove(ElectricalNetworkComponent electricalComponentItem)
        {
            // The owner is cleared before the base Remove so the removed component no longer
            // points to this block.
            electricalComponentItem.OwnerFunctionalBlock = null;
            base.Remove(electricalComponentItem);
            this.UpdateAfterComponentAddOrRemove();
        }

        protected virtual void DisconnectAll()
        {
            this.InvalidateSortedElectricalComponentsList();
            // Iterates over a copy because Remove changes the connection collection. The order
            // cache is cleared first because every link disappears.
            foreach (Connection connection in this.Connections.Values.ToList())
            {
                this.Remove(connection);
            }
        }

        protected virtual void ConnectAll()
        {
        }

        /// <summary>
        /// Reuses blockToKeep's cable only if it is a cable. Otherwise a new one is created from
        /// the factory. blockToKeep may be null.
        /// </summary>
        protected static void CreateOrReuseCable(IHasFirstLVWiringSystem currentBlock, IHasFirstLVWiringSystem blockToKeep)
        {
            Interconnection newCable;
            if ((blockToKeep != null) && (blockToKeep.FirstLVWiringSystemItem != null) && (blockToKeep.FirstLVWiringSystemItem is NetCable))
            {
                newCable = blockToKeep.FirstLVWiringSystemItem;
                blockToKeep.FirstLVWiringSystemItem = null; // This keep the itemChanged event that otherwise will be missed
            }
            else
            {
                newCable = new NetCable(ElectricalComponentFactory.Instance.CreateCable(), currentBlock as FunctionalBlock);
            }

            currentBlock.FirstLVWiringSystemItem = newCable;
        }

        protected static void CreateOrReuseSecondCable(IHasSecondLVWiringSystem currentBlock, IHasSecondLVWiringSystem blockToKeep)
        {
            Interconnection newCable;
            if ((blockToKeep != null) && (blockToKeep.SecondLVWiringSystemItem != null) && (blockToKeep.SecondLVWiringSystemItem is NetCable))
            {
                newCable = blockToKeep.SecondLVWiringSystemItem;
                blockToKeep.SecondLVWiringSystemItem = null; // This keep the itemChanged event that otherwise will be missed
            }
            else
            {
                newCable = new NetCable(ElectricalComponentFactory.Instance.CreateCable(), currentBlock as FunctionalBlock);
            }

            currentBlock.SecondLVWiringSystemItem = newCable;
        }

        private static void CreateOrReuseBts(IHasFirstLVWiringSystem currentBlock, IHasFirstLVWiringSystem blockToKeep)
        {
            Interconnection newBts;
            if ((blockToKeep != null) && (blockToKeep.FirstLVWiringSystemItem != null) && (blockToKeep.FirstLVWiringSystemItem is NetBts))
            {
                newBts = blockToKeep.FirstLVWiringSystemItem;
                blockToKeep.FirstLVWiringSystemItem = null; // This keep the itemChanged event that otherwise will be missed
            }
            else
            {
                newBts = new NetBts(ElectricalComponentFactory.Instance.CreateBtsLink(), currentBlock as FunctionalBlock);
            }

            currentBlock.FirstLVWiringSystemItem = newBts;
        }

        private static void CreateOrReuseSecondBts(IHasSecondLVWiringSystem currentBlock, IHasSecondLVWiringSystem blockToKeep)
        {
            Interconnection newBts;
            if ((blockToKeep != null) && (blockToKeep.SecondLVWiringSystemItem != null) && (blockToKeep.SecondLVWiringSystemItem is NetBts))
            {
                newBts = blockToKeep.SecondLVWiringSystemItem;
                blockToKeep.SecondLVWiringSystemItem = null; // This keep the itemChanged event that otherwise will be missed
            }
            else
            {
                newBts = new NetBts(ElectricalComponentFactory.Instance.CreateBtsLink(), currentBlock as FunctionalBlock);
            }

            currentBlock.SecondLVWiringSystemItem = newBts;
        }

        /// <summary>
        /// Swapping the first wiring system always disconnects the whole block first and then
        /// rebuilds connections through ConnectAll. ConnectAll is empty here, so a subclass must
        /// override it or the block is left unconnected. Any choice other than Cable or Bts
        /// (Busway) removes the item.
        /// </summary>
        public static void ChangeFirstWiringSystemType(IHasFirstLVWiringSystem currentBlock, IHasFirstLVWiringSystem blockToKeep, WiringSystemChoice choice)
        {
            ((FunctionalBlock)currentBlock).DisconnectAll();

            switch (choice)
            {
                case WiringSystemChoice.Cable:
                    CreateOrReuseCable(currentBlock, blockToKeep);

                    break;

                case WiringSystemChoice.Bts:
                case WiringSystemChoice.Busway:
                case WiringSystemChoice.BusDuct:
                    CreateOrReuseBts(currentBlock, blockToKeep);
                    break;

                default:
                    currentBlock.FirstLVWiringSystemItem = null;
                    break;
            }

            ((FunctionalBlock)currentBlock).ConnectAll();
        }

        /// <summary>
        /// Same pattern as ChangeFirstWiringSystemType, applied to the second wiring system.
        /// </summary>
        public static void ChangeSecondWiringSystemType(IHasSecondLVWiringSystem currentBlock, IHasSecondLVWiringSystem blockToKeep, WiringSystemChoice choice)
        {
            ((FunctionalBlock)currentBlock).DisconnectAll();

            switch (choice)
            {
                case WiringSystemChoice.Cable:
                    CreateOrReuseSecondCable(currentBlock, blockToKeep);
                    break;

                case WiringSystemChoice.Bts:
                case WiringSystemChoice.Busway:
                    CreateOrReuseSecondBts(currentBlock, blockToKeep);
                    break;

                default:
                    currentBlock.SecondLVWiringSystemItem = null;
                    break;
            }

            ((FunctionalBlock)currentBlock).ConnectAll();
        }

        /// <summary>
        /// Reuses the other block's breaker when it is one. Unlike the wiring system helpers, this
        /// one does not clear the item in blockToKeep.
        /// </summary>
        protected static void CreateOrReuseFirstLVCircuitBreaker(IHasFirstLVSwitchgear currentBlock, IHasFirstLVSwitchgear blockToKeep)
        {
            Interconnection newCircuitBreaker;
            if ((blockToKeep != null) && (blockToKeep.FirstLVSwitchgearItem != null) && (blockToKeep.FirstLVSwitchgearItem is NetCircuitBreaker))
            {
                newCircuitBreaker = blockToKeep.FirstLVSwitchgearItem;
            }
            else
            {
                newCircuitBreaker = new NetCircuitBreaker(ElectricalComponentFactory.Instance.CreateCircuitBreaker(), currentBlock as FunctionalBlock);
            }

            currentBlock.FirstLVSwitchgearItem = newCircuitBreaker;
        }

        protected static void CreateOrReuseSecondLVCircuitBreaker(IHasSecondLVSwitchgear currentBlock, IHasSecondLVSwitchgear blockToKeep)
        {
            Interconnection newCircuitBreaker;
            if ((blockToKeep != null) && (blockToKeep.SecondLVSwitchgearItem != null) && (blockToKeep.SecondLVSwitchgearItem is NetCircuitBreaker))
            {
                newCircuitBreaker = blockToKeep.SecondLVSwitchgearItem;
            }
            else
            {
                newCircuitBreaker = new NetCircuitBreaker(ElectricalComponentFactory.Instance.CreateCircuitBreaker(), currentBlock as FunctionalBlock);
            }

            currentBlock.SecondLVSwitchgearItem = newCircuitBreaker;
        }

        protected static void CreateOrReuseFirstLVFuse(IHasFirstLVSwitchgear currentBlock, IHasFirstLVSwitchgear blockToKeep)
        {
            Interconnection newFuseCombinationUnit;
            if ((blockToKeep != null) && (blockToKeep.FirstLVSwitchgearItem != null) && (blockToKeep.FirstLVSwitchgearItem is NetFuseCombinationUnit))
            {
                newFuseCombinationUnit = blockToKeep.FirstLVSwitchgearItem;
            }
            else
            {
                newFuseCombinationUnit = new NetFuseCombinationUnit(ElectricalComponentFactory.Instance.CreateFuseCombinationUnit(), currentBlock as FunctionalBlock);
            }

            currentBlock.FirstLVSwitchgearItem = newFuseCombinationUnit;
        }

        protected static void CreateOrReuseSecondLVFuse(IHasSecondLVSwitchgear currentBlock, IHasSecondLVSwitchgear blockToKeep)
        {
            Interconnection newFuseCombinationUnit;
            if ((blockToKeep != null) && (blockToKeep.SecondLVSwitchgearItem != null) && (blockToKeep.SecondLVSwitchgearItem is NetFuseCombinationUnit))
            {
                newFuseCombinationUnit = blockToKeep.SecondLVSwitchgearItem;
            }
            else
            {
                newFuseCombinationUnit = new NetFuseCombinationUnit(ElectricalComponentFactory.Instance.CreateFuseCombinationUnit(), currentBlock as FunctionalBlock);
            }

            currentBlock.SecondLVSwitchgearItem = newFuseCombinationUnit;
        }

        protected static void CreateOrReuseSecondLVSwitch(IHasSecondLVSwitchgear currentBlock, IHasSecondLVSwitchgear blockToKeep)
        {
            Interconnection newSwitch;
            if ((blockToKeep != null) && (blockToKeep.SecondLVSwitchgearItem != null) && (blockToKeep.SecondLVSwitchgearItem is NetSwitch))
            {
                newSwitch = blockToKeep.SecondLVSwitchgearItem;
            }
            else
            {
                newSwitch = new NetSwitch(ElectricalComponentFactory.Instance.CreateSwitch(), currentBlock as FunctionalBlock);
            }

            currentBlock.SecondLVSwitchgearItem = newSwitch;
        }

        /// <summary>
        /// Same disconnect, replace and reconnect pattern for the first switchgear. Any choice
        /// other than a breaker or a fuse (under either of their names) removes the device.
        /// </summary>
        public static void ChangeFirstSwitchgearType(IHasFirstLVSwitchgear currentBlock, IHasFirstLVSwitchgear blockToKeep, SwitchgearChoice choice)
        {
            ((FunctionalBlock)currentBlock).DisconnectAll();

            switch (choice)
            {
                case SwitchgearChoice.CircuitBreaker:
                case SwitchgearChoice.Breaker:
                    CreateOrReuseFirstLVCircuitBreaker(currentBlock, blockToKeep);
                    break;

                case SwitchgearChoice.Fuse:
                case SwitchgearChoice.FuseCombinationUnit:
                case SwitchgearChoice.FuseCombination:
                case SwitchgearChoice.FuseType:
                    CreateOrReuseFirstLVFuse(currentBlock, blockToKeep);
                    break;

                default:
                    currentBlock.FirstLVSwitchgearItem = null;
                    break;
            }

            ((FunctionalBlock)currentBlock).ConnectAll();
        }

        /// <summary>
        /// The second switchgear can also be a plain switch. Any other choice removes the device.
        /// </summary>
        public static void ChangeSecondSwitchgearType(IHasSecondLVSwitchgear currentBlock, IHasSecondLVSwitchgear blockToKeep, SwitchgearChoice choice)
        {
            ((FunctionalBlock)currentBlock).DisconnectAll();

            switch (choice)
            {
                case SwitchgearChoice.CircuitBreaker:
                    CreateOrReuseSecondLVCircuitBreaker(currentBlock, blockToKeep);
                    break;

                case SwitchgearChoice.Fuse:
                case SwitchgearChoice.FuseCombination:
                    CreateOrReuseSecondLVFuse(currentBlock, blockToKeep);
                    break;

                case SwitchgearChoice.Switch:
                    CreateOrReuseSecondLVSwitch(currentBlock, blockToKeep);
                    break;

                default:
                    currentBlock.SecondLVSwitchgearItem = null;
                    break;
            }

            ((FunctionalBlock)currentBlock).ConnectAll();
        }

        /// <summary>
        /// Returns the 1-based occurrence of changingComponent among the components of its own
        /// kind. It is counted in sorted (upstream-first) order, so it can be passed as the
        /// occurrence index of ConvertBlockTypeComponent. Components of other kinds do not advance
        /// the count.
        /// </summary>
        protected static int getLinkPositionInBlock(FunctionalBlock changingBlock, ElectricalComponent changingComponent)
        {
            var positionLink = 1;
            // The order comes from SortedElectricalComponents. A stale cache there gives a wrong
            // position.
            foreach (ElectricalNetworkComponent netElecComponent in changingBlock.SortedElectricalComponents())
            {
                if (netElecComponent.ElectricalComponent == changingComponent)
                {
                    break;
                }

                if (changingComponent is Cable && netElecComponent.ElectricalNetworkComponentType ==
                        ElectricalNetworkComponentTypeEnumeration.NetCable)
                {
                    positionLink++;
                }

                if (changingComponent is Bts && netElecComponent.ElectricalNetworkComponentType ==
                        ElectricalNetworkComponentTypeEnumeration.NetBts)
                {
                    positionLink++;
                }

                if (changingComponent is CircuitBreaker && netElecComponent.ElectricalNetworkComponentType ==
                        ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                {
                    positionLink++;
                }

                if (changingComponent is FuseCombinationUnit && netElecComponent.ElectricalNetworkComponentType ==
                        ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                {
                    positionLink++;
                }
            }

            // In these block type names, "CB" already appears once before "Mvlv", and no component
            // in the block is counted for it. The extra step makes the position match the name.
            // Example: the first LV breaker in MTSourceCBMvlvTransformerCableCBSourceBlockType is
            // the second "CB" in the name.
            if (changingBlock.BlockType.ToString().Contains("CBMvlv") && changingComponent is CircuitBreaker)
            {
                positionLink++;
            }

            // In the same way, "MVCable" puts a "Cable" in the name that is not counted among the
            // LV cables. LV cables therefore shift one occurrence to the right.
            if (changingBlock.BlockType.ToString().Contains("MVCable") && changingComponent is Cable)
            {
                positionLink++;
            }

            return positionLink;
        }

        public virtual void ComputeNonPastedProperties()
        {
        }

        public virtual void ComputeNonPastedProperties(object obj)
        {
        }

        #endregion
    }
}
