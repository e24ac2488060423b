using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Layout
{
    /// <summary>
    /// One node of the layout tree. It wraps a business component and holds the working position
    /// used while arranging, which ApplyPosition writes back at the end. Siblings are chained
    /// through leftNode and rightNode, and coupler children hang off the two ends of the child
    /// order.
    /// </summary>
    public class DiagramNode
    {
        #region CONSTANTS
        /// <summary>
        /// Represent the interconnection heigth. It's a commun heigth.
        /// There is no way to get this information from the API
        /// </summary>
        private const float InterconnectionHeigth = 250f;
        #endregion

        #region ATTRIBUTES
        /// <summary>
        /// Set to the parent's root whenever a node is attached. RootNode walks parentNode instead
        /// of reading this field.
        /// </summary>
        private DiagramNode rootNode;
        private DiagramNode parentNode;

        /// <summary>
        /// Siblings form a doubly linked list. AddChild and AddBrotherToRight keep both directions
        /// in step.
        /// </summary>
        private DiagramNode leftNode;
        private DiagramNode rightNode;
        private Collection<DiagramNode> children;

        private DiagramNode leftCouplerChild;
        private DiagramNode rightCouplerChild;

        private DiagramLayout parentLayout;
        private BusinessComponent businessComponent;

        /// <summary>
        /// This is the working position, which can differ from the component's own TopLeft until
        /// ApplyPosition runs.
        /// </summary>
        private Point rootComponentTopLeft;
        private Size rootComponentSize;

        private bool mustArrangeUpRightBrothers;
        /// <summary>
        /// Connection points on this node's busbar that have already been given to a child, so that
        /// each sibling gets a different point.
        /// </summary>
        private List<BusinessConnectionPoint> alreadyUsedConnectionPoint;

        /// <summary>
        /// Set for a child that is connected to a node it does not arrange. MoveTo skips such
        /// children, and ArrangeDown places them next to the right-most sibling of
        /// ConnectedButNoArrangedChild.
        /// </summary>
        private bool isConnectedButNoChildToArrange;
        private DiagramNode connectedButNoArrangedChild;
        #endregion

        #region OVERRIDES
        public Point RootComponentTopLeft
        {
            get { return rootComponentTopLeft; }
            set { rootComponentTopLeft = value; }
        }
        #endregion

        #region PUBLIC PROPERTIES
        public DiagramNode ParentNode
        {
            get { return parentNode; }
        }

        /// <summary>
        /// Return the root diagram node. 
        /// </summary>
        public DiagramNode RootNode
        {
            get
            {
                // Recurses up the parent chain, so the cost grows with the depth of the node.
                if (this.parentNode != null)
                {
                    return this.parentNode.RootNode;
                }

                return this;
            }
        }

        /// <summary>
        /// Return the coupler child diagram node (left). 
        /// </summary>
        public DiagramNode LeftCouplerChild
        {
            get { return leftCouplerChild; }
            set
            {
                // Clears the cached order so the coupler is placed first on the next read of
                // SortedChildren.
                this.sortedChildrenBuffer = null;

                this.leftCouplerChild = value;

                // The field is assigned before this check, so a rejected coupler still stays
                // referenced by this node.
                if (leftCouplerChild.parentNode != null)
                {
                    throw new ArgumentException("CouplerChild has already a parent");
                }
                leftCouplerChild.parentNode = this;
                leftCouplerChild.rootNode = rootNode;
            }
        }

        /// <summary>
        /// Return the coupler child diagram node (right). 
        /// </summary>
        public DiagramNode RightCouplerChild
        {
            get { return rightCouplerChild; }
            set
            {
                // Clears the cached order so the coupler is placed last on the next read of
                // SortedChildren.
                this.sortedChildrenBuffer = null;

                this.rightCouplerChild = value;

                if (rightCouplerChild.parentNode != null)
                {
                    throw new ArgumentException("CouplerChild has already a parent");
                }
                rightCouplerChild.parentNode = this;
                rightCouplerChild.rootNode = rootNode;
            }
        }

        public DiagramNode(BusinessComponent businessComponent, DiagramLayout parentLayout)
        {
            this.parentLayout = parentLayout;
            this.children = new Collection<DiagramNode>();
            this.businessComponent = businessComponent;
            this.rootNode = this;
            this.rootComponentSize = businessComponent.Bounding;
            this.rootComponentTopLeft = new Point();
            this.alreadyUsedConnectionPoint = new List<BusinessConnectionPoint>();
        }

        /// <summary>
        /// The order is couplers at the ends, with the children between them sorted by descendant
        /// count, largest first. A child that reports HadChildConnectedWithNoDiagramNodeChid is
        /// moved to the front, after the left coupler. The cache is rebuilt only when its size no
        /// longer equals the children count plus the couplers.
        /// </summary>
        public Collection<DiagramNode> SortedChildren
        {
            get
            {
                if (this.sortedChildrenBuffer != null)
                {
                    int sortedChildrenBufferCountWithoutCoupler = this.sortedChildrenBuffer.Count;
                    int childrenCount = this.children.Count;
                    int couplerCount = ((this.leftCouplerChild != null) ? 1 : 0);
                    int couplerCount1 = ((this.rightCouplerChild != null) ? 1 : 0);
                    
                    // The check compares counts only. A change that keeps the total the same
                    // reuses the old order.
                    if (sortedChildrenBufferCountWithoutCoupler == childrenCount + couplerCount + couplerCount1)
                    {
                        return sortedChildrenBuffer;
                    }
                }

                // OrderByDescending is a stable sort, so children with equal descendant counts
                // keep the order in which they were added.
                var orderedChildren = this.children.OrderByDescending(dn => dn.UnderNodes.Count);
                this.sortedChildrenBuffer = new Collection<DiagramNode>();
                foreach (var diagramNode in orderedChildren)
                {
                    
                    // Each inserted child goes to position 0, so flagged children end up in the
                    // reverse of their sorted order.
                    if(diagramNode.HadChildConnectedWithNoDiagramNodeChid)
                    {
                        // This diagram node will be arranged at the very end, after a link with a connection point => Was creating more wires that it should
                        this.sortedChildrenBuffer.Insert(0, diagramNode);
                            }
                    else
                    {
                        this.sortedChildrenBuffer.Add(diagramNode);
                    }
                }

                if (this.leftCouplerChild != null)
                {
                    this.sortedChildrenBuffer.Insert(0, this.leftCouplerChild);
                }
                if (this.rightCouplerChild != null)
                {
                    this.sortedChildrenBuffer.Add(this.rightCouplerChild);
                }

                return this.sortedChildrenBuffer;
            }
        }

        public bool MustArrangeUpRightBrothers
        {
            get { return mustArrangeUpRightBrothers; }
            set { mustArrangeUpRightBrothers = value; }
        }

        public bool IsConnectedWithNoChid
        {
            get { return isConnectedButNoChildToArrange; }
            set { isConnectedButNoChildToArrange = value; }
        }

        public DiagramNode ConnectedButNoArrangedChild
        {
            get { return connectedButNoArrangedChild; }
            set { connectedButNoArrangedChild = value; }
        }

        /// <summary>
        /// Looks down a single-child chain for the flag. A busbar stops the search, and a node with
        /// zero or several children answers with its own flag.
        /// </summary>
        private bool HadChildConnectedWithNoDiagramNodeChid
        {
            get 
            {

                if(this.businessComponent is BusinessResizeableComponent)
            {
                return false;
          }

                if (this.SortedChildren.Count == 1)
                {
                    return this.SortedChildren[0].HadChildConnectedWithNoDiagramNodeChid;
                }
                else
                {
                    return this.isConnectedButNoChildToArrange;
            }
        }
        }

        #endregion
        #region ADD/REMOVE METHODS
        /// <summary>
        /// Rejects a node that already has a parent, and rejects a node added twice. The new child
        /// is linked at the right end of the sibling chain of the current last entry of
        /// SortedChildren, which can be the right coupler.
        /// </summary>
        public void AddChild(DiagramNode childNode)
        {
            this.sortedChildrenBuffer = null;

            if (childNode.parentNode != null)
            {
                throw new ArgumentException("childNode has already a parent", "childNode");
            }

            // The cache was just cleared, so this read rebuilds the order from the current
            // children.
            if (!this.SortedChildren.Contains(childNode))
            {
                //We process neighbour management
                if (this.SortedChildren.Count > 0)
                {
                    childNode.leftNode = this.SortedChildren.Last().MostRightNode;

                    if (childNode.leftNode != null)
                    {
                        childNode.leftNode.rightNode = childNode;
                    }
                }

                children.Add(childNode);

                childNode.parentNode = this;
                childNode.rootNode = rootNode;
            }
            else
            {
                throw new ArgumentException("childNode has already been added to node", "childNode");
            }
        }

        /// <summary>
        /// Appends at the far end of the sibling chain. It recurses once per sibling and does not
        /// touch children or parentNode.
        /// </summary>
        public void AddBrotherToRight(DiagramNode childNode)
        {
            if (this.rightNode != null)
            {
                this.rightNode.AddBrotherToRight(childNode);
            }
            else
            {
                this.rightNode = childNode;
                childNode.leftNode = this;
            }
        }
        
        /// <summary>
        /// Return the most Left node
        /// </summary>
        private DiagramNode MostLeftChild
        {
            get
            {
                if (this.leftNode != null)
                {
                    return this.leftNode.MostLeftChild;
                }
                else
                {
                    return this;
                }
            }
        }

        /// <summary>
        /// Return the most right node
        /// </summary>
        private DiagramNode MostRightNode
        {
            get
            {
                if (this.rightNode != null)
                {
                    return this.rightNode.MostRightNode;
                }
                else
                {
                    return this;
                }
            }
        }

        /// <summary>
        /// Collects all descendants, couplers included, keyed by their business component. It is
        /// rebuilt on every read, and Dictionary.Add throws if one component appears twice in the
        /// subtree.
        /// </summary>
        public Dictionary<BusinessComponent, DiagramNode> UnderNodes
        {
            get
            {
                var underNodes = new Dictionary<BusinessComponent, DiagramNode>();
                foreach (var item in this.SortedChildren)
                {
                    underNodes.Add(item.businessComponent, item);
                    foreach (var child in item.UnderNodes)
                    {
                        underNodes.Add(child.Key, child.Value);
                    }
                }
                return underNodes;
            }
        }

        /// <summary>
        /// A node with children answers with its first sorted child only. A leaf answers true when
        /// it has at least one Output point.
        /// </summary>
        public bool HasFreeOutput
        {
            get
            {
                foreach (DiagramNode item in this.SortedChildren)
                {
                    return item.HasFreeOutput;
                }
                
                foreach (var connectionPoint in this.businessComponent.ClonedConnectionPoints.Values)
                {
                    if (connectionPoint.PointType == ConnectionPointType.Output)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Follows a single-child chain down to its end. A busbar is never terminal, and a node
        /// with zero or several children is terminal only when its own component has no Output
        /// point.
        /// </summary>
        private bool IsTerminalLoad
        {
            get
            {
                if (this.businessComponent is BusinessResizeableComponent)
                {
                    return false;
                }

                if (this.SortedChildren.Count == 1)
                {
                    return this.SortedChildren[0].IsTerminalLoad;
                }

                foreach (var connectionPoint in this.businessComponent.ClonedConnectionPoints.Values)
                {
                    if (connectionPoint.PointType == ConnectionPointType.Output)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Clears parentNode and rootNode, unlinks the node from its siblings and clears the
        /// cached order.
        /// </summary>
        public void RemoveChild(DiagramNode childNode)
        {
            if (children.Contains(childNode))
            {
                children.Remove(childNode);
                this.sortedChildrenBuffer = null;

                if (childNode.leftNode != null)
                {
                    childNode.leftNode.rightNode = childNode.rightNode;
                }
                if (childNode.rightNode != null)
                {
                    childNode.rightNode.leftNode = childNode.leftNode;
                }
                childNode.leftNode = null;
                childNode.rightNode = null;

                childNode.parentNode = null;
                childNode.rootNode = null;
            }
            else
            {
                throw new ArgumentException("childNode has not been added to node", "childNode");
            }
        }
        #endregion

        /// <summary>
        /// The top-left corner of the subtree. It is the minimum over this node and all its
        /// descendants, taken separately for X and for Y.
        /// </summary>
        public Point TopLeft
        {
            get
            {
                Point rootPoint = rootComponentTopLeft;
                float topestPointX = rootPoint.X;
                float topestPointY = rootPoint.Y;

                foreach (var node in this.UnderNodes.Values)
                {
                    if (node.rootComponentTopLeft.X < topestPointX)
                    {
                        topestPointX = node.rootComponentTopLeft.X;
                    }

                    if (node.rootComponentTopLeft.Y < topestPointY)
                    {
                        topestPointY = node.rootComponentTopLeft.Y;
                    }
                }

                return new Point(topestPointX, topestPointY);
            }
        }

        /// <summary>
        /// The size of the box that covers this node and all its descendants. For example, a root
        /// at (0,0) sized 100x50 with one child at (120,60) sized 40x30 gives 160x90. A node with
        /// no descendants returns its own size.
        /// </summary>
        public Size Bounding
        {
            get
            {
                
                float rigthesPointX = rootComponentTopLeft.X;
                float rigthesPointY = rootComponentTopLeft.Y;

                float bottonestPointX = rigthesPointX + rootComponentSize.Width;
                float bottonestPointY = rigthesPointY + rootComponentSize.Heigth;

                foreach (var node in this.UnderNodes.Values)
                {
                    if (node.rootComponentTopLeft.X < rigthesPointX)
                    {
                        rigthesPointX = node.rootComponentTopLeft.X;
                    }

                    if (node.rootComponentTopLeft.Y < rigthesPointY)
                    {
                        rigthesPointY = node.rootComponentTopLeft.Y;
                    }

                    if (node.rootComponentTopLeft.X + node.rootComponentSize.Width > bottonestPointX)
                    {
                        bottonestPointX = node.rootComponentTopLeft.X + node.rootComponentSize.Width;
                    }

                    if (node.rootComponentTopLeft.Y + node.rootComponentSize.Heigth > bottonestPointY)
                    {
                        bottonestPointY = node.rootComponentTopLeft.Y + node.rootComponentSize.Heigth;
                    }
                }

                //No bounding
                if (rigthesPointX == float.MaxValue || rigthesPointY == float.MaxValue || bottonestPointX == float.MinValue || bottonestPointY == float.MinValue)
                {
                    return new Size();
                }

                return new Size(bottonestPointX - rigthesPointX, bottonestPointY - rigthesPointY);
            }
        }

        /// <summary>
        /// Lays out the subtree depth-first. Each child first arranges its own subtree and is then
        /// moved as a whole. The first child in SortedChildren is aligned under this node, and each
        /// later child is placed to the right of the previous one.
        /// </summary>
        public void ArrangeDown()
        {
            DiagramNode lastRightBrother = null;
            Log4NetLogger.Info(GetType(), "START : Arrange Down businessComponent : " + this.businessComponent.ComponentType.ToString() + " [" + this.parentLayout.ElectricalNetworkComponentFromBusinessComponent(this.businessComponent).Name + "]");

            foreach (var child in this.SortedChildren)
            {
                // Must run before the child is placed. The placement uses the child's TopLeft and
                // Bounding, which depend on how its descendants were laid out.
                child.ArrangeDown();

                //Try to translate the busBar component on the left or right to follow the input or the output point
                // This calculation is important since in some circumstance we don't have the center of soource is the center of the left input not in the center of the drawing

                var child_is_leftCouplerChild = false;
                if (child == this.leftCouplerChild)
                {
                    child_is_leftCouplerChild = true;
                }
               

                if (lastRightBrother != null)
                {
                    // Here we search if the .ArrangeDown() of the child changed the center of the leftSide..., if ti's that case we move every element on the right
                    // accordingly

                    Log4NetLogger.Info(GetType(), "START : Move right BROTHER : " + lastRightBrother.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(lastRightBrother.businessComponent).Name + "]");
                    // The distance from the child's top-left corner to its own component. Adding
                    // it keeps the whole subtree, and not only the root component, to the right of
                    // the previous sibling.
                    Size sizeWithInitialLocation = child.rootComponentTopLeft - child.TopLeft;
                    Size offset;
                    // A non-terminal child must clear the whole width of the previous sibling's
                    // subtree. A terminal child only needs to clear the previous sibling's own
                    // component.
                    if (!child.IsTerminalLoad)
                    {
                        offset = computeOuptutToInputPointOffset(child, new Size(lastRightBrother.TopLeft.X + lastRightBrother.Bounding.Width + sizeWithInitialLocation.Width, 0), parentLayout.PointBusinessIdentifierChanges, child_is_leftCouplerChild);
                    }
                    else
                    {
                        offset = computeOuptutToInputPointOffset(child, new Size(lastRightBrother.TopLeft.X + lastRightBrother.rootComponentSize.Width + sizeWithInitialLocation.Width, 0), parentLayout.PointBusinessIdentifierChanges, child_is_leftCouplerChild);
                        if (child.SortedChildren.Count == 1 && child.SortedChildren[0].businessComponent is BusinessResizeableComponent)
                        {
                            // If the child is a interconnection into a biity
                            // Update the point only in this case
                            offset = updateOffsetWhenConnectedToResizableComponent(child, offset);
                        }
                    }

                    Point pointOfInputToUse = this.rootComponentTopLeft + offset;

                    // Passing true moves the child's already-arranged descendants by the same
                    // amount.
                    child.MoveTo(pointOfInputToUse, true);
              
             
                    Log4NetLogger.Info(GetType(), "END : Move right BROTHER : " + lastRightBrother.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(lastRightBrother.businessComponent).Name + "]");
                }
                else
                {
                    //We initialize the point to the minimum value
                    Point pointOfInputToUse = new Point(0, rootComponentTopLeft.Y + rootComponentSize.Heigth);


                    //Try to translate the  component on the left to follow the output point
                    if (child.parentNode != null)
                    {
                        // Such a child is placed to the right of the right-most sibling of the
                        // node it is connected to, instead of under this node's output.
                        if(child.isConnectedButNoChildToArrange)
            {
                            {
                                // This is child node is connected to a connectedbutnotarranged
                                DiagramNode connectedButNoArrangedChildRightMost = child.ConnectedButNoArrangedChild.parentNode.MostRightNode;
                                Size offset = computeInputToOuptutPointOffset(child, new Size(connectedButNoArrangedChildRightMost.rootComponentTopLeft.X + connectedButNoArrangedChildRightMost.rootComponentSize.Width, 0), parentLayout.PointBusinessIdentifierChanges);
                                pointOfInputToUse = rootComponentTopLeft + offset;

                                var outputEmptyBlock = child.businessComponent.OwnerComponent;
                                if (outputEmptyBlock != null)
                                {
                                    outputEmptyBlock.ShowNotRigidPartAsReference = true;
                                }

                                Log4NetLogger.Info(GetType(), "diagramNode.isConnectedButNoChildArrange occurred : " + child.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(child.businessComponent).Name + "]");
                            }
                        }
                        else
                        {
                            // Recenter the tempPointOfInputToUse as we have the center of the left side at pointOfInputToUse
                            Size activOffset = computeOuptutToInputPointOffset(child, new Size(float.MinValue, 0), parentLayout.PointBusinessIdentifierChanges, child_is_leftCouplerChild);
                            if (child.SortedChildren.Count == 1 && child.SortedChildren[0].businessComponent is BusinessResizeableComponent)
                            {
                                // If the child is a interconnection into a biit
                                // Update the point only in this case
                                activOffset = updateOffsetWhenConnectedToResizableComponent(child, activOffset);
                            }

                            pointOfInputToUse = rootComponentTopLeft + activOffset;
                        }
                    }

                    child.MoveTo(pointOfInputToUse, true);
                }
                lastRightBrother = child;
            }
            Log4NetLogger.Info(GetType(), "END   : Arrange Down businessComponent : " + this.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(this.businessComponent).Name + "]");
        }

        /// <summary>
        /// Shifts the offset down by InterconnectionHeigth minus the height of the owning block.
        /// For example, a block height of 180 adds 70. Owners whose type name ends in
        /// SourceBlockType or SubstationBlockType are left unchanged.
        /// </summary>
        private static Size updateOffsetWhenConnectedToResizableComponent(DiagramNode diagramNode, Size offset)
        {
            // The check compares type names with an ordinal suffix test. OwnerComponent must not
            // be null here.
            if (!diagramNode.businessComponent.OwnerComponent.ComplexeComponentType.ToString().EndsWith("SourceBlockType", StringComparison.Ordinal) &&
                !diagramNode.businessComponent.OwnerComponent.ComplexeComponentType.ToString().EndsWith("SubstationBlockType", StringComparison.Ordinal))
            {
                var height = getComplexeContainerHeight(diagramNode);
                offset = new Size(offset.Width, offset.Heigth + (InterconnectionHeigth - height));
            }
            else
            {
                Log4NetLogger.Info(typeof(DiagramNode), "Source block type detected : " + diagramNode.businessComponent.OwnerComponent.ComplexeComponentType.ToString());
            }

            return offset;
        }

        /// <summary>
        /// Adds up, for every component in the owning block, the vertical distance from its first
        /// input to its first output. It returns 0 when there is no owner.
        /// </summary>
        private static float getComplexeContainerHeight(DiagramNode diagramNode)
        {
            float height = 0;
            var complexeBusinessComponent = diagramNode.businessComponent.OwnerComponent;
            if (complexeBusinessComponent != null)
            {
                foreach (var businessComponent in complexeBusinessComponent.ClonedBusinessComponents)
                {
                    height = height + businessComponent.Value.FirstOutput.TopLeft.Y - businessComponent.Value.FirstInput.TopLeft.Y;
                }
            }

            return height;
        }

        /// <summary>
        /// Places this node from its left sibling or from its first child, and then repeats the
        /// same step for each ancestor up to the root. Passing false to MoveTo moves only this
        /// node's own position.
        /// </summary>
        public void ArrangeUp()
        {
            Log4NetLogger.Info(GetType(), "START : Arrange UP businessComponent : " + this.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(this.businessComponent).Name + "]");
            if (this.leftNode != null)
            {
                {
                    Log4NetLogger.Info(GetType(), "START : Move right BROTHER : " + this.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(this.businessComponent).Name + "]");
                    // This mirrors ArrangeDown: it keeps the subtree's left edge, and not just the
                    // component, to the right of the left sibling.
                    Size sizeWithInitialLocation = this.rootComponentTopLeft - this.TopLeft;
                    Size offset = computeInputToOuptutPointOffset(this, new Size(this.leftNode.rootComponentTopLeft.X + this.leftNode.rootComponentSize.Width + sizeWithInitialLocation.Width, 0), parentLayout.PointBusinessIdentifierChanges);
                    Point pointOfInputToUse = this.rootComponentTopLeft + offset;
                    this.MoveTo(pointOfInputToUse, false);
                    Log4NetLogger.Info(GetType(), "END : Move right BROTHER : " + this.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(this.businessComponent).Name + "]");
                }
            }
            else
            {
                //We initialize the point to the minimum value
                Point pointOfInputToUse = new Point(0, rootComponentTopLeft.Y + rootComponentSize.Heigth);

                //Try to translate the  component on the left to follow the output point
                Size activOffset = computeInputToOuptutPointOffset(this, new Size(), parentLayout.PointBusinessIdentifierChanges);

                pointOfInputToUse = rootComponentTopLeft + activOffset;

                this.MoveTo(pointOfInputToUse, false);
            }

            if (parentNode != null)
            {
                parentNode.ArrangeUp();
            }
            Log4NetLogger.Info(GetType(), "END   : Arrange UP businessComponent : " + this.businessComponent.ComponentType.ToString() + " [" + parentLayout.ElectricalNetworkComponentFromBusinessComponent(this.businessComponent).Name + "]");
        }

        /// <summary>
        /// Calculate the offset to apply to by example the left element to performe the connection
        /// </summary>
        /// <returns>Return the offset</returns>
        private static Size computeOuptutToInputPointOffset(DiagramNode diagramNode, Size minOffset, Dictionary<BusinessConnectionPoint, Guid> pointBusinessIdentifierChanges, bool mustUseCouplerAsInput)
        {
            BusinessResizeableComponent parentBusinessResizeableComponent = diagramNode.parentNode.businessComponent as BusinessResizeableComponent;
            Point belowControlPointToUse = new Point(float.MinValue, float.MinValue);

            BusinessConnectionPoint tempConnectionPoint = diagramNode.businessComponent.FirstInput;
            // Falls back to FirstInput when the component has no Coupling point.
            if (mustUseCouplerAsInput)
            {
                // Get point to used for id
                foreach (var pointToUse in diagramNode.businessComponent.ClonedConnectionPoints.Values)
                {
                    if (pointToUse.PointType == ConnectionPointType.Coupling)
                    {
                        tempConnectionPoint = pointToUse;
                        break;
                    }
                }
            }
            Point upControlPointToUse = diagramNode.rootComponentTopLeft + tempConnectionPoint.TopLeft;

            BusinessResizeableComponent businessBusBarToArrange = diagramNode.businessComponent as BusinessResizeableComponent;
            if(businessBusBarToArrange != null) // The diagramNode component is a BusBar component
            {
                // Loop the connection point until we found one that is free to use or until a busbar resize is made
                bool foundAtLeastOneEmptyPoint = false;
                // The loop ends only once a free point is found. Every pass that finds none widens
                // the busbar, otherwise the method throws, so the loop cannot run forever.
                while (!foundAtLeastOneEmptyPoint)
                {
                    var orderedConnectionPoints = businessBusBarToArrange.InputConnectionPointSorted.Values;
                    foreach (var connectionPoint in orderedConnectionPoints)
                    {
                        // We iterate on the connection points (that are all input block in case of a BusBar component) until the point is free
                        if (!diagramNode.alreadyUsedConnectionPoint.Contains(connectionPoint))
                        {
                            foundAtLeastOneEmptyPoint = true;
                            diagramNode.alreadyUsedConnectionPoint.Add(connectionPoint);
                            upControlPointToUse = diagramNode.rootComponentTopLeft + connectionPoint.TopLeft;
                            BusinessConnectionPoint oppositeConnectedConnectionPoint = diagramNode.parentLayout.SingleLineDiagramData.GetOppositeConnectedConnectionPoint(diagramNode.parentNode.businessComponent.FirstOutput);
                            if (oppositeConnectedConnectionPoint != null)// It's interconnection
                            {
                                if (connectionPoint.BusinessIdentifier != oppositeConnectedConnectionPoint.BusinessIdentifier)// It's interconnection
                                {
                                    // Dictionary.Add throws if the same connection point is
                                    // recorded twice.
                                    pointBusinessIdentifierChanges.Add(connectionPoint, oppositeConnectedConnectionPoint.BusinessIdentifier);
                                }
                            }
                            break;// We have found our output we quit the foreach
                        }
                    }

                    if (!foundAtLeastOneEmptyPoint)// No empty connection point
                    {
                        // We try to resize the busbar
                        var heightBeforeResize = businessBusBarToArrange.Bounding.Width;
                        businessBusBarToArrange.Resize(new Size(), businessBusBarToArrange.Bounding, businessBusBarToArrange.Bounding + new Size(businessBusBarToArrange.IncreaseStep, 0));
                        // The width is compared before and after the resize. No change means the
                        // busbar has reached its limit.
                        if (heightBeforeResize == businessBusBarToArrange.Bounding.Width)
                        {
                            throw new ArgumentException("Can't grow the busbar width", "minOffset");
                        }
                    }
                }
            }

            if (parentBusinessResizeableComponent != null)// It's interconnection
            {
                // User in case of branch or inter-connection


                // Loop the connection point until we found one that is free to use or until a busbar resize is made
                bool foundAtLeastOneEmptyPoint = false;
                while (!foundAtLeastOneEmptyPoint)
                {
                    var orderedConnectionPoints = parentBusinessResizeableComponent.OutputConnectionPointSorted.Values;
                    foreach (var connectionPoint in orderedConnectionPoints)
                    {
                        // We iterate on the connection points (that are all output block in case of a BusBar component) until the point is free

                        // First we look if it's adjancet to the diagramNode
                        belowControlPointToUse = diagramNode.parentNode.rootComponentTopLeft + connectionPoint.TopLeft;
                        Size offsetBusBarDiagramNodeAndBranch = belowControlPointToUse - upControlPointToUse;

                        // A point counts only if it is not yet used and lies at least
                        // minOffset.Width to the right of the child's input. This is what keeps
                        // siblings from overlapping.
                        if (offsetBusBarDiagramNodeAndBranch.Width >= minOffset.Width && !diagramNode.parentNode.alreadyUsedConnectionPoint.Contains(connectionPoint))
                        {
                            foundAtLeastOneEmptyPoint = true;
                            diagramNode.parentNode.alreadyUsedConnectionPoint.Add(connectionPoint);
                            BusinessConnectionPoint oppositeConnectedConnectionPoint = diagramNode.parentLayout.SingleLineDiagramData.GetOppositeConnectedConnectionPoint(tempConnectionPoint);
                            if (oppositeConnectedConnectionPoint != null)// It's interconnection
                            {
                                if (connectionPoint.BusinessIdentifier != oppositeConnectedConnectionPoint.BusinessIdentifier)// It's interconnection
                                {
                                    pointBusinessIdentifierChanges.Add(connectionPoint, oppositeConnectedConnectionPoint.BusinessIdentifier);
                                }
                            }

                            break;// We have found our output we quit the foreach
                        }

                    }

                    if (!foundAtLeastOneEmptyPoint)// No empty connection point
                    {
                        // We try to resize the busbar
                        var heightBeforeResize = parentBusinessResizeableComponent.Bounding.Width;
                        parentBusinessResizeableComponent.Resize(new Size(), parentBusinessResizeableComponent.Bounding, parentBusinessResizeableComponent.Bounding + new Size(parentBusinessResizeableComponent.IncreaseStep, 0));
                        if (heightBeforeResize == parentBusinessResizeableComponent.Bounding.Width)
                        {
                            throw new ArgumentException("Can't grow the busbar width", "minOffset");
                        }
                    }
                }
            }
            else if (diagramNode.businessComponent.IsFake)
            {
                //Bottom point will be the left point plus the height of the business component
                belowControlPointToUse = diagramNode.parentNode.rootComponentTopLeft + new Size(diagramNode.parentNode.businessComponent.FirstOutput.TopLeft.X, diagramNode.parentNode.businessComponent.Bounding.Heigth);
            }
            else
            {
                //Bottom point will be the left point
                belowControlPointToUse = diagramNode.parentNode.rootComponentTopLeft + diagramNode.parentNode.businessComponent.FirstOutput.TopLeft;
            }
            return belowControlPointToUse - upControlPointToUse;
        }

        /// <summary>
        /// Calculate the offset to apply to by example the left element to performe the connection
        /// </summary>
        /// <returns>Return the offset</returns>
        private static Size computeInputToOuptutPointOffset(DiagramNode diagramNode, Size minOffset, Dictionary<BusinessConnectionPoint, Guid> pointBusinessIdentifierChanges)
        {
            BusinessResizeableComponent childBusinessResizeableComponent = null;
            DiagramNode childDiagramNode = null;
            if (diagramNode.isConnectedButNoChildToArrange)
            {
                childBusinessResizeableComponent = diagramNode.ConnectedButNoArrangedChild.businessComponent as BusinessResizeableComponent;
                childDiagramNode = diagramNode.ConnectedButNoArrangedChild;
            }
            else if (diagramNode.MostLeftChild != null && diagramNode.MostLeftChild.SortedChildren.Count > 0)
            {
                childBusinessResizeableComponent = diagramNode.MostLeftChild.SortedChildren[0].businessComponent as BusinessResizeableComponent;
                childDiagramNode = diagramNode.MostLeftChild.SortedChildren[0];
            }
            Point lowPointToUse = new Point(float.MinValue, float.MinValue);

            Point upPointToUse = diagramNode.rootComponentTopLeft + diagramNode.businessComponent.FirstOutput.TopLeft;


            if (childBusinessResizeableComponent != null) // We are in the case of a branch
            {
                // Get the most left child
                // For each point of the busbar we found the first free one

                bool foundAtLeastOneEmptyPoint = false;
                while (!foundAtLeastOneEmptyPoint)
                {
                    var orderedConnectionPoints = childBusinessResizeableComponent.InputConnectionPointSorted.Values;
                    foreach (var connectionPoint in orderedConnectionPoints)
                    {
                        // First we look if it's adjancet to the diagramNode
                        lowPointToUse = childDiagramNode.rootComponentTopLeft + connectionPoint.TopLeft;
                        Size offsetBusBarDiagramNodeAndBranch = lowPointToUse - upPointToUse;

                        // A point is reserved only when an opposite point exists. Otherwise the
                        // search still ends, but nothing is recorded, so the same point can be
                        // taken again.
                        if (offsetBusBarDiagramNodeAndBranch.Width >= minOffset.Width && !pointBusinessIdentifierChanges.ContainsKey(connectionPoint))
                        {
                            foundAtLeastOneEmptyPoint = true;
                            BusinessConnectionPoint oppositeConnectedConnectionPoint = diagramNode.parentLayout.SingleLineDiagramData.GetOppositeConnectedConnectionPoint(diagramNode.businessComponent.FirstOutput);
                            if (oppositeConnectedConnectionPoint != null)// It's interconnection
                            {
                                pointBusinessIdentifierChanges.Add(connectionPoint, oppositeConnectedConnectionPoint.BusinessIdentifier);
                            }
                            break;
                        }
                    }
                    if (!foundAtLeastOneEmptyPoint)// No empty connection point
                    {
                        // We try to resize the busbar
                        var heightBeforeResize = childBusinessResizeableComponent.Bounding.Width;
                        childBusinessResizeableComponent.Resize(new Size(), childBusinessResizeableComponent.Bounding, childBusinessResizeableComponent.Bounding + new Size(childBusinessResizeableComponent.IncreaseStep, 0));
                        if (heightBeforeResize == childBusinessResizeableComponent.Bounding.Width)
                        {
                            throw new ArgumentException("Can't grow the busbar width", "minOffset");
                        }
                    }
                }
            }
            else if (childDiagramNode == null)
            {
                // No child to connect to, the node keeps its position
                lowPointToUse = upPointToUse;
            }
            else if (diagramNode.businessComponent.IsFake)
            {
                //Bottom point will be the left point plus the height of the business component
                lowPointToUse = childDiagramNode.rootComponentTopLeft;
                if (diagramNode.SortedChildren.Count > 0)
                {
                    lowPointToUse = lowPointToUse + new Size(diagramNode.SortedChildren[0].businessComponent.FirstInput.TopLeft.X, diagramNode.SortedChildren[0].businessComponent.Bounding.Heigth);
                }
            }
            else
            {
                //Bottom point will be the left point
                lowPointToUse = childDiagramNode.rootComponentTopLeft;
                if (diagramNode.SortedChildren.Count > 0)
                {
                    lowPointToUse += diagramNode.SortedChildren[0].businessComponent.FirstInput.TopLeft;
                }
            }
            return lowPointToUse - upPointToUse;
        }

        /// <summary>
        /// Moves the node's top-left corner to the given point. With propagation, the same shift is
        /// applied to descendants, except for children flagged as connected without an arranged
        /// child, which keep their position.
        /// </summary>
        internal void MoveTo(Point point, bool propagateToChildren)
        {
            MoveTo(point.X, point.Y, propagateToChildren);
        }

        internal void MoveTo(float X, float Y, bool propagateToChildren)
        {
            // Computed before the assignment, so that the children get the change and not the
            // absolute position.
            Size offset = new Point(X, Y) - rootComponentTopLeft;
            rootComponentTopLeft = new Point(X, Y);

            if (propagateToChildren)
            {
                foreach (var child in SortedChildren)
                {
                    if (!child.isConnectedButNoChildToArrange)
                    {
                        child.MoveTo(child.rootComponentTopLeft.X + offset.Width, child.rootComponentTopLeft.Y + offset.Heigth, propagateToChildren);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the working position to the component by translating it by the difference.
        /// Calling it again with no move in between translates by zero.
        /// </summary>
        public void ApplyPosition()
        {
            businessComponent.Translate(rootComponentTopLeft.X - businessComponent.TopLeft.X, rootComponentTopLeft.Y - businessComponent.TopLeft.Y, false);
        }

        #region PRIVATE ATTRIBUTES
        private Collection<DiagramNode> sortedChildrenBuffer;
        #endregion
    }
}
