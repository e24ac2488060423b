using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using log4net;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using BtsLink = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLink;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using Connection = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Connection;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Cette calsse stocke les éléments graphiques liés aux éléments électriques du réseau (physique)
    /// </summary>
    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Enriches this instance from the given network.
        /// </summary>
        /// <param name="electricalNetwork">The electrical network.</param>
        /// <param name="createGraphicalObjects">if set to <c>true</c> [create graphical objects].</param>
        public void RegisterElectricalNetwork(ElectricalNetwork electricalNetwork, bool createGraphicalObjects)
        {
            // On efface tout les handlers si on etait déjà enregistré
            if (ElectricalNetwork != null)
            {
                // Handlers on the previously registered network are removed first, so that its
                // events no longer reach this diagram and the same handler is never attached
                // twice.
                ElectricalNetwork.GetMostLeftBusbarOfCouplingDelegate = null;
                ElectricalNetwork.FunctionalBlocks.FunctionalBlockAdded -= FunctionalBlocks_FunctionalBlockAdded;
                ElectricalNetwork.FunctionalBlocks.FunctionalBlockRemoved -= FunctionalBlocks_FunctionalBlockRemoved;
                ElectricalNetwork.LVSwitchboardDictionary.NetworkItemAdded -= LVSwitchboardDictionary_NetworkItemAdded;
                ElectricalNetwork.LVSwitchboardDictionary.NetworkItemRemoved -= LVSwitchboardDictionary_NetworkItemRemoved;
                ElectricalNetwork.Connections.ConnectionAdded -= Connections_ConnectionAdded;
                ElectricalNetwork.Connections.ConnectionRemoved -= Connections_ConnectionRemoved;
                ElectricalNetwork.SynchronisedFunctionalBlockManagerChanged -= electricalNetwork_SynchronisedFunctionalBlockManagerChanged;
                ElectricalNetwork.LVSwitchboardsAnnotationChanged -= ElectricalNetwork_LVSwitchboardsAnnotationChanged;
            }

            // On prend le nouveau réseau
            this.electricalNetwork = electricalNetwork;
           
            // The network calls back into this diagram through this delegate to find the leftmost
            // busbar of a coupling, so it has to be set again each time a network is registered.
            ElectricalNetwork.GetMostLeftBusbarOfCouplingDelegate = getMostLeftBusbarOfCoupling;
            ElectricalNetwork.FunctionalBlocks.FunctionalBlockAdded += FunctionalBlocks_FunctionalBlockAdded;
            ElectricalNetwork.FunctionalBlocks.FunctionalBlockRemoved += FunctionalBlocks_FunctionalBlockRemoved;
            ElectricalNetwork.LVSwitchboardDictionary.NetworkItemAdded += LVSwitchboardDictionary_NetworkItemAdded;
            ElectricalNetwork.LVSwitchboardDictionary.NetworkItemRemoved += LVSwitchboardDictionary_NetworkItemRemoved;
            ElectricalNetwork.Connections.ConnectionAdded += Connections_ConnectionAdded;
            ElectricalNetwork.Connections.ConnectionRemoved += Connections_ConnectionRemoved;
            ElectricalNetwork.SynchronisedFunctionalBlockManagerChanged += electricalNetwork_SynchronisedFunctionalBlockManagerChanged;
			ElectricalNetwork.LVSwitchboardsAnnotationChanged += ElectricalNetwork_LVSwitchboardsAnnotationChanged;
            //We need this to mast our Automatic generation because if the generation is not done automatically some connections are START or END components that we need to change
            automaticGeneration = createGraphicalObjects;
            // Components with more than two connection points, other than resizeable ones, lose
            // every point still placed at (0, 0) before links are rebuilt, so that no connection
            // gets attached to a point that was never positioned.
            foreach (var bc in businessComponents.Values)
            {
                if ((bc.ClonedConnectionPoints.Count > 2) && (!(bc is BusinessResizeableComponent)))
                {
                    foreach (BusinessConnectionPoint cp in bc.ClonedConnectionPoints.Values)
                    {
                        if (cp.TopLeft == new Point(0, 0))
                        {
                            bc.RemoveConnectionPoint(cp);
                        }
                    }
                }
            }
            // When graphical objects are not generated, the business components already exist and
            // only the links between them are rebuilt from the network's connections, after the
            // old link information has been cleared.
            if (!createGraphicalObjects)
            {
                ClearConnectionInformations();
                foreach (Connection connection in ElectricalNetwork.Connections.Values)
                {
                   
                    // The dictionary indexer throws when a connection end has no business
                    // component, so every connected electrical component must already have one
                    // here.
                    BusinessComponent from = businessComponents[connection.NetworkComponentInput.ElectricalComponent.Id];
                    BusinessConnectionPoint startPoint = from.ClonedConnectionPoints.ContainsKey(connection.InputTerminal.Id) ? from.ClonedConnectionPoints[connection.InputTerminal.Id] : null;
                    // A source component linked to a fake whose input terminal has no point on it
                    // is swapped for the linked component, and an extra link is added from that
                    // component's first input to the fake's first output.
                    if (from.IsLinkedToFake && startPoint == null)
                    {
                        BusinessComponent fake = from;
                        from = businessComponents[from.LinkedBusinessComponentIdentifier];
                        var guidToCreate = Guid.NewGuid();
                        AddBusinessConnection(guidToCreate,
                                              new BusinessConnection(guidToCreate, from.FirstInput,
                                                                     fake.FirstOutput));
                    }
                    BusinessComponent to = businessComponents[connection.NetworkComponentOutput.ElectricalComponent.Id];
                    // A target linked to a fake is always swapped for its linked component, and an
                    // extra link runs from the fake's first output to the real component's first
                    // input.
                    if (to.IsLinkedToFake)
                    {
                        BusinessComponent fake = to;
                        to = businessComponents[to.LinkedBusinessComponentIdentifier];
                        var guidToCreate = Guid.NewGuid();
                        AddBusinessConnection(guidToCreate,
                                              new BusinessConnection(guidToCreate, fake.FirstOutput, to.FirstInput));
                    }
                   
                    BusinessConnectionPoint endPoint = null;
                    // Terminals without a matching connection point are left unlinked rather than
                    // failing, so a link is created only when both ends resolve.
                    if (to.ClonedConnectionPoints.ContainsKey(connection.OutputTerminal.Id))
                    {
                        endPoint = to.ClonedConnectionPoints[connection.OutputTerminal.Id];
                    }
                    BusinessConnectionPoint inPoint = null;
                    if (from.ClonedConnectionPoints.ContainsKey(connection.InputTerminal.Id))
                    {
                        inPoint = from.ClonedConnectionPoints[connection.InputTerminal.Id];
                    }
                    // The link takes the kernel connection's id so that later connection events
                    // can find it; the end point is passed first and the input point second.
                    if (endPoint != null && inPoint != null)
                    {
                        AddBusinessConnection(connection.Id,
                                              new BusinessConnection(connection.Id,
                                                                     endPoint,
                                                                     inPoint));
                    }
                }
            }

            // Parent to child map of functional blocks, rebuilt on every registration and filled
            // only when graphical objects are created. A child is any block reached through a
            // connection on an output terminal.
            parentChildrens = new Dictionary<Guid, Collection<Guid>>();
            foreach (FunctionalBlock block in ElectricalNetwork.FunctionalBlocks.Values)
            {
                if (createGraphicalObjects)
                {
                    // The added-block handler is reused here so that blocks already in the network
                    // go through the same creation path as blocks added later.
                    FunctionalBlocks_FunctionalBlockAdded(this, new FunctionalBlockEventArgs(block));
                    // Add throws on a duplicate key, so each block id may appear only once in the
                    // network's block collection.
                    parentChildrens.Add(block.Id, new Collection<Guid>());
                    foreach (Terminal term in block.AllTerminals.Values)
                    {
                        if (term.Type == TerminalType.Output && term.ConnectedConnection != null)
                        {
                            Terminal other = term.ConnectedConnection.FindOppositeTerminal(term);
                            if (other != null && other.OwnerFunctionalBlock != null)
                            {
                                parentChildrens[block.Id].Add(other.OwnerFunctionalBlock.Id);
                            }
                        }
                    }
                }
                // Every complex component that matches a block is given a new annotation set that
                // holds only the block name, and is set as that set's parent.
                if (businessComplexeComponents.ContainsKey(block.Id))
                {
                    var bc = businessComplexeComponents[block.Id] as BusinessComplexeComponent;
                    var componentAnnotation = new ComponentAnnotations();
                    componentAnnotation.Add(BusinessAnnotationTypes.Name,
                                            new Annotation("",
                                                           BusinessAnnotationDisplayMode.All,
                                                           new ElectricalProperty[] { block.Name },
                                                           BusinessAnnotationTypes.Name,
                                                           false));
                    bc.ComponentAnnotation = componentAnnotation;
                    bc.ComponentAnnotation.Parent = bc;
                }
            }
            foreach (ElectricalNetworkComponent component in ElectricalNetwork.ElectricalComponents.Values)
            {
                if (businessComponents.ContainsKey(component.ElectricalComponent.Id))
                {
                    BusinessComponent bc = businessComponents[component.ElectricalComponent.Id];
                    bc.ComponentAnnotation = createAnnotation(component);

                    // The manual-choice, error and fire-prevention states are tracked only for
                    // components that have a displayed result.
                    if (component.DisplayedResult != null)
                    {
                        bc.AddOrReplaceVisualNotificationItemStateDependency(component.DisplayedResult.ManualChoice);

                        // The RCD result is passed with an extra true flag, unlike the main
                        // manual choice.
                        var componentWithRcd = component as IHasRcdResult;
                        if (componentWithRcd != null)
                        {
                            bc.AddOrReplaceVisualNotificationItemStateDependency(componentWithRcd.RcdDisplayedResult.ManualChoice, true);
                        }
                        bc.AddOrReplaceVisualNotificationItemStateDependency(component.DisplayedResult.IsCalculationErrorHappen);
                        bc.AddOrReplaceVisualNotificationItemStateDependency(component.DisplayedResult.IsFirePrevention);
                    }

                    var pt = component.ElectricalComponent as PowerTransformer;
                    if (pt != null)
                    {
                        bc.AddOrReplaceVisualDependency(pt.SystemEarthingArrangement);
                        bc.AddOrReplaceVisualNotificationItemStateDependency(pt.IsTransformerLocked);
                    }
                    var pt2 = component.ElectricalComponent as LVLVPowerTransformer;
                    if (pt2 != null)
                    {
                        bc.AddOrReplaceVisualDependency(pt2.Type);
                        bc.AddOrReplaceVisualNotificationItemStateDependency(pt2.IsTransformerLocked);
                    }
                    var cable = component.ElectricalComponent as Cable;
                    if (cable != null)
                    {
                        bc.AddOrReplaceVisualDependency(cable.Conductors);
                        bc.AddOrReplaceVisualDependency(cable.ComponentChangeChoice);
                    }
                    var link = component.ElectricalComponent as BtsLink;
                    if (link != null)
                    {
                        bc.AddOrReplaceVisualDependency(link.ComponentChangeChoice);
                    }
                    var busbar = component.ElectricalComponent as Busbar;
                    if (busbar != null)
                    {
                        bc.AddOrReplaceVisualDependency(busbar.EquipotentialBoundingTypeOf);
                        bc.AddOrReplaceVisualDependency(busbar.SystemEarthingArrangement);
                    }
                    var switchGear = component.ElectricalComponent as Switchgear;
                    if (switchGear != null)
                    {
                        bc.AddOrReplaceVisualDependency(switchGear.HasRcd);
                        bc.AddOrReplaceVisualDependency(switchGear.HasUpstreamProtection);
                        bc.AddOrReplaceVisualDependency(switchGear.HasContactor);
                        bc.AddOrReplaceVisualDependency(switchGear.IsReversing);
                        bc.AddOrReplaceVisualDependency(switchGear.ComponentChangeChoice);
                        // A modular contactor dependency is added only for circuit breakers, and
                        // only when that property is set.
                        if ((switchGear as CircuitBreaker) != null && switchGear.NeedModularContactor != null)
                        {
                            bc.AddOrReplaceVisualDependency(switchGear.NeedModularContactor);
                        }
                    }
                    var asynchronousMotor = component.ElectricalComponent as AsynchronousMotor;
                    if (asynchronousMotor != null)
                    {
                        bc.AddOrReplaceVisualDependency(asynchronousMotor.StartupTypeOf);
                    }
                    var ups = component.ElectricalComponent as Ups;
                    if (ups != null)
                    {
                        bc.AddOrReplaceVisualDependency(ups.R1R2Connection);
                        bc.AddOrReplaceVisualDependency(ups.IsTransformerRequested);
                    }
                    // The selectivity state is read for the exploitation mode current at
                    // registration time.
                    if (component.DisplayedResult != null)
                    {
                        //We want to know the exploitation mode of the device
                        var isSelectiveResult = component.DisplayedResult.GetExploitationModeDisplayResult(CurrentExploitationMode) as IIsSelective;
                        if (isSelectiveResult != null)
                        {
                            bc.AddOrReplaceVisualNotificationItemStateDependency(isSelectiveResult.IsSelectif);
                        }
                    }

                    // The load annotation is applied once now and then kept in step through the
                    // coherence-mode PropertyChanged event.
                    var load = component.ElectricalComponent as AbstractLoad;
                    if (load != null)
                    {
                        // Need to listen to the coherence mode of each load for annotation
                        applyLoadPowerCoherenceModeAnnotation(load);
                        load.CoherenceMode.PropertyChanged += CoherenceMode_PropertyChanged;
                    }
                }
            }

            // When graphical objects are created, switchboards are added first, so the check that
            // follows also finds the switchboards created in this pass.
            foreach (NetLVSwitchboard m in ElectricalNetwork.LVSwitchboardDictionary.Values)
            {
                if (createGraphicalObjects)
                {
                    AddLVSwitchBoard(m);
                }
                // Changes to enclosed components are followed only for switchboards that have a
                // graphical counterpart.
                if (businessSwitchBoards.ContainsKey(m.Id))
                {
                    m.EnclosedComponentDictionary.IIdentifiableAdded += NetLVSwitchboardEnclosedComponentDictionary_IIdentifiableAdded;
                    m.EnclosedComponentDictionary.IIdentifiableRemoved += EnclosedComponentDictionary_IIdentifiableRemoved;
                    initializeSwitchboardAnnotation(businessSwitchBoards[m.Id] as BusinessComplexeComponent, m);
                }
            }
            // Links are added last, after every block has been created, and are walked from output
            // terminals only so that each connection is seen once from its upstream side.
            if (createGraphicalObjects)
            {
                foreach (FunctionalBlock fb in ElectricalNetwork.FunctionalBlocks.Values)
                {
                    foreach (Terminal terminal in fb.AllTerminals.Values)
                    {
                        if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                        {
                            AddConnectionFromKernelGuid(terminal.ConnectedConnection.Id,
                                                        terminal.ConnectedConnection.TerminalList);
                        }
                    }
                }
            }
        }

		void ElectricalNetwork_LVSwitchboardsAnnotationChanged(object sender, EventArgs e)
		{
			UpdateLvSwitchboardAnnotation();
		}
        /// <summary>
        /// Events without a synchronized block are ignored.
        /// </summary>
        void electricalNetwork_SynchronisedFunctionalBlockManagerChanged(object sender, SynchronisedFunctionalBlockManagerChangedEventArg e)
        {
            if (e.SynchronizedFunctionalBlock != null)
            {
                setInternalVisibility(e.SynchronizedFunctionalBlock);
            }
        }
        /// <summary>
        /// Shows or hides the feeder source drawn inside a synchronized block's complex component.
        /// The source is hidden when the block's own manager differs from its parent manager, and
        /// shown when they are the same.
        /// </summary>
        private void setInternalVisibility(ISynchronizedFunctionalBlock synchronizedFunctionalBlock)
        {
            if (synchronizedFunctionalBlock == null)
            {
                return;
            }
            // Blocks with no complex component, or with no HV or LV network feeder inside it,
            // raise no visibility event.
            if (businessComplexeComponents.ContainsKey(synchronizedFunctionalBlock.Id))
            {
                var bc = businessComplexeComponents[synchronizedFunctionalBlock.Id] as BusinessComplexeComponent;
                if (bc != null)
                {
                    BusinessComponent sourceComponent = extractSourceFromComplexeComponent(bc);
                    if (sourceComponent != null)
                    {
                        if (synchronizedFunctionalBlock.PersonalManager != synchronizedFunctionalBlock.ParentManager)
                        {
                            SingleLineDiagramDataComponentVisibilityChangedOccured(new SingleLineDiagramDataComponentVisibilityChangedEventArg(sourceComponent, false));
                        }
                        else
                        {
                            SingleLineDiagramDataComponentVisibilityChangedOccured(new SingleLineDiagramDataComponentVisibilityChangedEventArg(sourceComponent, true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first HV or LV network feeder found among the cloned inner components, or
        /// null when the component contains none.
        /// </summary>
        private static BusinessComponent extractSourceFromComplexeComponent(BusinessComplexeComponent bcc)
        {
            foreach (var bc in bcc.ClonedBusinessComponents.Values)
            {
                if (bc.ComponentType == ComponentType.HVNetworkFeeder ||
                    bc.ComponentType == ComponentType.LVNetworkFeeder)
                {
                    return bc;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the visibility rule again to every complex component that holds a feeder source
        /// and whose functional block is synchronized. Components whose block is not synchronized
        /// are skipped.
        /// </summary>
        public void UpdateMutualSourcesInternalVisibility()
        {
            foreach (BusinessComplexeComponent complexeComponent in ClonedBusinessComplexeComponents.Values)
            {
                if (extractSourceFromComplexeComponent(complexeComponent) != null)
                {
                    ISynchronizedFunctionalBlock synchronizedFunctionalBlock = ElectricalNetwork.GetFunctionalBlock(complexeComponent.BusinessIdentifier) as ISynchronizedFunctionalBlock;
                    if (synchronizedFunctionalBlock != null)
                    {
                        setInternalVisibility(synchronizedFunctionalBlock);
                    }
                }
            }
        }
    }
}
