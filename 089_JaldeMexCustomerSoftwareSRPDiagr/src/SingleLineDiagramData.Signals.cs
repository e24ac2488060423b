///-----------------------------------------------------------------
///   Namespace:      JaldeMex.CustomerSoftware.SRP.Diagram
///   Class:          SingleLineDiagramData
///   Description:    stores all information about original single line network.
///
///
///-----------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.SRP.Diagram.Properties;
using JaldeMex.CustomerSoftware.Kernel.Notifying; //notifying exceptions , messages .. 
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using Busbar = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Busbar;
using LVLVPowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.LVLVPowerTransformer;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    public partial class SingleLineDiagramData
    {
        public bool Layouting
        {
            get { return layouting; }
            set { layouting = value; }
        }

        #region Methods Management Events of coherence mode multi in a load


        /// <summary>
        /// Only changes to DisplayedValue rebuild the annotation. Any other property notification
        /// from the coherence mode is ignored.
        /// </summary>
        private void CoherenceMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ElectricalProperty coherenceMode = sender as ElectricalProperty;

            if (coherenceMode != null && e.PropertyName == "DisplayedValue")
            {
                AbstractLoad pl = coherenceMode.OwnerObject as AbstractLoad;
                applyLoadPowerCoherenceModeAnnotation(pl);
            }
        }

        /// <summary>
        /// This replaces the DesignSr annotation with the property that the load's coherence mode
        /// controls: Ir in Mode01 (current), Pr in Mode02 (active power), Sr in Mode03 (apparent power).
        /// If the mode is anything else, or the load has no diagram component, the annotation is
        /// left as it is.
        /// </summary>
        private void applyLoadPowerCoherenceModeAnnotation(AbstractLoad pl)
        {
            if (pl != null)
            {
                if (businessComponents.ContainsKey(pl.Id))
                {
                    ElectricalProperty prop = null;
                    if (pl.CoherenceMode.Value == PassiveLoadInternationalIecCoherenceMode.Mode01.ToString())
                    {
                        prop = pl.Ir;
                    }
                    else if (pl.CoherenceMode.Value == PassiveLoadInternationalIecCoherenceMode.Mode02.ToString())
                    {
                        prop = pl.Pr;
                    }
                    else if (pl.CoherenceMode.Value == PassiveLoadInternationalIecCoherenceMode.Mode03.ToString())
                    {
                        prop = pl.Sr;
                    }
                    if (prop != null)
                    {
                        BusinessComponent businessComponent = businessComponents[pl.Id];
                        // Remove comes before Add so the annotation is rebuilt under the same key
                        // and not duplicated. The listener then receives the new instance.
                        businessComponent.ComponentAnnotation.Remove(BusinessAnnotationTypes.DesignSr);
                        businessComponent.ComponentAnnotation.Add(BusinessAnnotationTypes.DesignSr, new Annotation("", BusinessAnnotationDisplayMode.All, new ElectricalProperty[] { prop }, BusinessAnnotationTypes.DesignSr, true));
                        SingleLineDiagramDataComponentAnnotationChangedOccured( new SingleLineDiagramDataComponentAnnotationChangedEventArg(businessComponent.ComponentAnnotation.Annotation(BusinessAnnotationTypes.DesignSr), ComponentAnnotationChangedType.ValueChanged));
                    }
                    
                }
            }
        }
        #endregion

        #region Methods signaling schematic events

        /// <summary>
        /// Signal component move (diagram ui to core data communication)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void signalComponentMoved(object sender, ComponentMovedEventArg e)
        {
            // Listeners of the moved event fill in the overlapping pairs on this argument. That is
            // why the check below reads it only after the event has been raised.
            SingleLineDiagramDataComponentMovedEventArg sldde = new SingleLineDiagramDataComponentMovedEventArg(e.Component as BusinessComponent, e.NewPosition, e.OldPosition);
            //signaling businesscomponent move
            SingleLineDiagramDataComponentMovedOccured(sldde);

            // Overlap messages are sent only after a move by the user: never while layouting,
            // never when the move asks for no messages, and only if the listeners of the event
            // above found overlapping components that are not connected.
            if (!layouting && e.SignalMessages && sldde.NotConnectedOverlappingComponents.Count > 0)
            {
                // If new position provokes to generate a link between bay with an overlapping that contains a line or not
                IMessageLocalizer localizer = ElectricalTopologyResources.Instance.Dictionary;
                LocalizedMessage message = null;

                foreach (KeyValuePair<Guid,Guid> pair in sldde.NotConnectedOverlappingComponents)
                {
                    // There is no signaling messages if :
                    // the 2 overlapped components are moved at the same time and they constitute a group 
                    if (currentlyMovedBusinessComponents == null || !currentlyMovedBusinessComponents.Contains(pair.Key) || !currentlyMovedBusinessComponents.Contains(pair.Value)) 
                    {
                        FunctionalBlock fb1 = ElectricalNetwork.GetFunctionalBlock(pair.Key);
                        FunctionalBlock fb2 = ElectricalNetwork.GetFunctionalBlock(pair.Value);
                        // Each reported pair replaces the previous message, so at most one message
                        // is logged per move, naming the last such pair.
                        message = new LocalizedMessage("Message.NonConnectedOverlappedCircuit.Information", localizer, fb1.Name, fb2.Name);
                        //The message is an "Information Message".
                        message.Criticity = MessageCriticity.Information;
                    }
                }
                if (message != null)
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.Log, message);
                }
            }
        }

        /// <summary>
        /// Updates visual style for equibonding on utility side and busbar of lvlv transformer symbol (autotransformer or 2 windings)
        /// </summary>
        /// <param name="businessComponent"></param>
        /// <param name="lVLVPowerTransformer"></param>
        private void updateLVLVTransformerAndDownstreamBusbarSymbols(BusinessComponent businessComponent, LVLVPowerTransformer lVLVPowerTransformer)
        {
            // The transformer symbol is set first. After that, every busbar on a downstream
            // terminal of its functional block gets its equipotential style refreshed, because
            // that style depends on the transformer.
            if (lVLVPowerTransformer.IsAutoTransformer)
            {
                SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, VisualLVLVTransformerTypes.AutoTransformer));
            }
            else
            {
                SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, VisualLVLVTransformerTypes.TwoWindings));
            }

            ElectricalNetworkComponent networkLVLVtransformer =
                ElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lVLVPowerTransformer.Id);

            if (networkLVLVtransformer != null && networkLVLVtransformer.OwnerFunctionalBlock != null)
            {
                foreach (var terminal in networkLVLVtransformer.OwnerFunctionalBlock.AllTerminals.Values)
                {
                    if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                    {
                        Terminal oppositeTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                        // A busbar is skipped when it is not on the diagram, so there is no
                        // diagram component for it.
                        if (oppositeTerminal != null && oppositeTerminal.OwnerComponent is NetBusbar && businessComponents.ContainsKey(oppositeTerminal.OwnerComponent.Id))
                        {
                            updateBusbarSEAVisualStyle(businessComponents[oppositeTerminal.OwnerComponent.Id] 
                                , oppositeTerminal.OwnerComponent.ElectricalComponent  as Busbar );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// update GBM equipotential vsiual on busbar symbol
        /// </summary>
        /// <param name="businessComponent"></param>
        /// <param name="busbar"></param>
        private void updateBusbarSEAVisualStyle(BusinessComponent businessComponent, Busbar busbar)
        {
            if (busbar != null && ElectricalNetwork != null)
            {
                NetBusbar networkBusbar = ElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent( busbar.Id) as NetBusbar;
                if (networkBusbar != null)
                {
                    // Only busbars fed by a source or by an LV/LV transformer get an earth
                    // connection style. All other busbars have the style cleared.
                    if (!networkBusbar.IsSEASourceBusbar() && !networkBusbar.IsSEALVLVPowerTransformerBusbar())
                    {
                        SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, VisualEarthConnectionTypeOfTypes.None));
                    }
                    else
                    {
                        // The earth type is converted from the busbar property by matching names.
                        // A value with no matching enum name throws. A type that has no diagram
                        // mapping sends no event, so the previous style stays.
                        JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EarthConnectionTypeOfEnumeration earthConnectionTypeOf = (EarthConnectionTypeOfEnumeration)Enum.Parse(typeof(EarthConnectionTypeOfEnumeration), busbar.EquipotentialBoundingTypeOf.ReadValue().ToString());
                        if (kernelToSchematicEarthConnectionTypeOfMapping.ContainsKey(earthConnectionTypeOf))
                        {
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicEarthConnectionTypeOfMapping[earthConnectionTypeOf]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Signal switch state change of a component action tool item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void signalComponentActionToolItemStateChanged(object sender, ComponentActionToolItemStateChangedEventArg e)
        {
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = e.ElectricalProperty.OwnerObject as ExploitationElectricalNetworkComponent;

            // Switch state changes that come from a different exploitation mode than the current
            // one are ignored, so the diagram only shows the current mode. Properties that do not
            // belong to an exploitation component still pass through.
            if (exploitationElectricalNetworkComponent != null &&
                exploitationElectricalNetworkComponent.ExploitationModeId != currentExploitationModeIdentifier)
            {
                return;
            }

            // Contains is used here, not equality, so any key that includes this text also counts
            // as a switch state.
            if (e.ElectricalProperty.Key.Contains("EC.CMP.ATT.IsClosed"))
            {
                BooleanElectricalProperty bProperty = e.ElectricalProperty as BooleanElectricalProperty;
                if (bProperty != null)
                {
                    // The boolean value is looked up with the indexer, so it must have an entry in
                    // the mapping, or a KeyNotFoundException is raised.
                    SingleLineDiagramDataComponentActionToolItemStateChangedOccured(new SingleLineDiagramDataComponentActionToolItemStateChangedEventArg(e.Component as BusinessComponent, kernelToSchematicActionItemSwitchStateTypeMapping[bProperty.Value]));
                }
            }
        }

        /// <summary>
        /// Signal all types of Notification to display an icon into diagram
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void signalComponentNotificationItemStateChanged(object sender, ComponentNotificationItemStateChangedEventArg e)
        {
            if (e.ElectricalProperty.Key == "ES.DPS.CB.ManualChoice")
            {
                BooleanElectricalProperty bProperty = e.ElectricalProperty as BooleanElectricalProperty;
                if (bProperty != null)
                {
                    // The last argument of the event is true for RCD results and for transformer
                    // locks, and false for all other manual choices.
                    if (bProperty.OwnerObject is RcdDisplayResult)
                    {
                        SingleLineDiagramDataComponentManualChoiceStateChangedOccured(new SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(e.Component as BusinessComponent, kernelToSchematicNotificationItemManualChoiceStateTypeMapping[bProperty.Value], true));
                    }
                    else
                    {
                        SingleLineDiagramDataComponentManualChoiceStateChangedOccured(new SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(e.Component as BusinessComponent, kernelToSchematicNotificationItemManualChoiceStateTypeMapping[bProperty.Value], false));
                    }
                }
            }
            else if (e.ElectricalProperty.Key == "EC.TR2.ATT.IsTransformerLocked")
            {
                BooleanElectricalProperty bProperty = e.ElectricalProperty as BooleanElectricalProperty;
                if (bProperty != null)
                {
                    SingleLineDiagramDataComponentManualChoiceStateChangedOccured(new SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(e.Component as BusinessComponent, kernelToSchematicNotificationItemManualChoiceStateTypeMapping[bProperty.Value], true));
                }
            }
            else if (e.ElectricalProperty.Key == "ES.DPS.CB.IsCalculationErrorHappen")
            {
                StringCollectionElectricalProperty sProperty = e.ElectricalProperty as StringCollectionElectricalProperty;
                if (sProperty != null)
                {
                    NotificationSolutionErrorStateTypes solutionerrorStateTypes = NotificationSolutionErrorStateTypes.None;

                   // The string collection value is used directly as the dictionary key. A value
                   // with no entry in the mapping throws, so the None default above never reaches
                   // the event.
                   solutionerrorStateTypes = kernelToSchematicNotificationItemSolutionErrorStateTypeMapping [sProperty.Value];

                    SingleLineDiagramDataComponentSolutionErrorStateChangedOccured(new SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg(e.Component as BusinessComponent, solutionerrorStateTypes));
                }
            }
            else if (e.ElectricalProperty.Key == "ES.DPS.CB.IsFirePrevention")
            {
                StringCollectionElectricalProperty sProperty = e.ElectricalProperty as StringCollectionElectricalProperty;
                if (sProperty != null)
                {
                    PowerComboSymbolStateTypes powercombosymboltypes = PowerComboSymbolStateTypes.None;
                    // As above, the None default is always overwritten. A value missing from the
                    // mapping throws instead of falling back to None.
                    powercombosymboltypes = kernelToSchematicPowerComboSymbolStateTypeMapping[sProperty.Value];

                    SingleLineDiagramDataComponentPowerComboSymbolStateChangedOccured(new SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg(e.Component as BusinessComponent, powercombosymboltypes));
                }
            }

            else if (e.ElectricalProperty.Key == "ES.EMDR.SWITCHGEAR.IsSelectif")
            {
                BooleanElectricalProperty bProperty = e.ElectricalProperty as BooleanElectricalProperty;
                if (bProperty != null)
                {
                    SingleLineDiagramDataComponentSelectivityStateChangedOccured(new SingleLineDiagramDataComponentSelectivityStateChangedEventArg(e.Component as BusinessComponent, kernelToSchematicNotificationItemSelectivityStateTypeMapping[bProperty.Value]));
                }
            }

            
        }

        /// <summary>
        /// Signal component resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void signalComponentResized(object sender, ComponentResizedEventArg e)
        {
            SingleLineDiagramDataComponentResizedOccured(new SingleLineDiagramDataComponenResizedEventArg(e.Component as BusinessComponent, e.NewPosition, e.OldPosition,e.NewSize));
        }

        void signalComponentConnectionPointAdded(object sender, ComponentConnectionPointAddedEventArg e)
        {
            SingleLineDiagramDataComponentConnectionPointAddedOccured(new SingleLineDiagramDataComponentConnectionPointAddedEventArg(e.Component as BusinessComponent, e.BusinessConnectionPoint));
        }

        void signalComponentConnectionPointRemoved(object sender, ComponentConnectionPointRemovedEventArg e)
        {
            SingleLineDiagramDataComponentConnectionPointRemovedOccured(new SingleLineDiagramDataComponentConnectionPointRemovedEventArg(e.Component as BusinessComponent, e.BusinessConnectionPoint));
        }

        void signalComponentConnectionPointMoved(object sender, ComponentConnectionPointMovedEventArg e)
        {
            SingleLineDiagramDataComponentConnectionPointMovedOccured(new SingleLineDiagramDataComponentConnectionPointMovedEventArg(e.Component as BusinessComponent, e.BusinessConnectionPoint));
        }

        void signalComponentConnectionPointChanged(object sender, ComponentConnectionPointChangedEventArg e)
        {
            SingleLineDiagramDataComponentConnectionPointChangedOccured(new SingleLineDiagramDataComponentConnectionPointChangedEventArg(e.Component as BusinessComponent, e.OldBusinessConnectionPoint, e.NewBusinessConnectionPoint));
        }

        #endregion

        #region Methods managing version compatibility

        public void CheckVersionCompatibility()
        {
            //Version 0.3 : all devices are associated with the right shapes.
            if (diagramLoadedVersion < DiagramDevVersion0x2)
            {
                foreach (BusinessComplexeComponent block in businessComplexeComponents.Values)
                {
                    ComplexeComponentType block_fct = block.ComplexeComponentType;
                    if (block_fct.ToString().Contains("Motor"))
                    {
                        foreach (BusinessComponent component in block.ClonedBusinessComponents.Values)
                        {
                            if (component.ComponentType == ComponentType.CircuitBreaker)
                            {
                                component.ComponentType = ComponentType.MotorLoadCircuitBreaker;
                            }
                        }
                    }
                }
            }

            // This check does not depend on the one above, so a diagram older than both versions
            // goes through both upgrades, motor first and lighting second.
            if (diagramLoadedVersion < DiagramDevVersion0x3)
            {
                foreach (BusinessComplexeComponent block in businessComplexeComponents.Values)
                {
                    ComplexeComponentType block_fct = block.ComplexeComponentType;
                    // Only blocks whose type name contains "Lighting" are touched. Cable and
                    // Lighting shapes move down 60 units, so a cable at Y = 100 ends at Y = 160.
                    if (block_fct.ToString().Contains("Lighting"))
                    {
                        foreach (BusinessComponent component in block.ClonedBusinessComponents.Values)
                        {
                            if (component.ComponentType == ComponentType.CircuitBreaker)
                            {
                                component.ComponentType = ComponentType.LightingLoadCircuitBreaker;
                            }
                            if (component.ComponentType == ComponentType.Cable)
                            {
                                component.TopLeft = new Point(component.TopLeft.X, component.TopLeft.Y + 60);
                            }
                            if (component.ComponentType == ComponentType.Lighting)
                            {
                                component.TopLeft = new Point(component.TopLeft.X, component.TopLeft.Y + 60);
                            }
                        }
                        // The loaded version is raised inside the block loop, so it changes only
                        // when at least one lighting block exists. Calling this method again then
                        // skips the lighting step; with no lighting block it would shift positions
                        // a second time.
                        diagramLoadedVersion = DiagramDevVersion0x3;
                    }
                }
            }
        }


        /// <summary>
        /// Unregister a registred electricalnetwork
        /// </summary>

        public void UnRegisterElectricalNetwork()
        {
            // Detaching twice does nothing, because the network reference is cleared at the end.
            // Every handler attached at registration must be removed here, or the network keeps
            // this diagram alive and keeps sending it events.
            if (electricalNetwork != null)
            {
                // The delegate is cleared as well, so the network stops calling back into this
                // diagram.
                electricalNetwork.GetMostLeftBusbarOfCouplingDelegate = null;
                electricalNetwork.FunctionalBlocks.FunctionalBlockAdded -= FunctionalBlocks_FunctionalBlockAdded;
                electricalNetwork.FunctionalBlocks.FunctionalBlockRemoved -= FunctionalBlocks_FunctionalBlockRemoved;

                electricalNetwork.LVSwitchboardDictionary.NetworkItemAdded-=LVSwitchboardDictionary_NetworkItemAdded;
                electricalNetwork.LVSwitchboardDictionary.NetworkItemRemoved -= LVSwitchboardDictionary_NetworkItemRemoved;

                electricalNetwork.Connections.ConnectionAdded -= Connections_ConnectionAdded;
                electricalNetwork.Connections.ConnectionRemoved -= Connections_ConnectionRemoved;

                electricalNetwork.SynchronisedFunctionalBlockManagerChanged -= electricalNetwork_SynchronisedFunctionalBlockManagerChanged;
                electricalNetwork.LVSwitchboardsAnnotationChanged -= ElectricalNetwork_LVSwitchboardsAnnotationChanged;

                electricalNetwork = null;
            }
        }
        #endregion

        #region Methods Management Localization

        /// <summary>
        /// Returns the Empty DIagram Help Text
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public string EmptyDiagram_HelpText
        {
            get
            {
                return Resources.EmptyDiagram_HelpText;
            }
        }

        #endregion

        /// <summary>
        /// Gets the electrical network registered with the diagram
        /// </summary>
        public ElectricalNetwork ElectricalNetwork
        {
            get { return electricalNetwork;}
        }

        /// <summary>
        /// Gets or sets identifiers of the business components currently moved
        /// </summary>
        public Collection<Guid> CurrentlyMovedBusinessComponents
        {
            get { return currentlyMovedBusinessComponents; }
            set { currentlyMovedBusinessComponents = value; }
        }

        /// <summary>
        /// Update guid component list that contains switchboard guid and all component guids of this switchboard
        /// </summary>
        /// <param name="inboxComponenIdentifier"></param>
        /// <returns></returns>
        public List<Guid> GetSwitchboardGuidComponentList(Guid inboxComponenIdentifier)
        {
            // The result is empty when no switchboard holds a component with the given business
            // identifier.
            List<Guid> guidSBlist = new List<Guid>();
            foreach (KeyValuePair<Guid, BusinessComponent> complexeComponent in businessSwitchBoards)
            {
                BusinessComplexeComponent switchBoard = complexeComponent.Value as BusinessComplexeComponent;

                // The cast to BaseComponent forces reference comparison, so any overloaded
                // equality operator on the component type is not used.
                if (switchBoard != (BaseComponent)null)
                {
                    foreach (BusinessComponent bComponent in switchBoard.ClonedBusinessComponents.Values)
                    {

                        if (bComponent.BusinessIdentifier == inboxComponenIdentifier)
                        {
                            // The list is replaced, not appended to, so if several switchboards
                            // match, only the last one's components are returned.
                            guidSBlist = switchBoard.ClonedBusinessComponents.Keys.ToList();

                            //Add back for cloned inboxLine component
                            foreach (BusinessComponent bc in switchBoard.ClonedBusinessComponents.Values)
                            {
                                // Cloned components that stand in for a fake also bring in the
                                // identifier of the component they are linked to, so the list
                                // covers both.
                                if (bc.IsLinkedToFake)
                                {
                                    guidSBlist.Add(bc.LinkedBusinessComponentIdentifier);
                                }
                            }
                        }
                    }
                }
            }

            return guidSBlist;
        }


    }
}
