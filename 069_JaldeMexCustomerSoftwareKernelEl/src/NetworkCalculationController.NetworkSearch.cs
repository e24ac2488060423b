using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        private bool InitFuseCombinationUnitWhishes(CalculationComponent calculationComponentToInit)
        {
            IWiringSystem downstreamWiringSystemProtectedByFCU = FindDownStreamProtectedWiringSystem((CalculationFuseCombinationUnit)calculationComponentToInit);
            NetLVSwitchboard upstreamConnectedLVBusbar = FindConnectedBusbar((CalculationFuseCombinationUnit)calculationComponentToInit);
            BtsSolution upstreamDirectConnectedBtsSolution = FindDirectUpstreamConnectedBtsSolution((CalculationFuseCombinationUnit)calculationComponentToInit);
            FuseCombinationUnit myFcu = calculationComponentToInit.DesignElectricalNetworkComponent.ElectricalComponent as FuseCombinationUnit;
            List<ProtectionSolutionForFiliation> upstreamConnectedProtections = null;
            // Upstream protections are only gathered when filiation is asked; otherwise null is
            // passed on. The list is sorted by descending IkMax, so the protection with the
            // highest maximum short-circuit current comes first.
            if (myFcu.IsFiliationAsked.Value)
            {
                upstreamConnectedProtections = ReadUpstreamConnectedProtections((CalculationFuseCombinationUnit)calculationComponentToInit).Values.ToList();
                upstreamConnectedProtections = upstreamConnectedProtections.OrderByDescending(x => x.IkMax).ToList();
            }

            bool isFcuFeedByUnpluggedGenSet = false;
            bool isFcuFeedByDirectPluggedGenSet = false;
            bool isFcuFeedBySeasource = false;
            bool isFcuFeedByNormalShunt = false;
            // Never set in this method, so CreateSizingWishes always receives false here.
            bool isDirectConnectedToEnclosure = false;
            // The feed kind depends on which side the busbar is on. A busbar on the IN terminal
            // means a direct-plugged generator set or a normal shunt; failing that, a busbar on
            // the OUT terminal means an unplugged generator set or a sea source. With no busbar on
            // either side, all four flags stay false.
            NetBusbar connectedBusbar = ElectricalNetwork.GetOppositeComponent(calculationComponentToInit.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.IN)) as NetBusbar;

            if (connectedBusbar != null)
            {
                if (connectedBusbar.IsSEASourceBusbar())
                    isFcuFeedByDirectPluggedGenSet = true;
                else
                    isFcuFeedByNormalShunt = true;
            }
            else
            {
                connectedBusbar = ElectricalNetwork.GetOppositeComponent(calculationComponentToInit.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.OUT)) as NetBusbar;

                if (connectedBusbar != null)
                {
                    if (connectedBusbar.IsSEASourceBusbar())
                        isFcuFeedByUnpluggedGenSet = true;
                    else
                        isFcuFeedBySeasource = true;
                }
            }

            MotorStarterSizingWishes mySSW = null;
            // Motor starter wishes are only built when the unit belongs to a MotorLoadBlock;
            // otherwise null is passed.
            MotorLoadBlock irMotorFB = calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock as MotorLoadBlock;

            if (irMotorFB != null)
            {
                mySSW = MotorLoadBlock.CreateWishesFromFunctionalBlock(irMotorFB);
            }
            bool isProtectedByRcd = ((CalculationProtection)calculationComponentToInit).IsComponentProtectedByUpstreamRcds();

            return (((CalculationFuseCombinationUnit)calculationComponentToInit).CreateSizingWishes(
                    downstreamWiringSystemProtectedByFCU,
                    isFcuFeedByUnpluggedGenSet,
                    isFcuFeedByDirectPluggedGenSet,
                    isFcuFeedBySeasource,
                    isFcuFeedByNormalShunt,
                    isDirectConnectedToEnclosure,
                    upstreamConnectedLVBusbar,
                    upstreamDirectConnectedBtsSolution,
                    upstreamConnectedProtections,
                    Functionnalities.TestFiliation,
                    isProtectedByRcd,
                   electricalNetwork.ElectricalDistributionSolutionItem.CablesNeutralPhaseCsaRequested.Value == NeutralPhaseRatioEnum.Half.ToString(),
                    mySSW));
        }

        private bool InitBtsWishes(CalculationComponent calculationComponentToInit)
        {
            var calculationComponentBts = (CalculationBts)calculationComponentToInit;
            // The BTS, drive, cable and surge arrester initialisers share FindComponentProtection,
            // so the protection they receive may be null.
            CalculationProtection upStreamProtection = FindComponentProtection(calculationComponentToInit);
            return (calculationComponentBts.CreateSizingWishes(upStreamProtection, calculationComponentBts.SizingCoordinatedWithBTS));
        }

        private bool InitVariableSpeedDriveWishes(CalculationComponent calculationComponentToInit)
        {
            var calculationComponentVariableSpeedDrive = (CalculationVariableSpeedDrive)calculationComponentToInit;
            CalculationProtection upStreamProtection = FindComponentProtection(calculationComponentToInit);
            return (calculationComponentVariableSpeedDrive.CreateSizingWishes(upStreamProtection));
        }

        private bool InitCableWhishes(CalculationComponent calculationComponentToInit)
        {
            var calculationComponentCable = (CalculationCable)calculationComponentToInit;
            CalculationProtection upStreamProtection = FindComponentProtection(calculationComponentToInit);

            // Defaults used when the cable is not in a source block with a transformer and a
            // recognised medium-voltage switchgear: no transformer power, cast resin insulation,
            // an empty protection type and a protection time of 200.
            var func3PESizingStruct = new Method3PESizingStruct()
            {
                PowerTransformerPower = 0.0,
                PowerTransformerInsulation = MvLvPowerTransformerInsulation.CastResin,
                ProtectionHTTypeOf = "",
                ProtectionHTTime = 200.0
            };

            var source = calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            if (source != null)
            {
                var transformer = source.TransformerItem as NetPowerTransformer;
                var switchgear = source.FirstSwitchgearItem as NetMVSwitchgear;
                if (transformer != null && switchgear != null)
                {
                    // Sr is divided by 1000 and multiplied by the number of synchronized blocks.
                    // For example, Sr 630000 with two synchronized blocks gives 630 * 2 = 1260.
                    func3PESizingStruct.PowerTransformerPower = transformer.ElectricalComponent.Sr.Value / 1000 * source.ParentManager.SynchronizedFunctionalBlocks.Count;
                    func3PESizingStruct.PowerTransformerInsulation = getPowerTransformerInsulation(transformer);
                    string mvTypeOf = switchgear.ElectricalComponent.ProtectionMVTypeOf.Value;
                    // A switchgear whose type is "FuseCombinationUnit" maps to "Fuse"; any other
                    // value, null included, maps to "CircuitBreaker".
                    if (mvTypeOf != null && mvTypeOf == "FuseCombinationUnit")
                        func3PESizingStruct.ProtectionHTTypeOf = "Fuse";
                    else
                        func3PESizingStruct.ProtectionHTTypeOf = "CircuitBreaker";

                    func3PESizingStruct.ProtectionHTTime = switchgear.ElectricalComponent.ProtectionMVTime.Value;
                }
                // Checked after the switchgear case, so when FirstSwitchgearItem is a
                // NetMVProtection its values overwrite those set above.
                var distritrans = source.FirstSwitchgearItem as NetMVProtection;
                if (transformer != null && distritrans != null)
                {
                    func3PESizingStruct.PowerTransformerPower = transformer.ElectricalComponent.Sr.Value / 1000 * source.ParentManager.SynchronizedFunctionalBlocks.Count;
                    func3PESizingStruct.PowerTransformerInsulation = getPowerTransformerInsulation(transformer);
                    string typeOf2 = distritrans.ElectricalComponent.ProtectionMVTypeOf.Value;
                    // Here only the exact value "Fuse" maps to "Fuse"; anything else, null
                    // included, maps to "CircuitBreaker".
                    if (typeOf2 != null && typeOf2 == "Fuse")
                        func3PESizingStruct.ProtectionHTTypeOf = "Fuse";
                    else
                        func3PESizingStruct.ProtectionHTTypeOf = "CircuitBreaker";

                    func3PESizingStruct.ProtectionHTTime = distritrans.ElectricalComponent.ProtectionMVTime.Value;
                }
            }
            return (calculationComponentCable.CreateSizingWishes(upStreamProtection, electricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value, func3PESizingStruct));
        }

        private bool InitSPDWishes(CalculationComponent calculationComponentToInit)
        {
            var calculationComponentSurgeArrester = (CalculationSurgeArrester)calculationComponentToInit;
            CalculationProtection upStreamProtection = FindComponentProtection(calculationComponentToInit);
            return (calculationComponentSurgeArrester.CreateSizingWishes(upStreamProtection));
        }

        /// <summary>
        /// Recherche du mode de refroidissement du transfo pour le pouvoir de coupure HT
        /// </summary>
        private static MvLvPowerTransformerInsulation getPowerTransformerInsulation(NetPowerTransformer netPowerTransformer)
        {
            // Unrecognised insulation names fall back to CastResin, the same value as the sizing
            // default.
            if (netPowerTransformer.ElectricalComponent.Insulation.Value == "CastResin")
            {
                return MvLvPowerTransformerInsulation.CastResin;
            }
            if (netPowerTransformer.ElectricalComponent.Insulation.Value == "MineralOil")
            {
                return MvLvPowerTransformerInsulation.MineralOil;
            }
            if (netPowerTransformer.ElectricalComponent.Insulation.Value == "VegetalOil")
            {
                return MvLvPowerTransformerInsulation.VegetalOil;
            }
            return MvLvPowerTransformerInsulation.CastResin;
        }

        //Find Connected Busbar
        private static NetLVSwitchboard FindConnectedBusbar(CalculationComponent calculationComponent)
        {
            // Downstream connections are checked before upstream ones, so a busbar on the
            // downstream side wins. The result is null when the busbar's box is not a
            // NetLVSwitchboard.
            foreach (CalculationConnexion calculationConnexion in calculationComponent.DownstreamConnectionDictionary.Values)
            {
                if (calculationConnexion.DownstreamConnectedComponent is CalculationBusbar)
                {
                    NetBusbar connectedBusbar = calculationConnexion.DownstreamConnectedComponent.DesignElectricalNetworkComponent as NetBusbar;
                    if (connectedBusbar != null)
                    {
                        return connectedBusbar.BoxComponent as NetLVSwitchboard;
                    }
                }
            }
            foreach (CalculationConnexion calculationConnexion in calculationComponent.UpstreamConnectionDictionary.Values)
            {
                if (calculationConnexion.UpstreamConnectedComponent is CalculationBusbar)
                {
                    NetBusbar connectedBusbar = calculationConnexion.UpstreamConnectedComponent.DesignElectricalNetworkComponent as NetBusbar;
                    if (connectedBusbar != null)
                    {
                        return connectedBusbar.BoxComponent as NetLVSwitchboard;
                    }
                }
            }
            return null;
        }

        //Find Upstream Bts
        private static BtsSolution FindDirectUpstreamConnectedBtsSolution(CalculationComponent calculationComponent)
        {
            BtsSolution btsSolution = null;
            // Only the first upstream BTS that gives an answer is used. A fixed-sizing BTS gives
            // its current design solution and ends the search, even if that is null. Otherwise the
            // sizing result's solution is used when one exists; a BTS with no sizing result yet is
            // skipped.
            foreach (var calculationConnexion in calculationComponent.UpstreamConnectionDictionary.Values)
            {
                var calculationComponent2 = calculationConnexion.UpstreamConnectedComponent as CalculationBts;
                if (calculationComponent2 != null)
                {
                    if (calculationComponent2.IsFixedSizing)
                    {
                        var netBts = calculationConnexion.UpstreamConnectedComponent.DesignElectricalNetworkComponent as INetBts;
                        if (netBts == null)
                            break;
                        btsSolution = netBts.BtsCurrentSolution;
                        break;
                    }

                    if (calculationComponent2.SizingController != null && calculationComponent2.SizingController.ComponentSizingResult != null)
                    {
                        btsSolution = calculationComponent2.SizingController.ComponentSizingResult.CurrentSolution as BtsSolution;
                        break;
                    }
                }
            }
            return btsSolution;
        }

        //Look for direct upstream UPS 
        private static NetUps FindDirectUpstreamConnectedUps(CalculationComponent calculationComponent)
        {
            foreach (CalculationConnexion calculationConnexion in calculationComponent.UpstreamConnectionDictionary.Values)
            {
                if (calculationConnexion.UpstreamConnectedComponent is CalculationUps)
                    return calculationConnexion.UpstreamConnectedComponent.DesignElectricalNetworkComponent as NetUps;
            }
            return null;
        }

        private static NetUps FindDownstreamUpsForProtectionCoordination(CalculationComponent calculationComponent)
        {
            // Only the pattern component, then cable, then UPS through the OUT terminals is
            // recognised; any other layout returns null.
            var downstreamComponent = ElectricalNetwork.GetOppositeComponent(calculationComponent.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.OUT));

            if (downstreamComponent is NetCable)
            {
                var opposite = ElectricalNetwork.GetOppositeComponent(downstreamComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.OUT));
                if (opposite is NetUps)
                {
                    return opposite as NetUps;
                }
            }
            return null;
        }

        private CalculationProtection FindComponentProtection(CalculationComponent cp)
        {
            CalculationProtection result = null;
            if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SubstationBlock)
            {
                if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType.ToString().Contains("BTSource"))
                {              
                    int iBTSource = 0;
                    // Position in the block's sorted component list picks the search direction:
                    // the component at index 1 takes the protection directly downstream of it, the
                    // one at index 3 takes the nearest protection upstream, and any other position
                    // gets null.
                    if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents().IndexOf(cp.DesignElectricalNetworkComponent) == 1 + iBTSource)
                    {
                        result = FindDownstreamProtection(cp);
                    }
                    else if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents().IndexOf(cp.DesignElectricalNetworkComponent) == 3 + iBTSource)
                    {
                        CalculationComponent upstreamComponent = cp;
                        // Follows only the first upstream connection at each step, so on a
                        // branching path the other branches are never searched. The walk stops at
                        // the first CalculationProtection, or yields null when a component has no
                        // upstream connection.
                        while (upstreamComponent != null && !(upstreamComponent is CalculationProtection))
                        {
                            CalculationConnexion calculationConnexion = upstreamComponent.UpstreamConnectionDictionary.Values.FirstOrDefault();
                            if (calculationConnexion == null)
                            {
                                upstreamComponent = null;
                                break;
                            }
                            upstreamComponent = calculationConnexion.UpstreamConnectedComponent;
                        }
                        result = upstreamComponent as CalculationProtection;
                    }
                }
                else
                {
                    int i = 0;
                    if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType.ToString().Contains("MVCable"))
                    {
                        i += 1;
                    }
                    // The same positional rule as for the low-voltage source blocks, shifted by
                    // one when the block type name contains "MVCable": index 3 (or 4) looks
                    // downstream, index 5 (or 6) walks upstream, and every other position gets
                    // null.
                    if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents().IndexOf(cp.DesignElectricalNetworkComponent) == 3 + i)
                    {
                        result = FindDownstreamProtection(cp);
                    }
                    else if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents().IndexOf(cp.DesignElectricalNetworkComponent) == 5 + i)
                    {
                        CalculationComponent upstreamComponent = cp;
                        while (upstreamComponent != null && !(upstreamComponent is CalculationProtection))
                        {
                            CalculationConnexion calculationConnexion = upstreamComponent.UpstreamConnectionDictionary.Values.FirstOrDefault();
                            if (calculationConnexion == null)
                            {
                                upstreamComponent = null;
                                break;
                            }
                            upstreamComponent = calculationConnexion.UpstreamConnectedComponent;
                        }
                        result = upstreamComponent as CalculationProtection;
                    }
                }
            }
            else if (cp.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock)
            {
                result = FindDownstreamProtection(cp);
            }
            else
            {
                // The shared list is cleared before every search, so its content is valid only
                // until the next call; FindCalculationProtection only adds to it.
                _listNoProtectionComponent.Clear();
                FindCalculationProtection(cp);

                if (_listNoProtectionComponent.Count == 0)
                {
                    result = null;
                }
                else if (_listNoProtectionComponent.Count == 1)
                {
                    result = _listNoProtectionComponent[0] as CalculationProtection;
                }
                else
                {
                    // Several candidate protections were found upstream: the one whose Switchgear
                    // has the largest ISizePhaseUser wins. Candidates that are not Switchgear are
                    // skipped, and if none beats 0 the first candidate (position 0) is returned.
                    double maxSwitchgearCurrent = 0;
                    int maxSwitchGearPosition = 0;
                    for (int i = 0; i < _listNoProtectionComponent.Count; i++)
                    {
                        if (_listNoProtectionComponent[i].DesignElectricalNetworkComponent.ElectricalComponent is Switchgear)
                        {
                            var sw = _listNoProtectionComponent[i].DesignElectricalNetworkComponent.ElectricalComponent as Switchgear;
                            if (sw.ISizePhaseUser.Value > maxSwitchgearCurrent)
                            {
                                maxSwitchgearCurrent = sw.ISizePhaseUser.Value;
                                maxSwitchGearPosition = i;
                            }
                        }
                    }
                    result = _listNoProtectionComponent[maxSwitchGearPosition] as CalculationProtection;
                }
            }
            return result;
        }

        private void FindCalculationProtection(CalculationComponent calculationComponent)
        {
            if (calculationComponent != null)
            {
                // A protection whose change choice is Switch does not count as a protection here:
                // the search passes through it to its upstream side. Plain switches and
                // non-protection components are crossed the same way, and only a real protection
                // stops the walk and is recorded, so one call can record several protections, one
                // per upstream branch.
                if ((calculationComponent is CalculationProtection)
                    && (calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value != null
                    && calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.Switch.ToString()))
                {
                    foreach (CalculationConnexion calculationConnexion in calculationComponent.UpstreamConnectionDictionary.Values)
                    {
                        FindCalculationProtection(calculationConnexion.UpstreamConnectedComponent);
                    }
                } else if (calculationComponent is CalculationSwitch || !(calculationComponent is CalculationProtection))
                {
                    foreach (CalculationConnexion calculationConnexion in calculationComponent.UpstreamConnectionDictionary.Values)
                    {
                        FindCalculationProtection(calculationConnexion.UpstreamConnectedComponent);
                    }
                }
                else
                {
                    _listNoProtectionComponent.Add(calculationComponent);
                    return;
                }
            }
        }

        private static CalculationProtection FindDownstreamProtection(CalculationComponent cp)
        {
            // Returns the first downstream protection in dictionary enumeration order, or null
            // when there is none.
            foreach (CalculationConnexion calculationConnexion in cp.DownstreamConnectionDictionary.Values)
            {
                if (calculationConnexion.DownstreamConnectedComponent is CalculationProtection)
                {
                    return (CalculationProtection)calculationConnexion.DownstreamConnectedComponent;
                }
            }
            return null;
        }

        private static IWiringSystem FindDownStreamProtectedWiringSystem(CalculationComponent calculationComponent)
        {
            // Returns the first downstream component whose electrical component is a wiring
            // system, or null when there is none.
            foreach (CalculationConnexion calculationConnexion in calculationComponent.DownstreamConnectionDictionary.Values)
            {
                if (calculationConnexion.DownstreamConnectedComponent.DesignElectricalNetworkComponent.ElectricalComponent is IWiringSystem)
                {
                    return (IWiringSystem)calculationConnexion.DownstreamConnectedComponent.DesignElectricalNetworkComponent.ElectricalComponent;
                }
            }
            return null;
        }

        private static bool TestIfComponentIsTerminalCircuit(CalculationComponent myComponentCalculation)
        {
            var nextDistributionFromComponent = Propagate.GetFirstDownstreamDistribution(myComponentCalculation.DesignElectricalNetworkComponent);
            //No downstream so it is terminal
            if (nextDistributionFromComponent.ElectricalNetworkComponentDictionary.Count > 0) return false;
            return true;
        }

        private static IBreakProtection FindUpstreamBreakProtectionComponent(CalculationComponent myCalculationComponent, IBreakProtection myLastFoundUpstreamIBreakProtection)
        {
            // Walks along a path keeping the last breaking protection seen. Ghost components are
            // passed over without replacing it, and a component with a change choice set ends the
            // search at once with the current value.
            if (myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent is IBreakProtection)
            {
                if (!myCalculationComponent.IsGhost)
                {
                    myLastFoundUpstreamIBreakProtection = myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent as IBreakProtection;
                }
                if (myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value != null)
                {
                    return myLastFoundUpstreamIBreakProtection;
                }
            }
            else if (myCalculationComponent is CalculationBusbar)
            {
                myLastFoundUpstreamIBreakProtection = null;
            }
            return myLastFoundUpstreamIBreakProtection;

        }
    }

}
