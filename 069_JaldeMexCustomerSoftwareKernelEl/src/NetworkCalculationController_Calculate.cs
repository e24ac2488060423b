using System;
using System.Runtime;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true, and flags the component found, when a power-demanding source output or
        /// main busbar lacks an RCD in some exploitation mode. Nothing is checked when this owner
        /// itself requests an RCD.
        /// </summary>
        bool CheckForMisssingRcdOnSourceOrOnMainBusbar(ElectricalNetworkComponent myElectricalNetworkComponent, IRcdOwner rcdOwner)
        {
            bool isNoRcdError = false;
            bool missingRcd = false;
            
            // Component that will carry the error. It is set only together with isNoRcdError, so
            // the check loop below never sees it null.
            ElectricalNetworkComponent noRcd = null;         
                if (!rcdOwner.RcdRequested)
                {  
                    bool componentFound = false;
                    // First case: the component belongs to a source block. The error target is
                    // whatever sits on the far side of the source output.
                    if (myElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock())
                    {
                        if (((SourceBlock)myElectricalNetworkComponent.OwnerFunctionalBlock).Output.ConnectedConnection != null)
                        {
                            isNoRcdError = true;
                            componentFound = true;
                            noRcd = ((SourceBlock)myElectricalNetworkComponent.OwnerFunctionalBlock).Output.ConnectedConnection.FindOppositeTerminal(((SourceBlock)myElectricalNetworkComponent.OwnerFunctionalBlock).Output).OwnerComponent;                          
                        }                     
                    }
                    // Second case: the component is the circuit breaker directly downstream of an
                    // LV transformer. The error target is the component on the transformer's
                    // secondary side.
                    if(!componentFound)
                    {                                                                       
                        LVTransformerBlock tr = myElectricalNetworkComponent.OwnerFunctionalBlock as LVTransformerBlock;  
                       
                        if (tr != null)
                        {
                            if (tr.SecondTerminal.ConnectedConnection != null)
                            {                                                     
                                    NetCircuitBreaker breaker = tr.DownstreamNetCircuitBreaker;
                                    if (breaker != null && myElectricalNetworkComponent.Id == breaker.Id)
                                    {                                        
                                        // This may create and register the transformer's
                                        // calculation component as a side effect. A null result
                                        // means its creation failed.
                                        CalculationLVPowerTransformer calcTransfo = (CalculationLVPowerTransformer)GetNotSourceComponentCalculation(tr.TransformerItem);
                                        if (calcTransfo != null && !calcTransfo.RcdRulesChecked)
                                        {
                                            // Marks the transformer as handled, so the busbar case
                                            // below does not check it a second time.
                                            calcTransfo.RcdRulesChecked = true;
                                        }
                                        isNoRcdError = true;
                                        componentFound = true;
                                        noRcd = tr.SecondTerminal.ConnectedConnection.FindOppositeTerminal(tr.SecondTerminal).OwnerComponent; 
                                    }
                             }
                        }                     
                    }                 
                    // Third case: the component feeds a busbar that is fed straight from an LV
                    // transformer. The check applies only the first time that transformer is
                    // reached, because RcdRulesChecked is set here and tested first.
                    if (!componentFound)
                    {                    
                        NetBusbar bb = ElectricalNetwork.GetOppositeComponent(myElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Line)) as NetBusbar;
                        
                        if (bb != null)
                        {
                            ElectricalNetworkComponent upstream = ElectricalNetwork.GetOppositeComponent(bb.AllTerminals.GetFirstConnectedTerminal(TerminalType.Line));                                                       
                            if (upstream != null)
                            {                          
                                LVTransformerBlock transfo = upstream.OwnerFunctionalBlock as LVTransformerBlock;                               
                                if (transfo != null)
                                {                                     
                                    CalculationLVPowerTransformer calcTransfo = (CalculationLVPowerTransformer)GetNotSourceComponentCalculation(transfo.TransformerItem);
                                    if (calcTransfo != null && !calcTransfo.RcdRulesChecked)
                                    {
                                        calcTransfo.RcdRulesChecked = true;
                                        isNoRcdError = true;
                                        componentFound = true;
                                        noRcd = bb;
                                    }
                                }

                            }
                        }
                    }                                                                      
                    // Each exploitation mode is checked on its own. The first mode where neither
                    // flag survives marks the RCD as missing and stops the loop.
                    if (isNoRcdError)
                    {
                        
                        foreach (ExploitationMode exploitation in electricalNetwork.ExploitationModeDictionary.Values)
                        {
                            // Modes in which the target draws no power are skipped.
                            if (noRcd.ExploitationElectricalComponentDictionary[exploitation.Id].IsPowerDemand.Value)
                            {
                                bool allMandatorysAreRcdSet = true;
                                bool allMainSwitchAreRcdRcdSet = true;                               
                                foreach (Terminal terminal in (noRcd.AllTerminals).Values)
                                {
                                    if (terminal.ConnectedConnection != null)
                                    {
                                        if (terminal.Type == TerminalType.Line)
                                        {
                                            Terminal lineTerminalOpposite = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                                            ElectricalNetworkComponent downstreamComponent = lineTerminalOpposite.OwnerComponent;                                           
                                            if(downstreamComponent.ExploitationElectricalComponentDictionary[exploitation.Id].IsPowerDemand.Value)
                                            {
                                                FunctionalBlock component = lineTerminalOpposite.OwnerFunctionalBlock;
                                                // On Line terminals, only neighbouring source or
                                                // transformer blocks take part in the scan.
                                                // Auto-transformers are excluded.
                                                if ((component is SourceBlock || component is LVTransformerBlock))
                                                {
                                                    LVTransformerBlock transformerBlock = component as LVTransformerBlock;
                                                    if (transformerBlock == null || !transformerBlock.TransformerItem.ElectricalComponent.IsAutoTransformer)
                                                    {                                                        
                                                        foreach (ElectricalNetworkComponent calculatedComponent in electricalNetwork.ElectricalComponents.Values)
                                                        {
                                                            // rcdFound is not a local variable, so it is not
                                                            // reset here. Once it is set, every later scan in
                                                            // this call and in other calls stops at once until
                                                            // the field is cleared.
                                                            if (rcdFound)
                                                            {
                                                                break;
                                                            }
                                                            // Types are compared by simple name, so only these
                                                            // exact classes match. A class that derives from
                                                            // either one goes to neither case.
                                                            if (calculatedComponent.GetType().Name == typeof(NetCircuitBreaker).Name || calculatedComponent.GetType().Name == typeof(NetBusbar).Name)
                                                            {
                                                                switch (calculatedComponent.GetType().Name)
                                                                {
                                                                    // A busbar breaks out of the switch only and then
                                                                    // falls through to the downstream-switchgear check.
                                                                    // A breaker skips that check through continue.
                                                                    case "NetBusbar":
                                                                        break;
                                                                    case "NetCircuitBreaker":
                                                                        if (((IRcdOwner)calculatedComponent.ElectricalComponent).HasRcd.Value)
                                                                        {
                                                                            allMainSwitchAreRcdRcdSet = true;
                                                                            rcdFound = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            allMainSwitchAreRcdRcdSet = false;
                                                                        }                                                                      

                                                                        // The flag follows the last breaker visited, so the
                                                                        // iteration order of ElectricalComponents decides
                                                                        // the outcome.
                                                                        continue;
                                                                }
                                                                

                                                                Switchgear downSwitchgear = downstreamComponent.ElectricalComponent as Switchgear;
                                                                if (downSwitchgear == null || !downSwitchgear.HasRcd.Value)
                                                                {

                                                                    // Here the test is on the downstream neighbour's
                                                                    // switchgear, not on the busbar being iterated.
                                                                    // Every busbar visited therefore repeats the same
                                                                    // test.
                                                                    allMandatorysAreRcdSet = false;
                                                                }
                                                                else
                                                                {
                                                                    allMandatorysAreRcdSet = true;
                                                                    rcdFound = true;
                                                                }
                                                            }                                               
                                                        }
                                                    }                                                   
                                                }
                                            }
                                            
                                        }
                                        else if (terminal.Type == TerminalType.Bus)
                                        {
                                            // Bus terminals take the same scan as Line terminals,
                                            // but without the source or transformer filter.
                                            ElectricalNetworkComponent downstreamComponent = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent;
                                            if (downstreamComponent.ExploitationElectricalComponentDictionary[exploitation.Id].IsPowerDemand.Value)
                                            {                                              
                                                foreach (ElectricalNetworkComponent calculatedComponent in electricalNetwork.ElectricalComponents.Values)
                                                {
                                                    if (rcdFound)
                                                    {
                                                        break;
                                                    }
                                                    if (calculatedComponent.GetType().Name == typeof(NetCircuitBreaker).Name || calculatedComponent.GetType().Name == typeof(NetBusbar).Name)
                                                    {
                                                        switch (calculatedComponent.GetType().Name)
                                                        {
                                                            case "NetBusbar":
                                                                break;
                                                            case "NetCircuitBreaker":
                                                                if (((IRcdOwner)calculatedComponent.ElectricalComponent).HasRcd.Value)
                                                                {
                                                                    allMainSwitchAreRcdRcdSet = true;
                                                                    rcdFound = true;
                                                                }
                                                                else
                                                                {
                                                                    allMainSwitchAreRcdRcdSet = false;
                                                                }

                                                                continue;
                                                        }
                                                        Switchgear downSwitchgear = downstreamComponent.ElectricalComponent as Switchgear;
                                                        if (downSwitchgear == null || !downSwitchgear.HasRcd.Value)
                                                        {
                                                            
                                                            allMandatorysAreRcdSet = false;
                                                        }
                                                        else
                                                        {
                                                            allMandatorysAreRcdSet = true;
                                                            rcdFound = true;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                   
                                    

                                }
                                // Both flags start true in each mode. A mode with no matching
                                // neighbours or components therefore never counts as missing.
                                if (!allMainSwitchAreRcdRcdSet && !allMandatorysAreRcdSet)
                                {
                                    missingRcd = true;
                                    break;
                                }
                            }
                        }                              
                        if (missingRcd)
                        {                        
                             // The error shows on the target component, not on the component
                             // passed in.
                             noRcd.DisplayedResult.IsCalculationErrorHappen.Value = "Error";                        
                             SendTopologyMessage(noRcd.Id, "Sizing.Topology.Error.SourceOrAllBubarShouldHaveRcds");                   
                        }                     
                    }
                }             
            return missingRcd;
        }

        /// <summary>
        /// Returns the cached calculation component for a design component and creates and
        /// registers it on first use. Returns null, with nothing cached, when creation reports an
        /// error, so a later call tries again.
        /// </summary>
        CalculationComponent GetNotSourceComponentCalculation(ElectricalNetworkComponent theNetworkComponent)
        {
            CalculationComponent theCalculationComponent;
            if (!networkComponentCalculationDictionary.TryGetValue(theNetworkComponent.Id, out theCalculationComponent))
            {
                // Maps each exploitation mode id to its display name, for use by the creation
                // step.
                Dictionary<Guid, string> nameDictionary = new Dictionary<Guid, string>();
                foreach (ExploitationMode exploitationMode in electricalNetwork.ExploitationModeDictionary.Values)
                {
                    nameDictionary.Add(exploitationMode.Id, exploitationMode.Name.DisplayedValue);
                }
                
                // CreateCalculationComponent may change these flags through ref. The first one
                // becomes SolutionRequired.
                bool localOutputCalculationResults = true;
                bool currentCalculationError = false;
                theCalculationComponent = CreateCalculationComponent(nameDictionary, theNetworkComponent,
                        theCalculationComponent, ref localOutputCalculationResults, ref currentCalculationError);
                if (currentCalculationError)
                {
                    return null;
                }
                // These settings are applied before caching, so every later lookup sees them.
                theCalculationComponent.DisableOverridedComponentImpedancePropagation = disableOverridedCalculateDownstreamPropagatedImpedanceProperty;
                if (theCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock)
                {
                    theCalculationComponent.IsSourceBlockComponent = true;
                }               
                theCalculationComponent.SolutionRequired = localOutputCalculationResults; 
                // Add throws on a duplicate id. This is reached only after TryGetValue has missed.
                networkComponentCalculationDictionary.Add(theNetworkComponent.Id, theCalculationComponent);
            }

            return theCalculationComponent;

        }



        /// <summary>
        /// Warns when an RCD-requesting source works in parallel with other synchronized blocks and
        /// feeds a busbar. The RCDs of such sources have to share the same earth.
        /// </summary>
        static void WarnToLinkRcdToSameSourceIfParalelle(ElectricalNetworkComponent myElectricalNetworkComponent, IRcdOwner rcdOwner)
        {

            if (!myElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock())
                return;

            SourceBlock source = (SourceBlock)myElectricalNetworkComponent.OwnerFunctionalBlock;

            // A count of 1 means this source runs alone, so no parallel-source warning applies.
            if (source.ParentManager.SynchronizedFunctionalBlocks.Count == 1)
                return;

            if (!rcdOwner.RcdRequested)
                return;

            Terminal finalTerminal = null;
            if (source.Output.ConnectedConnection != null)
            {
                if ((finalTerminal = source.Output.ConnectedConnection.FindOppositeTerminal(source.Output)) != null)
                {
                    NetBusbar upstreamBusbar = finalTerminal.OwnerComponent as NetBusbar;

                    if (upstreamBusbar != null)
                    {
                        SendTopologyMessage(myElectricalNetworkComponent.Id, "Sizing.Topology.Warning.RcdShoulbBeLinkToSameEarth", upstreamBusbar.Name);

                    }
                }
            }
        }

        static void SendTopologyMessage(Guid componentId, string messageId, params INotifyingParameter[] objects)
        {
            // new Guid() is the all-zero Guid, used as the second argument.
            SizingMessage theSizingMessage = new SizingMessage(componentId, new Guid(), messageId, ElectricalNetworkCalculationDictionaryAccessor.Instance, objects);
            // The component id is the message context, and the filter below uses that same
            // context.
            theSizingMessage.SetContext(new IComparable[] { componentId });
            MessagesNotifier.Instance.Notify(MessageBehavior.Throw, theSizingMessage);
            // Adds a filter under the RCD error id for this component's context on every message
            // sent, warnings included.
            MessagesNotifier.Instance.MessageFiltering.AddFilter("Sizing.Topology.Error.SourceOrAllBubarShouldHaveRcds", theSizingMessage.GetContext());

        }

        /// <summary>
        /// Copies the user's stored sizing and impedance settings onto a calculation component. It
        /// first creates an empty parameter entry for the key when none exists.
        /// </summary>
        private void InitParameterCalculationComponent(Guid key, CalculationComponent theCalculationComponent)
        {
            if (!calculationParameterComponentDictionaryProperty.ContainsKey(key))
            {
                calculationParameterComponentDictionaryProperty.Add(key, new CalculationParameterComponent());
            }

            CalculationParameterComponent calculationParameterComponent = calculationParameterComponentDictionaryProperty[key];


            if (calculationParameterComponent.IsManualSizing || calculationParameterComponent.IsSimulatedSizing)
            {
                // Manual and simulated sizing both fix the sizing. The one exception is a breaker
                // or fuse-combination unit whose chosen switchgear is FUSE, which is left free.
                theCalculationComponent.IsFixedSizing = true;                
               
                if (theCalculationComponent is CalculationCircuitBreaker || theCalculationComponent is CalculationFuseCombinationUnit)
                {                               
                    // Enums are compared by their text, so two enums with equally named members
                    // also match.
                    if (theCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.
                        ComponentChangeChoice.Value.ToString() == SwitchgearChoice.FUSE.ToString())
                    {
                        theCalculationComponent.IsFixedSizing = false;
                    }
                }

                if (calculationParameterComponent.ComponentSizingResult != null)
                {
                    // The stored result object itself is shared, not copied. Clearing its messages
                    // here also clears them in the parameter entry.
                    theCalculationComponent.ComponentSizingResult = calculationParameterComponent.ComponentSizingResult;                    
                    
                    theCalculationComponent.ComponentSizingResult.SizingMessageCollection.Clear();                    
                }
            }

            if (calculationParameterComponentDictionaryProperty[key].IsSimulatedSizing)
            {
                theCalculationComponent.IsSimulatedSizing = true;
            }

            // The fixed-impedance flag is always copied, even when no short-circuit value is
            // stored. IsFixedVoltageDropImpedance is set only when a value is present.
            theCalculationComponent.IsFixedPropagatedImpedance = calculationParameterComponent.IsFixedPropagatedImpedance;
            if (calculationParameterComponentDictionaryProperty[key].ShortCircuitImpedanceSetValue != null)
            {
                // Values are copied into the component's existing instances, which are therefore
                // expected to be non-null.
                calculationParameterComponent.ShortCircuitImpedanceSetValue.CopyTo(theCalculationComponent.ShortCircuitImpedanceSetValue);
            }          

            if (calculationParameterComponent.VoltageDropImpedanceSetValue != null)
            {
                theCalculationComponent.IsFixedVoltageDropImpedance = true;
                calculationParameterComponent.VoltageDropImpedanceSetValue.CopyTo(theCalculationComponent.VoltageDropImpedanceSetValue);
            }
        }

        /// <summary>
        /// Creates a calculation connection between two calculation components and registers it. It
        /// also passes phase connection downstream and wires the connection into both components'
        /// dictionaries.
        /// </summary>
        CalculationConnexion LinkCalculationComponents(Connection myDesignNetworkConnexion,
                                                            SystemEarthingArrangementEnumeration mySystemEarthingArrangement,
                                                            PolarityEnumeration myPolarity,
                                                            Double myPhasePhaseVoltage,
                                                            int myCardinaly,
                                                            CalculationComponent myUpstreamCalculationComponent,
                                                            CalculationComponent myDownstreamCalculationComponent,
                                                            Collection<Guid> myExploitationModeCollection)
        {
            bool isShortCircuitImpulsionCurrentCalculationEnable = false;
        
            // Only these downstream types enable the impulsion-current calculation. Transformers,
            // substations, meters, CTs, sources, PFC and harmonic filters leave it off, and so
            // does any type not listed.
            switch (myDownstreamCalculationComponent.DesignElectricalNetworkComponent.ElectricalNetworkComponentType)
            {
                case ElectricalNetworkComponentTypeEnumeration.NetBusbar:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;                    
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;                    
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetLoad:                  
                case ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;                                   
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetCable:                    
                    isShortCircuitImpulsionCurrentCalculationEnable = true;           
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetFuse:                 
                case ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;                                      
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetDevice:                    
                    isShortCircuitImpulsionCurrentCalculationEnable = true;                                 
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetEarth:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;
                    
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetBusPlug:                    
                    isShortCircuitImpulsionCurrentCalculationEnable = true;
                                
                    break;
                case ElectricalNetworkComponentTypeEnumeration.NetTrunkHolder:
                case ElectricalNetworkComponentTypeEnumeration.NetBts:
                case ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution:
                case ElectricalNetworkComponentTypeEnumeration.NetBtsLighting:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;

                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetDisconnectSwitch:                  
                case ElectricalNetworkComponentTypeEnumeration.NetSwitch:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;
           
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetUPS:
                case ElectricalNetworkComponentTypeEnumeration.NetUps:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;
                    
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;
                    
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetContactor:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;

                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetThermalRelay:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;

                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetVariableSpeedDrive:
                    isShortCircuitImpulsionCurrentCalculationEnable = true;

                    break;

                case ElectricalNetworkComponentTypeEnumeration.PowerTransformer:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetSubstation:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.PowerMeter:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.CurrentTransfo:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetSource:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.NetPowerFactorCorrection:
                    break;

                case ElectricalNetworkComponentTypeEnumeration.PowerHarmonicFilter:
                    break;

            }

            // The upstream short-circuit flag always equals the enable flag.
            bool isShortCircuitConnectionForUPStream = true;

            if (!isShortCircuitImpulsionCurrentCalculationEnable)
            {
                isShortCircuitConnectionForUPStream = false;
            }

            CalculationConnexion theCalculationConnexion = new CalculationConnexion(myDesignNetworkConnexion,
                                                            mySystemEarthingArrangement,
                                                            myPolarity,
                                                            myPhasePhaseVoltage,
                                                            myUpstreamCalculationComponent,
                                                            myDownstreamCalculationComponent,
                                                            myCardinaly,
                                                            myExploitationModeCollection,
                                                            isShortCircuitImpulsionCurrentCalculationEnable,
                                                            isShortCircuitConnectionForUPStream);

            // Only enabled connections join the short-circuit connection list.
            if(isShortCircuitImpulsionCurrentCalculationEnable)
            {
                NetworkShortCircuitConnectionDictionary.Add(theCalculationConnexion);
            }

            if (myDesignNetworkConnexion != null)
            {
                networkCalculationConnexionDictionary.Add(myDesignNetworkConnexion.Id, theCalculationConnexion);

                // Downstream phase connection comes from the upstream component when that stands
                // on some phases. Otherwise (unknown, or on all phases) it comes from the design
                // connection, so a one-phase circuit on a busbar takes its connection's phase.
                if (myUpstreamCalculationComponent.PhaseConnection == PhaseConnectionEnumeration.NONE ||
                    myUpstreamCalculationComponent.PhaseConnection == PhaseConnectionEnumeration.UNKNOWN ||
                    myUpstreamCalculationComponent.PhaseConnection == PhaseConnectionEnumeration.Unknown ||
                    myUpstreamCalculationComponent.PhaseConnection == PhaseConnectionEnumeration.All)
                {
                    myDownstreamCalculationComponent.PhaseConnection = myDesignNetworkConnexion.PhaseConnectionAsEnum;
                }
                else
                {
                    myDownstreamCalculationComponent.PhaseConnection = myUpstreamCalculationComponent.PhaseConnection;
                }
            }
            else
            {
                // A connection with no design connection is stored under a fresh Guid, so it
                // cannot be looked up by design id. Phase connection is not passed on for it.
                networkCalculationConnexionDictionary.Add(Guid.NewGuid(), theCalculationConnexion);
            }

            if (myDownstreamCalculationComponent.DesignElectricalNetworkComponent != null)
            {
                // Writes the resolved phase connection back to the design component so both stay
                // in step.
                myDownstreamCalculationComponent.DesignElectricalNetworkComponent.PhaseConnection = myDownstreamCalculationComponent.PhaseConnection;
            }

            // Both dictionaries are keyed by the connection id. Add throws if the same connection
            // is linked twice.
            myUpstreamCalculationComponent.DownstreamConnectionDictionary.Add(theCalculationConnexion.Id, theCalculationConnexion);
            myDownstreamCalculationComponent.UpstreamConnectionDictionary.Add(theCalculationConnexion.Id, theCalculationConnexion);
                                       
            return theCalculationConnexion;

        }

    }
}
