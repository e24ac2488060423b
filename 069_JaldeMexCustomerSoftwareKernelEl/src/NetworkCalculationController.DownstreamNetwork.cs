using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// NetworkCalculationController
    /// </summary>
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        /// <summary>
        /// Build a downstream calculation network using the upstream component
        /// </summary>
        /// <param name="myUpstreamCalculationComponent">Upstream component used to build the downstream network</param>
        /// <returns></returns>
        private bool BuildComponentDownstreamCalculationNetwork(CalculationComponent myUpstreamCalculationComponent, ref double circuitLowVoltage)
        {
            Log4NetLogger.Info(this.GetType(), "BuildComponentDownstreamCalculationNetwork for " + myUpstreamCalculationComponent.DesignElectricalNetworkComponent.Name.DisplayedValue);

            // Toggler used for source block analyzing
            bool isToggled = false;

            // A source block whose only downstream output is a busbar becomes the current
            // calculation source. The toggle is set only on the first entry for that block, so
            // only the outermost call for a source resolves the bypass map at the end.
            if(myUpstreamCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock())
            {
                var listOfConnectedDownstreamElectricalOutputComponent =
                    ElectricalNetwork.GetDownstreamElectricalOutputComponentList(myUpstreamCalculationComponent.DesignElectricalNetworkComponent);
                
                //Manage case where input connection usage is single point and the object connected is a Busbar -> use it as calculation source for sizing
                //and indicator comparison only if it is a new source block
                if (listOfConnectedDownstreamElectricalOutputComponent.Count == 1 && listOfConnectedDownstreamElectricalOutputComponent.First().Value is NetBusbar)
                {
                    if(currentCalculationSource!= myUpstreamCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock)
                    {
                        isToggled = true;

                        currentCalculationSource = myUpstreamCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock;
                        // A fresh map means coupler clones made for a previous source are not
                        // reused by this one. Each source gets its own copies.
                        calculationComponentToUseForCurrentSourceAnalyzing = new Dictionary<CalculationComponent, CalculationComponent>();
                    }
                    
                }
            }
            bool resultToBeReturned = true;

            IIdentifiableDictionary<CalculationComponent> splittedCalculationComponent = null;
            // The first low-voltage transformer met on the path fixes the circuit voltage. Because
            // the value is passed by ref, later transformers further down keep that value while it
            // is non-zero.
            if (circuitLowVoltage == 0 && myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType ==
                ElectricalNetworkComponentTypeEnumeration.NetTransformerLow)
            {
                circuitLowVoltage = myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value;
            }

            // Coupling links are added before the downstream walk so that busbars reached through
            // a coupler are already linked when they are visited.
            if (myUpstreamCalculationComponent is CalculationBusbar)
            {
                addCouplingConnectionOnCalculationBusbar(myUpstreamCalculationComponent);
            }

                // This flag is set before the recursion so that a loop back to this component does
                // not walk its outputs twice.
                if (!myUpstreamCalculationComponent.AllDownstreamConnectionsInCalculation) // if every downstream connection component will built
                {
                    myUpstreamCalculationComponent.AllDownstreamConnectionsInCalculation = true;
                    foreach (var component in myUpstreamCalculationComponent.ElectricalComponentsDictionaryProperty.Values)
                    {
                        if (component == null)
                        {
                            continue;
                        }

                        var listOfConnectedDownstreamElectricalOutputComponent =
                            ElectricalNetwork.GetDownstreamElectricalOutputComponentList(component);

                        if(listOfConnectedDownstreamElectricalOutputComponent!=null)
                        { 

                            foreach (var connectedDownstreamElectricalOutputComponent in listOfConnectedDownstreamElectricalOutputComponent) //For each connected component in downstream
                            { 
                                CalculationComponent connectedComponent;
                                var networkComponent = connectedDownstreamElectricalOutputComponent.Value;
                                    
                                //In case compoent is already instanciated in dictionary the link is made and the component was not been analysed yet
                                if (NetworkComponentCalculationDictionary.TryGetValue(networkComponent.Id, out connectedComponent))

                                {
                                    connectedComponent.ConnectedToPowerSource = true;

//--------------------------
                                    if(myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer || myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBusbar || myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator || myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetLVNetworkFeeder)
                                    {
                                        if (connectedComponent.DesignElectricalNetworkComponent.ElectricalComponent is IWiringSystem)
                                        {
                                            CalculationComponent calculationComponent = connectedComponent;
                                            Terminal source = calculationComponent.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Output);
                                            if (source != null)
                                            {
                                                var nextElement = source.ConnectedConnection.FindOppositeTerminal(source).OwnerComponent; //Find element if wiring system is available

                                                CalculationComponent calculatedElement;
                                                if (NetworkComponentCalculationDictionary.TryGetValue(nextElement.Id, out calculatedElement))
                                                {
                                                    var calculationProtection = calculatedElement as CalculationProtection;
                                                    if (calculationProtection != null)
                                                    {
                                                        var clonedWiringSystem = calculationProtection.CloneGhost() as CalculationProtection;
                                                        // Upstream to clone uses the properties of the
                                                        // current element. Clone to wiring system uses the
                                                        // properties of the protection's own component.
                                                        LinkCalculationComponents(null,
                                                            (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), component.ElectricalComponent.SystemEarthingArrangement.Value),
                                                            (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), component.ElectricalComponent.Polarity.Value),
                                                            component.ElectricalComponent.Vr.Value, 1, myUpstreamCalculationComponent, clonedWiringSystem, exploitationModeCollectionProperty);
                                                        
                                                        LinkCalculationComponents(null,
                                                            (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), nextElement.ElectricalComponent.SystemEarthingArrangement.Value),
                                                            (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), nextElement.ElectricalComponent.Polarity.Value),
                                                            nextElement.ElectricalComponent.Vr.Value, 1, clonedWiringSystem, calculationComponent, exploitationModeCollectionProperty);

                                                        // The clone is marked as fully fed so it is never
                                                        // relinked as a downstream target.
                                                        clonedWiringSystem.AllUpstreamConnectionsInCalculation = true;
                                                        clonedWiringSystem.SizingResultCopiedToAnotherComponentCalculations.Add(calculationProtection);

                                                    }
                                                }
                                            }
                                        }
                                    }

//--------------------------
// Specifically for BTSS in transformer configuration
                                    if (myUpstreamCalculationComponent is CalculationBts && connectedComponent is CalculationBts)
                                    {
                                        CalculationBts upstreamBTS = myUpstreamCalculationComponent as CalculationBts;
                                        CalculationBts downstreamBTS = connectedComponent as CalculationBts;
                                        if (downstreamBTS.DesignElectricalNetworkComponent is NetBtsDistribution)
                                        {
                                            upstreamBTS.SizingCoordinatedWithBTS = downstreamBTS;

                                            downstreamBTS.SizingCoordinatedWithBTS = upstreamBTS;
                                        }

                                    }
//--------------------------
//Specifically for surge Arrester, in case selected for SA Switch, copy the Surge arrester information and create it BEFORE building the downstream network

                                    if (myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable ||
                                        myUpstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetTransformerHigh && connectedComponent.DesignElectricalNetworkComponent is NetInterconnectionSwitch && connectedComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SurgeArresterBlock)
                                    {
                                        CalculationComponent calculationComponent = connectedComponent;
                                        Terminal source = calculationComponent.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Source);
                                        if (source != null)
                                        {
                                            var nextElement = source.ConnectedConnection.FindOppositeTerminal(source).OwnerComponent; //Find element if wiring system is available

                                            CalculationComponent calculatedElement;
                                            if (NetworkComponentCalculationDictionary.TryGetValue(nextElement.Id, out calculatedElement))
                                            {
                                                //Case surge arrester inside wiring system
                                                var calculationSurgeArrester = calculatedElement as CalculationSurgeArrester;
                                                if (calculationSurgeArrester != null)
                                                {
                                                    var clonedSurgeArrester = calculationSurgeArrester.CloneGhost() as CalculationSurgeArrester;
                                                    LinkCalculationComponents(null,
                                                       (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), component.ElectricalComponent.SystemEarthingArrangement.Value),
                                                       (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), component.ElectricalComponent.Polarity.Value),
                                                       component.ElectricalComponent.Vr.Value, 1, myUpstreamCalculationComponent, clonedSurgeArrester, exploitationModeCollectionProperty);
                                                    LinkCalculationComponents(null,
                                                        (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), nextElement.ElectricalComponent.SystemEarthingArrangement.Value),
                                                        (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), nextElement.ElectricalComponent.Polarity.Value),
                                                        nextElement.ElectricalComponent.Vr.Value, 1, clonedSurgeArrester, calculationComponent, exploitationModeCollectionProperty);

                                                    clonedSurgeArrester.AllUpstreamConnectionsInCalculation = true;
                                                    clonedSurgeArrester.SizingResultCopiedToAnotherComponentCalculations.Add(calculationSurgeArrester);
                                                }
                                            }
                                        }
                                    }

                                    // A component with several feeders is linked once per feeder
                                    // until its expected upstream count is reached. After that,
                                    // further sources reach it only by recursion.
                                    if (!connectedComponent.AllUpstreamConnectionsInCalculation)
                                    {
                                    LinkCalculationComponents(connectedDownstreamElectricalOutputComponent.Key,
                                        (SystemEarthingArrangementEnumeration)
                                        Enum.Parse(typeof (SystemEarthingArrangementEnumeration),
                                            component.ElectricalComponent.SystemEarthingArrangement.Value),
                                        (PolarityEnumeration) Enum.Parse(typeof (PolarityEnumeration),
                                            component.ElectricalComponent.Polarity.Value), component.ElectricalComponent.Vr.Value, 1,
                                        myUpstreamCalculationComponent, connectedComponent, exploitationModeCollectionProperty);

                                        if (connectedComponent.UpstreamDesignConnectionCount >= connectedComponent.ReadUpstreamConnectionToBeConnectedCount())
                                        {
                                            connectedComponent.AllUpstreamConnectionsInCalculation = true;
                                        }
                                    }

                                    // splittedCalculationComponent is never assigned in this
                                    // method, so recursion always goes to connectedComponent.
                                    if (splittedCalculationComponent != null)
                                    {
                                        foreach (var item in splittedCalculationComponent.Values)
                                        {
                                            // Recursion overwrites resultToBeReturned, so only the
                                            // last child's result is returned.
                                            resultToBeReturned = BuildComponentDownstreamCalculationNetwork(item, ref circuitLowVoltage);
                                        }

                                        splittedCalculationComponent = null;
                                    }
                                    else
                                    {
                                        resultToBeReturned = BuildComponentDownstreamCalculationNetwork(connectedComponent, ref circuitLowVoltage);
                                    }

                                    //Remove busbar entity after final calculation component and if it is a capacitor 
                                    if (connectedComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is CapacitorBlock && connectedComponent.DesignElectricalNetworkComponent is NetInterconnectionSwitch)
                                    {
                                        foreach (var calculationComponentToIterate in connectedComponent.UpstreamConnectionDictionary.Values)
                                        {
                                            if (calculationComponentToIterate.UpstreamConnectedComponent.DesignElectricalNetworkComponent is NetBusbar) //If last was a busbar -> black list it. It will not be analysed for short circuit
                                            {
                                                NetBusbar busbarToBlackList = calculationComponentToIterate.UpstreamConnectedComponent.DesignElectricalNetworkComponent as NetBusbar;

                                                if (busbarToBlackList.IsInCoupling) //If component upstream is a busbar in coupling then remove all other couplable equipment
                                                {
                                                    foreach (var couplable in busbarToBlackList.ParentCoupling.Couplables.Values)
                                                    {
                                                        // A couplable that is not a busbar gives null here,
                                                        // and reading Id from it would throw.
                                                        NetBusbar couplableAsBusbar = couplable as NetBusbar;
                                                        if (networkBusbarDictionary.Contains(couplableAsBusbar.Id))
                                                        {
                                                            networkBusbarDictionary.Remove(couplableAsBusbar.Id);
                                                        }
                                                    }
                                                }
                                                if (networkBusbarDictionary.Contains(calculationComponentToIterate.UpstreamConnectedComponent.DesignElectricalNetworkComponent.Id))
                                                {
                                                    networkBusbarDictionary.Remove(calculationComponentToIterate.UpstreamConnectedComponent.DesignElectricalNetworkComponent.Id);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }

                    }
                }

                // Once the whole source has been walked, each original coupler element is recorded
                // as bypassed by its per-source clone, together with the source blocks found
                // upstream of it.
                if (isToggled && calculationComponentToUseForCurrentSourceAnalyzing != null)
                {
                    foreach (KeyValuePair<CalculationComponent, CalculationComponent> searchElement in calculationComponentToUseForCurrentSourceAnalyzing)
                    {
                        CalculationComponent foundComponentInCalculationUsedForA = searchElement.Key;
                        CalculationComponent foundComponentInCalculationToByPass = searchElement.Value;

                        List<SourceBlock> sourceBlocks = findUpststreamSourceBlocks(foundComponentInCalculationToByPass, new List<CalculationComponent>());

                        // Dictionary.Add throws if the same original was already registered by an
                        // earlier source.
                        calculationComponentToByPass.Add(foundComponentInCalculationToByPass, new CalculationComponentByPass(foundComponentInCalculationUsedForA, sourceBlocks));
                    }
                }

                return resultToBeReturned;
        }

        /// <summary>
        /// If there is any coupling calculation component, it may be connected with feeder in link coupling
        /// </summary>
        /// <param name="myDownstreamCalculationComponent"></param>
        private void addCouplingConnectionOnCalculationBusbar(CalculationComponent myDownstreamCalculationComponent)
        {
            // Only busbars that belong to a coupling get extra links. All other components pass
            // through unchanged.
            NetBusbar downstreamCalculationBusbar = myDownstreamCalculationComponent.DesignElectricalNetworkComponent as NetBusbar;
            if (downstreamCalculationBusbar != null && downstreamCalculationBusbar.ParentCoupling != null)
            {
                foreach (Terminal terminal in downstreamCalculationBusbar.AllTerminals.Values)
                {
                    if (terminal.ConnectedConnection != null)
                    {
                        Terminal opposite = terminal.ConnectedConnection.FindOppositeTerminal(terminal);

                        // Only terminals whose opposite end is a coupler's terminal take part in
                        // coupling. Other connections are built by the normal downstream walk.
                        if (opposite.Type == TerminalType.Coupler)
                        {
                            CalculationComponent connectedComponent = null;
                            NetworkComponentCalculationDictionary.TryGetValue(opposite.OwnerComponent.Id, out connectedComponent);

                            if (connectedComponent != null)
                            {
                                CalculationComponent calculationComponent = connectedComponent;
                                // Components that are not in a coupler block are skipped even when
                                // they are connected by a feeder link.
                                ICoupler couplerBlock = connectedComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock as ICoupler;
                                if(couplerBlock!=null)
                                {
                                    Dictionary<CalculationComponent, CalculationComponent> calculationComponentsLinks = new Dictionary<CalculationComponent, CalculationComponent>();

                                    ElectricalNetworkComponent busbar = connectedComponent.DesignElectricalNetworkComponent;

                                    //Search feederLink in functional block
                                    ElectricalNetworkComponent busbarForLinkCalculationComponent = null;
                                    ElectricalNetworkComponent connectedWiringSystem = null;
                                    foreach (ElectricalNetworkComponent networkComponentInCoupling in couplerBlock.ElectricalComponents.Values)
                                    {
                                        // If the block holds several cables or busways, the last
                                        // one enumerated is kept. Any other non-link member
                                        // besides the feeder-link component itself becomes the
                                        // opposite end, and again the last one enumerated wins.
                                        if (networkComponentInCoupling is NetCable || networkComponentInCoupling is NetBts)
                                        {
                                            busbarForLinkCalculationComponent = networkComponentInCoupling;
                                        }
                                        else if (busbar != networkComponentInCoupling)
                                        {
                                            connectedWiringSystem = networkComponentInCoupling;
                                        }
                                    }

                                    //Analyze only once for a power source block
                                    if (!calculationComponentToUseForCurrentSourceAnalyzing.ContainsKey(connectedComponent))
                                    {

                                        // Each coupler component is cloned once per source block,
                                        // keyed on the original in
                                        // calculationComponentToUseForCurrentSourceAnalyzing. The
                                        // clone is renamed with the current source name, for
                                        // example "Coupler1(Source A)", so that per-source copies
                                        // stay distinguishable. That map is reset only when a new
                                        // source block is toggled.
                                        CalculationComponent additionalCalculationComponent = ((ICloneGhost)connectedComponent).CloneGhost();
                                        additionalCalculationComponent.Name = additionalCalculationComponent.Name + "(" + this.currentCalculationSource.Name.DisplayedValue + ")";
                                        // The original is told that its sizing result is also
                                        // copied into this per-source clone.
                                        connectedComponent.SizingResultCopiedToAnotherComponentCalculations.Add(additionalCalculationComponent);

                                        calculationComponentToUseForCurrentSourceAnalyzing.Add(connectedComponent, additionalCalculationComponent);
                                    }

                                    // The lookup always succeeds here, because the key was either
                                    // present already or added just above. A second busbar reached
                                    // from the same source therefore reuses the same clone.
                                    calculationComponent = calculationComponentToUseForCurrentSourceAnalyzing[connectedComponent];
                                    // Keys are downstream and values are upstream. The busbar
                                    // being built is fed from the coupler clone.
                                    calculationComponentsLinks.Add(myDownstreamCalculationComponent, calculationComponent);
                                    


                                    if (busbarForLinkCalculationComponent != null && connectedWiringSystem != null)
                                    {
                                        CalculationComponent calculationBusbar = null;
                                        NetworkComponentCalculationDictionary.TryGetValue(connectedWiringSystem.Id, out calculationBusbar);

                                        // calculationBusbar comes from TryGetValue and can be null
                                        // if the other component has no calculation entry.
                                        // Dictionary.ContainsKey throws ArgumentNullException on a
                                        // null key.
                                        if (!calculationComponentToUseForCurrentSourceAnalyzing.ContainsKey(calculationBusbar))
                                        {
                                            CalculationComponent additionalCalculationComponent = ((ICloneGhost)calculationBusbar).CloneGhost();
                                            additionalCalculationComponent.Name = additionalCalculationComponent.Name + "(" + this.currentCalculationSource.Name.DisplayedValue + ")";
                                            calculationBusbar.SizingResultCopiedToAnotherComponentCalculations.Add(additionalCalculationComponent);

                                            calculationComponentToUseForCurrentSourceAnalyzing.Add(calculationBusbar, additionalCalculationComponent);
                                        }

                                        CalculationComponent busbarForLinkCalculation = null;
                                        NetworkComponentCalculationDictionary.TryGetValue(busbarForLinkCalculationComponent.Id, out busbarForLinkCalculation);
                                        // The link element is marked as fully fed upstream so the
                                        // normal downstream walk will not link it again.
                                        busbarForLinkCalculation.AllUpstreamConnectionsInCalculation = true;
                                        // This adds the chain coupler clone, then link cable or
                                        // busway, then the clone of the other busbar in the
                                        // coupling. These entries are added after the first one,
                                        // so Last() below resolves to the far busbar's clone
                                        // whenever both ends are found.
                                        calculationComponentsLinks.Add(calculationComponent, busbarForLinkCalculation);
                                        calculationComponentsLinks.Add(busbarForLinkCalculation, calculationComponentToUseForCurrentSourceAnalyzing[calculationBusbar]);
                                    }

                                    foreach (var elementToBeLink in calculationComponentsLinks)
                                    {
                                        // Each pair is linked with its upstream element's earthing
                                        // arrangement, polarity and voltage. Enum.Parse throws if
                                        // the stored text is not a member name.
                                        LinkCalculationComponents(null,
                                                    (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), elementToBeLink.Value.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value),
                                                    (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), elementToBeLink.Value.DesignElectricalNetworkComponent.ElectricalComponent.Polarity.Value),
                                                    elementToBeLink.Value.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value, 1, elementToBeLink.Value, elementToBeLink.Key, exploitationModeCollectionProperty);

                                    }
                                    // Only the last link value is passed on. That is the far
                                    // busbar's clone when a link exists, otherwise the coupler
                                    // clone. The new list starts the couplables that have been
                                    // visited with nothing in it.
                                    createForeignFeederConnectionOnCoupler(opposite, calculationComponentsLinks.Last().Value, new List<ICouplable>());
                                }

                            }
                        }
                    }
                }
            }
        }
    }
}
