using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC
{

	/// <summary>
	/// Controller to handle the user inputs, registers the required tools
	/// and also ensures the required transformation with the user inputs.
	/// </summary>
	public class SRPController : DiagramController
	{
		private Tool previousTool;
        private MeasureString measureString;
        private bool isReadOnly;
		/// <summary>
		/// Initializes the SRPController
		/// </summary>
        /// <param name="measureString">Delegate of a function to measure a string using current values in the DesignerOptionsToolStripTestBox</param>
        public SRPController(MeasureString measureString)
		{
            this.measureString = measureString;

            // The collected fields are never read afterwards; the walk up the type chain only
            // enumerates non-public instance fields of each base class.
            List<FieldInfo> fields = new List<FieldInfo>();
            Type type = GetType();
            while (type != null)
            {
                fields.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic));
                type = type.BaseType;
            }

			isReadOnly = false;
		}

        /// <summary>
        /// Setting this pushes the flag to every registered tool implementing IReadOnlyTool, so
        /// tools registered after the set keep their own value until it is set again.
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;

                foreach (Tool tool in GetAllTools())
                {
                    IReadOnlyTool readonlyTool = tool as IReadOnlyTool;
                    if (readonlyTool != null)
                        readonlyTool.IsReadOnly = isReadOnly;
                }
            }
        }

        /// <summary>
        /// Gets the reference to the SRPModel
        /// </summary>
        public SRPModel SRPModel
        {
            get { return this.Model as SRPModel; }
        }

		/// <summary>
		/// Registers the tools for diagram model.
		/// </summary>
		protected override void RegisterStandardTools()
		{
			// Registers the SelectTool to perform the select operation for diagram control.
			this.RegisterTool(new Tools.SRPSelectTool(this));

            RegisterTool(new PanTool(this));
			RegisterTool(new Tools.SRPZoomTool(this));
		}

		/// <summary>
		/// On Mouse Down event to check for the Middle Key mouse Down and invoke pantool if required.
		/// </summary>
		/// <param name="evtArgs">Mouse Event Arguments.</param>
		public override void OnMouseDown(MouseEventArgs evtArgs)
		{
			// The base handler runs first, so whatever tool it activates for the press is what
			// gets remembered as the tool to return to after panning.
			base.OnMouseDown(evtArgs);
			// Whenever the middle mouse key is pressed, the pantool is activated
			// to provide the pan functionality
			if (evtArgs.Button == MouseButtons.Middle)
			{
				// Remembered here so OnMouseUp can restore it once the middle button is released.
				previousTool = this.ActiveTool;
				this.ActivateTool("PanTool");
				PanTool pTool = this.ActiveTool as PanTool;
				if (pTool != null)
				{
					// The pan tool is activated in the middle of the press, so it never saw the
					// mouse down itself; it is fed the event and forced into action so the drag
					// pans at once.
					pTool.ProcessMouseDown(evtArgs);
					pTool.InAction = true; 
				}
			}
		}

		/// <summary>
		/// OnDoubleclick event handler.
		/// </summary>
		/// <param name="evtArgs">Event Args.</param>
        public override void OnDoubleClick(EventArgs evtArgs)
        {

            // Stays true when no node implements IDoubleClickThrough, so the base double-click
            // handling then runs as usual.
            bool continueDoubleClick = true;
            
            // This works on the assumption that there will be no other double
            // clickable objects besides circuits that will be affected by the double click.
            NodeCollection nodes = this.GetAllNodesAtPoint(this.Model, this.MouseLocation);
            // Nodes are visited in click-through priority order, and the first node returning
            // false stops both the loop and the base handler.
            var orderedNodes = OrderedZorderNode(nodes);
            foreach (Node node in orderedNodes)
            {
                IDoubleClickThrough doubleClickNode = node as IDoubleClickThrough;
                if (doubleClickNode != null)
                {
                    continueDoubleClick = doubleClickNode.RaiseMouseDoubleClick();
                    if (continueDoubleClick == false)
                    {
                        break;
                    }
                }
            }
            if (continueDoubleClick)
            {
                base.OnDoubleClick(evtArgs);
            }
        }

        /// <summary>
		/// On Mouse Up event to ensure the proper deactivation of the pantool
		/// which got activated by moving to middle key mouse down.
		/// </summary>
		/// <param name="evtArgs">Mouse Event Arguments.</param>
		public override void OnMouseUp(MouseEventArgs evtArgs)
		{
            if (evtArgs.Button == MouseButtons.Middle)
            {
                // Only ends a pan that is actually running; a middle release while another tool is
                // active is ignored.
                if (this.ActiveTool != null && (this.ActiveTool.GetType() == typeof(PanTool) || this.ActiveTool.GetType().IsSubclassOf(typeof(PanTool))))
                {
                    this.ActiveTool.ProcessMouseUp(evtArgs);
                    // A remembered pan tool is never reactivated, so the editor cannot stay stuck
                    // in panning; SelectTool is used instead, and also when nothing was
                    // remembered.
                    if (previousTool != null && previousTool.GetType() != typeof(PanTool) && !(previousTool.GetType().IsSubclassOf(typeof(PanTool))))
                    {
                        this.ActivateTool(previousTool);
                        previousTool = null;
                    }
                    else
                    {
                        this.ActivateTool("SelectTool");
                    }
                }
            }
            else if (evtArgs.Button == MouseButtons.Left)
            {
                JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.SRPMoveTool moveTool = this.ActiveTool as JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools.SRPMoveTool;
                bool performOnMouseUp = true;
                // Only a press that did not move anything counts as a click on a click-through
                // node; a drag goes straight to the base handler.
                if (moveTool != null && !moveTool.Moved)
                {
                    NodeCollection nodes = this.GetAllNodesAtPoint(this.Model, this.MouseLocation);
                    var orderedNodes = OrderedZorderNode(nodes);
                    foreach (Node node in orderedNodes)
                    {
                        IClickThrough clickNode = node as IClickThrough;
                        // Parent is cast with "as", so a parent that is not an SRPGroupBase gives
                        // null here.
                        if (!isReadOnly && clickNode != null && node.Parent != null && (node.Parent as SRPGroupBase).Visible)
                        {
                            ClickThroughState clickState = clickNode.MouseClickOccured();
                            if (clickState == ClickThroughState.Edit)
                            {
                                // An Edit or Changed result consumes the click: base.OnMouseUp is
                                // skipped and SelectTool is reactivated.
                                this.TextEditor.BeginEdit(node, true);
                                performOnMouseUp = false;
                                break;
                            }
                            else if (clickState == ClickThroughState.Changed)
                            {
                                performOnMouseUp = false;
                                break;
                            }
                        }
                    }
                }
                if (performOnMouseUp)
                {
                    base.OnMouseUp(evtArgs);
                }
                else
                {
                    this.ActivateTool("SelectTool");
                }
            }
		}

        /// <summary>
        /// Returns SizeF.Empty when no measuring delegate was supplied to the constructor.
        /// </summary>
        public SizeF MeasureString(string textToMeasure, Font font)
        {
            if (measureString != null)
            {
                return measureString.Invoke(textToMeasure, font);
            }
            return SizeF.Empty;
        }

        /// <summary>
        /// Builds priority order: nodes in the Clickable click-through state first, then action
        /// bars, then the rest, each in the incoming order. The clicks collection is always empty,
        /// so it adds nothing.
        /// </summary>
        public static NodeCollection OrderedZorderNode(NodeCollection nodes)
        {
            NodeCollection clicks = new NodeCollection();
            NodeCollection squirrels = new NodeCollection();
            NodeCollection actionBars = new NodeCollection();
            NodeCollection normal = new NodeCollection();

            foreach (Node node in nodes)
            {
                IClickThrough clickNode = node as IClickThrough;
                if (clickNode != null && clickNode.CurrentState == ClickThroughState.Clickable)
                {
                    squirrels.Add(node);
                }
                else if (node is SRPActionBar)
                {
                    actionBars.Add(node);
                }
                else
                {
                    normal.Add(node);
                }
            }
            NodeCollection ordered = new NodeCollection();
            ordered.AddRange(squirrels);
            ordered.AddRange(actionBars);
            ordered.AddRange(clicks);
            ordered.AddRange(normal);
            return ordered;
        }

        internal void UpdatePrintableBoundsModelContent()
        {
            RectangleF bounds = RectangleF.Empty;
            RectangleF printableBounds = RectangleF.Empty;
            foreach (Node node in Model.Nodes)
            {
                SRPCircuit circuit = node as SRPCircuit;
                // Circuits still being inserted are left out, so a circuit being placed does not
                // grow the print area.
                if (circuit == null || !circuit.Inserting)
                {
                    bounds = ((IUnitIndependent)node).GetBoundingRectangle(Model.MeasurementUnits, false);
                    // Example: a node at (100, 20) sized 200x50 becomes (50, 10) sized 340x60,
                    // padding 50 left, 90 right and 10 top.
                    bounds.X -= 50;
                    bounds.Width += 140;
                    bounds.Y -= 10;
                    bounds.Height += 10;

                    // The first box taken becomes the start, so the empty rectangle at the origin
                    // never widens the union.
                    if (printableBounds == RectangleF.Empty)
                    {
                        printableBounds = bounds;
                    }
                    else
                    {
                        printableBounds = RectangleF.Union(printableBounds, bounds);
                    }
                }
            }
            SRPModel.PrintableBounds = printableBounds;
        }

        internal void UpdateModelSizeToModelContent()
        {
            // Reads private fields two levels up the type chain; if either is missing the resize
            // is skipped entirely.
            FieldInfo lastOriginOffsetField = GetType().BaseType.BaseType.GetField("m_szOriginOffset", BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo sizeToContentUpdatingField = GetType().BaseType.BaseType.GetField("m_bSizeToContentUpdating", BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
            if (lastOriginOffsetField == null || sizeToContentUpdatingField == null)
            {
                return;
            }
            //Begin HACK
            SizeF lastOriginOffset = (SizeF)lastOriginOffsetField.GetValue(this);
            //End HACK
            NodeCollection nodes = this.Model.Nodes;
            RectangleF nodeBoundary;
            // The union starts at the previous origin offset with no size, so that point always
            // lies within the final boundary.
            RectangleF boundary = new RectangleF(lastOriginOffset.ToPointF(), SizeF.Empty);
            RectangleF visibleModelBounds = new RectangleF(View.Origin, this.Model.DocumentSize.GetSize(this.Model.MeasurementUnits));

            foreach (Node node in nodes)
            {
                nodeBoundary = ((IUnitIndependent)node).GetBoundingRectangle(this.Model.MeasurementUnits, false);
                // Example: a node at x=100 wide 200 counts as x=60 wide 350, padding 40 left and
                // 110 right.
                nodeBoundary.X -= 40;
                nodeBoundary.Width += 150;
                boundary = RectangleF.Union(boundary, nodeBoundary); 
            }

            //Begin HACK
            lastOriginOffset.Width -= boundary.X;
            // The origin offset is shifted by the content's top-left, so content moved to the
            // origin keeps the same offset in view coordinates.
            lastOriginOffset.Height -= boundary.Y;
            lastOriginOffsetField.SetValue(this, lastOriginOffset);
            //End HACK

            SizeF minimumSize = this.Model.MinimumSize;
            // The document never shrinks below the content size or the model's minimum plus the
            // offset, and the margins are added after the maximum.
            minimumSize.Width = Math.Max(boundary.Width, minimumSize.Width+lastOriginOffset.Width);
            minimumSize.Height = Math.Max(boundary.Height, minimumSize.Height+lastOriginOffset.Height);
            minimumSize.Width += this.Model.RightMargin;
            minimumSize.Height += this.Model.BottomMargin;

            // Only updates when the content does not start at the origin or the document size must
            // change, which avoids needless redraws.
            if (!boundary.Location.IsEmpty || minimumSize != visibleModelBounds.Size)
            {
                //Begin HACK
                sizeToContentUpdatingField.SetValue(this, true);
                // The private updating flag is set around the batch update, then cleared after
                // EndUpdate.
                this.Model.BeginUpdate();

                PointF ptOrigin = new PointF(visibleModelBounds.X - boundary.X, visibleModelBounds.Y - boundary.Y);
                // All nodes move by the negated boundary corner, so the content's top-left lands
                // at the origin, and the view origin shifts the same amount to keep the picture
                // still.
                TranslateAllSrpCircuits(new SizeF(-boundary.X, -boundary.Y));

                this.Model.DocumentSize.SetSize(minimumSize.Width, minimumSize.Height, this.Model.MeasurementUnits);
                View.Origin = ptOrigin;
                this.Model.EndUpdate();

                //Begin Hack
                sizeToContentUpdatingField.SetValue(this, false);
                // Inflate by 5 to make sure connectors don't get cut off
                // They will never be the limiting factor because the anchors are contained 
                // within the nodes
                visibleModelBounds.Inflate(5, 5);
                // Refreshes the old visible area, grown by 5 on each side, so the previous
                // rendering is cleared.
                UpdateInfo.UpdateRefreshRect(Geometry.ConvertRectangle(visibleModelBounds));
            }
        }

        /// <summary>
        /// Translates all nodes the requested offset
        /// </summary>
        private void TranslateAllSrpCircuits(SizeF offset)
        {
            Tools.SRPMoveTool.SendNodeMoving(this, offset, false, SRPModel.Nodes);
        }

    }//END CLASS DEFINITION SRPController
}
