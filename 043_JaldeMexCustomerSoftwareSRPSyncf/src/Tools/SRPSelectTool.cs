namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC;
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// A tool specialized for selecting nodes in the <see cref="SRPController"/>.
    /// </summary>
    public class SRPSelectTool : SelectTool, IReadOnlyTool
    {
        /// <summary>
        /// The node being hit.
        /// </summary>
        private Node m_nodeHit = null;

        /// <summary>
        /// The Tsh box position being hit.
        /// </summary>
        private BoxPosition m_boxPositionHit = BoxPosition.All;

        /// <summary>
        /// Check whether is read only or not.
        /// </summary>
        private bool isReadOnly;

        /// <summary>
        /// Flag used to know if we need to show resize help tooltip.
        /// </summary>
        private bool showResizeHelpTooltip;

        /// <summary>
        /// Occurs when [selecting node].
        /// </summary>
        private static EventHandler<SelectingEventArgs> selectingNode;

        /// <summary>
        /// Occurs when [tool tip show].
        /// </summary>
        private static EventHandler<ToolTipToolEventArgs> toolTipShow;

        /// <summary>
        /// Occurs when [tool tip hide].
        /// </summary>
        private static EventHandler<EventArgs> toolTipHide;

        /// <summary>
        /// Occurs when [selecting node].
        /// </summary>
        public static event EventHandler<SelectingEventArgs> SelectingNode
        {
            // The handlers are static and shared by every tool instance; the synchronized
            // accessors lock on the type, so subscribing from several threads cannot lose a
            // handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                selectingNode += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                selectingNode -= value;
            }
        }

        /// <summary>
        /// Occurs when [tool tip show].
        /// </summary>
        public static event EventHandler<ToolTipToolEventArgs> ToolTipShow
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                toolTipShow += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                toolTipShow -= value;
            }
        }

        /// <summary>
        /// Occurs when [tool tip hide].
        /// </summary>
        public static event EventHandler<EventArgs> ToolTipHide
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                toolTipHide += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                toolTipHide -= value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPSelectTool"/> class.
        /// </summary>
        /// <param name="controller">The controller the tool is dealing with.</param>
        public SRPSelectTool(SRPController controller)
            : base(controller)
        {
            this.isReadOnly = false;
        }

        /// <summary>
        /// Activates the tool; invoked by the controller when activating the tool.
        /// </summary>
        public override void ActivateTool()
        {
            base.ActivateTool();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            get
            {
                return this.isReadOnly;
            }

            set
            {
                this.isReadOnly = value;
            }
        }

        /// <summary>
        /// Will returns the move tool to be activated, at the state where mouse was pressed but not moved yet.
        /// </summary>
        /// <param name="evtArgs">System state from the mouse event caught by the controller.</param>
        /// <returns>A move tool to handle subsequent moving.</returns>
        protected override Tool PerformMove(MouseEventArgs evtArgs)
        {
            // The good node to move
            Node nodeRight = null;

            Node nodeToAdd = null;

            // Get the nodes of the tree runtime
            NodeCollection nodeCurrentHitTesting = new NodeCollection(this.Controller.SelectionList, false);

            // Find the real node we click on
            // Get only component in selection list ( if component 1 of circuit X is hidden )
            NodeCollection nodeComponentValidHitTesting = new NodeCollection();

            // The node near the pointer
            NodeCollection nodeHitTesting = new NodeCollection();

            // The tmp list contains Circuit and Component nodes of ChildNode of Group-Model
            NodeCollection nodeTmp = new NodeCollection();

            // All node under the pointer
            NodeCollection nodesAtPoint = this.Controller.GetAllNodesAtPoint(this.Controller.Model, this.Controller.MouseLocation, true);

            // The order from here decides which circuit, component, action bar or annotation wins,
            // because the loop below stops at the first action bar or annotation it handles.
            nodesAtPoint = SRPController.OrderedZorderNode(nodesAtPoint);

            foreach (Node node in nodesAtPoint)
            {
                if (node is SRPCircuit || node is SRPComponent)
                {
                    nodeTmp.Add(node);
                }

                SRPActionBar actionBar = node as SRPActionBar;
                if (actionBar != null)
                {
                    // An action bar or annotation takes priority over any circuit or component
                    // already collected, so the earlier candidates are dropped.
                    nodeTmp.Clear();

                    SRPComponent component = actionBar.Parent as SRPComponent;
                    if (component == null)
                    {
                        // An action bar without a component parent is skipped and the scan goes on
                        // with the next node.
                        continue;
                    }

                    nodeRight = component;
                    break;
                }

                SRPAnnotation annotation = node as SRPAnnotation;
                if (annotation != null)
                {
                    nodeTmp.Clear();

                    SRPComponent parentComponent = annotation.Parent as SRPComponent;
                    if (parentComponent != null)
                    {
                        nodeRight = parentComponent;
                        break;
                    }

                    SRPCircuit parentCircuit = annotation.Parent as SRPCircuit;
                    if (parentCircuit != null)
                    {
                        nodeRight = parentCircuit;
                        break;
                    }
                }
            }

            // Kind of wizard
            if (nodeRight == null)
            {
                // Add component(s) under the mouse position
                foreach (Node node in nodeCurrentHitTesting)
                {
                    // The mouse location is converted into the parent's local space because
                    // ContainsPoint tests in that space; a node with no Node parent is passed as
                    // null.
                    PointF tmpPoint = this.GetLocalPoint(node.Parent as Node, this.Controller.MouseLocation);
                    if (node.ContainsPoint(tmpPoint))
                    {
                        nodeComponentValidHitTesting.Add(node);
                    }
                }

                // With no selected node under the pointer and Control not held, the whole
                // selection is queued for removal below.
                if (nodeComponentValidHitTesting.Count == 0 && Control.ModifierKeys != Keys.Control)
                {
                    // Normal state when there is nothing to drop
                    nodeHitTesting.AddRange(nodeCurrentHitTesting);
                }

                if (nodeTmp.Count > 0)
                {
                    // * Cicuit can be like the ChildNode of Model, in this case we continue
                    // * If we have selected something
                    if (nodeCurrentHitTesting.Count == nodeHitTesting.Count || Control.ModifierKeys == Keys.Control)
                    {
                        // Test available for this file
                        Node testNode = nodeTmp.First;

                        // With a single selected component whose circuit was hit, a sibling in
                        // that circuit is preferred over the topmost hit node.
                        if (nodeCurrentHitTesting.Count == 1)
                        {
                            SRPComponent firstComponentSelected = nodeCurrentHitTesting.First as SRPComponent;

                            if (firstComponentSelected != null)
                            {
                                if (nodeTmp.Contains(firstComponentSelected.Parent as SRPCircuit))
                                {
                                    for (int i = 0; i < nodeTmp.Count; i++)
                                    {
                                        if (firstComponentSelected.Parent == nodeTmp[i].Parent)
                                        {
                                            testNode = nodeTmp[i];
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // A node that is already selected is not re-added, so the current
                        // selection is kept for the drag.
                        if (!nodeCurrentHitTesting.Contains(testNode))
                        {
                            // And we get the first node, the last drawn
                            nodeRight = testNode;

                            if (nodeHitTesting.Contains(nodeRight))
                            {
                                nodeHitTesting.Remove(nodeRight);
                            }
                            else
                            {
                                // Add the one to the rest of list
                                nodeToAdd = nodeRight;
                            }
                        }
                    }
                }

                // Remove the children node not top nested child
                if (nodeHitTesting.Count > 0)
                {
                    // Removing nodeHitTesting here empties the old selection when the click landed
                    // outside it, before the new node is added.
                    nodeCurrentHitTesting.Remove(nodeHitTesting);
                }

                // Add the node if needed
                if (nodeToAdd != null)
                {
                    nodeCurrentHitTesting.Add(nodeToAdd);
                }
            }
            else
            {
                // Clear Nodes From SelectionList that makes sub drag-drops
                nodeCurrentHitTesting.Clear();

                // Add the best node to be moved
                nodeCurrentHitTesting.Add(nodeRight);
            }

            // Listeners receive the nodes judged to be moved, even though the move tool below is
            // given only nodeRight.
            if (selectingNode != null)
            {
                // Raise the selecting event.
                SelectingEventArgs selectingEventArgs = new SelectingEventArgs();
                foreach (Node node in nodeCurrentHitTesting)
                {
                    selectingEventArgs.AddNode(node);
                }

                selectingNode(this, selectingEventArgs);
            }

            NodeCollection backup = new NodeCollection();

            if (nodeRight != null)
            {
                backup.Add(nodeRight);
            }

            // The move tool gets a list holding only nodeRight, or an empty one when no node was
            // chosen, plus the read-only flag so a drag can be refused.
            SRPMoveTool newMoveTool = SRPMoveTool.CreateSRPMoveTool(this.SRPController, this, backup, MovingTypes.Normal, this.isReadOnly);

            // The mouse-down is replayed so the new tool starts in the pressed-but-not-moved
            // state.
            newMoveTool.ProcessMouseDown(evtArgs);

            return newMoveTool;
        }

        /// <summary>
        /// Checks whether this tool can be activated to create a MoveTool or not.
        /// </summary>
        /// <param name="ptMouseLocation">The current mouse position</param>
        /// <returns>True if tool is created, false otherwise.</returns>
        protected override bool CanActivateMoveTool(PointF ptMouseLocation)
        {
            bool result = false;

            //// Get all the nodes at the mouse position
            NodeCollection nodesHit = this.Controller.GetAllNodesAtPoint(this.Controller.Model, ptMouseLocation, true);

            //// Order by most top Circuit > Component > ...
            NodeCollection nodesHitReorder = SRPController.OrderedZorderNode(nodesHit);

            // Initialize
            this.m_nodeHit = null;

            foreach (Node node in nodesHitReorder)
            {
                // Hidden nodes are passed over, so the topmost visible node in z-order decides the
                // cursor.
                if (node.Visible)
                {
                    this.m_nodeHit = node;
                    break;
                }
            }

            if (this.m_nodeHit != null && EditStyle.CanSelect(this.m_nodeHit))
            {
                result = true;
                this.ToolToActivate = SingleActionTools.MoveTool;

                IClickThrough clickThroughElement = this.m_nodeHit as IClickThrough;

                // A clickable click-through element and read-only mode both show the hand cursor
                // instead of the move cursor.
                if (clickThroughElement != null && clickThroughElement.CurrentState == ClickThroughState.Clickable)
                {
                    this.CurrentCursor = Cursors.Hand;
                }
                else if (this.isReadOnly)
                {
                    this.CurrentCursor = Cursors.Hand;
                }
                else
                {
                    this.CurrentCursor = Cursors.SizeAll;
                }
            }
            else
            {
                this.ToolToActivate = SingleActionTools.None;
                this.CurrentCursor = this.ToolCursor;
            }

            // We handle the tooltip here for the following reason :
            // - we show tooltip only when we move but not really (only when the mouse is over something)
            // - we don't want to work with movetool or same one for displaying tooltip
            IToolTipOwner toolTipOwner = null;
            // The tooltip comes from the first tooltip owner in z-order, even when it is not the
            // node chosen for moving.
            foreach (Node node in nodesHitReorder)
            {
                toolTipOwner = node as IToolTipOwner;
                if (toolTipOwner != null)
                {
                    break;
                }
            }

            // Every branch that finds nothing to show raises the hide event, so a tooltip never
            // lingers after the pointer leaves its owner.
            if (toolTipOwner != null)
            {
                if (toolTipOwner.ShowToolTip)
                {
                    if (toolTipShow != null)
                    {
                        toolTipShow(this, new ToolTipToolEventArgs(toolTipOwner.ToolTipText));
                    }
                }
                else if (toolTipHide != null)
                {
                    toolTipHide(this, EventArgs.Empty);
                }
            }
            else if (toolTipHide != null)
            {
                toolTipHide(this, EventArgs.Empty);
            }

            return result;
        }

        /// <summary>
        /// Checks whether this tool can be activated to create a ResizeTool or not.
        /// </summary>
        /// <param name="ptCurrent">The current mouse position</param>
        /// <returns>True if tool is created, false otherwise.</returns>
        protected override bool CanActivateResizeTool(PointF ptCurrent)
        {
            // if the diagram is read-only we don't activate resize tool
            if (this.isReadOnly)
            {
                return false;
            }

            // We have to set the scaling factor for the tsh box hit testing
            HandlesHitTesting.ScaleFactor = this.Controller.Viewer.Magnification / 100f;

            this.m_nodeHit = HandlesHitTesting.GetResizeHandleAtPoint(this.GetSelectionList(), ptCurrent, ref this.m_boxPositionHit);

            // Only resizeable circuits, resizeable components and their subclasses may start a
            // resize.
            if (this.m_nodeHit != null && (this.m_nodeHit.GetType() == typeof(SRPResizeableCircuit) || this.m_nodeHit.GetType().IsSubclassOf(typeof(SRPResizeableCircuit)) || this.m_nodeHit.GetType() == typeof(SRPResizeableComponent) || this.m_nodeHit.GetType().IsSubclassOf(typeof(SRPResizeableComponent))))
            {
                this.ToolToActivate = SingleActionTools.ResizeTool;

                // We force the resizing on X only
                switch (this.m_boxPositionHit)
                {
                    case BoxPosition.UpperLeft:
                    case BoxPosition.LowerLeft:
                        this.m_boxPositionHit = BoxPosition.MiddleLeft;
                        break;
                    case BoxPosition.UpperRight:
                    case BoxPosition.LowerRight:
                        this.m_boxPositionHit = BoxPosition.MiddleRight;
                        break;
                    default:
                        break;
                }

                // Only display specific cursor for X resizement
                // We also display a tooltip
                if (this.m_boxPositionHit == BoxPosition.MiddleRight || this.m_boxPositionHit == BoxPosition.MiddleLeft)
                {
                    this.CurrentCursor = UITool.GetCursor(this.m_boxPositionHit, this.m_nodeHit);

                    if (toolTipShow != null)
                    {
                        toolTipShow(this, new ToolTipToolEventArgs(ToolsResources.ResizeTool_ToolTipHelp));
                    }

                    // The flag records that the help tooltip is on screen, so the else branch
                    // hides it just once.
                    this.showResizeHelpTooltip = true;
                }
            }

            // Hide resize help tooltip if needed
            else
            {
                if (this.showResizeHelpTooltip)
                {
                    this.showResizeHelpTooltip = false;
                    if (toolTipHide != null)
                    {
                        toolTipHide(this, new EventArgs());
                    }
                }

                this.ToolToActivate = SingleActionTools.None;
                this.CurrentCursor = this.ToolCursor;

                // Triggers tool invalidation process
                this.WorkRectPrev = this.WorkRect;

                this.WorkRect = Geometry.ConvertRectangle(this.GetFrameRectangle(false));
            }

            // This is true for any node under a handle, even one that is not resizeable, while
            // ToolToActivate stays None.
            return this.m_nodeHit != null;
        }

        /// <summary>
        /// Will return the resize and resturns the resize tool to be activated, at the state where mouse was pressed but not moved yet.
        /// </summary>
        /// <param name="evtArgs">System state from the mouse event caught by the controller.</param>
        /// <returns>A move tool to handle subsequent moving.</returns>
        protected override Tool PerformResize(MouseEventArgs evtArgs)
        {
            // This relies on the node and handle position left by CanActivateResizeTool for the
            // same pointer position.
            SRPResizeTool rTool = new SRPResizeTool(this.SRPController, this.m_nodeHit, this.m_boxPositionHit, this);

            // Init BeforeMove
            rTool.ProcessMouseDown(evtArgs);

            return rTool;
        }

        /// <summary>
        /// Gets the SRP controller.
        /// </summary>
        /// <value>The SRP controller.</value>
        private SRPController SRPController
        {
            get
            {
                return this.Controller as SRPController;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show resize help tooltip].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show resize help tooltip]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowResizeHelpTooltip
        {
            get
            {
                return this.showResizeHelpTooltip;
            }
        }

        /// <summary>
        /// Mouse down proccess.
        /// </summary>
        /// <param name="evtArgs">Mouse event.</param>
        /// <returns>Tool about mouse down.</returns>
        public override Tool ProcessMouseDown(MouseEventArgs evtArgs)
        {
            // With an empty model the click is swallowed and this tool stays active.
            if (this.Controller.Model.ChildCount > 0)
            {
                return base.ProcessMouseDown(evtArgs);
            }

            return this;
        }

        /// <summary>
        /// Mouse up proccess.
        /// </summary>
        /// <param name="evtArgs">Mouse event.</param>
        /// <returns>Tool about mouse up.</returns>
        public override Tool ProcessMouseUp(MouseEventArgs evtArgs)
        {
            bool inActionBackup = this.InAction;

            // InAction is cleared during the base call so the base class does not update the
            // selection itself; the state is then restored for the code below.
            this.InAction = false;

            Tool tool = base.ProcessMouseUp(evtArgs);

            this.InAction = inActionBackup;

            if (this.InAction)
            {
                // We transform the rectangle to the model coordinates in order to
                // know which nodes are selected
                RectangleF rect = this.GetFrameRectangle(false);
                rect = this.Controller.ConvertToModelCoordinates(rect);
                this.UpdateSelection(rect);

                // An empty rectangle means a plain click, so nothing needs repainting.
                if (rect.Width != 0 || rect.Height != 0)
                {
                    this.Controller.UpdateInfo.UpdateRefreshRect(this.WorkRect);
                }

                this.WorkRect = System.Drawing.Rectangle.Empty;
                this.InAction = false;
            }

            return tool;
        }

        /// <summary>
        /// Check whether the control point move tool can be activated or not.
        /// </summary>
        /// <param name="ptCurrent">Mouse location.</param>
        /// <returns>Whether the control point move tool can be activated or not.</returns>
        protected override bool CanActivateControlPointMoveTools(PointF ptCurrent)
        {
            // Control-point, end-point, segment, pin, rotate and vertex tools are never offered by
            // this tool.
            return false;
        }

        /// <summary>
        /// Whether the end point can be activated or not.
        /// </summary>
        /// <param name="ptCurrent">Mouse location.</param>
        /// <returns>Can activate end point or not.</returns>
        protected override bool CanActivateEndPointMoveTools(PointF ptCurrent)
        {
            return false;
        }

        /// <summary>
        /// Check whether the line segment can be activated or not.
        /// </summary>
        /// <param name="nodeHit">Node hit which path node will be.</param>
        /// <param name="ptLocation">Location of mouse.</param>
        /// <returns>Can activate line segment or not.</returns>
        protected override bool CanActivateLineSegmentTool(PathNode nodeHit, PointF ptLocation)
        {
            return false;
        }

        /// <summary>
        /// Whether the pin move can be activated or not.
        /// </summary>
        /// <param name="ptCurrent">Mouse location.</param>
        /// <returns>Can activate pin move or not.</returns>
        protected override bool CanActivatePinMoveTool(PointF ptCurrent)
        {
            return false;
        }

        /// <summary>
        /// Whether the rotate can be activated or not.
        /// </summary>
        /// <param name="ptCurrent">Mouse location.</param>
        /// <returns>can activate rotate or not.</returns>
        protected override bool CanActivateRotateTool(PointF ptCurrent)
        {
            return false;
        }

        /// <summary>
        /// Check whether the tool can be activated or not.
        /// </summary>
        /// <param name="ptCurrent">Mouse location.</param>
        /// <returns>Whether the tool can be activated or not.</returns>
        protected override bool CanActivateSegmentRelatingTools(PointF ptCurrent)
        {
            return false;
        }

        /// <summary>
        /// Whether the vertex node can be deleted or not.
        /// </summary>
        /// <param name="nodeHit">Node which is hit.</param>
        /// <returns>Whether the vertex node can be deleted or not.</returns>
        protected override bool CanActivateVertexDeleteCommand(PathNode nodeHit)
        {
            return false;
        }

        /// <summary>
        /// Check whether Vertex can be inserted or not.
        /// </summary>
        /// <param name="nodeHit">path node hit.</param>
        /// <param name="ptTesting">point that need to be checked.</param>
        /// <returns>Whether Vertex can be inserted or not.</returns>
        protected override bool CanActivateVertexInsertCommand(PathNode nodeHit, PointF ptTesting)
        {
            return false;
        }

        /// <summary>
        /// Whether the vertex move can be activated or not.
        /// </summary>
        /// <param name="nodeHit">Path node hit.</param>
        /// <returns>Can activate vertex move tool or not.</returns>
        protected override bool CanActivateVertexMoveTool(PathNode nodeHit)
        {
            return false;
        }

        /// <summary>
        /// Whether the vertex can be activated or not.
        /// </summary>
        /// <param name="ptCurrent">Mouse location.</param>
        /// <returns>Can activate vertex relating tool or not.</returns>
        protected override bool CanActivateVertexRelatingTools(PointF ptCurrent)
        {
            return false;
        }

        /// <summary>
        /// Update selection with rectangle.
        /// </summary>
        /// <param name="rectSelection">Rectangle selection.</param>
        private void UpdateSelection(RectangleF rectSelection)
        {
            NodeCollection nodeCollection = new NodeCollection(this.Controller.SelectionList, false);

            NodeCollection nodesToSelect = new NodeCollection();

            NodeCollection intermediateNodes = new NodeCollection();

            NodeCollection nodesLookedUp = this.Controller.Model.Nodes;

            NodeCollection nodesHit;

            if (this.SelectMode == SelectMode.Intersect)
            {
                nodesHit = HandlesHitTesting.GetNodesIntersecting(nodesLookedUp, rectSelection);
            }
            else
            {
                nodesHit = HandlesHitTesting.GetNodesContainedBy(nodesLookedUp, rectSelection);
            }

            // Hidden or non-selectable nodes are dropped before the selection is recomputed.
            ExcludeNonSelectableNodes(nodesHit);

            // Without Control the old selection is replaced; with Control it is kept and hit nodes
            // that were already selected are toggled off.
            if (Control.ModifierKeys != Keys.Control)
            {
                intermediateNodes.AddRange(nodeCollection);
            }

            foreach (Node node in nodesHit)
            {
                if (!nodeCollection.Contains(node))
                {
                    nodesToSelect.Add(node);
                }
                else
                {
                    intermediateNodes.Remove(node);
                }
            }

            // The computed selection is only reported through the event; it is never written back
            // to the controller.
            nodeCollection.Remove(intermediateNodes);
            nodeCollection.AddRange(nodesToSelect);

            if (selectingNode != null)
            {
                // Raise the selecting event.
                SelectingEventArgs selectingEventArgs = new SelectingEventArgs();
                foreach (Node node in nodeCollection)
                {
                    selectingEventArgs.AddNode(node);
                }

                selectingNode(this, selectingEventArgs);
            }
        }

        /// <summary>
        /// Excludes the non selectable nodes.
        /// </summary>
        /// <param name="nodesHit">The nodes hit.</param>
        private static void ExcludeNonSelectableNodes(NodeCollection nodesHit)
        {
            NodeCollection toRemove = new NodeCollection();

            foreach (Node nodeHit in nodesHit)
            {
                // A node is dropped if it fails either test.
                if (!EditStyle.CanSelect(nodeHit) || !nodeHit.Visible)
                {
                    toRemove.Add(nodeHit);
                }
            }

            // Removal happens in a second pass because the collection cannot change while it is
            // enumerated.
            foreach (Node node in toRemove)
            {
                nodesHit.Remove(node);
            }
        }
    }
}
