using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        #region Methods

        #region Private
        #region Build Network Calculation
        /// <summary>
        /// Links each component that may feed the opposite terminal of a coupler to the component
        /// it feeds, for the source currently being analyzed, and recurses through both terminals
        /// of every coupler reached. alreadyAnalyzedCouplables is passed down unchanged so the
        /// shared list stops the recursion from re-entering the same couplable.
        /// </summary>
        private void createForeignFeederConnectionOnCoupler(Terminal oppositeTerminal, CalculationComponent calculationComponentThatIsFeeded, List<ICouplable> alreadyAnalyzedCouplables)
        {
            foreach (CalculationComponent calculationComponentThatFeed in getCalculationComponentThatMayFeedCouplerComponent(oppositeTerminal, alreadyAnalyzedCouplables))
            {
                CalculationComponent calculationComponentThatFeedWithCalculationToUse = calculationComponentThatFeed;
                // A feeder owned by a coupler is replaced by a ghost clone for each source, so the
                // links built for one source do not land on the component shared by other sources.
                if (calculationComponentThatFeedWithCalculationToUse.DesignElectricalNetworkComponent.OwnerFunctionalBlock is ICoupler)
                {
                    if (!calculationComponentToUseForCurrentSourceAnalyzing.ContainsKey(calculationComponentThatFeedWithCalculationToUse))
                    {
                        // The ghost is made only once per feeder. Later calls reuse it through
                        // calculationComponentToUseForCurrentSourceAnalyzing, so a feeder reached
                        // twice gets no second ghost.
                        CalculationComponent g = (calculationComponentThatFeedWithCalculationToUse as ICloneGhost).CloneGhost();
                        // The source name is added in parentheses so the ghost can be told apart
                        // in traces. For example, a component "Q1" fed from source "T1" becomes
                        // "Q1(T1)".
                        g.Name = g.Name + "(" + currentCalculationSource.Name.DisplayedValue + ")";
                        // The original keeps a list of its ghosts, so the sizing result it
                        // computes can be copied to each of them.
                        calculationComponentThatFeedWithCalculationToUse.SizingResultCopiedToAnotherComponentCalculations.Add(g);
                        calculationComponentToUseForCurrentSourceAnalyzing.Add(calculationComponentThatFeedWithCalculationToUse, g);
                    }
                    calculationComponentThatFeedWithCalculationToUse = calculationComponentToUseForCurrentSourceAnalyzing[calculationComponentThatFeedWithCalculationToUse];
                }

                // The earthing arrangement and polarity are stored as strings and parsed into the
                // enums here. Enum.Parse throws if a stored value is not a member name.
                LinkCalculationComponents(null, (SystemEarthingArrangementEnumeration)
                    Enum.Parse(typeof(SystemEarthingArrangementEnumeration), calculationComponentThatFeedWithCalculationToUse.DesignElectricalNetworkComponent.
                                                                             ElectricalComponent.SystemEarthingArrangement.Value),
                                                                             (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration),
                                                                             calculationComponentThatFeedWithCalculationToUse.DesignElectricalNetworkComponent.ElectricalComponent.Polarity.Value),
                                                                             calculationComponentThatFeedWithCalculationToUse.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value,
                                                                             1, calculationComponentThatFeedWithCalculationToUse, calculationComponentThatIsFeeded, exploitationModeCollectionProperty);

                ICoupler coupler = calculationComponentThatFeedWithCalculationToUse.DesignElectricalNetworkComponent.OwnerFunctionalBlock as ICoupler;

                if (coupler != null)
                {
                    // The lookups below use the group of the original feeder, not the ghost,
                    // because the ghost's design component is not used to find the cable pair.
                    ElectricalNetworkComponent orignalComponentCalculated = calculationComponentThatFeed.DesignElectricalNetworkComponent;

                    ElectricalNetworkComponent originalNetCable = null;
                    ElectricalNetworkComponent clonedNetCable = null;

                    // The group is scanned for a cable or busway and for one other member that is
                    // not the feeder itself. If several members match, the last one seen wins.
                    foreach (ElectricalNetworkComponent df in orignalComponentCalculated.OwnerFunctionalBlock.ElectricalComponents.Values)
                    {
                        if (df is NetCable || df is NetBts)
                        {
                            originalNetCable = df;
                        }
                        else if (orignalComponentCalculated != df)
                        {
                            clonedNetCable = df;
                        }
                    }

                    // Maps the downstream component of each link to the upstream component feeding
                    // it, so the links can be created in a single pass below.
                    Dictionary<CalculationComponent, CalculationComponent> calculationComponentOriginalLinkedToClonedWithCalculationToUse = new Dictionary<CalculationComponent, CalculationComponent>();

                    if (originalNetCable != null && clonedNetCable != null)
                    {
                        CalculationComponent originalNetCableCalculation = null;
                        // clonedNetCable's calculation is stored under the name
                        // originalNetCableCalculation, and the next lookup does the reverse. The
                        // names are swapped against the ids they look up, so keep the ids as they
                        // are and don't go by the variable names.
                        NetworkComponentCalculationDictionary.TryGetValue(clonedNetCable.Id, out originalNetCableCalculation);

                        // The same ghost-per-source rule as for the coupler feeder applies to this
                        // group member.
                        if (!calculationComponentToUseForCurrentSourceAnalyzing.ContainsKey(originalNetCableCalculation))
                        {
                            CalculationComponent g = (originalNetCableCalculation as ICloneGhost).CloneGhost();
                            g.Name = g.Name + "(" + currentCalculationSource.Name.DisplayedValue + ")";
                            originalNetCableCalculation.SizingResultCopiedToAnotherComponentCalculations.Add(g);
                            calculationComponentToUseForCurrentSourceAnalyzing.Add(originalNetCableCalculation, g);
                        }


                        CalculationComponent clonedNetCableCalculation = null;
                        NetworkComponentCalculationDictionary.TryGetValue(originalNetCable.Id, out clonedNetCableCalculation);
                        // This marks the cable calculation as having all its upstream links in
                        // place, since its feed is created just below.
                        clonedNetCableCalculation.AllUpstreamConnectionsInCalculation = true;

                        // Two links are made: the member's ghost feeds the cable, and the coupler
                        // feeder's ghost feeds the member's ghost. Together they give the chain
                        // feeder -> cable -> member ghost.
                        calculationComponentOriginalLinkedToClonedWithCalculationToUse.Add(clonedNetCableCalculation, calculationComponentToUseForCurrentSourceAnalyzing[originalNetCableCalculation]);
                        calculationComponentOriginalLinkedToClonedWithCalculationToUse.Add(calculationComponentThatFeedWithCalculationToUse, clonedNetCableCalculation);
                    }
                    else
                    {
                        // Without a cable and member pair, the recursion continues from the
                        // feeder's own design component.
                        clonedNetCable = orignalComponentCalculated;
                    }

                    foreach (KeyValuePair<CalculationComponent, CalculationComponent> kv in calculationComponentOriginalLinkedToClonedWithCalculationToUse)
                    {
                        LinkCalculationComponents(null, (SystemEarthingArrangementEnumeration)Enum.Parse(
                            typeof(SystemEarthingArrangementEnumeration),
                            kv.Value.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value),
                            (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), kv.Value.DesignElectricalNetworkComponent.ElectricalComponent.Polarity.Value),
                            kv.Value.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value,
                            1, kv.Value, kv.Key, exploitationModeCollectionProperty);
                    }

                    CalculationComponent final = null;
                    // TryGetValue leaves final null when the id is unknown. ContainsKey(null) then
                    // throws ArgumentNullException.
                    NetworkComponentCalculationDictionary.TryGetValue(clonedNetCable.Id, out final);

                    // The recursion continues only when a ghost exists for this component for the
                    // current source. Otherwise the chain stops here.
                    if (calculationComponentToUseForCurrentSourceAnalyzing.ContainsKey(final))
                    {
                        // Both terminals are explored, because the feed can carry on across either
                        // side of the coupler. The couplable list guards against looping back.
                        createForeignFeederConnectionOnCoupler(coupler.FirstCouplerTerminal, calculationComponentToUseForCurrentSourceAnalyzing[final], alreadyAnalyzedCouplables);
                        createForeignFeederConnectionOnCoupler(coupler.SecondCouplerTerminal, calculationComponentToUseForCurrentSourceAnalyzing[final], alreadyAnalyzedCouplables);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the calculation components that may feed the couplable at the other end of the
        /// given coupler terminal's coupler: those on its input (upstream) side and the couplers attached to
        /// it, the coupler that leads here aside. A couplable already analyzed gives none, so the
        /// walk through couplers never loops.
        /// </summary>
        private List<CalculationComponent> getCalculationComponentThatMayFeedCouplerComponent(Terminal oppositeTerminal, List<ICouplable> alreadyAnalyzedCouplables)
        {
            List<CalculationComponent> feeders = new List<CalculationComponent>();
            if (oppositeTerminal == null || oppositeTerminal.ConnectedConnection == null)
            {
                return feeders;
            }
            // The couplable fed through the coupler is the one at the coupler's other end.
            ICoupler throughCoupler = oppositeTerminal.OwnerFunctionalBlock as ICoupler;
            if (throughCoupler != null)
            {
                oppositeTerminal = oppositeTerminal == throughCoupler.FirstCouplerTerminal ? throughCoupler.SecondCouplerTerminal : throughCoupler.FirstCouplerTerminal;
                if (oppositeTerminal == null || oppositeTerminal.ConnectedConnection == null)
                {
                    return feeders;
                }
            }
            Terminal couplableTerminal = oppositeTerminal.ConnectedConnection.FindOppositeTerminal(oppositeTerminal);
            ICouplable couplable = couplableTerminal == null ? null : couplableTerminal.OwnerComponent as ICouplable;
            if (couplable == null || alreadyAnalyzedCouplables.Contains(couplable))
            {
                return feeders;
            }
            alreadyAnalyzedCouplables.Add(couplable);
            foreach (Terminal terminal in couplable.AllTerminals.Values)
            {
                if (terminal == couplableTerminal || terminal.ConnectedConnection == null)
                {
                    continue;
                }
                Terminal feederTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                if (feederTerminal == null || feederTerminal.OwnerComponent == null)
                {
                    continue;
                }
                CalculationComponent feeder;
                if ((terminal.Type == TerminalType.Input || feederTerminal.OwnerFunctionalBlock is ICoupler)
                    && NetworkComponentCalculationDictionary.TryGetValue(feederTerminal.OwnerComponent.Id, out feeder)
                    && !feeders.Contains(feeder))
                {
                    feeders.Add(feeder);
                }
            }
            return feeders;
        }

        /// <summary>
        /// Builds the downstream calculation network from every power source, then wires in the
        /// bypasses collected during that build. Bypasses must be handled after all sources,
        /// because their upstream source-block components only become linked once every source has
        /// been processed.
        /// </summary>
        public bool BuildRootDownstreamCalculationNetwork()
        {
            // Reset on every build, so bypasses from an earlier run are not wired again.
            calculationComponentToByPass = new Dictionary<CalculationComponent, CalculationComponentByPass>();

            foreach (CalculationComponent powerSource in networkPowerSourceCalculationDictionary.Values)
            {
                powerSource.IsCheckedBeforeSizing = false;
                powerSource.AllUpstreamConnectionsInCalculation = true;
                // Filled in by the recursive build through ref, and stored only on components that
                // are a CalculationSource.
                double circuitLowVoltage = 0;
                BuildComponentDownstreamCalculationNetwork(powerSource, ref circuitLowVoltage);
                CalculationSource calculationSource = powerSource as CalculationSource;
                if (calculationSource != null)
                {
                    calculationSource.CircuitLowVoltage = circuitLowVoltage;
                }
            }


            foreach (KeyValuePair<CalculationComponent, CalculationComponentByPass> kv in calculationComponentToByPass)
            {
                CalculationComponent calculationComponentUpstreamOfByPass = kv.Value.RealCalculationComponent;
                CalculationComponent calculationComponentByPass = kv.Key;
                // The component upstream of a bypass counts as connected to a power source even
                // when no source path reached it during the build.
                calculationComponentUpstreamOfByPass.ConnectedToPowerSource = true;



                foreach (SourceBlock sb in kv.Value.SourceBlockList)
                {
                    //find upstream neutral cable or busbar
                    CalculationComponent cc = null;
                    // The last component of the source block in sorted order is taken as its
                    // outgoing point, which the comment calls the neutral cable or busbar. The
                    // link is created from there.
                    ElectricalNetworkComponent en = sb.SortedElectricalComponents().Last();

                    if (NetworkComponentCalculationDictionary.TryGetValue(en.Id, out cc))
                    {
                        bool alreadyLinked = false;
                        // The downstream links are checked first so that a source block feeding
                        // several bypasses does not duplicate the link.
                        foreach (KeyValuePair<Guid, CalculationConnexion> kvc in cc.DownstreamConnectionDictionary)
                        {
                            if (kvc.Value.DownstreamConnectedComponent == calculationComponentUpstreamOfByPass)
                            {
                                alreadyLinked = true;
                                break;
                            }
                        }

                        if (!alreadyLinked)
                        {
                            LinkCalculationComponents(null, (SystemEarthingArrangementEnumeration)
                            Enum.Parse(typeof(SystemEarthingArrangementEnumeration), cc.DesignElectricalNetworkComponent.
                                                                                ElectricalComponent.SystemEarthingArrangement.Value),
                                                                                (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration),
                                                                                cc.DesignElectricalNetworkComponent.ElectricalComponent.Polarity.Value),
                                                                                cc.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value,
                                                                                1, cc, calculationComponentUpstreamOfByPass, exploitationModeCollectionProperty);
                        }

                    }


                    //find downstream byPass
                    bool alreadyLinkedDs = false;
                    foreach (KeyValuePair<Guid, CalculationConnexion> kvc in calculationComponentUpstreamOfByPass.DownstreamConnectionDictionary)
                    {
                        if (kvc.Value.DownstreamConnectedComponent == calculationComponentByPass)
                        {
                            alreadyLinkedDs = true;
                            break;
                        }
                    }

                    if (!alreadyLinkedDs)
                    {
                        // The link into the bypass is kept out of short-circuit propagation, so
                        // fault currents are not carried a second time through the bypass path.
                        CalculationConnexion cc1 = LinkCalculationComponents(null, (SystemEarthingArrangementEnumeration)
                        Enum.Parse(typeof(SystemEarthingArrangementEnumeration), calculationComponentUpstreamOfByPass.DesignElectricalNetworkComponent.
                                                                            ElectricalComponent.SystemEarthingArrangement.Value),
                                                                            (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration),
                                                                            calculationComponentUpstreamOfByPass.DesignElectricalNetworkComponent.ElectricalComponent.Polarity.Value),
                                                                            calculationComponentUpstreamOfByPass.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value,
                                                                            1, calculationComponentUpstreamOfByPass, calculationComponentByPass, exploitationModeCollectionProperty);

                        cc1.UsedForShortCircuitPropagation = false;
                    }
                    // else skip bypass has already been linked
                }
                // Both ends are marked complete only after every source block of the bypass has
                // been linked.
                calculationComponentUpstreamOfByPass.AllUpstreamConnectionsInCalculation = true;
                calculationComponentByPass.AllUpstreamConnectionsInCalculation = true;
            }

            return true;
        }
        #endregion

        #region find neutral cable or busbar
        /// <summary>
        /// Collects the source blocks reached by walking upstream from a component, stopping at the
        /// first source block on each path. A component already in alreadyAnalysed yields an empty
        /// list, which prevents cycles. A block can still appear more than once when two paths
        /// reach it.
        /// </summary>
        private List<SourceBlock> findUpststreamSourceBlocks(CalculationComponent calculationComponentGhost, List<CalculationComponent> alreadyAnalysed)
        {
            List<SourceBlock> list = new List<SourceBlock>();

            if (alreadyAnalysed.Contains(calculationComponentGhost))
            {
                return list;
            }
            alreadyAnalysed.Add(calculationComponentGhost);


            foreach (CalculationConnexion cx in calculationComponentGhost.UpstreamConnectionDictionary.Values)
            {
                SourceBlock sourceBlock = cx.UpstreamConnectedComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;

                if (sourceBlock != null)
                {
                    list.Add(sourceBlock);
                }
                else
                {
                    list.AddRange(findUpststreamSourceBlocks(cx.UpstreamConnectedComponent, alreadyAnalysed));
                }
            }
            return list;
        }
        #endregion

        #region Mixe supplied network
        /// <summary>
        /// Returns the transformers feeding a component, found by walking upstream until a source
        /// block is reached. The result can contain duplicates: a transformer is listed again when
        /// it belongs to its own synchronized group, and again when several paths lead to it.
        /// </summary>
        private List<ElectricalNetworkComponent> GetMVLVTransformerFeedingTheNetwork(CalculationComponent downstreamComponent)
        {
            List<ElectricalNetworkComponent> resultList = new List<ElectricalNetworkComponent>();
            //if source block, return the MVLV, else search in upstream source block recurively
            if (downstreamComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock())
            {
                // When the component is itself a transformer, it is returned together with every
                // transformer in the blocks synchronized with its block.
                if (downstreamComponent.DesignElectricalNetworkComponent is NetPowerTransformer)
                {
                    ElectricalNetworkComponent netPowerTransformer = downstreamComponent.DesignElectricalNetworkComponent;
                    resultList.Add(netPowerTransformer);

                    if (netPowerTransformer.OwnerFunctionalBlock is ISynchronizedFunctionalBlock)
                    {
                        foreach (ISynchronizedFunctionalBlock fb in (netPowerTransformer.OwnerFunctionalBlock as ISynchronizedFunctionalBlock).ParentManager.SynchronizedFunctionalBlocks)
                        {
                            foreach (ElectricalNetworkComponent ect in (fb as FunctionalBlock).SortedElectricalComponents())
                            {
                                if (ect is NetPowerTransformer)
                                {
                                    resultList.Add(ect);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise every transformer in the source block is taken, each with the
                    // transformers of its synchronized blocks.
                    foreach (ElectricalNetworkComponent ect in downstreamComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents())
                    {
                        if (ect is NetPowerTransformer)
                        {
                            resultList.Add(ect);

                            if (ect.OwnerFunctionalBlock is ISynchronizedFunctionalBlock)
                            {
                                foreach (ISynchronizedFunctionalBlock fb in (ect.OwnerFunctionalBlock as ISynchronizedFunctionalBlock).ParentManager.SynchronizedFunctionalBlocks)
                                {
                                    foreach (ElectricalNetworkComponent element in (fb as FunctionalBlock).SortedElectricalComponents())
                                    {
                                        if (element is NetPowerTransformer)
                                        {
                                            resultList.Add(element);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // This recursion has no visited set, so it relies on the upstream links holding no
                // cycle that avoids a source block.
                foreach (CalculationConnexion ccx in downstreamComponent.UpstreamConnectionDictionary.Values)
                {
                    resultList.AddRange(GetMVLVTransformerFeedingTheNetwork(ccx.UpstreamConnectedComponent));
                }
            }
            return resultList;
        }

        #endregion

        #region Traces
        /// <summary>
        /// Logs, for each operating mode, the upstream protections used for selectivity on each
        /// component. Components with an empty list are skipped. The indexer throws when a
        /// component has no entry for a mode.
        /// </summary>
        private static void TraceProtectionForSelectivity(ExploitationModeDictionary theExploitationModeDictionary, List<CalculationComponent> fromCalculationComponentDictionary)
        {
            Log4NetLogger.Info(typeof(NetworkCalculationController), "****************************************");
            Log4NetLogger.Info(typeof(NetworkCalculationController), "Calculation network selectivity protection");

            foreach (KeyValuePair<Guid, ExploitationMode> kp in theExploitationModeDictionary)
            {
                Log4NetLogger.Info(typeof(NetworkCalculationController), "** Mode[" + kp.Value.Name + "] **");

                foreach (CalculationComponent sourceComponent in fromCalculationComponentDictionary)
                {
                    ExploitationComponentCalculation calculation = sourceComponent.ExploitationComponentCalculationDictionary[kp.Key];

                    if (calculation.SelectivityUpstreamProtectionList.Count > 0)
                    {
                        string txt = "Component[" + sourceComponent.Name + "] protection[";
                        string separator = "";

                        foreach (CalculationProtection cp in calculation.SelectivityUpstreamProtectionList)
                        {
                            txt += separator + cp.Name;
                            separator = ",";
                        }
                        txt += "]";
                        Log4NetLogger.Info(typeof(NetworkCalculationController), txt);
                    }
                }

                Log4NetLogger.Info(typeof(NetworkCalculationController), "** End Mode[" + kp.Value.Name + "] **");
            }
            Log4NetLogger.Info(typeof(NetworkCalculationController), "****************************************");
        }


        /// <summary>
        /// Works the same as the selectivity trace, but only for components whose electrical
        /// component owns an RCD, and it lists their RCD protections.
        /// </summary>
        private static void TraceProtectionForSelectivityRcd(ExploitationModeDictionary theExploitationModeDictionary, List<CalculationComponent> fromCalculationComponentDictionary)
        {
            Log4NetLogger.Info(typeof(NetworkCalculationController), "****************************************");
            Log4NetLogger.Info(typeof(NetworkCalculationController), "Calculation network selectivity Rcd protection");

            foreach (KeyValuePair<Guid, ExploitationMode> kp in theExploitationModeDictionary)
            {
                Log4NetLogger.Info(typeof(NetworkCalculationController), "** Mode[" + kp.Value.Name + "] **");

                foreach (CalculationComponent sourceComponent in fromCalculationComponentDictionary)
                {
                    if (sourceComponent.DesignElectricalNetworkComponent.ElectricalComponent is IRcdOwner)
                    {
                        ExploitationComponentCalculation calculation = sourceComponent.ExploitationComponentCalculationDictionary[kp.Key];

                        if (calculation.SelectivityRcdUpstreamProtectionList.Count > 0)
                        {
                            string txt = "Component[" + sourceComponent.Name + "] protection[";
                            string separator = "";

                            foreach (CalculationProtection cp in calculation.SelectivityRcdUpstreamProtectionList)
                            {
                                txt += separator + cp.Name;
                                separator = ",";
                            }
                            txt += "]";
                            Log4NetLogger.Info(typeof(NetworkCalculationController), txt);
                        }
                    }
                }

                Log4NetLogger.Info(typeof(NetworkCalculationController), "** End Mode[" + kp.Value.Name + "] **");
            }
            Log4NetLogger.Info(typeof(NetworkCalculationController), "****************************************");
        }
        #endregion

        #region DownstreamComponent
        /// <summary>
        ///  List Downstream Components
        /// </summary>      
        private void CreateSourceWithDownstreamComponents()
        {

            // Built once and cached. Later calls keep the first result even if the network
            // changes.
            if (_listSourcesWithDownstream == null)
            {
                _listSourcesWithDownstream =
                    new Dictionary<Guid, Dictionary<Guid, ElectricalNetworkComponent>>();

                List<CalculationComponent> downstreamComponents = new List<CalculationComponent>();

                foreach (CalculationComponent source in networkPowerSourceCalculationDictionary.Values)
                {
                    // The list is cleared after each source, so every source gets only its own
                    // reachable components, itself included.
                    FindDownstreamComponents(source, downstreamComponents);
                    Dictionary<Guid, ElectricalNetworkComponent> components = new Dictionary<Guid, ElectricalNetworkComponent>();
                    {
                        foreach (CalculationComponent c in downstreamComponents)
                        {
                            // Several calculation components can share one design component, for
                            // example ghosts of a shared component, so the list is reduced to
                            // unique design ids.
                            if (!components.Keys.Contains(c.DesignElectricalNetworkComponent.Id))
                            {
                                components.Add(c.DesignElectricalNetworkComponent.Id, c.DesignElectricalNetworkComponent);
                            }
                        }

                    }
                    // Dictionary.Add throws if two sources share a design component id.
                    _listSourcesWithDownstream.Add(source.DesignElectricalNetworkComponent.Id, components);
                    downstreamComponents.Clear();
                }

            }
        }

        /// <summary>
        /// Find All Downstream Components
        /// </summary>
        private void FindDownstreamComponents(CalculationComponent cc, List<CalculationComponent> alreadyPrintedComponentDictionary)
        {
            bool alreadyLinked = false;

            if (alreadyPrintedComponentDictionary.Contains(cc))
            {
                alreadyLinked = true;
            }


            if (!alreadyLinked)
            {
                alreadyPrintedComponentDictionary.Add(cc);
                foreach (CalculationConnexion cx in cc.DownstreamConnectionDictionary.Values)
                {
                    FindDownstreamComponents(cx.DownstreamConnectedComponent, alreadyPrintedComponentDictionary);
                }

            }

        }

        #endregion
        #endregion





        /// <summary>
        /// Logs the whole network top-down, starting from every component in the dictionary. The
        /// shared printed list makes later roots print only once, and a root already reached is
        /// shown with a "....." marker.
        /// </summary>
        private static void TraceDownstreamCalculationNetwork(CalculationComponentDictionary fromCalculationComponentDictionary)
        {
            Log4NetLogger.Info(typeof(NetworkCalculationController), "****************************************");
            Log4NetLogger.Info(typeof(NetworkCalculationController), "Calculation network upstream->downstream");
            List<CalculationComponent> alreadyPrintedComponentDictionary = new List<CalculationComponent>();
            foreach (CalculationComponent cc in fromCalculationComponentDictionary.Values)
            {
                TraceDownstreamCalculationNetwork(cc, alreadyPrintedComponentDictionary, 0, 0, false);
            }
            Log4NetLogger.Info(typeof(NetworkCalculationController), "****************************************");
        }
        private static string pendingTraceText;

        /// <summary>
        /// Prints one line per branch point or leaf. A chain of single links is gathered onto one
        /// line, because lineSize grows with each segment. After a fork, each child starts a new
        /// line, indented to the width of the line that held the fork.
        /// </summary>
        private static void TraceDownstreamCalculationNetwork(CalculationComponent cc, List<CalculationComponent> alreadyPrintedComponentDictionary, int level, int lineSize, bool addLevelIdent)
        {
            string textToPrint = "[" + cc.Name + "]";
            bool alreadyLinked = false;

            textToPrint = " <" + level.ToString() + ">" + textToPrint;

            if (alreadyPrintedComponentDictionary.Contains(cc))
            {
                textToPrint += ".....";
                alreadyLinked = true;
            }
            if (addLevelIdent)
            {
                // The indent comes from a fixed run of spaces. When lineSize reaches its length,
                // no indent is added at all.
                if ("                                                                                                                                                                                                                                                                                                                                                                                           ".Length > lineSize)
                {
                    textToPrint = "                                                                                                                                                                                                                                                                                                                                                                                           ".Substring(0, lineSize) + textToPrint;
                }
                lineSize = textToPrint.Length;
            }
            else
            {
                lineSize += textToPrint.Length;
                textToPrint = pendingTraceText + textToPrint;
                pendingTraceText = null;
            }
            // A component with exactly one child is not printed yet. Its text goes on the child's
            // line, except when the component was already printed, which ends the line.
            if (((cc.DownstreamConnectionDictionary.Count == 0) || (cc.DownstreamConnectionDictionary.Count > 1)) || alreadyLinked)
            {
                Log4NetLogger.Info(typeof(NetworkCalculationController), textToPrint);
            }
            else
            {
                pendingTraceText = textToPrint;
            }


            if (!alreadyLinked)
            {
                alreadyPrintedComponentDictionary.Add(cc);

                level++;

                // Only a fork, meaning more than one child, makes its children start an indented
                // new line.
                if (cc.DownstreamConnectionDictionary.Count > 1)
                {
                    addLevelIdent = true;
                }
                else
                {
                    addLevelIdent = false;
                }


                foreach (CalculationConnexion cx in cc.DownstreamConnectionDictionary.Values)
                {
                    TraceDownstreamCalculationNetwork(cx.DownstreamConnectedComponent, alreadyPrintedComponentDictionary, level, lineSize, addLevelIdent);
                }

            }
        }
        #endregion
    }
}
