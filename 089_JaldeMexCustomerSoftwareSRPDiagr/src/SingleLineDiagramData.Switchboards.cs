namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using log4net;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    /// <summary>
    /// Single line diagram data contains cloned logically equipment for diagram
    /// </summary>
    public partial class SingleLineDiagramData
    {
        #region Function

        /// <summary>
        /// Add A LV switchboard to the Single Line Diagram
        /// </summary>
        /// <param name="networkItem">The kernel componnent identifier</param>
        public void AddLVSwitchBoard(NetworkItem networkItem)
        {
            // The business switchboard is created before the type test, so a network item that is
            // not a NetLVSwitchboard gets no entry and raises no event.
            BusinessComplexeComponent switchboard = new BusinessComplexeComponent(networkItem.Id, ComplexeComponentType.LVSwitchboardComplexeComponent);
            NetLVSwitchboard netLVSwitchboard = networkItem as NetLVSwitchboard;
            if (netLVSwitchboard != null)
            {
                // These handlers keep the business switchboard's content in step with the kernel;
                // RemoveLVSwitchBoard detaches them again.
                netLVSwitchboard.EnclosedComponentDictionary.IIdentifiableAdded += this.NetLVSwitchboardEnclosedComponentDictionary_IIdentifiableAdded;
                netLVSwitchboard.EnclosedComponentDictionary.IIdentifiableRemoved += this.EnclosedComponentDictionary_IIdentifiableRemoved;
                this.initializeSwitchboardAnnotation(switchboard, netLVSwitchboard);

                // A switchboard added twice keeps its first business object in the dictionary, but
                // the event below still carries the new one.
                if (!this.businessSwitchBoards.ContainsKey(netLVSwitchboard.Id))
                {
                    this.businessSwitchBoards.Add(netLVSwitchboard.Id, switchboard);
                }

                this.SingleLineDiagramDataComponentAddedOccured(new SingleLineDiagramDataComponentEventArg(switchboard));
            }
        }

        /// <summary>
        /// Initialize The switchboard Annotations
        /// </summary>
        public void InitializeSwitchBoardAnnotations()
        {
            if (this.electricalNetwork == null)
            {
                return;
            }

            // Rebuilds the annotations of every switchboard already known to the diagram;
            // switchboards not in the dictionary are skipped.
            foreach (NetLVSwitchboard netLVSwitchboard in this.electricalNetwork.LVSwitchboardDictionary.Values)
            {
                if (this.businessSwitchBoards.ContainsKey(netLVSwitchboard.Id))
                {
                    BusinessComplexeComponent switchboard = this.businessSwitchBoards[netLVSwitchboard.Id] as BusinessComplexeComponent;
                    this.initializeSwitchboardAnnotation(switchboard, netLVSwitchboard);
                }                
            }
        }

        /// <summary>
        /// Initialize the switchboard Annotations
        /// </summary>
        /// <param name="businessSwitchboard">The Business switchboard</param>
        /// <param name="netLVSwitchboard">the netLVSwitchboard containing the result</param>
        private void initializeSwitchboardAnnotation(BusinessComplexeComponent businessSwitchboard, NetLVSwitchboard netLVSwitchboard)
        {
            // Gathers each enclosed component into the business switchboard and relabels the
            // distribution block that owns it.
            foreach (IIdentifiable identifiable in netLVSwitchboard.EnclosedComponentDictionary.Values)
            {
                ElectricalNetworkComponent electricalNetworkComponent = identifiable as ElectricalNetworkComponent;
                if (electricalNetworkComponent != null)
                {
                    if (this.businessComponents.ContainsKey(electricalNetworkComponent.ElectricalComponent.Id))
                    {
                        businessSwitchboard.AddBusinessComponent(this.businessComponents[electricalNetworkComponent.ElectricalComponent.Id]);
                    }

                    DistributionBlock distributionBlock = electricalNetworkComponent.OwnerFunctionalBlock as DistributionBlock;
                    if (distributionBlock != null && this.businessComplexeComponents.ContainsKey(distributionBlock.Id))
                    {
                        BusinessComplexeComponent functionalBlock = this.businessComplexeComponents[distributionBlock.Id] as BusinessComplexeComponent;
                        // The six annotations are removed first so that Add below does not meet an
                        // existing key when this runs again for the same block.
                        functionalBlock.ComponentAnnotation.Remove(BusinessAnnotationTypes.Name);
                        functionalBlock.ComponentAnnotation.Remove(BusinessAnnotationTypes.SwitchboardRange);
                        functionalBlock.ComponentAnnotation.Remove(BusinessAnnotationTypes.SwitchboardRating);
                        functionalBlock.ComponentAnnotation.Remove(BusinessAnnotationTypes.SwitchboardIp);
                        functionalBlock.ComponentAnnotation.Remove(BusinessAnnotationTypes.SwitchBoardHeatTag);
                        functionalBlock.ComponentAnnotation.Remove(BusinessAnnotationTypes.SwitchBoardGateWay);

                        // Get script property instead of getting the property define in the kernel
                        PropertyInfo property = ElectricalProperty.GetMostSpecificProperty(netLVSwitchboard.DisplayedResult.GetType(), "Rating");
                        // The same variable is reused for Rating, HeatTag and GateWay; it is
                        // reset before each lookup, so a property that is not found shows
                        // nothing.
                        Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty electricalProperty = null;
                        if (property != null)
                        {
                            electricalProperty = property.GetValue(netLVSwitchboard.DisplayedResult, null) as Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty;
                        }

                        functionalBlock.ComponentAnnotation.Add(BusinessAnnotationTypes.Name, new Annotation(string.Empty, BusinessAnnotationDisplayMode.All, netLVSwitchboard.Name, BusinessAnnotationTypes.Name, false));
                        functionalBlock.ComponentAnnotation.Add(BusinessAnnotationTypes.SwitchboardRange, new Annotation(string.Empty, BusinessAnnotationDisplayMode.All, netLVSwitchboard.Range, BusinessAnnotationTypes.SwitchboardRange, false));
                        functionalBlock.ComponentAnnotation.Add(BusinessAnnotationTypes.SwitchboardRating, new Annotation(string.Empty, BusinessAnnotationDisplayMode.Design | BusinessAnnotationDisplayMode.Solution | BusinessAnnotationDisplayMode.Computed | BusinessAnnotationDisplayMode.MoreInfo, electricalProperty, BusinessAnnotationTypes.SwitchboardRating, false));
                        functionalBlock.ComponentAnnotation.Add(BusinessAnnotationTypes.SwitchboardIp, new Annotation(string.Empty, BusinessAnnotationDisplayMode.Design | BusinessAnnotationDisplayMode.Solution | BusinessAnnotationDisplayMode.Computed | BusinessAnnotationDisplayMode.MoreInfo, netLVSwitchboard.IP, BusinessAnnotationTypes.SwitchboardIp, false));

                        // Get script property instead of getting the property define in the kernel
                        electricalProperty = null;
                        property = ElectricalProperty.GetMostSpecificProperty(netLVSwitchboard.DisplayedResult.GetType(), "HeatTag");
                        if (property != null)
                        {
                            electricalProperty = property.GetValue(netLVSwitchboard.DisplayedResult, null) as Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty;
                        }

                        functionalBlock.ComponentAnnotation.Add(BusinessAnnotationTypes.SwitchBoardHeatTag, new Annotation(string.Empty, BusinessAnnotationDisplayMode.SmartSolution, electricalProperty, BusinessAnnotationTypes.SwitchBoardHeatTag, false));

                        // Get script property instead of getting the property define in the kernel
                        electricalProperty = null;
                        property = ElectricalProperty.GetMostSpecificProperty(netLVSwitchboard.DisplayedResult.GetType(), "GateWay");
                        if (property != null)
                        {
                            electricalProperty = property.GetValue(netLVSwitchboard.DisplayedResult, null) as Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty;
                        }

                        functionalBlock.ComponentAnnotation.Add(BusinessAnnotationTypes.SwitchBoardGateWay, new Annotation(string.Empty, BusinessAnnotationDisplayMode.SmartSolution, electricalProperty, BusinessAnnotationTypes.SwitchBoardGateWay, false));

                        // Call event to advise the diagram to display business component annotations
                        SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(functionalBlock.ComponentAnnotation.Annotation(BusinessAnnotationTypes.Name), ComponentAnnotationChangedType.ValueChanged));
                        SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(functionalBlock.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchboardIp), ComponentAnnotationChangedType.ValueChanged));
                        SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(functionalBlock.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchboardRange), ComponentAnnotationChangedType.ValueChanged));
                        SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(functionalBlock.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchboardRating), ComponentAnnotationChangedType.ValueChanged));
                        SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(functionalBlock.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchBoardHeatTag), ComponentAnnotationChangedType.ValueChanged));
                        SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(functionalBlock.ComponentAnnotation.Annotation(BusinessAnnotationTypes.SwitchBoardGateWay), ComponentAnnotationChangedType.ValueChanged));
                    }
                }
            }
        }

        /// <summary>
        /// Remove A LV switchboard to the Single Line Diagram
        /// </summary>
        /// <param name="networkItem">The kernel componnent identifier</param>
        public void RemoveLVSwitchBoard(NetworkItem networkItem)
        {
            // Unknown switchboards are ignored, so removing twice does nothing.
            if (this.businessSwitchBoards.ContainsKey(networkItem.Id))
            {
                BusinessComplexeComponent switchboard = this.businessSwitchBoards[networkItem.Id] as BusinessComplexeComponent;
                NetLVSwitchboard netLVSwitchboard = networkItem as NetLVSwitchboard;
                if (netLVSwitchboard != null)
                {
                    netLVSwitchboard.EnclosedComponentDictionary.IIdentifiableAdded -= this.NetLVSwitchboardEnclosedComponentDictionary_IIdentifiableAdded;
                    netLVSwitchboard.EnclosedComponentDictionary.IIdentifiableRemoved -= this.EnclosedComponentDictionary_IIdentifiableRemoved;
                }

                this.businessSwitchBoards.Remove(networkItem.Id);
                this.SingleLineDiagramDataComponentRemovedOccured(new SingleLineDiagramDataComponentEventArg(switchboard));
            }
        }

        /// <summary>
        /// Handles the IIdentifiableAdded event of the NetLVSwitchboardEnclosedComponentDictionary control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events.IIdentifiableEventArgs" /> instance containing the event data.</param>
        private void NetLVSwitchboardEnclosedComponentDictionary_IIdentifiableAdded(object sender, IIdentifiableEventArgs e)
        {
            // Runs when a component enters a switchboard; it is ignored unless both the
            // switchboard and the component already have business counterparts.
            ElectricalNetworkComponent electricalNetworkComponent = e.IIdentifiable as ElectricalNetworkComponent;
            if (electricalNetworkComponent != null)
            {
                BoxComponentDictionary boxComponentDictionary = sender as BoxComponentDictionary;
                if (boxComponentDictionary != null)
                {
                    NetLVSwitchboard switchboard = boxComponentDictionary.OwnerNetworkItem as NetLVSwitchboard;
                    if (switchboard != null && this.businessSwitchBoards.ContainsKey(switchboard.Id)
                        && this.businessComponents.ContainsKey(electricalNetworkComponent.ElectricalComponent.Id))
                    {
                        (this.businessSwitchBoards[switchboard.Id] as BusinessComplexeComponent).AddBusinessComponent(this.businessComponents[electricalNetworkComponent.ElectricalComponent.Id]);

                        // Only when the functional block holds a single component: a main busbar
                        // alone shows the block, any other lone component hides it.
                        if (electricalNetworkComponent.OwnerFunctionalBlock.ElectricalComponents.Count == 1)
                        {
                            BusinessComplexeComponent functionalBusinessComponent = this.businessComplexeComponents[electricalNetworkComponent.OwnerFunctionalBlock.Id] as BusinessComplexeComponent;
                            if (electricalNetworkComponent != switchboard.MainBusbar)
                            {
                               this.SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(functionalBusinessComponent, VisualAnnotationVisibleTypes.Hidden));
                            }
                            else
                            {
                                this.SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(functionalBusinessComponent, VisualAnnotationVisibleTypes.Visible));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the IIdentifiableRemoved event of the EnclosedComponentDictionary control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events.IIdentifiableEventArgs" /> instance containing the event data.</param>
        private void EnclosedComponentDictionary_IIdentifiableRemoved(object sender, IIdentifiableEventArgs e)
        {
            ElectricalNetworkComponent electricalNetworkComponent = e.IIdentifiable as ElectricalNetworkComponent;
            if (electricalNetworkComponent != null)
            {
                BoxComponentDictionary boxComponentDictionary = sender as BoxComponentDictionary;
                if (boxComponentDictionary != null)
                {
                    NetLVSwitchboard switchboard = boxComponentDictionary.OwnerNetworkItem as NetLVSwitchboard;
                    if (switchboard != null && this.businessSwitchBoards.ContainsKey(switchboard.Id)
                        && this.businessComponents.ContainsKey(electricalNetworkComponent.ElectricalComponent.Id))
                    {
                        (this.businessSwitchBoards[switchboard.Id] as BusinessComplexeComponent).RemoveBusinessComponent(this.businessComponents[electricalNetworkComponent.ElectricalComponent.Id]);

                        // Removing the main busbar makes the block visible again; removing other
                        // components leaves visibility unchanged.
                        if (electricalNetworkComponent == switchboard.MainBusbar)
                        {
                            BusinessComplexeComponent functionalBusinessComponent = this.businessComplexeComponents[electricalNetworkComponent.OwnerFunctionalBlock.Id] as BusinessComplexeComponent;
                            this.SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(functionalBusinessComponent, VisualAnnotationVisibleTypes.Visible));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swap the connection point of a business component with the connection point of the previous cloned business component
        /// </summary>
        /// <param name="fromTerminal">the connection point to be removed</param>
        /// <param name="toTerminal">the connection point to be defined</param>
        public void SwapConnectionPoint(Terminal fromTerminal, Terminal toTerminal)
        {
            // Only the owner of the source terminal is renamed; nothing happens if it has no
            // business component.
            if (this.businessComponents.ContainsKey(fromTerminal.OwnerComponent.ElectricalComponent.Id))
            {
                this.businessComponents[fromTerminal.OwnerComponent.ElectricalComponent.Id].UpdateConnectionPointIdentifier(fromTerminal.Id, toTerminal.Id);
            }
        }

        /// <summary>
        /// Add a connection to the Single Line Diagram
        /// </summary>
        /// <param name="kernelConnectionIdentifier">The kernel Connection Identifier</param>
        /// <param name="collectionTerminals">the different terminals of the connection</param>
        public void AddConnectionFromKernelGuid(Guid kernelConnectionIdentifier, TerminalDictionary collectionTerminals)
        {
            BusinessConnectionPoint firstBussinessConnection = null;
            BusinessConnectionPoint secondBussinessConnection = null;
            Terminal firstCollectionTerminal = null, secondCollectionTerminal = null;

            // Add a new business connection
            IEnumerator<KeyValuePair<Guid, Terminal>> enumerator = collectionTerminals.GetEnumerator();
            // Only the first terminal and the last one enumerated are kept; with more than two
            // terminals the middle ones are ignored, and with one terminal the second stays null
            // so no connection is made.
            while (enumerator.MoveNext())
            {
                if (firstCollectionTerminal == null)
                {
                    firstCollectionTerminal = enumerator.Current.Value;
                }
                else
                {
                    secondCollectionTerminal = enumerator.Current.Value;
                }
            }
            
            // Both ends must have a business component already; otherwise nothing is added and the
            // method ends silently.
            if (firstCollectionTerminal != null && secondCollectionTerminal != null && this.businessComponents.ContainsKey(firstCollectionTerminal.OwnerComponent.ElectricalComponent.Id) && this.businessComponents.ContainsKey(secondCollectionTerminal.OwnerComponent.ElectricalComponent.Id))
            {
                BusinessComponent firstBusinessComponent = this.businessComponents[firstCollectionTerminal.OwnerComponent.ElectricalComponent.Id];
                BusinessComponent secondBusinessComponent = this.businessComponents[secondCollectionTerminal.OwnerComponent.ElectricalComponent.Id];

                // Get the right connection point identifier for the first point
                if (firstBusinessComponent != null)
                {
                    // The first terminal's point may still carry the temporary graphical output
                    // identifier; rename it to the kernel terminal id so the lookup below can find
                    // it.
                    if (firstCollectionTerminal.Id != this.currentGraphicalOutputPointIdentifier && firstBusinessComponent.ClonedConnectionPoints.ContainsKey(this.currentGraphicalOutputPointIdentifier))
                    {
                        firstBusinessComponent.UpdateConnectionPointIdentifier(this.currentGraphicalOutputPointIdentifier, firstCollectionTerminal.Id);
                    }

                    if (!firstBusinessComponent.ClonedConnectionPoints.ContainsKey(firstCollectionTerminal.Id))
                    {
                        // A component linked to a fake does not hold the terminal itself; the
                        // point is taken from the linked component, and that lookup throws if the
                        // linked component lacks the terminal id.
                        if (firstBusinessComponent.IsLinkedToFake && this.businessComponents.ContainsKey(firstBusinessComponent.LinkedBusinessComponentIdentifier))
                        {
                            firstBussinessConnection = this.businessComponents[firstBusinessComponent.LinkedBusinessComponentIdentifier].ClonedConnectionPoints[firstCollectionTerminal.Id];
                        }
                    }
                    else
                    {
                        firstBussinessConnection = firstBusinessComponent.ClonedConnectionPoints[firstCollectionTerminal.Id];
                    }
                }

                // Get the right connection point identifier for the last connection
                if (secondBusinessComponent != null)
                {
                    // Same renaming for the second terminal, using the temporary graphical input
                    // identifier instead of the output one.
                    if (secondCollectionTerminal.Id != this.currentGraphicalInputPointIdentifier && secondBusinessComponent.ClonedConnectionPoints.ContainsKey(this.currentGraphicalInputPointIdentifier))
                    {
                        secondBusinessComponent.UpdateConnectionPointIdentifier(this.currentGraphicalInputPointIdentifier, secondCollectionTerminal.Id);
                    }

                    if (!secondBusinessComponent.ClonedConnectionPoints.ContainsKey(secondCollectionTerminal.Id))
                    {
                        if (secondBusinessComponent.IsLinkedToFake && this.businessComponents.ContainsKey(secondBusinessComponent.LinkedBusinessComponentIdentifier))
                        {
                            secondBussinessConnection = this.businessComponents[secondBusinessComponent.LinkedBusinessComponentIdentifier].ClonedConnectionPoints[secondCollectionTerminal.Id];
                        }
                    }
                    else
                    {
                        secondBussinessConnection = secondBusinessComponent.ClonedConnectionPoints[secondCollectionTerminal.Id];
                    }
                }
            }

            // A connection is built only when both ends resolved to a cloned connection point.
            if (firstBussinessConnection != null && secondBussinessConnection != null)
            {
                BusinessConnection businessConnection = new BusinessConnection(kernelConnectionIdentifier, firstBussinessConnection, secondBussinessConnection);
                this.AddBusinessConnection(businessConnection.BusinessIdentifier, businessConnection);
                // The event argument gets the second terminal id before the first, the reverse of
                // the point order given to the connection constructor.
                SingleLineDiagramDataConnectionEventArg singleLineDiagramDataConnectionEventArgument = new SingleLineDiagramDataConnectionEventArg(businessConnection, secondCollectionTerminal.Id, firstCollectionTerminal.Id);
                this.SingleLineDiagramDataConnectionAddedOccured(singleLineDiagramDataConnectionEventArgument);

                // The diagram reports through Succeed whether it could draw the connection; on
                // failure the connection is removed again so the collections stay in step with the
                // diagram.
                if (!singleLineDiagramDataConnectionEventArgument.Succeed)
                {
                    this.RemoveBusinessConnection(businessConnection.BusinessIdentifier, businessConnection);
                }
            }
        }

        /// <summary>
        /// Translate a component to specified offset
        /// </summary>
        /// <param name="kernelComponentIdentifier">the kernel identifier</param>
        /// <param name="offset">the offset of the translation</param>
        public void TranslateComponentTo(Guid kernelComponentIdentifier, Size offset)
        {
            // Complex components take priority; a plain component is moved only when no complex
            // one has that identifier.
            if (this.businessComplexeComponents.ContainsKey(kernelComponentIdentifier))
            {
                this.businessComplexeComponents[kernelComponentIdentifier].Translate(offset);
            }
            else if (this.businessComponents.ContainsKey(kernelComponentIdentifier))
            {
                this.businessComponents[kernelComponentIdentifier].Translate(offset);
            }
        }

        #region Connection

        /// <summary>
        /// Add connection in all collections
        /// </summary>
        /// <param name="connectionIdentifier">The business connection id to be added</param>
        /// <param name="businessConection">The business connection to be added</param>
        private void AddBusinessConnection(Guid connectionIdentifier, BusinessConnection businessConection)
        {
            // Add throws if the connection identifier is already present.
            this.businessConnections.Add(connectionIdentifier, businessConection);

            if (this.businessConnectionFromConnectionPointId == null)
            {
                this.businessConnectionFromConnectionPointId = new GuidDictionary<BusinessConnection>();
            }

            // Each point maps to the first connection registered on it; a later connection sharing
            // that point is not indexed.
            if (!this.businessConnectionFromConnectionPointId.ContainsKey(businessConection.FirstPoint.BusinessIdentifier))
            {
                this.businessConnectionFromConnectionPointId.Add(businessConection.FirstPoint.BusinessIdentifier, businessConection);
            }

            if (!this.businessConnectionFromConnectionPointId.ContainsKey(businessConection.SecondPoint.BusinessIdentifier))
            {
                this.businessConnectionFromConnectionPointId.Add(businessConection.SecondPoint.BusinessIdentifier, businessConection);
            }
        }

        /// <summary>
        /// Remove Connection in all collections
        /// </summary>
        /// <param name="connectionIdentifier">The business connection id to be removed</param>
        /// <param name="businessConection">The business connection to be removed</param>
        private void RemoveBusinessConnection(Guid connectionIdentifier, BusinessConnection businessConection)
        {
            this.businessConnections.Remove(connectionIdentifier);

            if (this.businessConnectionFromConnectionPointId != null)
            {
                // Both point entries are removed even if they were indexed to another connection.
                this.businessConnectionFromConnectionPointId.Remove(businessConection.FirstPoint.BusinessIdentifier);
                this.businessConnectionFromConnectionPointId.Remove(businessConection.SecondPoint.BusinessIdentifier);
            }
        }

        /// <summary>
        /// Clear connection information
        /// </summary>
        private void ClearConnectionInformations()
        {
            this.businessConnections.Clear();

            if (this.businessConnectionFromConnectionPointId != null)
            {
                this.businessConnectionFromConnectionPointId.Clear();
            }
        }

        /// <summary>
        /// Gets the business connection from a connection point
        /// </summary>
        /// <param name="connectionIdentifier">The connection identifier used for searching</param>
        /// <returns>the business connection</returns>
        public BusinessConnection GetBusinessConnectionFromPoint(Guid connectionIdentifier)
        {
            if (this.businessConnectionFromConnectionPointId != null && this.businessConnectionFromConnectionPointId.ContainsKey(connectionIdentifier))
            {
                return this.businessConnectionFromConnectionPointId[connectionIdentifier];
            }
            else
            {
                // On a miss the index is created if needed and rebuilt from all connections, then
                // looked up once more; null is returned when still absent.
                if (this.businessConnectionFromConnectionPointId == null)
                {
                    this.businessConnectionFromConnectionPointId = new GuidDictionary<BusinessConnection>();
                }

                foreach (BusinessConnection businessConnection in this.businessConnections.Values)
                {
                    if (!this.businessConnectionFromConnectionPointId.ContainsKey(businessConnection.FirstPoint.BusinessIdentifier))
                    {
                        this.businessConnectionFromConnectionPointId.Add(businessConnection.FirstPoint.BusinessIdentifier, businessConnection);
                    }

                    if (!this.businessConnectionFromConnectionPointId.ContainsKey(businessConnection.SecondPoint.BusinessIdentifier))
                    {
                        this.businessConnectionFromConnectionPointId.Add(businessConnection.SecondPoint.BusinessIdentifier, businessConnection);
                    }
                }
            }

            if (this.businessConnectionFromConnectionPointId.ContainsKey(connectionIdentifier))
            {
                return this.businessConnectionFromConnectionPointId[connectionIdentifier];
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Function to mark functional blocks for flashing after paste
        /// </summary>
        /// <param name="functionalBlockIdentifier">the collection of guid functionalblock to flash</param>
        public void MoveSpecificsFunctionalBlocks(Collection<System.Guid> functionalBlockIdentifier)
        {
            // Only raises the pasted event; the diagram does the flashing and moving.
            this.SingleLineDiagramDataComponentsPastedOccured(new SingleLineDiagramDataComponentsPastedEventArg(functionalBlockIdentifier));
        }
        #endregion
    }
}
