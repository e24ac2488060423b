using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using System.Collections.Concurrent;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Control of what is happening with the network components during a calculation
    /// </summary>
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        #region methods

        /// <summary>
        /// Read the upstream connected protections.
        /// </summary>
        /// <param name="theCalculationComponent">The calculation component.</param>
        /// <returns></returns>
        public static Dictionary<CalculationProtection, ProtectionSolutionForFiliation> ReadUpstreamConnectedProtections(CalculationComponent theCalculationComponent)
        {
            // Keyed by protection, so a protection reached through several exploitation modes
            // appears once, with the first mode's values.
            Dictionary<CalculationProtection, ProtectionSolutionForFiliation> toReturn = new Dictionary<CalculationProtection, ProtectionSolutionForFiliation>();

            foreach (ExploitationComponentCalculation exploitationComponentCalculation in theCalculationComponent.ExploitationComponentCalculationDictionary.Values)
            {
                foreach (CalculationProtection calculationProtectionForFiliation in exploitationComponentCalculation.UpstreamCalculationProtectionListForFiliation)
                {
                    double Iksc;
                    ProtectionSolutionForFiliation protectionSolutionForFiliation =new ProtectionSolutionForFiliation();
                    
                    //Looking for protections connected to source block
                    int numberOfUpstreamSourceBlock = 0;
                    // Walks two levels up through input terminals to find a source block; break
                    // leaves only the inner loop, so a later terminal can overwrite the count.
                    foreach (var upstreamTerminal in theCalculationComponent.DesignElectricalNetworkComponent.AllTerminals.Values.Select(x => x).Where(y => y.Type == TerminalType.Input))
                    {
                        if (upstreamTerminal.ConnectedConnection != null)
                        {
                            foreach (var secondUpstreamTerminal in upstreamTerminal.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock.AllTerminals.Values.Select(x => x).Where(y => y.Type == TerminalType.Input))
                            {
                                if (secondUpstreamTerminal.ConnectedConnection != null && secondUpstreamTerminal.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock is SourceBlock)
                                {
                                    SourceBlock theSourceBlock = secondUpstreamTerminal.ConnectedConnection.OutputTerminal.OwnerFunctionalBlock as SourceBlock;
                                    if (theSourceBlock != null)
                                    {
                                        numberOfUpstreamSourceBlock = theSourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count;
                                        break;
                                    }
                                    
                                }
                                
                            }
                        }
                    }
                    // More than one synchronized block under the source's manager means the source
                    // is shared.
                    if (numberOfUpstreamSourceBlock > 1)
                    {
                        protectionSolutionForFiliation.IsFromMutualizedSourceBlock = true;
                    }
                    else
                    {
                        protectionSolutionForFiliation.IsFromMutualizedSourceBlock = false;
                    }
                    protectionSolutionForFiliation.IsProtectionAboveLvTransformer = exploitationComponentCalculation.HasAnLvTransformerBetweenUpstreamProtectionAndMe;
                    protectionSolutionForFiliation.SolutionSwitchgear = (SwitchgearSolution)calculationProtectionForFiliation.ComponentSizingResult.CurrentSolution;
                    // Starts at 0, so when no connexion has a short-circuit set the IkMax stays 0,
                    // and NaN results never pass the comparison.
                    Iksc = 0;
                    foreach (var upstreamConnexion in calculationProtectionForFiliation.UpstreamConnectionDictionary.Values)
                    {
                        // Assumes every upstream connexion has an entry for this exploitation
                        // mode, otherwise the indexer throws.
                        ExploitationCalculationConnexion exploitationCalculationConnexionForExploitationModeId = upstreamConnexion.ExploitationCalculationConnexionDictionary[exploitationComponentCalculation.ExploitationModeId];
                        if (exploitationCalculationConnexionForExploitationModeId.ShortCircuitSetValue == null)
                            continue;

                        double current = double.NaN;
                        exploitationCalculationConnexionForExploitationModeId.ShortCircuitSetValue.IkMax(theCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum, out current);
                        if (current > Iksc)
                        {
                            Iksc = current;
                        }
                    }
                    protectionSolutionForFiliation.IkMax = Iksc;

                    // A repeat with a different switchgear id throws. The existing entry's
                    // SolutionSwitchgear is read without a null test.
                    if (!toReturn.ContainsKey(calculationProtectionForFiliation))
                        toReturn.Add(calculationProtectionForFiliation, protectionSolutionForFiliation);
                    else
                        if (protectionSolutionForFiliation.SolutionSwitchgear != null && protectionSolutionForFiliation.SolutionSwitchgear.Id != toReturn[calculationProtectionForFiliation].SolutionSwitchgear.Id)
                        {
                            //Cannot appear for now
                            throw new NotSupportedException();
                        }
                }
            }
            return toReturn;
        }

       
        #endregion

        #region protected methods

        /// <summary>
        /// Sets the curves of MV protections that have an offer and are connected to a power
        /// source, using LV and MV short-circuit thresholds taken from the first LV and first
        /// switchgear items of their source block. Returns false if any setting failed.
        /// </summary>
        private bool ApplyCurveSettingToMVProtections()
        {
            bool success = true;

            foreach (CalculationComponent calculationComponentMV in networkComponentCalculationDictionary.Values)
            {
                CalculationMVProtection calculationMv = calculationComponentMV as CalculationMVProtection;
                if (calculationMv == null) continue;
                if (!calculationMv.ConnectedToPowerSource) continue;
                if (!calculationMv.OfferFound) continue;
                
                // for 410.3 BI selectivity
                SourceBlock source = calculationMv.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
                // Both thresholds stay at negative infinity when the first LV wiring item has no
                // calculation, and are passed on like that to the curve setting.
                double iKsc_LV_at_pos_20_times_sn_plus_load_min = double.NegativeInfinity;
                double iKsc_LV_at_pos_20_times_sn_plus_load_max = double.NegativeInfinity;

                // The indexer runs before the null test, so a missing FirstLVWiringSystemItem id
                // fails here instead of skipping the block; the null test only covers a null value
                // stored under that id.
                CalculationComponent firstlvswitchgearCalculationFor410Equation = this.networkComponentCalculationDictionary[source.FirstLVWiringSystemItem.Id];
                if (firstlvswitchgearCalculationFor410Equation != null)
                {
                    CalculationConnexion calculationConnexion = firstlvswitchgearCalculationFor410Equation.DownstreamConnectionDictionary.Values.First();
                    double iksc_LV_plus_load_min_at_pos_20 = source.CalculateLVToMVShortCircuit(true);
                    double iksc_LV_plus_load_max_at_pos_20 = source.CalculateLVToMVShortCircuit(false);
                    // Both ratios divide downstream minimum currents by the LV-to-MV short-circuit
                    // current at position 20; the maximum-load current pairs with Ik1Min and the
                    // minimum-load current with Ik2Min.
                    double selectivityDownstreamProtectionQtyMin = calculationConnexion.MaxShortCircuits.Ik1Min / iksc_LV_plus_load_max_at_pos_20;
                    double selectivityDownstreamProtectionQtyMax = calculationConnexion.MaxShortCircuits.Ik2Min / iksc_LV_plus_load_min_at_pos_20;
                    // A zero Ik1Min ratio means no usable single-phase value, so the Ik2Min ratio
                    // is used alone; otherwise the smaller, more demanding ratio wins. Example:
                    // 12.5 and 9.0 give 9.0; 0.0 and 9.0 also give 9.0.
                    double selectivityDownstreamProtectionQty = (selectivityDownstreamProtectionQtyMin == 0.0)
                                                              ? selectivityDownstreamProtectionQtyMax
                                                              : Math.Min(selectivityDownstreamProtectionQtyMin, selectivityDownstreamProtectionQtyMax);

                    iKsc_LV_at_pos_20_times_sn_plus_load_min = selectivityDownstreamProtectionQty;
                    iKsc_LV_at_pos_20_times_sn_plus_load_max = selectivityDownstreamProtectionQty;
                    // Only the min threshold gets the 0.8 margin; the max keeps the raw ratio and
                    // is what is shown as IkLVMin. Example: a ratio of 9.0 gives 7.2 for the
                    // setting and 9.0 for display.
                    iKsc_LV_at_pos_20_times_sn_plus_load_min *= 0.8;
                }

                // Stays at negative infinity when the first switchgear item has no calculation;
                // the MV solution's displayed currents are then left unchanged too.
                double iKsc_at_pos_1_times_sn_plus_load_min = double.NegativeInfinity;
                CalculationComponent firstswitchgearCalculationFor410Equation = this.networkComponentCalculationDictionary[source.FirstSwitchgearItem.Id];
                if(firstswitchgearCalculationFor410Equation != null)
                {
                    CalculationConnexion calculationConnexion = firstswitchgearCalculationFor410Equation.DownstreamConnectionDictionary.Values.First();
                    // Ik2Min with a 0.8 margin, e.g. 4000 A gives 3200 A.
                    iKsc_at_pos_1_times_sn_plus_load_min = calculationConnexion.MaxShortCircuits.Ik2Min * 0.8;
                    MVProtectionSolution protectionSolutionMV = calculationMv.ComponentSizingResult.CurrentSolution as MVProtectionSolution;
                    if (protectionSolutionMV != null)
                    {
                        // Phase-to-neutral polarities use the single-phase minimum and
                        // phase-to-phase or three-phase ones the two-phase minimum; any other
                        // polarity leaves IkMVMin unchanged. Dividing by 1000 and rounding to two
                        // places gives kA, e.g. 12345 A becomes 12.35.
                        if (calculationComponentMV.DefaultSizingPolarity == PolarityEnumeration.L1N ||
                           calculationComponentMV.DefaultSizingPolarity == PolarityEnumeration.L2N)
                            protectionSolutionMV.IkMVMin = Math.Round(calculationConnexion.MaxShortCircuits.Ik1Min / 1000, 2);
                        else if (calculationComponentMV.DefaultSizingPolarity == PolarityEnumeration.L1L2 ||
                           calculationComponentMV.DefaultSizingPolarity == PolarityEnumeration.L1L2L3)
                            protectionSolutionMV.IkMVMin = Math.Round( calculationConnexion.MaxShortCircuits.Ik2Min / 1000,2);
                        protectionSolutionMV.IkMVMax = Math.Round(calculationConnexion.MaxShortCircuits.Ik3Max / 1000, 2);
                        // Not divided by 1000, since this value is a ratio and not a current in
                        // amperes.
                        protectionSolutionMV.IkLVMin = Math.Round(iKsc_LV_at_pos_20_times_sn_plus_load_max, 2);
                    }
                }
                
                
                bool success2 = true;

                // The last argument is true unless the first LV switchgear is a fuse combination
                // unit.
                success2 = calculationMv.UpdateMVProtectionCurveSetting(iKsc_LV_at_pos_20_times_sn_plus_load_min, iKsc_at_pos_1_times_sn_plus_load_min,
                                                                          calculationMv.DesignElectricalNetworkComponent.CurrentMaxDemand,
                                                                          !(source.FirstLVSwitchgearItem is NetFuseCombinationUnit));

                //update the displayresult
                calculationMv.DesignElectricalNetworkComponent.SizingResult.UpdateDisplayedValue(calculationMv.DesignElectricalNetworkComponent.DisplayedResult, calculationMv.DesignElectricalNetworkComponent.ElectricalComponent,
                    calculationMv.DesignElectricalNetworkComponent.BuildThreePhasesExploitationModeCurrentDemandDictionary(), calculationMv.DesignElectricalNetworkComponent.PhaseConnection);
                // A failed setting marks only this component's displayed result; the loop goes on
                // with the other MV protections.
                if (!success2) calculationMv.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";

                // The method returns false if any protection fails, but every protection is still
                // processed.
                success &= success2;
            }
            return success;
        }

        /// <summary>
        /// Sets the non-thermal curve of each powered circuit breaker that has an offer, using the
        /// protecting RCD for each exploitation mode. A failure flags the breaker's displayed
        /// result and the loop goes on.
        /// </summary>
        private bool ApplyNonThermalCurveSettingToCircuitBreakers()
        {
            bool success = true;

            foreach (CalculationComponent calculationComponent in networkComponentCalculationDictionary.Values)
            {
                CalculationCircuitBreaker calculationCircuitBreaker = calculationComponent as CalculationCircuitBreaker;
                if (calculationCircuitBreaker == null) continue;
                if (!calculationCircuitBreaker.ConnectedToPowerSource) continue;
                if (!calculationCircuitBreaker.OfferFound) continue;

                Dictionary<Guid, CalculationRcd> rcdDictionary = new Dictionary<Guid, CalculationRcd>();
                // There is one entry per exploitation mode, so this assumes every mode id is in
                // the breaker's exploitation dictionary. A duplicate mode id would make Add throw.
                foreach (var exploitationModeId in exploitationModeCollectionProperty)
                {
                    rcdDictionary.Add(exploitationModeId, calculationCircuitBreaker.ExploitationComponentCalculationDictionary[exploitationModeId].ProtectingRcd);
                }
                bool success1 = calculationCircuitBreaker.UpdateDefaultCurveNonThermalSetting(getIk1minIk2minIfConnectionDictionaryForCircuitBreaker(calculationCircuitBreaker),
                   Functionnalities.TestDirectProtectionRegardingBreakingTime, rcdDictionary);

                //update the displayresult
                calculationCircuitBreaker.DesignElectricalNetworkComponent.SizingResult.UpdateDisplayedValue(calculationCircuitBreaker.DesignElectricalNetworkComponent.DisplayedResult, calculationCircuitBreaker.DesignElectricalNetworkComponent.ElectricalComponent,
                    calculationCircuitBreaker.DesignElectricalNetworkComponent.BuildThreePhasesExploitationModeCurrentDemandDictionary(), calculationCircuitBreaker.DesignElectricalNetworkComponent.PhaseConnection);

                if (!success1) calculationCircuitBreaker.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";

                success &= success1;
            }

            return success;
        }

     


        /// <summary>
        /// Copies the maximum TN-S/TN-C lengths of cables and busbars to their solutions and
        /// displays, marked applicable only when greater than 0. It clears the RCD annotation when
        /// the breaker's designation already contains it or no RCD association is wished. It always
        /// returns true.
        /// </summary>
        private bool UpdateDisplayCalculatedValue()
        {
            bool success = true;

            foreach (CalculationComponent calculationComponent in networkComponentCalculationDictionary.Values)
            {
                CalculationCircuitBreaker calculationCircuitBreaker = calculationComponent as CalculationCircuitBreaker;
                if (calculationCircuitBreaker != null)
                {
                    CircuitBreakerSolution theSolution = calculationCircuitBreaker.DesignElectricalNetworkComponent.SizingResult.CurrentSolution as CircuitBreakerSolution;
                    if (theSolution != null)
                    {
                        RcdDisplayResult rcdDisplayResult = ((NetCircuitBreaker)calculationCircuitBreaker.DesignElectricalNetworkComponent).RcdDisplayedResult;
                        // Either condition clears the annotation; the cast throws if the sizing
                        // wishes are not ProtectionSizingWishes.
                        if (theSolution.IProtectDesignation.Value.Contains(rcdDisplayResult.Designation.Value)
                            || (calculationCircuitBreaker.SizingWishes != null && !calculationCircuitBreaker.SizingWishes.IsDDRAssociation))
                        {
                            rcdDisplayResult.DesignationForAnnotation.Value = "";
                        }
                    }

                }

                CalculationCable calculationCable = calculationComponent as CalculationCable;
                if (calculationCable != null)
                {
                    CableSolution theSolution = calculationCable.DesignElectricalNetworkComponent.SizingResult.CurrentSolution as CableSolution;
                    if (theSolution != null)
                    {
                        theSolution.MaximumLengthTNSorTNC = calculationCable.MaximumLengthTNSorTNC;

                        CableDisplayResult displayCable = calculationCable.DesignElectricalNetworkComponent.DisplayedResult as CableDisplayResult;
                        if (displayCable != null)
                        {
                            displayCable.MaximumLengthTNSorTNC.Value = theSolution.MaximumLengthTNSorTNC;
                            if (theSolution.MaximumLengthTNSorTNC > 0)
                            {
                                displayCable.MaximumLengthTNSorTNC.IsApplicable = true;
                            }
                            else
                            {
                                displayCable.MaximumLengthTNSorTNC.IsApplicable = false;
                            }
                        }
                    }
                }
                CalculationBts calculationBts = calculationComponent as CalculationBts;
                if ( calculationBts != null)
                {
                    BtsSolution theSolution = calculationBts.DesignElectricalNetworkComponent.SizingResult.CurrentSolution as BtsSolution;
                    if (theSolution != null)
                    {
                        theSolution.MaximumLengthTNSorTNC = calculationBts.MaximumLengthTNSorTNC;

                        BtsDisplayResult displayCable = calculationBts.DesignElectricalNetworkComponent.DisplayedResult as BtsDisplayResult;
                        if (displayCable != null)
                        {
                            displayCable.MaximumLengthTNSorTNC.Value = theSolution.MaximumLengthTNSorTNC;
                            if (theSolution.MaximumLengthTNSorTNC > 0)
                            {
                                displayCable.MaximumLengthTNSorTNC.IsApplicable = true;
                            }
                            else
                            {
                                displayCable.MaximumLengthTNSorTNC.IsApplicable = false;
                            }
                        }
                    }
                }
            }
            return success;
        }



        /// <summary>
        /// Finds the connexions whose Ik1min and Ik2min apply to a load in a cable or busbar. A
        /// cable that feeds a non-distribution busbar uses that busbar's downstream connexions.
        /// Otherwise the container's own connexions are used, and null is returned when none apply.
        /// </summary>
        private IIdentifiableDictionary<CalculationConnexion> getIk1minIk2minIfConnectionDictionaryForLightingLoad(CalculationComponent lightingLoadComponent)
        {
            NetCable containerCalculationCable = lightingLoadComponent.DesignElectricalNetworkComponent as NetCable;
            NetBts containerCalculationBts = lightingLoadComponent.DesignElectricalNetworkComponent as NetBts;
            if (containerCalculationCable != null)
            {
                if (containerCalculationCable.SecondTerminal.ConnectedConnection != null)
                {
                    Terminal secondContainerCalculationTerminal = containerCalculationCable.SecondTerminal.ConnectedConnection.FindOppositeTerminal(containerCalculationCable.SecondTerminal);
                    if (secondContainerCalculationTerminal != null)
                    {
                        NetBts containerCalculationTransformer = secondContainerCalculationTerminal.OwnerComponent as NetBts;
                        if (containerCalculationTransformer != null && !containerCalculationTransformer.ElectricalComponent.IsDistribution )
                        {
                            CalculationComponent upstreamContainerComponent = this.GetNotSourceComponentCalculation(containerCalculationTransformer);
                            IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamContainerComponent.DownstreamConnectionDictionary; //has to be downstream for the transformer

                            // An empty or null dictionary falls back to the single
                            // DownCalculationConnexion; if that is null too, the empty or null
                            // dictionary is returned.
                            if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                            {
                                //Single CalculationBts Case
                                if (upstreamContainerComponent.DownCalculationConnexion != null)
                                {
                                    connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                                    connexionCalculationDictionary.Add(upstreamContainerComponent.DownCalculationConnexion);
                                }

                            }
                            return connexionCalculationDictionary;
                        }
                    }
                }

                // Reached only when the cable does not lead to a non-distribution busbar.
                if (this.NetworkComponentCalculationDictionary.ContainsKey(containerCalculationCable.Id))
                {
                    CalculationComponent upstreamProtection = this.GetNotSourceComponentCalculation(containerCalculationCable);
                    IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamProtection.DownstreamConnectionDictionary;
                    if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                    {
                        //Single CalculationBts Case
                        if (upstreamProtection.DownCalculationConnexion != null)
                        {
                            connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                            connexionCalculationDictionary.Add(upstreamProtection.DownCalculationConnexion);
                        }

                    }
                    return connexionCalculationDictionary;

                }
               
            }
            else if (containerCalculationBts != null)
            {
                if (this.NetworkComponentCalculationDictionary.ContainsKey(containerCalculationBts.Id))
                {
                    CalculationComponent upstreamProtection = this.GetNotSourceComponentCalculation(containerCalculationBts);
                    IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamProtection.DownstreamConnectionDictionary;
                    if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                    {
                        //Single CalculationBts Case
                        if (upstreamProtection.DownCalculationConnexion != null)
                        {
                            connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                            connexionCalculationDictionary.Add(upstreamProtection.DownCalculationConnexion);
                        }

                    }
                    return connexionCalculationDictionary;

                }

            }
           
            return null;
        }

        /// <summary>
        /// Same lookup as for lighting loads, taken one level down from the breaker's second
        /// terminal. When that terminal leads to neither a cable nor a busbar, the breaker's own
        /// downstream connexions are used.
        /// </summary>
        private IIdentifiableDictionary<CalculationConnexion> getIk1minIk2minIfConnectionDictionaryForCircuitBreaker(CalculationCircuitBreaker calculationCircuitBreaker)
        {
            NetCircuitBreaker netCircuitBreaker = calculationCircuitBreaker.DesignElectricalNetworkComponent as NetCircuitBreaker;
            if (netCircuitBreaker != null)
            {
                if (netCircuitBreaker.SecondTerminal.ConnectedConnection != null)
                {
                    Terminal secondContainerCalculationTerminal = netCircuitBreaker.SecondTerminal.ConnectedConnection.FindOppositeTerminal(netCircuitBreaker.SecondTerminal);
                    if (secondContainerCalculationTerminal != null)
                    {
                        NetCable containerCalculationCable = secondContainerCalculationTerminal.OwnerComponent as NetCable;
                        NetBts containerCalculationBts = secondContainerCalculationTerminal.OwnerComponent as NetBts;
                        if (containerCalculationCable != null)
                        {
                            if (containerCalculationCable.SecondTerminal.ConnectedConnection != null)
                            {
                                Terminal thirdContainerCalculationTerminal = containerCalculationCable.SecondTerminal.ConnectedConnection.FindOppositeTerminal(containerCalculationCable.SecondTerminal);
                                if (thirdContainerCalculationTerminal != null)
                                {
                                    NetBts containerCalculationTransformer = thirdContainerCalculationTerminal.OwnerComponent as NetBts;
                                    if (containerCalculationTransformer != null && !containerCalculationTransformer.ElectricalComponent.IsDistribution)
                                    {
                                        CalculationComponent upstreamContainerComponent = this.GetNotSourceComponentCalculation(containerCalculationTransformer);
                                        IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamContainerComponent.DownstreamConnectionDictionary; //has to be downstream for the transformer

                                        if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                                        {
                                            //Single CalculationBts Case
                                            if (upstreamContainerComponent.DownCalculationConnexion != null)
                                            {
                                                connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                                                connexionCalculationDictionary.Add(upstreamContainerComponent.DownCalculationConnexion);
                                            }

                                        }
                                        return connexionCalculationDictionary;
                                        
                                    }
                                }
                            }
                            
                            if (this.NetworkComponentCalculationDictionary.ContainsKey(containerCalculationCable.Id))
                            {
                                CalculationComponent upstreamProtection = this.GetNotSourceComponentCalculation(containerCalculationCable);
                                IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamProtection.DownstreamConnectionDictionary;
                                if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                                {
                                    //Single CalculationBts Case
                                    if (upstreamProtection.DownCalculationConnexion != null)
                                    {
                                        connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                                        connexionCalculationDictionary.Add(upstreamProtection.DownCalculationConnexion);
                                    }

                                }
                                return connexionCalculationDictionary;
                                
                            }

                        }
                        else if (containerCalculationBts != null)
                        {
                            if (this.NetworkComponentCalculationDictionary.ContainsKey(containerCalculationBts.Id))
                            {
                                CalculationComponent upstreamProtection = this.GetNotSourceComponentCalculation(containerCalculationBts);
                                IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamProtection.DownstreamConnectionDictionary;
                                if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                                {
                                    //Single CalculationBts Case
                                    if (upstreamProtection.DownCalculationConnexion != null)
                                    {
                                        connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                                        connexionCalculationDictionary.Add(upstreamProtection.DownCalculationConnexion);
                                    }

                                }
                                return connexionCalculationDictionary;

                            }

                        }
                        else
                        {
                            return calculationCircuitBreaker.DownstreamConnectionDictionary;        // last BTS to be taken into account for Ik max and Ik2min
                        }
                    }
                }
               
            }
            return null;
        }

        /// <summary>
        /// Same as the breaker lookup but with no busbar-beyond-cable step, so a cable always uses
        /// its own connexions.
        /// </summary>
        private IIdentifiableDictionary<CalculationConnexion> getIk1minIk2minIfConnectionDictionaryForFuse(CalculationFuseCombinationUnit calculationFuse)
        {
            NetFuseCombinationUnit netCircuitBreaker = calculationFuse.DesignElectricalNetworkComponent as NetFuseCombinationUnit;
            if (netCircuitBreaker != null)
            {
                if (netCircuitBreaker.SecondTerminal.ConnectedConnection != null)
                {
                    Terminal secondContainerCalculationTerminal = netCircuitBreaker.SecondTerminal.ConnectedConnection.FindOppositeTerminal(netCircuitBreaker.SecondTerminal);
                    if (secondContainerCalculationTerminal != null)
                    {
                        NetCable containerCalculationCable = secondContainerCalculationTerminal.OwnerComponent as NetCable;
                        NetBts containerCalculationBts = secondContainerCalculationTerminal.OwnerComponent as NetBts;
                        if (containerCalculationCable != null)
                        {
                            if (this.NetworkComponentCalculationDictionary.ContainsKey(containerCalculationCable.Id))
                            {
                                CalculationComponent upstreamProtection = this.GetNotSourceComponentCalculation(containerCalculationCable);
                                IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamProtection.DownstreamConnectionDictionary;
                                if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                                {
                                    //Single CalculationBts Case
                                    if (upstreamProtection.DownCalculationConnexion != null)
                                    {
                                        connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                                        connexionCalculationDictionary.Add(upstreamProtection.DownCalculationConnexion);
                                    }

                                }
                                return connexionCalculationDictionary;

                            }

                        }
                        else if (containerCalculationBts != null)
                        {
                            if (this.NetworkComponentCalculationDictionary.ContainsKey(containerCalculationBts.Id))
                            {
                                CalculationComponent upstreamProtection = this.GetNotSourceComponentCalculation(containerCalculationBts);
                                IIdentifiableDictionary<CalculationConnexion> connexionCalculationDictionary = upstreamProtection.DownstreamConnectionDictionary;
                                if (connexionCalculationDictionary == null || connexionCalculationDictionary.Count == 0)
                                {
                                    //Single CalculationBts Case
                                    if (upstreamProtection.DownCalculationConnexion != null)
                                    {
                                        connexionCalculationDictionary = new IIdentifiableDictionary<CalculationConnexion>();
                                        connexionCalculationDictionary.Add(upstreamProtection.DownCalculationConnexion);
                                    }

                                }
                                return connexionCalculationDictionary;

                            }

                        }
                        else
                        {
                            return calculationFuse.DownstreamConnectionDictionary;        // last BTS to be taken into account for Ik max and Ik2min
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Returns null when the component has no circuit breaker calculation.
        /// </summary>
        public IIdentifiableDictionary<CalculationConnexion> GetIk1minIk2minIfConnectionDictionaryForCircuitBreaker(ElectricalNetworkComponent netCircuitBreaker)
        {
            var calculationCircuitBreaker = this.GetNotSourceComponentCalculation(netCircuitBreaker) as CalculationCircuitBreaker;
            if (calculationCircuitBreaker != null)
            {
                return getIk1minIk2minIfConnectionDictionaryForCircuitBreaker(calculationCircuitBreaker);
            }
            return null;
        }

       #endregion
    }
}
