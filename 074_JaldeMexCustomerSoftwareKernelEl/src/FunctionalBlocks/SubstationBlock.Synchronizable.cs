using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    /// <summary>
    /// This represents a Substation block type.
    /// </summary>
    public partial class SubstationBlock : ISynchronizedFunctionalBlock
    {
        #region ISynchronizedFunctionalBlock Members

        /// <summary>
        /// find synchronized other same electrical components.
        /// </summary>
        /// <param name="theISynchronizedElectricalComponent">the interface type.</param>
        /// <returns>Return a synchronizedElectricalComponent.</returns>
        Collection<ISynchronizedElectricalComponent> ISynchronizedFunctionalBlock.FindSynchronizedOtherSameElectricalComponents(ISynchronizedElectricalComponent theISynchronizedElectricalComponent)
        {
            Collection<ISynchronizedElectricalComponent> listSynchronizedComponent = new Collection<ISynchronizedElectricalComponent>();

            // Matches components of the same runtime type sitting at the same index in another
            // synchronized block; this block itself and the same id are excluded.
            foreach (ISynchronizedFunctionalBlock itemSynchronizedFunctionalBlock in this.ParentManager.SynchronizedFunctionalBlocks)
            {
                foreach (var item in itemSynchronizedFunctionalBlock.SynchronizedElectricalComponents)
                {
                    if (theISynchronizedElectricalComponent.Id != item.Id &&
                        item.GetType() == theISynchronizedElectricalComponent.GetType() &&
                        itemSynchronizedFunctionalBlock != this &&
                        itemSynchronizedFunctionalBlock.SynchronizedElectricalComponents.IndexOf(item) == this.SynchronizedElectricalComponents.IndexOf(theISynchronizedElectricalComponent))
                    {
                        listSynchronizedComponent.Add(item);
                    }
                }
            }
            return listSynchronizedComponent;
        }

        #endregion

        #region IElectricalDevicesBearer Members

        /// <summary>
        /// Set no protection for secondary switchgears.
        /// </summary>
        public override void SetNoprotectionForSecondarySwitchgear()
        {
            // The "No_Protection" choice is removed from the second switchgear's change choices by
            // keeping only the breaker and fuse entries that are present; the current value is
            // kept.
            if (((IHasSecondLVSwitchgear)this).SecondLVSwitchgearItem != null)
            {
                if (((IHasSecondLVSwitchgear)this).SecondLVSwitchgearItem.ElectricalNetworkComponentType ==
                    ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                {
                    NetCircuitBreaker netCircuitBreaker = ((IHasSecondLVSwitchgear)this).SecondLVSwitchgearItem as NetCircuitBreaker;
                    if (netCircuitBreaker != null)
                    {
                        // Nothing changes unless No_Protection (None, as 071's lists offer it) is currently offered.
                        if (netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                        SwitchgearChoice.No_Protection.ToString()) || netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                        {
                            string currentNetCircuitBreakerChoice = netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> valueListKeys = new List<string>();

                            if (netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            SwitchgearChoice.CircuitBreaker.ToString()))
                            {
                                valueListKeys.Add(SwitchgearChoice.CircuitBreaker.ToString());
                            }
                            if (netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            SwitchgearChoice.Fuse.ToString()))
                            {
                                valueListKeys.Add(SwitchgearChoice.Fuse.ToString());
                            }

                            // Update
                            netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valueListKeys, currentNetCircuitBreakerChoice);
                        }
                    }
                }
                if (((IHasSecondLVSwitchgear)this).SecondLVSwitchgearItem.ElectricalNetworkComponentType ==
                    ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                {
                    NetFuseCombinationUnit netFuseCombinationUnit = ((IHasSecondLVSwitchgear)this).SecondLVSwitchgearItem as NetFuseCombinationUnit;
                    if (netFuseCombinationUnit != null)
                    {
                        if (netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                        SwitchgearChoice.No_Protection.ToString()) || netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                        {
                            string currentNetFuseCombinationUnitChoice = netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> valueListKeys = new List<string>();

                            if (netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            SwitchgearChoice.CircuitBreaker.ToString()))
                            {
                                valueListKeys.Add(SwitchgearChoice.CircuitBreaker.ToString());
                            }
                            if (netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            SwitchgearChoice.Fuse.ToString()))
                            {
                                valueListKeys.Add(SwitchgearChoice.Fuse.ToString());
                            }

                            // Update
                            netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valueListKeys, currentNetFuseCombinationUnitChoice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set direct link for secondary cable or bts.
        /// </summary>
        public override void SetDirectLinkForSecondaryCableOrBts()
        {
            // The "Link" choice is removed from the second wiring system's change choices the same
            // way, keeping only Cable and Bts where present.
            if (((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem != null)
            {
                if (((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem.ElectricalNetworkComponentType ==
                    ElectricalNetworkComponentTypeEnumeration.NetCable)
                {
                    NetCable netCable = ((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem as NetCable;
                    if (netCable != null)
                    {
                        // Nothing changes unless Link is currently offered.
                        if (netCable.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                        WiringSystemChoice.Link.ToString()))
                        {
                            string currentNetCableChoice = netCable.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> valueListKeys = new List<string>();

                            if (netCable.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            WiringSystemChoice.Cable.ToString()))
                            {
                                valueListKeys.Add(WiringSystemChoice.Cable.ToString());
                            }
                            if (netCable.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            WiringSystemChoice.Bts.ToString()))
                            {
                                valueListKeys.Add(WiringSystemChoice.Bts.ToString());
                            }

                            // Update
                            netCable.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valueListKeys, currentNetCableChoice);
                        }
                    }
                }
                if (((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem.ElectricalNetworkComponentType ==
                    ElectricalNetworkComponentTypeEnumeration.NetBts)
                {
                    NetBts netBts = ((IHasSecondLVWiringSystem)this).SecondLVWiringSystemItem as NetBts;
                    if (netBts != null)
                    {
                        if (netBts.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                        WiringSystemChoice.Link.ToString()))
                        {
                            string currentNetBtsChoice = netBts.ElectricalComponent.ComponentChangeChoice.Value;
                            List<string> valueListKeys = new List<string>();

                            if (netBts.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            WiringSystemChoice.Cable.ToString()))
                            {
                                valueListKeys.Add(WiringSystemChoice.Cable.ToString());
                            }
                            if (netBts.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(
                            WiringSystemChoice.Bts.ToString()))
                            {
                                valueListKeys.Add(WiringSystemChoice.Bts.ToString());
                            }

                            // Update
                            netBts.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(valueListKeys, currentNetBtsChoice);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
