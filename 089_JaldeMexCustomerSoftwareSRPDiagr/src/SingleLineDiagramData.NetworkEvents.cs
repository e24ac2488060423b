using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using Connection = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Connection;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// The Single Line Diagram Data
    /// </summary>
    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Update LV switchboard annotation when component type changed
        /// </summary>
        public void UpdateLvSwitchboardAnnotation()
        {
            // With no network attached there is nothing to update.
            if (ElectricalNetwork == null) return;
            foreach (NetLVSwitchboard switchboard in ElectricalNetwork.LVSwitchboardDictionary.Values)
            {
                // The switchboard must also have a diagram component, because that component is
                // read by its id just below.
                if (switchboard != null && ElectricalNetwork.LVSwitchboardDictionary.ContainsKey(switchboard.Id) && businessSwitchBoards.ContainsKey(switchboard.Id))
                {
                    var sw = businessSwitchBoards[switchboard.Id] as BusinessComplexeComponent;
                    // This takes the first enclosed component, so the switchboard is expected to
                    // enclose at least one component; First throws on an empty collection.
                    var x = switchboard.EnclosedComponentDictionary.Values.First() as ElectricalNetworkComponent;
                    NetBusbar bu;
                    // When the first enclosed component has terminals, the reference busbar is the
                    // leftmost one reached through a coupling from its first terminal. A component
                    // without terminals is used directly only if it is itself a busbar. Otherwise
                    // the switchboard is skipped.
                    if (x.AllTerminals.Values.Count > 0)
                    {
                        Terminal t = x.AllTerminals.Values.First();
                        bu = getMostLeftBusbarOfCoupling(t);
                    }
                    else if (x is NetBusbar)
                    {
                        bu = x as NetBusbar;
                    }
                    else
                        continue;
                    foreach (var fb in switchboard.EnclosedComponentDictionary.Values)
                    {
                        var elemComp = (ElectricalNetworkComponent)fb;
                        var complexe = businessComplexeComponents[elemComp.OwnerFunctionalBlock.Id] as BusinessComplexeComponent;
                        // Only blocks with a single component, coupler blocks or distribution
                        // blocks have their annotation toggled. Among those, only the block
                        // holding the reference busbar is shown, so the switchboard carries a
                        // single visible annotation.
                        if (elemComp.OwnerFunctionalBlock.ElectricalComponents.Count == 1 ||
                            elemComp.OwnerFunctionalBlock.IsCouplerBlock() ||
                            elemComp.OwnerFunctionalBlock.IsDistributionBlock())
                        {
                            // The casts to object force a reference comparison, so only the exact
                            // busbar instance found above counts as the switchboard's reference
                            // component.
                            if ((object)elemComp != (object)bu)
                                SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(complexe, VisualAnnotationVisibleTypes.Hidden));
                            else
                            {
                                // The annotation is initialised from the switchboard before it is
                                // made visible, so the first display already shows the
                                // switchboard's data.
                                initializeSwitchboardAnnotation(sw, switchboard);
                                SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(complexe, VisualAnnotationVisibleTypes.Visible));
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called if a functional block has been removed from a network
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArg</param>
        private void FunctionalBlocks_FunctionalBlockRemoved(object sender, FunctionalBlockEventArgs e)
        {
            // Removing a block removes its diagram component through the same kernel id that was
            // used to add it.
            this.RemoveComponentFromKernelGuid(e.FunctionalBlock);
        }

        /// <summary>
        /// Called if a functional block has been added
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArg</param>
        private void FunctionalBlocks_FunctionalBlockAdded(object sender, FunctionalBlockEventArgs e)
        {
            // Block types that have no entry in the mapping get no diagram component and no
            // further processing.
            if (kernelToSchematicComplexeComponentTypeMapping.ContainsKey(e.FunctionalBlock.BlockType))
            {
                this.AddComponentFromKernelGuid(e.FunctionalBlock.Id, kernelToSchematicComplexeComponentTypeMapping[e.FunctionalBlock.BlockType], e.FunctionalBlock);

                foreach (ElectricalNetworkComponent electricalNetworkComponent in e.FunctionalBlock.ElectricalComponents.Values)
                {
                    // The exploitation data is looked up for the current exploitation mode; a
                    // network registered before its mode is set has none yet, and the symbol is
                    // refreshed when the mode is set.
                    ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent;
                    if (electricalNetworkComponent.ExploitationElectricalComponentDictionary.TryGetValue(this.currentExploitationModeIdentifier, out exploitationElectricalNetworkComponent))
                    {
                        // This refreshes the component's symbol to match whether it is a power demand
                        // in the current mode.
                        signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(businessComponents[electricalNetworkComponent.ElectricalComponent.Id], exploitationElectricalNetworkComponent.IsPowerDemand));
                    }

                    AbstractLoad load = electricalNetworkComponent.ElectricalComponent as AbstractLoad;
                    if (load != null)
                    {
                        applyLoadPowerCoherenceModeAnnotation(load);
                        // The handler is attached here, so later changes to the load's coherence
                        // mode can update its annotation.
                        load.CoherenceMode.PropertyChanged += new PropertyChangedEventHandler(CoherenceMode_PropertyChanged);
                    }
                    else
                    {
                        Cable cable = electricalNetworkComponent.ElectricalComponent as Cable;
                        if (cable != null && businessComponents.ContainsKey(cable.Id))
                        {
                            //Cable Listeners
                            signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(businessComponents[cable.Id], cable.Conductors));
                        }
                        else
                        {
                            PowerTransformer transformer = electricalNetworkComponent.ElectricalComponent as PowerTransformer;
                            if (transformer != null && businessComponents.ContainsKey(transformer.Id))
                            {
                                signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(businessComponents[transformer.Id], transformer.SystemEarthingArrangement));
                                var lvlv = transformer as LVLVPowerTransformer;
                                if (lvlv != null)
                                {
                                    // An LV/LV transformer also refreshes the symbols of the
                                    // busbars downstream of it, not just its own symbol.
                                    updateLVLVTransformerAndDownstreamBusbarSymbols(businessComponents[transformer.Id], lvlv);
                                }
                            }
                            else
                            {
                                Busbar busbar = electricalNetworkComponent.ElectricalComponent as Busbar;
                                if (busbar != null && businessComponents.ContainsKey(busbar.Id))
                                {
                                    //Busbar Listeners
                                    signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(businessComponents[busbar.Id], busbar.EquipotentialBoundingTypeOf));
                                }
                                else
                                {
                                    MVProtection mvp = electricalNetworkComponent.ElectricalComponent as MVProtection;
                                    if (mvp != null && businessComponents.ContainsKey(mvp.Id))
                                    {
                                        signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(businessComponents[mvp.Id], mvp.ProtectionMVTypeOf));
                                    }
                                }
                            }
                        }
                    }
                }


                // Downstream residual-current and residual-current blocks always get their breaker
                // or fuse combination unit marked as having an RCD.
                if(e.FunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.DOWNSTREAM_RD || e.FunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.RESIDUAL_CURRENT)
                {

                    string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

                    if (e.FunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ElectricalComponent is CircuitBreaker)
                    {
                        ((CircuitBreaker)e.FunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ElectricalComponent).HasRcd.Value = true;
                        // Under the FranceNfc and SpainCenelec regulation areas, the protective
                        // device is also flagged as providing direct contact protection.
                        if (regulationArea == "FranceNfc" || regulationArea =="SpainCenelec")
                            ((CircuitBreaker)e.FunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ElectricalComponent).HasDirectContactProtection.Value = true;
                    }
                    else if (e.FunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ElectricalComponent is FuseCombinationUnit)
                    {
                        ((FuseCombinationUnit)e.FunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ElectricalComponent).HasRcd.Value = true;
                        if (regulationArea == "FranceNfc" || regulationArea == "SpainCenelec")
                            ((FuseCombinationUnit)e.FunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ElectricalComponent).HasDirectContactProtection.Value = true;
                    }
                } 

                // A newly added block takes the current display mode, both on the annotations of
                // its cloned sub-components and on its own annotation.
                if (this.businessComplexeComponents.ContainsKey(e.FunctionalBlock.Id))
                {
                    var component = businessComplexeComponents[e.FunctionalBlock.Id] as BusinessComplexeComponent;
                    if (component != null)
                    {
                        foreach (var c in component.ClonedBusinessComponents.Values)
                        {
                            if (c.ComponentAnnotation != null)
                                c.ComponentAnnotation.DisplayMode = displayMode;
                        }
                        if (component.ComponentAnnotation != null)
                            component.ComponentAnnotation.DisplayMode = displayMode;
                    }
                }
            }
        }

        private void LVSwitchboardDictionary_NetworkItemRemoved(object sender, Kernel.ElectricalTopology.Events.NetworkItemEventArgs<NetLVSwitchboard> e)
        {
            this.RemoveLVSwitchBoard(e.NetworkItem);
        }

        private void LVSwitchboardDictionary_NetworkItemAdded(object sender, Kernel.ElectricalTopology.Events.NetworkItemEventArgs<NetLVSwitchboard> e)
        {
            this.AddLVSwitchBoard(e.NetworkItem);
        }

        /// <summary>
        /// Sets the waiting identifier of a point.
        /// </summary>
        /// <param name="currentGraphicalOutputPointIdentifier">Identifier of the current output point.</param>
        /// <param name="currentGraphicalInputPointIdentifier">Identifier of the current input point.</param>
        public void SetWaitingPorts(Guid currentGraphicalOutputPointIdentifier, Guid currentGraphicalInputPointIdentifier)
        {
            // The output and input identifiers are stored together, so a pending connection always
            // refers to one consistent pair.
            this.currentGraphicalOutputPointIdentifier = currentGraphicalOutputPointIdentifier;
            this.currentGraphicalInputPointIdentifier = currentGraphicalInputPointIdentifier;
        }

        /// <summary>
        ///   Resets the waiting connection points.
        /// </summary>
        public void ResetWaitingPorts()
        {
            // Guid.Empty marks that no connection points are waiting.
            this.currentGraphicalOutputPointIdentifier = Guid.Empty;
            this.currentGraphicalInputPointIdentifier = Guid.Empty;
        }

        /// <summary>
        /// Connections Added event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArg</param>
        private void Connections_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            // The diagram connection takes the kernel connection's id, so a later removal can find
            // it by that id.
            this.AddConnectionFromKernelGuid(e.Connection.Id, e.Connection.TerminalList);
        }

        /// <summary>
        /// Connections Removed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArg</param>
        private void Connections_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            this.RemoveConnectionFromKernelGuid(e.Connection.Id);
        }

        /// <summary>
        ///   Sources mutualisation identifiers.
        /// </summary>
        /// <returns>List mutualisation Identifiers</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public Collection<SortedDictionary<float, Guid>> SourceMutualisationIdentifiers()
        {
            var sourceMutualisationManagers = new List<ISynchronizedFunctionalBlockManager>();
            var results = new Collection<SortedDictionary<float, Guid>>();
            if (this.ElectricalNetwork != null)
            {
                foreach (FunctionalBlock fb in this.ElectricalNetwork.FunctionalBlocks.Values)
                {
                    SourceBlock box = fb as SourceBlock;

                    if (box != null)
                    {
                        // Many source blocks share one parent manager. Only managers that group
                        // more than one block count as shared sources, and the Contains check
                        // keeps each manager from being listed twice.
                        if (box.ParentManager != null && box.ParentManager.SynchronizedFunctionalBlocks.Count > 1 && !sourceMutualisationManagers.Contains(box.ParentManager))
                        {
                            sourceMutualisationManagers.Add(box.ParentManager);
                        }
                    }
                }
            }

            foreach (ISynchronizedFunctionalBlockManager manager in sourceMutualisationManagers)
            {
                // There is one dictionary per shared-source manager, keyed by the block's left X
                // position, so enumerating it gives the block ids in left-to-right order.
                var identifiers = new SortedDictionary<float, Guid>();

                foreach (ISynchronizedFunctionalBlock synchronizedFunctionalBlock in manager.SynchronizedFunctionalBlocks)
                {
                    // Blocks that have no diagram component are left out, so a group's dictionary
                    // can hold fewer entries than its manager has blocks, and can even be empty.
                    if (businessComplexeComponents.ContainsKey(synchronizedFunctionalBlock.Id))
                    {
                        float topLeft = this.businessComplexeComponents[synchronizedFunctionalBlock.Id].TopLeft.X;
                        // Several blocks can sit at the same X, so the key is nudged right by
                        // 0.001 until it is unique. For example, two blocks both at X = 120 get
                        // the keys 120 and 120.001. The dictionary then still sorts them left to
                        // right, and neither block is dropped.
                        while (identifiers.ContainsKey(topLeft))
                        {
                            topLeft += Math.Max(0.001f, Math.Abs(topLeft) * 1e-6f); //let's add an arbitrary margin, we just need to have unique key
                        }

                        identifiers.Add(topLeft, synchronizedFunctionalBlock.Id);
                    }
                }


                results.Add(identifiers);
            }
            return results;
        }

        /// <summary>
        ///   Gets or sets the old GUID.
        /// </summary>
        /// <value> The old GUID.</value>
        public Guid OldGuid
        {
            get { return this.oldGuid; }
            set { this.oldGuid = value; }
        }

        /// <summary>
        ///   Gets or sets the new GUID.
        /// </summary>
        /// <value> The new GUID.</value>
        public Guid NewGuid
        {
            get { return this.newGuid; }
            set { this.newGuid = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the app is in cable switching mode
        /// </summary>
        public bool InCableSwitchingMode { get; set; }

        /// <summary>
        /// Creates and adds the component in dictionaries.
        /// </summary>
        /// <param name="kernelComponentIdentifier">Kernel Electrical Component identifier.</param>
        /// <param name="complexeComponentType">Type of the electrical component.</param>
        /// <param name="functionalBlock"> </param>
        public void AddComponentFromKernelGuid(Guid kernelComponentIdentifier, ComplexeComponentType complexeComponentType, ConnectionsGroup functionalBlock)
        {
            BusinessComponent component = createComplexeComponent(kernelComponentIdentifier, complexeComponentType);
            if (functionalBlock != null)
            {
                BusinessComplexeComponent comp = component as BusinessComplexeComponent;
                foreach (Connection conn in functionalBlock.Connections.Values)
                {
                    // Connections without an input terminal get no diagram connection.
                    if (conn.InputTerminal != null)
                    {
                        BusinessConnectionPoint inp = null;
                        BusinessConnectionPoint outp = null;
                        // The diagram connection points are matched to the kernel terminals by id
                        // across all cloned sub-components. A terminal with no match leaves its
                        // end null.
                        foreach (BusinessComponent bc in comp.ClonedBusinessComponents.Values)
                        {
                            foreach (BusinessConnectionPoint cp in bc.ClonedConnectionPoints.Values)
                            {
                                if (conn.InputTerminal.Id == cp.BusinessIdentifier)
                                    inp = cp;
                                if (conn.OutputTerminal.Id == cp.BusinessIdentifier)
                                    outp = cp;
                            }
                        }

                        BusinessConnection businessConnection = new BusinessConnection(conn.Id, inp, outp);
                        this.AddBusinessConnection(businessConnection.BusinessIdentifier, businessConnection);
                    }
                }
            }

            // A complex component is registered under the kernel id, and each cloned sub-component
            // is registered under its own business id. Dictionary.Add throws on a duplicate id, so
            // the same block must not be added twice without being removed first.
            if (component.ComponentType == ComponentType.ComplexeComponent)
            {
                this.businessComplexeComponents.Add(kernelComponentIdentifier, component);
                foreach (BusinessComponent bComponent in (businessComplexeComponents[kernelComponentIdentifier] as BusinessComplexeComponent).ClonedBusinessComponents.Values)
                {
                    this.businessComponents.Add(bComponent.BusinessIdentifier, bComponent);
                }
            }
            else
            {
                this.businessComponents.Add(kernelComponentIdentifier, component);
            }

            //Listener for repercussion from connections : move, selected, colored...
            component.ComponentMoved += this.signalComponentMoved;
            component.ComponentVisualChanged += this.signalComponentVisualChanged;
            component.ComponentActionToolItemStateChanged += this.signalComponentActionToolItemStateChanged;
            component.ComponentNotificationItemStateChanged += this.signalComponentNotificationItemStateChanged;

            BusinessResizeableComponent bResizeableComponent = component as BusinessResizeableComponent;
            if (bResizeableComponent != null)
            {
                bResizeableComponent.ComponentResized += this.signalComponentResized;
                bResizeableComponent.ComponentConnectionPointAdded += this.signalComponentConnectionPointAdded;
                bResizeableComponent.ComponentConnectionPointRemoved += this.signalComponentConnectionPointRemoved;
                bResizeableComponent.ComponentConnectionPointMoved += this.signalComponentConnectionPointMoved;
                bResizeableComponent.ComponentConnectionPointChanged += this.signalComponentConnectionPointChanged;
            }

            BusinessComplexeComponent bComplexeComponent = component as BusinessComplexeComponent;
            if (bComplexeComponent != null)
            {
                // Each cloned sub-component raises its own events, so each one is subscribed
                // separately from its parent.
                foreach (BusinessComponent bComp in bComplexeComponent.ClonedBusinessComponents.Values)
                {
                    bComp.ComponentMoved += this.signalComponentMoved;
                    bComp.ComponentVisualChanged += this.signalComponentVisualChanged;
                    bComp.ComponentActionToolItemStateChanged += this.signalComponentActionToolItemStateChanged;
                    bComp.ComponentNotificationItemStateChanged += this.signalComponentNotificationItemStateChanged;
                    var resizeableComponent = bComp as BusinessResizeableComponent;
                    if (resizeableComponent != null)
                    {
                        resizeableComponent.ComponentResized += this.signalComponentResized;
                        resizeableComponent.ComponentConnectionPointAdded += this.signalComponentConnectionPointAdded;
                        resizeableComponent.ComponentConnectionPointRemoved += this.signalComponentConnectionPointRemoved;
                        resizeableComponent.ComponentConnectionPointMoved += this.signalComponentConnectionPointMoved;
                        resizeableComponent.ComponentConnectionPointChanged += this.signalComponentConnectionPointChanged;
                    }
                }
            }
            // The added event is raised only after the component is registered and subscribed, so
            // handlers can already find it in the dictionaries.
            SingleLineDiagramDataComponentAddedOccured(new SingleLineDiagramDataComponentEventArg(component));
        }
    }
}
