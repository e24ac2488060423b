/*
 * Builds a forest of DiagramNode trees from a single-line diagram's electrical network and later
 * uses it to position the diagram's components. The constructor first orders busbars joined by
 * couplers from left to right. It then creates root nodes for the sources feeding those busbars,
 * for the remaining source groups and for blocks that nothing feeds. CreateDiagramNode builds each
 * tree by walking output connection points recursively, and registers every node it makes in
 * layoutedBusinessComponents. Synchronized sources that share a downstream point are chained as
 * right brothers and queued for an upward arrangement. LayoutDiagramRoot runs after construction:
 * it arranges and spaces the roots, aligns the ordered busbars, arranges the queued nodes upward,
 * applies positions and relinks renamed connection points.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using Connection = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Connection;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Layout
{
    /// <summary>
    /// Holds the node trees built once in the constructor. LayoutDiagramRoot can be called on an
    /// instance and reuses the same roots, queued nodes and busbar order on each call.
    /// </summary>
    public class DiagramLayout
    {
        #region Fields
        /// <summary>
        /// Snapshot of each laid-out component's top-left and bounding, taken at the start of
        /// LayoutDiagramRoot and cleared and refilled on every call.
        /// </summary>
        private Dictionary<BusinessComponent, BusinessComponentPosition> previousPositions = new Dictionary<BusinessComponent, BusinessComponentPosition>();
        private SingleLineDiagramData singleLineDiagramData;
        private ElectricalNetwork electricalNetwork;
        /// <summary>
        /// Trees laid out side by side in this order by LayoutDiagramRoot. A group whose downstream
        /// meeting point is shared with an earlier group is removed again, so it is positioned as a
        /// brother rather than as a separate tree.
        /// </summary>
        private Collection<DiagramNode > rootNodes;
        /// <summary>
        /// Nodes attached as right brothers. ArrangeUp runs on them only after every root has been
        /// arranged, spaced and aligned.
        /// </summary>
        private Collection<DiagramNode > nodesToArrangeUp;
        /// <summary>
        /// One node per business component. CreateDiagramNode adds entries with Dictionary.Add, so
        /// creating a node for a component that is already present throws; the map also answers
        /// which node holds a given component.
        /// </summary>
        private Dictionary<BusinessComponent, DiagramNode > layoutedBusinessComponents;
        /// <summary>
        /// Each entry maps a connection point to the identifier it should take. LayoutDiagramRoot
        /// applies these entries and re-registers the affected kernel connections after positions
        /// are applied.
        /// </summary>
        private Dictionary<BusinessConnectionPoint, Guid> pointBusinessIdentifierChanges;
        /// <summary>
        /// Busbars joined by couplers, with each coupling's chain in left-to-right order and chains
        /// appended coupling after coupling. This list drives root creation in the second pass and
        /// the vertical busbar alignment during layout.
        /// </summary>
        private List<NetBusbar> orderedSourceBusbars;
        /// <summary>
        /// Horizontal gap placed between the bounding of one root tree and the start of the next.
        /// </summary>
        private const float distinctNetworkXOffset = 200;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds all trees in three passes: order the coupled busbars, create roots for the
        /// sources feeding those busbars, then handle every functional block not yet processed. The
        /// passes share processedBlocks, mostRightDownstreamCandidate and
        /// layoutedBusinessComponents, so their order matters: a component given a node in an
        /// earlier pass is later skipped or linked to rather than rebuilt.
        /// </summary>
        public DiagramLayout(SingleLineDiagramData singleLineDiagramData)
        {
            this.singleLineDiagramData = singleLineDiagramData;
            this.electricalNetwork = singleLineDiagramData.ElectricalNetwork;
            pointBusinessIdentifierChanges = new Dictionary<BusinessConnectionPoint, Guid>();
            nodesToArrangeUp = new Collection<DiagramNode>();
            rootNodes = new Collection<DiagramNode>();
            layoutedBusinessComponents = new Dictionary<BusinessComponent, DiagramNode>();

            // Maps a downstream component, reached by exactly one output of a group's last
            // component, to the mostLeft component of the latest group found feeding it. A later
            // group reaching the same component is chained to the right of the recorded one.
            Dictionary<BusinessResizeableComponent, BusinessComponent> mostRightDownstreamCandidate = new Dictionary<BusinessResizeableComponent, BusinessComponent>();
            // The component fed by the current source group, or null for a group that feeds
            // nothing yet.
            BusinessResizeableComponent mostRightDownstreamError = null;

            orderedSourceBusbars = new List<NetBusbar>();

            // First pass: for each coupling, record which busbar sits left of which, then walk the
            // resulting chain.
            foreach (ICoupling coupling in electricalNetwork.CouplingManager.CouplingDictionaryProperty.Values)
            {
                Dictionary<BusinessResizeableComponent, BusinessResizeableComponent> rightStruct = new Dictionary<BusinessResizeableComponent, BusinessResizeableComponent>();
                List<BusinessResizeableComponent> orderedComponents = new List<BusinessResizeableComponent>();

                foreach (ICoupler coupler in coupling.Couplers.Values)
                {
                    // The busbar on each side is reached through the connection on each coupler
                    // terminal. fclonebus and sclonebus are the business components owning those
                    // terminals, and their cloned points carry the right-coupler flag.
                    NetBusbar fbus = coupler.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.FirstCouplerTerminal).OwnerComponent as NetBusbar;
                    NetBusbar sbus = coupler.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.SecondCouplerTerminal).OwnerComponent as NetBusbar;
                    BusinessComponent fclonebus = BusinessComponentFromElectricalComponent(coupler.FirstCouplerTerminal.OwnerComponent.ElectricalComponent);
                    BusinessComponent sclonebus = BusinessComponentFromElectricalComponent(coupler.SecondCouplerTerminal.OwnerComponent.ElectricalComponent);
                    BusinessConnectionPoint firstBusinessConnectionPoint = fclonebus.ClonedConnectionPoints[coupler.FirstCouplerTerminal.Id];
                    // A fake-linked component is swapped for the component it links to before its
                    // cloned point is read.
                    if (sclonebus != null && sclonebus.IsLinkedToFake)
                    {
                        sclonebus = singleLineDiagramData.ClonedBusinessComponents[sclonebus.LinkedBusinessComponentIdentifier];
                    }
                    BusinessConnectionPoint secondBusinessConnectionPoint = sclonebus.ClonedConnectionPoints[coupler.SecondCouplerTerminal.Id];
                    // An entry is recorded only when exactly one side of the coupler is a right
                    // coupler. The key is the busbar on the other side and the value is the busbar
                    // on the right-coupler side; when both sides or neither side is flagged, the
                    // coupler is ignored. Dictionary.Add throws if one busbar is the key for two
                    // couplers.
                    if (secondBusinessConnectionPoint.IsRightCoupler && !firstBusinessConnectionPoint.IsRightCoupler)
                    {
                        rightStruct.Add(this.BusinessComponentFromElectricalComponent(fbus.ElectricalComponent) as BusinessResizeableComponent, this.BusinessComponentFromElectricalComponent(sbus.ElectricalComponent) as BusinessResizeableComponent);
                    }
                    else if (!secondBusinessConnectionPoint.IsRightCoupler && firstBusinessConnectionPoint.IsRightCoupler)
                    {
                        rightStruct.Add(this.BusinessComponentFromElectricalComponent(sbus.ElectricalComponent) as BusinessResizeableComponent, this.BusinessComponentFromElectricalComponent(fbus.ElectricalComponent) as BusinessResizeableComponent);
                    }
                }

                BusinessResizeableComponent mostRightDownstream = null;
                foreach (var item in rightStruct)
                {
                    Log4NetLogger.Info(GetType(), item.Key.BusinessIdentifier.ToString() + " left of " + item.Value.BusinessIdentifier.ToString());
                }

                // The chain starts at a key that never appears as a value, that is, a busbar with
                // nothing to its left. Example: with entries A→B and B→C, A is chosen and the walk
                // yields A, B, C. If every key is also a value, no start is found and the coupling
                // adds no busbars.
                foreach (var item in rightStruct)
                {
                    if (!rightStruct.ContainsValue(item.Key))
                    {
                        mostRightDownstream = item.Key;
                        break;
                    }
                }
                BusinessResizeableComponent tempRightDownstream = null;
                if (mostRightDownstream != null)
                {
                    Log4NetLogger.Info(GetType(), "Most left is " + mostRightDownstream.BusinessIdentifier);
                    orderedComponents.Add(mostRightDownstream);
                    if (rightStruct.ContainsKey(mostRightDownstream))
                    {
                        tempRightDownstream = rightStruct[mostRightDownstream];
                        // Follows each value as the next key until reaching a busbar with nothing
                        // to its right.
                        while (tempRightDownstream != null)
                        {
                            orderedComponents.Add(tempRightDownstream);
                            if (rightStruct.ContainsKey(tempRightDownstream))
                            {
                                tempRightDownstream = rightStruct[tempRightDownstream];
                            }
                            else
                            {
                                tempRightDownstream = null;
                            }
                        }
                        foreach (BusinessResizeableComponent item in orderedComponents)
                        {
                            // Each ordered business component is mapped back to its network
                            // component by identifier.
                            orderedSourceBusbars.Add(electricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(item.BusinessIdentifier) as NetBusbar);
                        }
                    }
                }
            }

            // Second pass. processedBlocks collects blocks already turned into trees so the third
            // pass skips them. processedBusbars stops a synchronized manager from being handled
            // twice for the same busbar when several of its sources feed it.
            List<FunctionalBlock> processedBlocks = new List<FunctionalBlock>();
            Dictionary<NetBusbar, List<ISynchronizedFunctionalBlockManager>> processedBusbars = new Dictionary<NetBusbar, List<ISynchronizedFunctionalBlockManager>>();
            foreach (NetBusbar bus in orderedSourceBusbars)
            {
                processedBusbars.Add(bus, new List<ISynchronizedFunctionalBlockManager>());
                // hasUpstreams records any connected input, and hasSources records one fed by a
                // source block. A busbar with neither becomes a root on its own further down.
                bool hasSources = false;
                bool hasUpstreams = false;
                foreach (Terminal terminal in bus.AllTerminals.Values)
                {
                    // An input terminal with a connection means something feeds the busbar from
                    // above.
                    if (terminal.Type == TerminalType.Input && terminal.ConnectedConnection != null)
                    {
                        hasUpstreams = true;
                        SourceBlock sourceBlock = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock as SourceBlock;
                        if (sourceBlock != null)
                        {
                            hasSources = true;
                            DiagramNode rootNode = null;
                            List<BusinessComponent> downstreamOutputOfOtherSources = new List<BusinessComponent>();
                            List<BusinessComponent> upstreamInputOfOtherSources = new List<BusinessComponent>();

                            Dictionary<BusinessComponent, List<BusinessComponent>> brothers = new Dictionary<BusinessComponent, List<BusinessComponent>>();
                            BusinessComponent mostLeft = null;
                            if (!processedBusbars[bus].Contains(sourceBlock.ParentManager))
                            {
                                processedBusbars[bus].Add(sourceBlock.ParentManager);
                                // Reset for each manager so a meeting point found for the previous
                                // group is not reused.
                                mostRightDownstreamError = null;
                                bool isFirstSource = false;
                                // Every synchronized block of the manager is marked processed, but
                                // only blocks whose last sorted component outputs directly into
                                // this busbar take part in the layout here.
                                foreach (ISynchronizedFunctionalBlock block in sourceBlock.ParentManager.SynchronizedFunctionalBlocks)
                                {
                                    SourceBlock synchronizedSource = block as SourceBlock;
                                    processedBlocks.Add(synchronizedSource);
                                    BusinessComponent firstMostSource = BusinessComponentFromElectricalComponent(block.MainSource.ElectricalComponent);

                                    // The last sorted component is treated as the block's output
                                    // end. Its connected output terminals are checked for one
                                    // whose opposite owner is this busbar.
                                    ElectricalNetworkComponent firstMostOutputComponent = synchronizedSource.SortedElectricalComponents().Last();

                                    bool hasDirectUpstream = false;
                                    foreach (Terminal outputTerminal in firstMostOutputComponent.AllTerminals.Values)
                                    {
                                        if (outputTerminal.Type == TerminalType.Output && outputTerminal.ConnectedConnection != null)
                                        {
                                            if (outputTerminal.ConnectedConnection.FindOppositeTerminal(outputTerminal).OwnerComponent == bus)
                                            {
                                                hasDirectUpstream = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (hasDirectUpstream)
                                    {
                                        // The first direct source of the group becomes the root,
                                        // and its tree is built from the main source. The lookup
                                        // of mostLeft's node below relies on that tree having
                                        // reached the block's last component.
                                        if (!isFirstSource)
                                        {
                                            isFirstSource = true;
                                            rootNode = CreateDiagramNode(firstMostSource);
                                            this.rootNodes.Add(rootNode);
                                            ElectricalNetworkComponent lastComponent = synchronizedSource.SortedElectricalComponents().Last();
                                            mostLeft = BusinessComponentFromElectricalComponent(lastComponent.ElectricalComponent);

                                            Dictionary<Connection, ElectricalNetworkComponent> allMostDownstreams = ElectricalNetwork.GetDownstreamElectricalOutputComponentList(lastComponent);
                                            // Only a single downstream output counts as a meeting
                                            // point. With zero or several outputs,
                                            // mostRightDownstreamError stays null and the other
                                            // sources chain directly to mostLeft.
                                            if (allMostDownstreams.Count == 1)
                                            {
                                                mostRightDownstreamError = BusinessComponentFromElectricalComponent(allMostDownstreams.Values.First().ElectricalComponent) as BusinessResizeableComponent;
                                            }
                                            // With more than one synchronized block the group has
                                            // brothers, so mostLeft's node is flagged for brother
                                            // arrangement.
                                            if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                            {
                                                layoutedBusinessComponents[mostLeft].MustArrangeUpRightBrothers = true;
                                            }
                                            brothers.Add(mostLeft, new List<BusinessComponent>());
                                        }
                                        else
                                        {
                                            // Trees are built for the other direct sources, but
                                            // these trees are not roots. Their last components are
                                            // attached as right brothers further down.
                                            downstreamOutputOfOtherSources.Add(firstMostSource);
                                            ElectricalNetworkComponent dcg = synchronizedSource.SortedElectricalComponents().Last();
                                            if (dcg != null)
                                            {
                                                upstreamInputOfOtherSources.Add(this.BusinessComponentFromElectricalComponent(dcg.ElectricalComponent));
                                            }
                                        }
                                    }
                                }
                                // These trees hang off nothing, so they are positioned only
                                // through the brother links made below. A source whose main
                                // component already has a node makes the Add in CreateDiagramNode
                                // throw.
                                foreach (BusinessComponent item in downstreamOutputOfOtherSources)
                                {
                                    this.CreateDiagramNode(item);
                                }

                                // When a second group reaches the same meeting point, its mostLeft
                                // node is attached to the right of the previous group's mostLeft
                                // and its root is dropped, so the two groups are laid out as one.
                                // Example: groups G1 then G2 both feed X. After G1 the candidate
                                // for X is G1's mostLeft; after G2 it becomes G2's mostLeft and
                                // G2's root is removed.
                                if (mostRightDownstreamError != null)
                                {
                                    if (!mostRightDownstreamCandidate.ContainsKey(mostRightDownstreamError))
                                    {
                                        mostRightDownstreamCandidate.Add(mostRightDownstreamError, mostLeft);
                                    }
                                    else
                                    {
                                        DiagramNode brothersNode = this.layoutedBusinessComponents[mostLeft];
                                        brothersNode.MustArrangeUpRightBrothers = true;
                                        this.layoutedBusinessComponents[mostRightDownstreamCandidate[mostRightDownstreamError]].AddBrotherToRight(brothersNode);
                                        this.nodesToArrangeUp.Add(brothersNode);
                                        mostRightDownstreamCandidate[mostRightDownstreamError] = mostLeft;
                                        this.rootNodes.Remove(rootNode);
                                    }
                                }

                                // Each non-first source's last component is chained to the right
                                // of the current candidate, or of mostLeft when the root feeds no
                                // single meeting point. The candidate then points back to mostLeft.
                                if (rootNode != null)
                                {
                                    if (mostLeft != null)
                                    {
                                        if (upstreamInputOfOtherSources.Count > 0)
                                        {
                                            foreach (BusinessComponent item in upstreamInputOfOtherSources)
                                            {
                                                DiagramNode brothersNode = this.layoutedBusinessComponents[item];
                                                brothersNode.MustArrangeUpRightBrothers = true;
                                                // Both branches above leave the candidate for a
                                                // non-null meeting point equal to mostLeft, so each
                                                // brother here ends up attached to mostLeft's node.
                                                this.layoutedBusinessComponents[mostRightDownstreamError != null ? mostRightDownstreamCandidate[mostRightDownstreamError] : mostLeft].AddBrotherToRight(brothersNode);
                                                this.nodesToArrangeUp.Add(brothersNode);
                                                if (mostRightDownstreamError != null)
                                                {
                                                    mostRightDownstreamCandidate[mostRightDownstreamError] = mostLeft;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A busbar fed by nothing is its own root. Its owning block is marked so the third
                // pass does not make it a root again.
                if (!hasSources && !hasUpstreams)
                {
                    processedBlocks.Add(bus.OwnerFunctionalBlock);
                    BusinessComponent busBC = BusinessComponentFromElectricalComponent(bus.ElectricalComponent);
                    this.rootNodes.Add(this.CreateDiagramNode(busBC));
                }
            }

            // Third pass over every functional block the second pass left.
            // synchronizedBlocksProceeded limits each synchronized manager to one visit, because
            // only the visited block itself is added to processedBlocks.
            List<ISynchronizedFunctionalBlockManager> synchronizedBlocksProceeded = new List<ISynchronizedFunctionalBlockManager>();
            foreach (FunctionalBlock fb in electricalNetwork.FunctionalBlocks.Values)
            {
                if (!processedBlocks.Contains(fb))
                {
                    processedBlocks.Add(fb);
                    SourceBlock block = fb as SourceBlock;
                    if (block != null)
                    {

                        DiagramNode rootNode = null;
                        List<BusinessComponent> downstreamOutputOfOtherSources = new List<BusinessComponent>();
                        List<BusinessComponent> upstreamInputOfOtherSources = new List<BusinessComponent>();
                        Dictionary<BusinessComponent, List<BusinessComponent>> brothers = new Dictionary<BusinessComponent, List<BusinessComponent>>();
                        BusinessComponent mostLeft = null;
                        if (!synchronizedBlocksProceeded.Contains(block.ParentManager))
                        {
                            synchronizedBlocksProceeded.Add(block.ParentManager);
                            mostRightDownstreamError = null;
                            foreach (ISynchronizedFunctionalBlock sync_block in block.ParentManager.SynchronizedFunctionalBlocks)
                            {
                                SourceBlock synchronizedSource = sync_block as SourceBlock;
                                BusinessComponent firstMostSource = BusinessComponentFromElectricalComponent(sync_block.MainSource.ElectricalComponent);
                                // Here the lead block is the one whose parent manager is also its
                                // personal manager. Unlike the second pass, no busbar connection
                                // is checked.
                                if (sync_block.ParentManager == sync_block.PersonalManager)
                                {
                                    rootNode = CreateDiagramNode(firstMostSource);
                                    this.rootNodes.Add(rootNode);
                                    ElectricalNetworkComponent lastComponent = synchronizedSource.SortedElectricalComponents().Last();
                                    mostLeft = BusinessComponentFromElectricalComponent(lastComponent.ElectricalComponent);
                                    Dictionary<Connection, ElectricalNetworkComponent> allMostDownstreams = ElectricalNetwork.GetDownstreamElectricalOutputComponentList(lastComponent);
                                    if (allMostDownstreams.Count == 1)
                                    {
                                        mostRightDownstreamError = BusinessComponentFromElectricalComponent(allMostDownstreams.Values.First().ElectricalComponent) as BusinessResizeableComponent;
                                    }
                                    if (block.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                    {
                                        layoutedBusinessComponents[mostLeft].MustArrangeUpRightBrothers = true;
                                    }
                                    brothers.Add(mostLeft, new List<BusinessComponent>());

                                }
                                else
                                {
                                    downstreamOutputOfOtherSources.Add(firstMostSource);
                                    ElectricalNetworkComponent dcg = synchronizedSource.SortedElectricalComponents().Last();
                                    if (dcg != null)
                                    {
                                        upstreamInputOfOtherSources.Add(this.BusinessComponentFromElectricalComponent(dcg.ElectricalComponent));
                                    }
                                }
                            }
                            foreach (BusinessComponent item in downstreamOutputOfOtherSources)
                            {
                                this.CreateDiagramNode(item);
                            }

                            // Same meeting-point chaining as in the second pass: a repeated
                            // downstream component attaches this group's mostLeft to the previous
                            // one and drops this root.
                            if (mostRightDownstreamError != null)
                            {
                                if (!mostRightDownstreamCandidate.ContainsKey(mostRightDownstreamError))
                                {
                                    mostRightDownstreamCandidate.Add(mostRightDownstreamError, mostLeft);
                                }
                                else
                                {
                                    DiagramNode brothersNode = this.layoutedBusinessComponents[mostLeft];
                                    brothersNode.MustArrangeUpRightBrothers = true;
                                    this.layoutedBusinessComponents[mostRightDownstreamCandidate[mostRightDownstreamError]].AddBrotherToRight(brothersNode);
                                    this.nodesToArrangeUp.Add(brothersNode);
                                    mostRightDownstreamCandidate[mostRightDownstreamError] = mostLeft;
                                    this.rootNodes.Remove(rootNode);
                                }
                            }

                            if (rootNode != null)
                            {
                                if (mostLeft != null)
                                {
                                    if (upstreamInputOfOtherSources.Count > 0)
                                    {
                                        foreach (BusinessComponent item in upstreamInputOfOtherSources)
                                        {
                                            DiagramNode brothersNode = this.layoutedBusinessComponents[item];
                                            brothersNode.MustArrangeUpRightBrothers = true;
                                            this.layoutedBusinessComponents[mostRightDownstreamError != null ? mostRightDownstreamCandidate[mostRightDownstreamError] : mostLeft].AddBrotherToRight(brothersNode);
                                            this.nodesToArrangeUp.Add(brothersNode);
                                            if (mostRightDownstreamError != null)
                                            {
                                                mostRightDownstreamCandidate[mostRightDownstreamError] = mostLeft;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Despite the name, this is true when no input terminal is connected,
                        // meaning nothing feeds the block. Only such blocks become roots, keyed by
                        // their first sorted component.
                        bool hasUpstream = true;
                        foreach (Terminal outputTerminal in fb.AllTerminals.Values)
                        {
                            if (outputTerminal.Type == TerminalType.Input && outputTerminal.ConnectedConnection != null)
                            {
                                hasUpstream = false;
                                break;
                            }
                        }
                        if (hasUpstream)
                        {
                            // The root is keyed by the block's first sorted component and is
                            // skipped when an earlier tree already contains that component.
                            BusinessComponent businessComponentOrphan = this.BusinessComponentFromElectricalComponent(fb.SortedElectricalComponents()[0].ElectricalComponent);
                            if (!this.layoutedBusinessComponents.ContainsKey(businessComponentOrphan))
                            {
                                DiagramNode rootNode;
                                rootNode = rootNode = this.CreateDiagramNode(businessComponentOrphan);
                                this.rootNodes.Add(rootNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same collection object the layout iterates.
        /// </summary>
        public Collection<DiagramNode> NodesToArrangeUp
        {
            get { return nodesToArrangeUp; }
        }

        /// <summary>
        /// Returns the same dictionary LayoutDiagramRoot reads, so entries added through it are
        /// applied on the next layout.
        /// </summary>
        public Dictionary<BusinessConnectionPoint, Guid> PointBusinessIdentifierChanges
        {
            get { return pointBusinessIdentifierChanges; }
        }

        public SingleLineDiagramData SingleLineDiagramData
        {
            get
            {
                return singleLineDiagramData;
            }
        }
        #endregion

        #region CreateDiagramNode
        /// <summary>
        /// Starts a full descent that does not stop at right couplers.
        /// </summary>
        private DiagramNode CreateDiagramNode(BusinessComponent businessComponent)
        {
            return CreateDiagramNode(businessComponent, false);
        }
        /// <summary>
        /// Creates and registers the node, then recurses into the component reached from each
        /// output point. The component must not already have a node, because registration uses
        /// Dictionary.Add. Registration happens before recursion, so a component that already has a
        /// node is never re-entered, which also ends recursion on loops.
        /// </summary>
        private DiagramNode CreateDiagramNode(BusinessComponent businessComponent, bool untilRightCouplerFound)
        {
            DiagramNode node = null;
            node = new DiagramNode(businessComponent, this);
            this.layoutedBusinessComponents.Add(businessComponent, node);
            foreach (BusinessConnectionPoint outputPoint in businessComponent.ClonedConnectionPoints.Values)
            {
                if (outputPoint.PointType == ConnectionPointType.Output)
                {


                    // Points are followed only from the output side. A point with no connection
                    // yields null and is skipped.
                    BusinessConnectionPoint child = singleLineDiagramData.GetOppositeConnectedConnectionPoint(outputPoint);
                    if (child != null)
                    {
                        BusinessComponent childBusiness = singleLineDiagramData.ClonedBusinessComponents[child.OwnerIdentifier];
                        // A component connected to itself is only logged here; it is then handled
                        // below as an already laid-out component.
                        if (childBusiness == businessComponent)
                        {
                            Log4NetLogger.Info(GetType(), "oppositeBusinessComponent == businessComponent => " + (childBusiness == businessComponent));
                        }
                        // A right coupler on a fake-linked component leads to the linked component
                        // instead.
                        if (child.PointType == ConnectionPointType.Coupling && childBusiness.IsLinkedToFake && child.IsRightCoupler)
                        {
                            childBusiness = singleLineDiagramData.ClonedBusinessComponents[childBusiness.LinkedBusinessComponentIdentifier];
                        }
                        if (childBusiness != null)
                        {
                            // In a descent started from a coupler, reaching a component whose
                            // first input or first output is a right coupler ends this node
                            // entirely, and its remaining output points are not examined.
                            if (untilRightCouplerFound)
                            {
                                if (childBusiness.FirstOutput.IsRightCoupler || childBusiness.FirstInput.IsRightCoupler)
                                {
                                    return node;
                                }
                            }
                            if (!this.layoutedBusinessComponents.ContainsKey(childBusiness))
                            {
                                // Crossing a coupler starts a descent that stops at the next right
                                // coupler. A child reached through its right-coupler point is
                                // stored as the left coupler child; any other coupler child is
                                // stored as the right one.
                                if (child.PointType == ConnectionPointType.Coupling)
                                {
                                    DiagramNode left = CreateDiagramNode(childBusiness, true);
                                    if (child.IsRightCoupler)
                                    {
                                        node.LeftCouplerChild = left;
                                    }
                                    else
                                    {
                                        node.RightCouplerChild = left;
                                    }
                                }
                                else
                                {
                                    // Ordinary outputs pass the current stop flag down, so a
                                    // descent that started at a coupler stays bounded below it.
                                    DiagramNode childNode = CreateDiagramNode(childBusiness, untilRightCouplerFound);
                                    node.AddChild(childNode);
                                }
                            }
                            else
                            {
                                // An output into a component that already has a node records that
                                // node instead of adding a child, except for Coupling and
                                // DirectUpsInput points. For a fake component the reference is
                                // kept but the flag is cleared.
                                if (child.PointType != ConnectionPointType.Coupling && child.PointType != ConnectionPointType.DirectUpsInput)
                                {
                                    node.IsConnectedWithNoChid = true;
                                    node.ConnectedButNoArrangedChild = this.layoutedBusinessComponents[childBusiness];

                                    if (childBusiness.IsFake)
                                    {
                                        node.IsConnectedWithNoChid = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return node;
        }
        #endregion

        #region Business - kernel bus transform 
        /// <summary>
        /// A fake component is resolved through its linked identifier; any other component is
        /// resolved through its own business identifier.
        /// </summary>
        internal ElectricalNetworkComponent ElectricalNetworkComponentFromBusinessComponent(BusinessComponent businessComponent)
        {
            if (businessComponent.IsFake)
            {
                return electricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(businessComponent.LinkedBusinessComponentIdentifier);
            }
            return electricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(businessComponent.BusinessIdentifier);
        }

        /// <summary>
        /// Returns null when the component has no cloned business counterpart. Callers that
        /// dereference the result assume the counterpart exists.
        /// </summary>
        internal BusinessComponent BusinessComponentFromElectricalComponent(ElectricalComponent electricalComponent)
        {
            if (SingleLineDiagramData.ClonedBusinessComponents.ContainsKey(electricalComponent.Id))
            {
                return SingleLineDiagramData.ClonedBusinessComponents[electricalComponent.Id];
            }
            return null;
        }
        #endregion
        #region Layout
        /// <summary>
        /// Positions every tree and commits the result. Layouting is set for the whole run and
        /// cleared in finally, so it is reset even when a step throws. The steps run in a fixed
        /// order: roots are arranged and spaced, busbars are aligned, brothers are arranged up, and
        /// only then are positions applied and identifiers relinked.
        /// </summary>
        public void LayoutDiagramRoot()
        {
            try
            {
                if (this.singleLineDiagramData != null)
                {
                    this.singleLineDiagramData.Layouting = true;
                }
                previousPositions.Clear();
                // Records each laid-out component's top-left and bounding before any node moves.
                foreach (BusinessComponent item in this.layoutedBusinessComponents.Keys)
                {
                    this.previousPositions.Add(item, new BusinessComponentPosition(item.TopLeft, item.Bounding));
                }

                DiagramNode previousNode = null;
                // Each root is arranged downward first, so its bounding is known before the next
                // root is placed against it.
                foreach (DiagramNode root in this.rootNodes)
                {
                    root.ArrangeDown();
                    if (previousNode != null)
                    {
                        // The next root is placed 200 units right of the previous tree's bounding
                        // and at the previous tree's top, with the root component's offset inside
                        // its own tree added. Example: previous TopLeft.X is 0 with width 500, and
                        // this root component is at X 40 in a tree starting at X 10, so the target
                        // X is 0 + 500 + 30 + 200 = 730.
                        root.MoveTo(previousNode.TopLeft.X + previousNode.Bounding.Width + root.RootComponentTopLeft.X - root.TopLeft.X + distinctNetworkXOffset, previousNode.TopLeft.Y, true);
                    }
                    previousNode = root;
                }

                // Finds the largest Y among the ordered busbars. The value stays float.MinValue
                // only when there are no ordered busbars, and then alignment is skipped.
                float mostDown = float.MinValue;
                foreach (NetBusbar bus in this.orderedSourceBusbars)
                {
                    DiagramNode busbarNode = this.layoutedBusinessComponents[this.BusinessComponentFromElectricalComponent(bus.ElectricalComponent)];
                    if (busbarNode.TopLeft.Y > mostDown)
                    {
                        mostDown = busbarNode.TopLeft.Y;
                    }
                }
                if (mostDown > float.MinValue)
                {
                    // Each busbar's whole tree is shifted by the Y difference so that every
                    // ordered busbar ends at that Y. Example: busbars at Y 100 and 160 give
                    // mostDown 160, so the first busbar's root moves by +60 and the second does
                    // not move.
                    foreach (NetBusbar bus in this.orderedSourceBusbars)
                    {
                        DiagramNode busbarNode = this.layoutedBusinessComponents[this.BusinessComponentFromElectricalComponent(bus.ElectricalComponent)];
                        DiagramNode rootNode = busbarNode.RootNode;
                        if (rootNode != null)
                        {
                            rootNode.MoveTo(new Point(rootNode.TopLeft.X, rootNode.TopLeft.Y + (mostDown - busbarNode.TopLeft.Y)), true);
                        }
                    }
                }

                // Queued brother nodes are arranged only after every root tree has been arranged,
                // spaced and aligned.
                foreach (DiagramNode item in this.nodesToArrangeUp)
                {
                    item.ArrangeUp();
                }

                // ApplyPosition runs once for each node, after all arranging and moving is done.
                foreach (DiagramNode item in this.layoutedBusinessComponents.Values)
                {
                    item.ApplyPosition();
                }

                //relink business index

                List<Connection> connectionToMove = new List<Connection>();
                // For each point whose identifier changes, every connection whose first or second
                // point carries the new identifier is unregistered from its kernel guid and
                // queued. Connections are unregistered before the identifiers change and re-added
                // after.
                foreach (KeyValuePair<BusinessConnectionPoint, Guid> item in pointBusinessIdentifierChanges)
                {
                    BusinessComponent owner = this.singleLineDiagramData.ClonedBusinessComponents[item.Key.OwnerIdentifier];
                    if (item.Key.BusinessIdentifier != item.Value)
                    {
                        foreach (KeyValuePair<Guid, BusinessConnection> bc in this.singleLineDiagramData.ClonedBusinessConnections)
                        {
                            if (bc.Value.FirstPoint.BusinessIdentifier == item.Value || bc.Value.SecondPoint.BusinessIdentifier == item.Value)
                            {
                                this.singleLineDiagramData.RemoveConnectionFromKernelGuid(bc.Key);
                                Connection connection = this.singleLineDiagramData.ElectricalNetwork.Connections[bc.Key];
                                connectionToMove.Add(connection);
                            }
                        }
                    }
                }
                foreach (KeyValuePair<BusinessConnectionPoint, Guid> item in pointBusinessIdentifierChanges)
                {
                    // Every entry is applied, including entries whose identifier already equals
                    // the new value.
                    this.singleLineDiagramData.ClonedBusinessComponents[item.Key.OwnerIdentifier].UpdateConnectionPointIdentifier(item.Key.BusinessIdentifier, item.Value);
                }
                foreach (Connection connection in connectionToMove)
                {
                    // Queued connections are registered again from their kernel terminal lists.
                    this.singleLineDiagramData.AddConnectionFromKernelGuid(connection.Id, connection.TerminalList);
                }

                // Finally, every resizeable component is trimmed, once positions and connections
                // are settled.
                foreach (BusinessComponent item in singleLineDiagramData.ClonedBusinessComponents.Values)
                {
                    BusinessResizeableComponent resizeable = item as BusinessResizeableComponent;
                    if (resizeable != null)
                    {
                        resizeable.Trim();
                    }
                }
            }
            finally
            {
                if (this.singleLineDiagramData != null)
                {
                    this.singleLineDiagramData.Layouting = false;
                }
            }
        }
        #endregion
    }
}
