using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC
{
    [Serializable]
    public class SRPModel : Model
    {
        private DisplayMode displayMode;
        private bool drawingForExport;
        private TextNode emptyHelpTextNode;
        private GetSwitchboardGuidComponentList getSwitchboardGuidComponentList;

        public RectangleF PrintableBounds { get; set; }

        //To make difference between connectionPoint in Copy and connectionPoint in original
        private readonly Dictionary<Guid, SRPConnectionPoint> connectedConnectionPointIdentifiers =
            new Dictionary<Guid, SRPConnectionPoint>();

        #region constructor

        public SRPModel()
        {
            // Undo history is stopped for the whole model, so changes made through it are not
            // recorded for undo.
            HistoryManager.Stop();   // Disable HistoryManager
            BackgroundStyle.Color = Color.White;
            BackgroundStyle.ForeColor = Color.Black;
            BackgroundStyle.PathBrushStyle = PathGradientBrushStyle.HorizontalCenter;
            CanUngroup = false;
            ShadowStyle.Color = Color.White;
            ShadowStyle.ForeColor = Color.DimGray;
            BoundaryConstraintsEnabled = false;
            RenderingStyle.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            EnableSelectionListSubstitute = false;
            // Shown when the diagram holds no component. It is read-only so users cannot edit the
            // placeholder.
            emptyHelpTextNode = new SRPRectangleRoundedTextNode("NoComponent");
            EmptyHelpTextNode.ReadOnly = true;
            EmptyHelpTextNode.Visible = true;
            EmptyHelpTextNode.PinPoint = new PointF(200, 200);
            // Starts the printable area at the full default document size.
            PrintableBounds = new RectangleF(0, 0, DefaultDocumentSize.Width, DefaultDocumentSize.Height);
            // Keeps connectedConnectionPointIdentifiers in step with links as they are inserted
            // into or removed from the model.
            EventSink.NodeCollectionChanged += EventSink_NodeCollectionChanged;
        }

        /// <summary>
        /// Explicit counterpart of the Remove branch, for removing a link's entries outside a node
        /// collection notification.
        /// </summary>
        public void RemoveconnectedConnectionPointIdentifiers(SRPOrthogonalLink link)
        {
            ISRPLink srpLink = link;
            if (srpLink.HeadSRPConnectionPoint != null && srpLink.TailSRPConnectionPoint != null)
            {
                connectedConnectionPointIdentifiers.Remove(srpLink.HeadSRPConnectionPoint.BusinessIdentifier);
                connectedConnectionPointIdentifiers.Remove(srpLink.TailSRPConnectionPoint.BusinessIdentifier);

                srpLink.HeadSRPConnectionPoint.IdentifierChanged -= SRPConnectionPoint_IdentifierChanged;
                srpLink.TailSRPConnectionPoint.IdentifierChanged -= SRPConnectionPoint_IdentifierChanged;
            }
        }

        private void EventSink_NodeCollectionChanged(CollectionExEventArgs evtArgs)
        {
            foreach (var obj in evtArgs.Elements)
            {
                var srpLink = obj as ISRPLink;
                // Links missing either end are never recorded or unsubscribed, so the map only
                // ever pairs two real points.
                if (srpLink != null && srpLink.HeadSRPConnectionPoint != null && srpLink.TailSRPConnectionPoint != null)
                {
                    switch (evtArgs.ChangeType)
                    {
                        // Removal drops both ends and unsubscribes, which mirrors Insert. A point
                        // that was shared with another link loses its entry here as well.
                        case CollectionExChangeType.Remove:
                            connectedConnectionPointIdentifiers.Remove(srpLink.HeadSRPConnectionPoint.BusinessIdentifier);
                            connectedConnectionPointIdentifiers.Remove(srpLink.TailSRPConnectionPoint.BusinessIdentifier);

                            srpLink.HeadSRPConnectionPoint.IdentifierChanged -= SRPConnectionPoint_IdentifierChanged;
                            srpLink.TailSRPConnectionPoint.IdentifierChanged -= SRPConnectionPoint_IdentifierChanged;
                            break;
                        case CollectionExChangeType.Insert:
                            // Subscribe before recording, so identifier changes keep the map keys
                            // current for as long as the link is in the model.
                            srpLink.HeadSRPConnectionPoint.IdentifierChanged += SRPConnectionPoint_IdentifierChanged;
                            srpLink.TailSRPConnectionPoint.IdentifierChanged += SRPConnectionPoint_IdentifierChanged;
                            // The ContainsKey guards keep Dictionary.Add from throwing when a
                            // point already recorded by another link is inserted again. The
                            // existing partner is kept.
                            if (!connectedConnectionPointIdentifiers.ContainsKey(srpLink.HeadSRPConnectionPoint.BusinessIdentifier))
                            {
                                connectedConnectionPointIdentifiers.Add(srpLink.HeadSRPConnectionPoint.BusinessIdentifier, srpLink.TailSRPConnectionPoint);
                            }
                            if (!connectedConnectionPointIdentifiers.ContainsKey(srpLink.TailSRPConnectionPoint.BusinessIdentifier))
                            {
                                connectedConnectionPointIdentifiers.Add(srpLink.TailSRPConnectionPoint.BusinessIdentifier, srpLink.HeadSRPConnectionPoint);
                            }
                            break;
                        // A Clear change empties the whole map, but only when the notification
                        // carries at least one link with both ends set.
                        case CollectionExChangeType.Clear:
                            connectedConnectionPointIdentifiers.Clear();
                            break;
                    }
                }
            }
        }

        private void SRPConnectionPoint_IdentifierChanged(object sender, IdentifierChangedEventArg e)
        {
            // Re-keys the entry when a linked point's identifier changes, so later lookups by the
            // new identifier still find the partner. Points that are not in the map are ignored.
            if (connectedConnectionPointIdentifiers.ContainsKey(e.OldGuid))
            {
                var connectedConnectionPoint = connectedConnectionPointIdentifiers[e.OldGuid];
                connectedConnectionPointIdentifiers.Remove(e.OldGuid);
                connectedConnectionPointIdentifiers.Add(e.NewGuid, connectedConnectionPoint);
            }
        }

        #endregion
        #region Serialization

        /// <summary>
        /// Only base model state is restored. The identifier map and event subscriptions are not
        /// serialized, so they only hold links inserted after deserialization.
        /// </summary>
        protected SRPModel(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            emptyHelpTextNode = new SRPRectangleRoundedTextNode("NoComponent");
            EmptyHelpTextNode.ReadOnly = true;
            EmptyHelpTextNode.Visible = true;
            EmptyHelpTextNode.PinPoint = new PointF(200, 200);
            EventSink.NodeCollectionChanged += EventSink_NodeCollectionChanged;
        }

        [SecurityCritical]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion

        #region Custom implementation

        /// <summary>
        /// Only nodes whose RefreshRect intersects the invalidated area are drawn. During export
        /// every child is drawn regardless of the area passed in.
        /// </summary>
        public override void Draw(Graphics grfx, RectangleF rcArea)
        {
            foreach (Node node in Children)
            {
                var testRect = node.RefreshRect;
                if (DrawingForExport || rcArea.IntersectsWith(testRect))
                    node.Draw(grfx);
            }
        }

        public DisplayMode CurrentDisplayMode
        {
            get { return displayMode; }
            set
            {
                // Modified is set only on a real change, so assigning the same mode does not mark
                // the document as changed.
                if (displayMode != value)
                {
                    displayMode = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// While true, Draw ignores the clip area and renders every node. Callers set it around an
        /// export.
        /// </summary>
        public bool DrawingForExport
        {
            get { return this.drawingForExport; }
            set { drawingForExport = value; }
        }

        public TextNode EmptyHelpTextNode
        {
            get { return emptyHelpTextNode; }
        }

        public GetSwitchboardGuidComponentList GetSwitchboardGuidComponentList
        {
            get { return getSwitchboardGuidComponentList; }
            set { getSwitchboardGuidComponentList = value; }
        }

        /// <summary>
        /// Linear scan of top-level nodes, so it returns null when no circuit has this identifier.
        /// The variable is reset on each miss so that a non-matching circuit is not returned.
        /// </summary>
        public SRPCircuit GetCircuitFromBusinessIdentifier(Guid businessIdentifier)
        {
            SRPCircuit srpCircuit = null;
            foreach (Node node in Nodes)
            {
                srpCircuit = node as SRPCircuit;
                if (srpCircuit != null && srpCircuit.BusinessIdentifier == businessIdentifier)
                    break;
                srpCircuit = null;
            }

            return srpCircuit;
        }

        /// <summary>
        /// Searches the components of each circuit, then top-level components. Circuits themselves
        /// are never matched. Returns null when nothing has the identifier.
        /// </summary>
        public SRPComponent GetComponentFromBusinessIdentifier(Guid businessIdentifier)
        {
            SRPComponent component = null;
            foreach (Node node in Nodes)
            {
                var srpCircuit = node as SRPCircuit;
                if (srpCircuit != null)
                {
                    foreach (var srpComponent in srpCircuit.SrpComponents.Values)
                    {
                        // look in the circuit's components
                        if (srpComponent != null && srpComponent.BusinessIdentifier == businessIdentifier)
                            return srpComponent;
                    }
                    continue;
                }

                // look in the model
                component = node as SRPComponent;
                if (component != null && component.BusinessIdentifier == businessIdentifier)
                    return component;
                component = null;
            }

            return component;
        }

        /// <summary>
        /// Resolves a connection point, for example one from a copy, to the instance held by its
        /// circuit. Head end points are searched before tail end points, matching by business
        /// identifier. Returns null when the circuit or the point is not found.
        /// </summary>
        public SRPConnectionPoint GetOriginalSRPConnectionPointFromConnectionPoint(SRPConnectionPoint connectionPoint)
        {
            var circuit = GetCircuitFromBusinessIdentifier(connectionPoint.BusinessCircuitIdentifier);
            if (circuit != null)
            {
                foreach (var srpConnectionPoint in circuit.HeadEndPoints)
                {
                    if (srpConnectionPoint.BusinessIdentifier == connectionPoint.BusinessIdentifier)
                    {
                        return srpConnectionPoint;
                    }
                }
                foreach (var srpConnectionPoint in circuit.TailEndPoints)
                {
                    if (srpConnectionPoint.BusinessIdentifier == connectionPoint.BusinessIdentifier)
                    {
                        return srpConnectionPoint;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Get the original connection knowing the head
        /// </summary>
        public SRPConnectionPoint GetOriginalConnectedSRPConnectionPointFromConnectionPoint(Guid firstConnectionPointIdentifier)
        {
            if (connectedConnectionPointIdentifiers.ContainsKey(firstConnectionPointIdentifier))
            {
                return connectedConnectionPointIdentifiers[firstConnectionPointIdentifier];
            }
            return null;
        }

        /// <summary>
        /// Get all the components that are linked with the parameter
        /// </summary>
        public NodeCollection GetLinkedComponents(NodeCollection nodes)
        {
            NodeCollection lk = new NodeCollection();
            NodeCollection nc = new NodeCollection();
            foreach (Node n in nodes)
            {
                PseudoGroup pg = n as PseudoGroup;
                if (pg != null)
                {
                    for (int i = 0; i < pg.ChildCount; i++)
                    {
                        nc.Add(pg.GetChild(i));
                    }
                }
                else
                {
                    nc.Add(n);
                }
            }
            foreach (Node node in nc)
            {
                var srpCircuit = node as SRPCircuit;
                if (srpCircuit != null)
                {
                    if (!lk.Contains(srpCircuit))
                    {
                        lk.Add(srpCircuit);
                    }
                    // A circuit that is not disconnectable is followed as a whole, from its first
                    // component upstream and from its last component downstream, at circuit level
                    // (componentLevel false). A circuit with no components contributes only
                    // itself.
                    if (!srpCircuit.IsDisconnectable)
                    {
                        if (srpCircuit.SrpComponents.Count > 0)
                        {
                            addUpstreamLinkedComponents(srpCircuit.SrpComponents[0], lk, false);
                            addDownstreamLinkedComponents(srpCircuit.SrpComponents[srpCircuit.SrpComponents.Count - 1], lk, false);
                        }
                    }
                    continue;
                }

                // get the component's lk
                var srpComponent = node as SRPComponent;
                if (srpComponent != null)
                {
                    if (!lk.Contains(srpComponent))
                    {
                        lk.Add(srpComponent);
                    }
                    var parentCircuit = srpComponent.Parent as SRPCircuit;
                    // Inside a disconnectable circuit, a component at the first position is only
                    // followed downstream and one at the last position only upstream. Any other
                    // component is followed both ways. In a one-component circuit the first test
                    // matches, so only downstream is followed.
                    if (parentCircuit != null && parentCircuit.IsDisconnectable)
                    {
                        if (srpComponent == parentCircuit.SrpComponents[0])
                        {
                            addDownstreamLinkedComponents(srpComponent, lk, true);
                        }
                        else if (srpComponent == parentCircuit.SrpComponents[parentCircuit.SrpComponents.Count - 1])
                        {
                            addUpstreamLinkedComponents(srpComponent, lk, true);
                        }
                        else
                        {
                            addUpstreamLinkedComponents(srpComponent, lk, true);
                            addDownstreamLinkedComponents(srpComponent, lk, true);
                        }
                    }
                    else
                    {
                        addUpstreamLinkedComponents(srpComponent, lk, true);
                        addDownstreamLinkedComponents(srpComponent, lk, true);
                    }
                }
            }

            return filteredComponents(lk);
        }

        /// <summary>
        /// Recursively adds components and circuits fed into the given component. At circuit level
        /// (componentLevel false), a rigid parent circuit is added as one node and followed from
        /// its first component. The Contains checks on rigid nodes stop the recursion from cycling.
        /// </summary>
        private void addUpstreamLinkedComponents(SRPComponent component, NodeCollection linkedComponents, bool componentLevel)
        {
            if (component != null)
            {
                var upstreamComponents = upStreamConnectedSrpComponentCollection(component);
                foreach (var upstreamComponent in upstreamComponents)
                {
                    var upstreamCircuit = upstreamComponent.Parent as SRPCircuit;
                    if (!componentLevel && upstreamCircuit != null && upstreamCircuit.IsRigid)
                    {
                        if (!linkedComponents.Contains(upstreamCircuit))
                        {
                            linkedComponents.Add(upstreamCircuit);
                            //take first and last components from the first upstreamCircuit ...
                            //if extremity component of PseudoGroup
                            addUpstreamLinkedComponents(upstreamCircuit.SrpComponents[0], linkedComponents, componentLevel);
                            // A node with more than one out port can feed other branches, so its
                            // downstream side is gathered too.
                            if (upstreamComponent.OutPorts.Count > 1)
                            {
                                addDownstreamLinkedComponents(upstreamComponent, linkedComponents, componentLevel);
                            }
                        }
                    }
                    else if (upstreamComponent != null)
                    {
                        if (upstreamComponent.IsRigid)
                        {
                            if (!linkedComponents.Contains(upstreamComponent))
                            {
                                linkedComponents.Add(upstreamComponent);
                                addUpstreamLinkedComponents(upstreamComponent, linkedComponents, componentLevel);
                                if (upstreamComponent.OutPorts.Count > 1)
                                {
                                    addDownstreamLinkedComponents(upstreamComponent, linkedComponents, componentLevel);
                                }
							}
                        }
                        else
                        {
                            //take component from the upstreamCircuit ,Circuit That contains component ...
                            //if connected at the first of circuit
                            bool isNotTheFirstComponent = false;

                            // For a non-rigid upstream component, the component is added only when
                            // the first component of its circuit has nothing further upstream.
                            if (upstreamCircuit != null)
                            {
                                if (upStreamConnectedSrpComponentCollection(upstreamCircuit.SrpComponents[0]).Count > 0)
                                {
                                    isNotTheFirstComponent = true;
                                    continue;
                                }
                                if (!isNotTheFirstComponent)
                                {
                                    linkedComponents.Add(upstreamComponent);
                                    addUpstreamLinkedComponents(upstreamComponent, linkedComponents, componentLevel);
                                    if (upstreamComponent.OutPorts.Count > 1)
                                    {
                                        addDownstreamLinkedComponents(upstreamComponent, linkedComponents, componentLevel);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Downstream counterpart of addUpstreamLinkedComponents. A rigid circuit at circuit level
        /// is continued from its last component. Any other component is added once, before
        /// recursing, so revisiting it stops the walk.
        /// </summary>
        private void addDownstreamLinkedComponents(SRPComponent component, NodeCollection linkedComponents, bool componentLevel)
        {
            if (component != null)
            {
                var downstreamComponents = downStreamConnectedSrpComponentCollection(component);
                foreach (var downstreamComponent in downstreamComponents)
                {
                    var downstreamCircuit = downstreamComponent.Parent as SRPCircuit;
                    if (!componentLevel && downstreamCircuit != null && downstreamCircuit.IsRigid)
                    {
                        if (!linkedComponents.Contains(downstreamCircuit))
                        {
                            linkedComponents.Add(downstreamCircuit);
                            addDownstreamLinkedComponents(downstreamCircuit.SrpComponents[downstreamCircuit.SrpComponents.Count - 1], linkedComponents, componentLevel);
                        }
                    }
                    else if (downstreamComponent != null && !linkedComponents.Contains(downstreamComponent))
                    {
                        linkedComponents.Add(downstreamComponent);
                        if (downstreamComponent.IsRigid)
                        {
                            addDownstreamLinkedComponents(downstreamComponent, linkedComponents, componentLevel);
                        }
                        else
                        {
                            //take component from the downstreamCircuit ,Circuit That contains component ...
                            //if connected at the first of circuit
                            bool isNotTheFirstComponent = false;
                            // A non-rigid downstream component is followed further only when the
                            // last component of its circuit has no downstream connection.
                            if (downstreamCircuit != null)
                            {
                                if (downStreamConnectedSrpComponentCollection(downstreamCircuit.SrpComponents[downstreamCircuit.SrpComponents.Count - 1]).Count > 0)
                                {
                                    isNotTheFirstComponent = true;
                                    continue;
                                }
                                if (!isNotTheFirstComponent)
                                {
                                    addDownstreamLinkedComponents(downstreamComponent, linkedComponents, componentLevel);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the components reached through the tail end points attached to this component's
        /// out ports. The far end is the head of the same SRPOrthogonalLink, resolved by business
        /// component identifier. The same component can appear more than once if several links
        /// reach it.
        /// </summary>
        private Collection<SRPComponent> downStreamConnectedSrpComponentCollection(SRPComponent component)
        {
            var downstreamComponents = new Collection<SRPComponent>();
            foreach (var connectionPoint in component.OutPorts)
            {
                foreach (var connection in connectionPoint.Connections)
                {
                    var tailEndPoint = connection as TailEndPoint;
                    //so no connection with the next component
                    if (tailEndPoint == null)
                    {
                        break;
                    }
                    //Test HERE TO FIND the connection with the next component
                    var connector = tailEndPoint.Container as SRPOrthogonalLink;
                    if (connector != null && connector.HeadEndPoint != null)
                    {
                        // Skips a link whose head is the very end point being examined, so a
                        // component is not reported as connected to itself through that end.
                        if (connector.HeadEndPoint != tailEndPoint)
                        {
                            //get the linked point just like Cut button
                            var headLinkedSRPConnectionPoint = connector.HeadEndPoint.Port as SRPConnectionPoint;
                            if (headLinkedSRPConnectionPoint != null)
                            {
                                var downstreamComponent = GetComponentFromBusinessIdentifier(headLinkedSRPConnectionPoint.BusinessComponentIdentifier);
                                if (downstreamComponent != null)
                                {
                                    downstreamComponents.Add(downstreamComponent);
                                }
                            }
                        }
                    }
                }
            }
            return downstreamComponents;
        }

        /// <summary>
        /// Upstream mirror of downStreamConnectedSrpComponentCollection. It walks the head end
        /// points on in ports and resolves the tail of each link. Every connection on an in port is
        /// cast to HeadEndPoint, so any other end point type there throws.
        /// </summary>
        private Collection<SRPComponent> upStreamConnectedSrpComponentCollection(SRPComponent component)
        {
            var upstreamComponents = new Collection<SRPComponent>();
            foreach (var connectionPoint in component.InPorts)
            {
                //for input connectionpoints
                foreach (HeadEndPoint connection in connectionPoint.Connections)
                {
                    //Test HERE TO FIND the connection with the next component
                    var connector = connection.Container as SRPOrthogonalLink;
                    if (connector != null && connector.TailEndPoint != null)
                    {
                        if (connector.TailEndPoint != connection)
                        {
                            //get the linked point just like Cut button
                            var tailLinkedSRPConnectionPoint = connector.TailEndPoint.Port as SRPConnectionPoint;
                            if (tailLinkedSRPConnectionPoint != null)
                            {
                                var upstreamComponent = GetComponentFromBusinessIdentifier(tailLinkedSRPConnectionPoint.BusinessComponentIdentifier);
                                if (upstreamComponent != null)
                                {
                                    upstreamComponents.Add(upstreamComponent);
                                }
                            }
                        }
                    }
                }
            }
            return upstreamComponents;
        }

        /// <summary>
        /// Keeps only the top-most collected nodes. A node is skipped when its parent node is also
        /// in the collection, so a circuit stands for its components. An MVSwitchgear component
        /// also brings along the HVNetworkFeeder components of its circuit.
        /// </summary>
        private static NodeCollection filteredComponents(NodeCollection nodeCollection)
        {
            NodeCollection nc = new NodeCollection();
            SRPComponent tmpSrpComponent;
            foreach (Node node in nodeCollection)
            {
                if (nodeCollection.Contains((node.Parent as Node)))
                {
                    continue;
                }
                nc.Add(node);
                tmpSrpComponent = node as SRPComponent;
                if (tmpSrpComponent != null && tmpSrpComponent.ComponentType == SRPComponentTypes.MVSwitchgear)
                {
                    foreach (SRPComponent component in (tmpSrpComponent.Parent as SRPCircuit).SrpComponents.Values)
                    {
                        if (component.ComponentType == SRPComponentTypes.HVNetworkFeeder && !nodeCollection.Contains(component))
                        {
                            nc.Add(component);
                        }
                    }
                }
            }
            return nc;
        }

        /// <summary>
        /// Same lookup as GetOriginalConnectedSRPConnectionPointFromConnectionPoint, keyed by the
        /// given point's business identifier.
        /// </summary>
        public SRPConnectionPoint GetConnectedSRPConnectionPoint(SRPConnectionPoint srpConnectionPoint)
        {
            if (connectedConnectionPointIdentifiers.ContainsKey(srpConnectionPoint.BusinessIdentifier))
            {
                return connectedConnectionPointIdentifiers[srpConnectionPoint.BusinessIdentifier];
            }
            return null;
        }

        public Collection<SRPComponent> GetConnectedComponent(SRPComponent component, bool downStream)
        {
            if (downStream)
            {
                return downStreamConnectedSrpComponentCollection(component);
            }
            return upStreamConnectedSrpComponentCollection(component);
        }

        #endregion
    }
}
