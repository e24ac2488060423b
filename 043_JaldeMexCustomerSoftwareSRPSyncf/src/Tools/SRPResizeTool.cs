using Syncfusion.Windows.Forms.Diagram;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    /// <summary>
    /// Drag-resize tool for SRP components. It keeps a cloned helper node as a live preview and
    /// never edits the real node itself. The final change is reported through ResizingNode inside a
    /// single undoable atomic action.
    /// </summary>
    public class SRPResizeTool : Tool
    {
        private Hashtable m_hashCtrl;

        private float m_fSizeFactor;

        private SizeF m_szMouseOffset;

        private SizeF m_szOriginalResize;

        private PointF m_ptPrevious;

        private Node m_nodeRenderingHelper;

        private Node m_nodeResizing;

        private BoxPosition m_handleHit;

        /// <summary>
        /// Static event, so every tool instance reports to the same subscribers. Handlers receive
        /// the pin change in pixels and the old and new sizes, and they are expected to apply the
        /// change.
        /// </summary>
        public static event EventHandler<ResizingEventArgs> ResizingNode;

        public SRPResizeTool(MVC.SRPController controller, Node nodeResizing, BoxPosition handleHit, Tool toolPrevious) : base(controller, Syncfusion.Windows.Forms.Diagram.Resources.Strings.Toolnames.Get("ResizeTool"))
        {
            if (nodeResizing == null)
            {
                throw new ArgumentNullException("nodeResizing");
            }
            if (handleHit == BoxPosition.Rotation)
            {
                throw new ArgumentOutOfRangeException("handleHit");
            }
            m_toolPreceding = toolPrevious;
            var srpResizeableComponent = nodeResizing as SRPResizeableComponent;
            if (srpResizeableComponent == null)
            {
                var srpResizeableCircuit = nodeResizing as SRPResizeableCircuit;
                if (srpResizeableCircuit != null)
                {
                    srpResizeableComponent = srpResizeableCircuit.ResizeableComponent;
                }
            }
            // All three handles on a side collapse to that side, so only horizontal resizing is
            // carried out for components.
            switch (handleHit)
            {
                case BoxPosition.TopRight:
                case BoxPosition.Right:
                case BoxPosition.BottomRight:
                    handleHit = BoxPosition.Right;
                    break;
                case BoxPosition.BottomLeft:
                case BoxPosition.Left:
                case BoxPosition.TopLeft:
                    handleHit = BoxPosition.Left;
                    break;
            }
            // Only resizeable components (or circuits that wrap one) dragged by a side start in
            // action. Any other node leaves InAction false, and UpdateHelperNode and Draw then do
            // nothing.
            if (srpResizeableComponent != null && (handleHit == BoxPosition.Left || handleHit == BoxPosition.Right))
            {
                // For a circuit, the wrapped component is resized, not the circuit itself.
                m_nodeResizing = srpResizeableComponent;
                InAction = true;
                m_handleHit = handleHit;
                // Width-to-height ratio used to keep aspect ratio. A zero height gives an infinite
                // or NaN factor, because float division does not throw.
                m_fSizeFactor = m_nodeResizing.Size.Width / m_nodeResizing.Size.Height;
                m_szOriginalResize = new SizeF(0f, 0f);
                return;
            }
            InAction = false;
            m_nodeResizing = nodeResizing;
            m_handleHit = handleHit;
            m_fSizeFactor = m_nodeResizing.Size.Width / m_nodeResizing.Size.Height;
            m_szOriginalResize = new SizeF(0f, 0f);
        }

        protected Hashtable Snapshots
        {
            get
            {
                if (m_hashCtrl == null)
                {
                    m_hashCtrl = new Hashtable();
                }
                return m_hashCtrl;
            }
        }

        private Node RenderHelper
        {
            get
            {
                // The helper is cloned once on first use and reused for the whole drag. It is
                // marked InResize and pre-scaled by the node's scale transforms so the preview
                // matches what is shown on screen.
                if (m_nodeRenderingHelper == null)
                {
                    m_nodeRenderingHelper = (Node)m_nodeResizing.Clone();
                    var iSrpResizeable = m_nodeRenderingHelper as ISRPResizeable;
                    if (iSrpResizeable != null)
                    {
                        iSrpResizeable.InResize = true;
                    }
                    using (var matrix = new Matrix())
                    {
                        HandlesHitTesting.AppendScaleTransforms(m_nodeResizing, matrix, true);
                        var rectangleF = new RectangleF(m_nodeRenderingHelper.PinPoint, m_nodeRenderingHelper.Size);
                        rectangleF = Geometry.AppendMatrix(rectangleF, matrix);
                        // The offset is a default (zero) size, so these sums leave the pin offset
                        // and location unchanged.
                        var zero = default(SizeF);
                        m_nodeRenderingHelper.Size = rectangleF.Size;
                        m_nodeRenderingHelper.PinPointOffset = new SizeF(m_nodeRenderingHelper.PinPointOffset.Width + zero.Width,
                            m_nodeRenderingHelper.PinPointOffset.Height + zero.Height);
                        m_nodeRenderingHelper.PinPoint = new PointF(rectangleF.Location.X + zero.Width, rectangleF.Location.Y + zero.Height);
                    }
                    // AlterStyle gives the preview its own look so it stands apart from the real
                    // node.
                    AlterStyle(m_nodeRenderingHelper);
                }
                return m_nodeRenderingHelper;
            }
        }

        public override void ActivateTool()
        {
            ToolCursor = (ActionCursor = UITool.GetCursor(m_handleHit, m_nodeResizing));
            base.ActivateTool();
        }

        public override void DeactivateTool()
        {
            base.DeactivateTool();
            // Snapshots hold images per node, so they are dropped when the tool ends to avoid
            // keeping stale previews.
            ClearSnapshots();
        }

        private void ClearSnapshots()
        {
            foreach (var value in Snapshots.Values)
            {
                var snapshot = value as Image;
                if (snapshot != null)
                {
                    snapshot.Dispose();
                }
            }
            Snapshots.Clear();
        }

        public override Tool Abort()
        {
            // After Abort the tool has no node. Helper-dependent members must not be used again
            // without a new tool.
            m_nodeResizing = null;
            m_nodeRenderingHelper = null;
            ClearSnapshots();
            return base.Abort();
        }

        public override void Draw(Graphics gfx)
        {
            if (!InAction || RenderHelper == null)
            {
                return;
            }
            var graphicsState = gfx.Save();
            // Parent transforms are applied first, so the helper is drawn where the node sits
            // inside its containers.
            using (var parentsTransformations = HandlesHitTesting.GetParentsTransformations(m_nodeResizing))
            {
                gfx.MultiplyTransform(parentsTransformations);
            }
            var controlNode = RenderHelper as ControlNode;
            if (controlNode == null)
            {
                RenderHelper.Draw(gfx);
            }
            else
            {
                using (var transformations = RenderHelper.GetTransformations())
                {
                    gfx.MultiplyTransform(transformations);
                }
                // Control nodes cannot redraw themselves off-screen here. The bitmap taken at
                // mouse-down is stretched to the helper's pixel size instead.
                var size = Geometry.ConvertSize(((IUnitIndependent)RenderHelper).GetSize(MeasureUnits.Pixel));
                var image = Snapshots[m_nodeResizing] as Image;
                gfx.DrawImage(image, 0, 0, size.Width, size.Height);
            }
            gfx.Restore(graphicsState);
        }

        public override Tool ProcessMouseDown(MouseEventArgs evtArgs)
        {
            var result = base.ProcessMouseDown(evtArgs);
            var controlNode = m_nodeResizing as ControlNode;
            if (controlNode != null)
            {
                var image = MakeControlNodeSnapshot(controlNode);
                // Only the first snapshot per node is stored. A repeated mouse-down on the same
                // node keeps the older image and disposes the new one.
                if (!Snapshots.ContainsKey(controlNode))
                {
                    Snapshots.Add(controlNode, image);
                }
                else if (image != null)
                {
                    image.Dispose();
                }
            }
            CurrentPoint = Geometry.ConvertPoint(TransformMousePoint((PointF)new Point(evtArgs.X, evtArgs.Y)));
            m_ptPrevious = (PointF)Controller.ConvertToModelCoordinates(CurrentPoint);
            // The grab offset between the pointer and the node is kept in client units so
            // SmartSnap can snap the node edge rather than the pointer.
            m_szMouseOffset = GetPointOffset(m_ptPrevious, m_nodeResizing);
            m_szMouseOffset = Controller.ConvertFromModelToClientCoordinates(m_szMouseOffset);
            UpdateWorkRect();
            return result;
        }

        public override Tool ProcessMouseMove(MouseEventArgs evtArgs)
        {
            var result = base.ProcessMouseMove(evtArgs);
            UpdateHelperNode();
            return result;
        }

        public override Tool ProcessMouseUp(MouseEventArgs evtArgs)
        {
            var point = new Point(evtArgs.X, evtArgs.Y);
            // A release at the start point, or after the tool left action, reports nothing. Either
            // way the preceding tool is restored.
            if (InAction && GetStartPoint(false) != point)
            {
                CanRender = true;
                if (CanResize())
                {
                    var model = Controller.Model;
                    InAction = false;
                    // The atomic action plus BeginUpdate/EndUpdate group whatever the ResizingNode
                    // handlers change into one undo step and one refresh.
                    model.HistoryManager.StartAtomicAction("Size and Position");
                    model.BeginUpdate();
                    var pinPoint = ((IUnitIndependent)RenderHelper).GetPinPoint(MeasureUnits.Pixel);
                    var size = ((IUnitIndependent)RenderHelper).GetSize(MeasureUnits.Pixel);
                    if (ResizingNode != null)
                    {
                        // Pin change is the helper's pixel pin minus the real node's pin, so a
                        // drag that did not move the pin reports zero.
                        var nodePinPoint = ((IUnitIndependent)m_nodeResizing).GetPinPoint(MeasureUnits.Pixel);
                        var pinChange = new SizeF(pinPoint.X - nodePinPoint.X, pinPoint.Y - nodePinPoint.Y);
                        var originalSize = ((IUnitIndependent)m_nodeResizing).GetSize(MeasureUnits.Pixel);
                        var newSize = size;
                        var e = new ResizingEventArgs(pinChange, originalSize, newSize, m_nodeResizing);
                        ResizingNode(this, e);
                    }
                    model.EndUpdate();
                    model.HistoryManager.EndAtomicAction();
                }
                else
                {
                    // A resize that breaks boundary constraints is discarded, and only the preview
                    // area is repainted to erase it.
                    Controller.UpdateInfo.UpdateRefreshRect(WorkRect);
                }
            }
            return m_toolPreceding;
        }

        protected override void OnOriginChanged(ViewOriginEventArgs evtArgs)
        {
            // Scrolling the view during a held left-button drag keeps the preview following the
            // pointer.
            if (Control.MouseButtons == MouseButtons.Left)
            {
                InAction = true;
            }
            UpdateHelperNode();
            base.OnOriginChanged(evtArgs);
        }

        /// <summary>
        /// Mirrors the handle index across each flipped parent axis, wrapping with the modulo.
        /// Unflipped parents return the handle unchanged.
        /// </summary>
        public static BoxPosition AppendHandleFlip(BoxPosition handle, Node node)
        {
            int handleIndex = (int)handle;
            if (HandlesHitTesting.GetParentsFlipX(node))
            {
                handleIndex = (CommonUsedValues.ALLOWED_BOX_POSTIONS_NUMBER_FLIPPED_X - handleIndex) % CommonUsedValues.ALLOWED_BOX_POSTIONS_NUMBER;
            }
            if (HandlesHitTesting.GetParentsFlipY(node))
            {
                handleIndex = (CommonUsedValues.ALLOWED_BOX_POSTIONS_NUMBER_FLIPPED_Y - handleIndex) % CommonUsedValues.ALLOWED_BOX_POSTIONS_NUMBER;
            }
            if (handleIndex != (int)handle)
            {
                return (BoxPosition)Enum.ToObject(typeof(BoxPosition), handleIndex);
            }
            return handle;
        }

        public static BoxPosition GetResizeCursors(BoxPosition handlePos, Node node)
        {
            handlePos = AppendHandleFlip(handlePos, node);
            // Handle indexes wrap into the four cursor directions, TopLeft (1) to Right (4).
            int directionCount = 4;
            int handleIndex = GetIndexHandle(handlePos, node);
            handleIndex = ((handleIndex - 1) % directionCount + directionCount) % directionCount + 1;
            return (BoxPosition)Enum.ToObject(typeof(BoxPosition), handleIndex);
        }

        private static int GetIndexHandle(BoxPosition handle, Node node)
        {
            int handleIndex = (int)handle;
            float parentsRotation = HandlesHitTesting.GetParentsRotation(node);
            // A flipped node turns the opposite way relative to its parents, so the parents'
            // rotation is negated once per flipped axis.
            if (node.FlipX)
            {
                parentsRotation = -parentsRotation;
            }
            if (node.FlipY)
            {
                parentsRotation = -parentsRotation;
            }
            float totalRotation = node.RotationAngle + parentsRotation;
            // The bias has the same sign as the angle. Because the int cast truncates toward zero,
            // the bias moves the switch points symmetrically for clockwise and anticlockwise
            // rotation.
            float bias = (totalRotation < 0f) ? (-CommonUsedValues.fDEF_ANGLE_CURSOR_CHANGE) : CommonUsedValues.fDEF_ANGLE_CURSOR_CHANGE;
            // Each half of DEF_RIGHT_ANGLE of total rotation moves the cursor by one handle index.
            int handleShift = (int)((totalRotation + bias) / (CommonUsedValues.DEF_RIGHT_ANGLE / 2));
            FlipValue(node, ref handleShift);
            handleIndex += handleShift;
            return handleIndex;
        }

        /// <summary>
        /// Each flipped parent axis negates the value, so two flips cancel.
        /// </summary>
        private static void FlipValue(Node node, ref int valueToUpdate)
        {
            if (HandlesHitTesting.GetParentsFlipX(node))
            {
                valueToUpdate = -valueToUpdate;
            }
            if (HandlesHitTesting.GetParentsFlipY(node))
            {
                valueToUpdate = -valueToUpdate;
            }
        }

        private static void FlipValue(Node node, ref float valueToUpdate)
        {
            if (HandlesHitTesting.GetParentsFlipX(node))
            {
                valueToUpdate = -valueToUpdate;
            }
            if (HandlesHitTesting.GetParentsFlipY(node))
            {
                valueToUpdate = -valueToUpdate;
            }
        }

        protected void UpdateSizeAndPinPosition(Node node, BoxPosition posHandle, SizeF offset)
        {
            posHandle = AppendHandleFlip(posHandle, node);
            var size = ((IUnitIndependent)node).GetSize(MeasureUnits.Pixel);
            var pinPointOffset = ((IUnitIndependent)node).GetPinPointOffset(MeasureUnits.Pixel);
            var pinPoint = ((IUnitIndependent)node).GetPinPoint(MeasureUnits.Pixel);
            // Fraction of the size at which the pin sits: a pin offset of 25 on a width of 100
            // gives 0.25. A zero size makes this infinite or NaN.
            double widthFactor = pinPointOffset.Width / size.Width;
            double heightFactor = pinPointOffset.Height / size.Height;
            // Size is applied before the pin, because UpdatePinPosition needs the offset relative
            // to the old pin.
            UpdateSize(node, offset, size);
            UpdatePinPosition(node, widthFactor, heightFactor, offset, pinPoint, posHandle);
        }

        protected bool CanResize()
        {
            bool result = true;
            using (var matrix = HandlesHitTesting.GetParentsTransformations(m_nodeResizing))
            {
                result = CheckBoundaryConstraints(RenderHelper, matrix);
            }
            return result;
        }

        private bool AllowResize()
        {
            var editStyle = new EditStyle();
            HandlesHitTesting.GetSumEditStyle(m_nodeResizing, ref editStyle);
            // Pseudo-groups may be resized only if every summed edit-style permission for size and
            // movement is granted.
            return editStyle.AllowChangeHeight && editStyle.AllowChangeWidth && editStyle.AllowMoveX && editStyle.AllowMoveY;
        }

        private void UpdateHelperNode()
        {
            if (!InAction)
            {
                return;
            }
            CanRender = false;
            var ptPoint = TransformMousePoint(CurrentPoint);
            var iSrpResizeable = m_nodeResizing as ISRPResizeable;
            if (iSrpResizeable == null)
            {
                return;
            }
            var pointF = Controller.ConvertToModelCoordinates(SmartSnap(ptPoint, m_szMouseOffset));
            // Horizontal moves smaller than IncreaseStep are ignored. m_ptPrevious is not updated
            // here, so small moves add up until one accepted step has been covered since the last
            // accepted point.
            if (Math.Abs(pointF.X - m_ptPrevious.X) < iSrpResizeable.IncreaseStep)
            {
                return;
            }
            // The preview moves only when the pointer is beyond the bound for the dragged side: at
            // or past MaxX for the Right handle, at or before MinX for the Left handle. Otherwise
            // the frame is dropped and m_ptPrevious is kept.
            if (!((m_handleHit == BoxPosition.Right && iSrpResizeable.MaxX <= pointF.X) || (m_handleHit == BoxPosition.Left && iSrpResizeable.MinX >= pointF.X)))
            {
                return;
            }
            CanRender = true;
            // This must run before m_ptPrevious is reassigned, because the offset is measured from
            // the previous accepted point. It also adds to m_szOriginalResize, which ClipResize
            // and AssignAspectRatio read next.
            var sizeOffset = CalculateSizeOffset(ptPoint);
            m_ptPrevious = new PointF(pointF.X, pointF.Y);
            using (var matrix = new Matrix())
            {
                HandlesHitTesting.AppendScaleTransforms(m_nodeResizing, matrix, true);
                matrix.Invert();
                var rectangleF = new RectangleF(PointF.Empty, sizeOffset);
                sizeOffset = Geometry.AppendMatrix(rectangleF, matrix).Size;
            }
            // ClipResize replaces the raw step with the difference between the running target size
            // and the helper's current size, so rounding in earlier frames does not build up.
            sizeOffset = ClipResize(sizeOffset);
            var pseudoGroup = RenderHelper as PseudoGroup;
            // Pseudo-groups whose summed edit style forbids any size or move change keep their
            // size, but the work rect and cursor still update.
            if (pseudoGroup != null && !AllowResize())
            {
                sizeOffset = SizeF.Empty;
            }
            if (!sizeOffset.IsEmpty)
            {
                AssignAspectRatio(ref sizeOffset);
                UpdateSizeAndPinPosition(RenderHelper, m_handleHit, sizeOffset);
            }
            WorkRectPrev = WorkRect;
            UpdateWorkRect();
            UpdateCursor(pseudoGroup != null ? AllowResize() : CanResize());
        }

        private void UpdateWorkRect()
        {
            // The helper's bounds are mapped through parent transforms at all four corners, so the
            // refresh rectangle covers rotated or flipped containers.
            var rectangle = RenderingHelper.GetBoundingRectangle(RenderHelper, MeasureUnits.Pixel, false);
            using (var matrix = HandlesHitTesting.GetParentsTransformations(m_nodeResizing))
            {
                var pts = new[]
                {
                    rectangle.Location,
                    new PointF(rectangle.X + rectangle.Width, rectangle.Y),
                    new PointF(rectangle.Right, rectangle.Bottom),
                    new PointF(rectangle.X, rectangle.Y + rectangle.Height)
                };
                matrix.TransformPoints(pts);
                rectangle = Geometry.CreateRect(pts);
                rectangle = Controller.ConvertFromModelToClientCoordinates(rectangle);
                WorkRect = Geometry.ConvertRectangle(rectangle);
            }
        }

        private void AssignAspectRatio(ref SizeF szOffset)
        {
            bool nodeAspectRatio = GetNodeAspectRatio(RenderHelper);
            if (!nodeAspectRatio)
            {
                return;
            }
            if (m_handleHit == BoxPosition.TopRight || m_handleHit == BoxPosition.BottomRight || m_handleHit == BoxPosition.TopLeft || m_handleHit == BoxPosition.BottomLeft)
            {
                // For corner drags, a shrinking dominant axis is recomputed from the other axis,
                // so the ratio is taken from the smaller change.
                if (Math.Abs(szOffset.Width) > Math.Abs(szOffset.Height))
                {
                    if (szOffset.Width < 0f)
                    {
                        szOffset.Width = szOffset.Height * m_fSizeFactor;
                        return;
                    }
                    szOffset.Height = szOffset.Width / m_fSizeFactor;
                    return;
                }
                else
                {
                    if (szOffset.Height < 0f)
                    {
                        szOffset.Height = szOffset.Width / m_fSizeFactor;
                        return;
                    }
                    szOffset.Width = szOffset.Height * m_fSizeFactor;
                }
            }
            else if (Math.Abs(m_szOriginalResize.Width) > Math.Abs(m_szOriginalResize.Height))
            {
                szOffset.Height = szOffset.Width / m_fSizeFactor;
                return;
            }
            szOffset.Width = szOffset.Height * m_fSizeFactor;
        }

        private SizeF ClipResize(SizeF szOffset)
        {
            // The target is the node's size in pixels plus the accumulated resize. Each axis is
            // clamped to DEF_MIN_RESIZE_SIZE. For example, original width 100, accumulated -30 and
            // helper width 90 give a result of -20 (target 70). If the accumulated change were
            // -95, the target would fall below the minimum and the result becomes minimum minus
            // 90.
            var result = szOffset;
            int min_RESIZE_SIZE = CommonUsedValues.DEF_MIN_RESIZE_SIZE;
            var size = ((IUnitIndependent)RenderHelper).GetSize(MeasureUnits.Pixel);
            var sizeF = MeasureUnitsConverter.ToPixels(m_nodeResizing.Size, m_nodeResizing.MeasurementUnit);
            sizeF.Width += m_szOriginalResize.Width;
            sizeF.Height += m_szOriginalResize.Height;
            bool heightBelowMinimum = sizeF.Height < min_RESIZE_SIZE;
            bool widthBelowMinimum = sizeF.Width < min_RESIZE_SIZE;
            result.Width = (widthBelowMinimum ? (-size.Width + min_RESIZE_SIZE) : (sizeF.Width - size.Width));
            result.Height = (heightBelowMinimum ? (-size.Height + min_RESIZE_SIZE) : (sizeF.Height - size.Height));
            // A result that would leave a zero width or height throws, so callers get an exception
            // rather than a degenerate node.
            if (size.Width + result.Width == 0f || size.Height + result.Height == 0f)
            {
                throw new ArgumentException("Width and/or height of node can't be zero.");
            }
            return result;
        }

        private PointF TransformMousePoint(PointF ptPoint)
        {
            ptPoint = Controller.ConvertToModelCoordinates(ptPoint);
            PointF[] array = new[]
            {
                ptPoint
            };
            // Undoes the node's and parents' rotation and flips around the pin, so pointer deltas
            // are measured along the node's own axes.
            var pinPoint = ((IUnitIndependent)m_nodeResizing).GetPinPoint(MeasureUnits.Pixel);
            float angle = Geometry.ConvertToFullCircle(m_nodeResizing.RotationAngle);
            using (var matrix = new Matrix())
            {
                matrix.RotateAt(angle, pinPoint, MatrixOrder.Append);
                m_nodeResizing.AppendFlipTransforms(matrix);
                angle = HandlesHitTesting.GetParentsRotation(m_nodeResizing);
                matrix.RotateAt(angle, pinPoint, MatrixOrder.Append);
                HandlesHitTesting.AppendParentsFlipTransformations(matrix, m_nodeResizing);
                matrix.Invert();
                matrix.TransformPoints(array);
            }
            return Controller.ConvertFromModelToClientCoordinates(array[0]);
        }

        private void UpdatePinPosition(Node node, double dWidthFactor, double dHeightFactor, SizeF offset, PointF ptPinPosition, BoxPosition posHandle)
        {
            bool nodeAspectRatio = GetNodeAspectRatio(m_nodeRenderingHelper);
            PointF newPinPosition = ptPinPosition;
            double offsetX = offset.Width;
            double offsetY = offset.Height;
            // On a flipped axis the pin fraction is measured from the opposite edge.
            if (node.FlipX)
            {
                dWidthFactor = 1 - dWidthFactor;
            }
            if (node.FlipY)
            {
                dHeightFactor = 1 - dHeightFactor;
            }
            if (nodeAspectRatio)
            {
                switch (m_handleHit)
                {
                    case BoxPosition.Top:
                    case BoxPosition.Bottom:
                        {
                            // Zero factors are skipped throughout to avoid dividing by zero.
                            if (dWidthFactor != 0)
                            {
                                offsetX -= offsetX / (2 * dWidthFactor);
                            }

                            break;
                        }
                    case BoxPosition.Right:
                    case BoxPosition.Left:
                        {
                            if (dHeightFactor != 0)
                            {
                                offsetY -= offsetY / (2 * dHeightFactor);
                            }

                            break;
                        }
                }
            }
            if (dWidthFactor != 0 && dHeightFactor != 0)
            {
                offsetX *= dWidthFactor;
                offsetY *= dHeightFactor;
            }
            UpdateHelperPinPosition(ref offsetX, ref offsetY, dWidthFactor, dHeightFactor, posHandle);
            // For side handles the horizontal shift is fixed. With the Right handle the pin does
            // not move horizontally. With the Left handle it moves by minus the width change, so
            // growing by 10 moves it 10 to the left.
            if (posHandle == BoxPosition.Right)
            {
                offsetX = 0.0;
            }
            if (posHandle == BoxPosition.Left)
            {
                offsetX = -offset.Width;
            }
            newPinPosition.X += (float)offsetX;
            newPinPosition.Y += (float)offsetY;
            float rotationAngle = GetRotationAngle(node);
            // The shift is worked out in unrotated space and then rotated about the old pin, so
            // the opposite edge stays in place on rotated nodes.
            Geometry.RotatePointAt(rotationAngle, ptPinPosition, ref newPinPosition);
            var srpResizeable = node as ISRPResizeable;
            // Resizeable nodes update their own position. Only other nodes have their pin set
            // directly.
            if (srpResizeable != null)
            {
                srpResizeable.UpdatePosition(newPinPosition);
                return;
            }
            ((IUnitIndependent)node).SetPinPoint(newPinPosition, MeasureUnits.Pixel);
        }

        private static void UpdateSize(Node node, SizeF offset, SizeF szUnitIndependentSize)
        {
            szUnitIndependentSize = new SizeF(szUnitIndependentSize.Width + offset.Width, szUnitIndependentSize.Height + offset.Height);
            var iSrpResizeable = node as ISRPResizeable;
            if (iSrpResizeable != null)
            {
                iSrpResizeable.UpdateSize(szUnitIndependentSize);
                return;
            }
            ((IUnitIndependent)node).SetSize(szUnitIndependentSize, MeasureUnits.Pixel);
        }

        /// <summary>
        /// Removes the part of the scaled shift that the pin fraction would already place,
        /// according to which edges the handle moves.
        /// </summary>
        private static void UpdateHelperPinPosition(ref double dOffsetX, ref double dOffsetY, double dWidthFactor, double dHeightFactor, BoxPosition posHandle)
        {
            switch (posHandle)
            {
                case BoxPosition.Top:
                case BoxPosition.TopRight:
                    {
                        if (dHeightFactor != 0)
                        {
                            dOffsetY -= dOffsetY / dHeightFactor;
                            return;
                        }

                        return;
                    }
                case BoxPosition.TopLeft:
                    {
                        if (dWidthFactor != 0)
                        {
                            dOffsetX -= dOffsetX / dWidthFactor;
                        }

                        if (dHeightFactor == 0)
                        {
                            return;
                        }

                        dOffsetY -= dOffsetY / dHeightFactor;
                        break;
                    }
                case BoxPosition.BottomLeft:
                case BoxPosition.Left:
                    {
                        if (dWidthFactor == 0)
                        {
                            return;
                        }

                        dOffsetX -= dOffsetX / dWidthFactor;
                        return;
                    }
                case BoxPosition.Right:
                case BoxPosition.BottomRight:
                    {
                        if (dWidthFactor != 0)
                        {
                            dOffsetX -= dOffsetX / dWidthFactor;
                        }
                        else
                        {
                            // With a zero width fraction on right-side handles, no horizontal
                            // shift is applied.
                            dOffsetX = 0;
                        }

                        if (dHeightFactor == 0)
                        {
                            return;
                        }

                        dOffsetY -= dOffsetY / dHeightFactor;
                        break;
                    }
            }
        }

        private SizeF CalculateSizeOffset(PointF ptCurrentPoint)
        {
            var result = SizeF.Empty;
            var location = PointF.Empty;
            var previousPoint = m_ptPrevious;
            var currentPoint = SmartSnap(ptCurrentPoint, m_szMouseOffset);
            currentPoint = Controller.ConvertToModelCoordinates(currentPoint);
            result.Width = currentPoint.X - previousPoint.X;
            result.Height = currentPoint.Y - previousPoint.Y;
            ConsiderHandleHit(ref location, ref result);
            // Disallowed axes are zeroed after ConsiderHandleHit, and so is their share of
            // m_szOriginalResize.
            if (!m_nodeResizing.EditStyle.AllowChangeWidth)
            {
                location.X = (result.Width = m_szOriginalResize.Width = 0f);
            }
            if (!m_nodeResizing.EditStyle.AllowChangeHeight)
            {
                location.Y = (result.Height = m_szOriginalResize.Height = 0f);
            }
            return result;
        }

        private static float GetRotationAngle(Node node)
        {
            float angle = node.RotationAngle;
            angle = Geometry.ConvertToFullCircle(angle);
            FlipValue(node, ref angle);
            return angle;
        }

        private bool GetNodeAspectRatio(Node node)
        {
            bool result = false;
            // Aspect ratio needs both axes editable, and a node that forbids either one throws
            // instead of resizing.
            if (node.EditStyle.AspectRatio)
            {
                if (!node.EditStyle.AllowChangeWidth || !node.EditStyle.AllowChangeHeight)
                {
                    throw new ArgumentException("Can't resize ratio, AllowChangeWidth or AllowChangeHeight is disable");
                }
                result = true;
            }
            else
            {
                // Composite nodes whose children cannot be resized are also locked to their ratio.
                var iCompositeNode = RenderHelper as ICompositeNode;
                if (iCompositeNode != null)
                {
                    result = !HandlesHitTesting.CanResizeChildren(iCompositeNode);
                }
            }
            return result;
        }

        private void ConsiderHandleHit(ref PointF ptLocation, ref SizeF szChange)
        {
            switch (m_handleHit)
            {
                case BoxPosition.TopRight:
                    {
                        ResizeOnTopRightHandle(ref ptLocation, ref szChange);
                        break;
                    }

                case BoxPosition.Right:
                    {
                        ResizeOnMiddleRightHandle(ref szChange);
                        break;
                    }

                case BoxPosition.BottomLeft:
                    {
                        ResizeOnBottomLeftHandle(ref ptLocation, ref szChange);
                        break;
                    }

                case BoxPosition.Left:
                    {
                        ResizeOnMiddleLeftHandle(ref ptLocation, ref szChange);
                        break;
                    }

                case BoxPosition.TopLeft:
                    {
                        ResizeOnTopLeftHandle(ref ptLocation, ref szChange);
                        break;
                    }

                case BoxPosition.BottomRight:
                    {
                        ResizeOnBottomRightHandle(ref szChange);
                        break;
                    }
            }
        }

        private void ResizeOnTopRightHandle(ref PointF ptLocation, ref SizeF szChange)
        {
            ptLocation.Y += szChange.Height;
            szChange.Height = -szChange.Height;
            UpdateOriginalResize(szChange.Width, szChange.Height);
        }

        private void ResizeOnMiddleRightHandle(ref SizeF szChange)
        {
            // Side handles never change height, and the zero also goes into the accumulated
            // resize.
            szChange.Height = 0f;
            UpdateOriginalResize(szChange.Width, szChange.Height);
        }

        private void ResizeOnBottomLeftHandle(ref PointF ptLocation, ref SizeF szChange)
        {
            // Dragging a left edge left grows the width, so the horizontal change is negated.
            ptLocation.X += szChange.Width;
            szChange.Width = -szChange.Width;
            UpdateOriginalResize(szChange.Width, szChange.Height);
        }

        private void ResizeOnMiddleLeftHandle(ref PointF ptLocation, ref SizeF szChange)
        {
            szChange.Height = 0f;
            ptLocation.X += szChange.Width;
            szChange.Width = -szChange.Width;
            UpdateOriginalResize(szChange.Width, szChange.Height);
        }

        private void ResizeOnTopLeftHandle(ref PointF ptLocation, ref SizeF szChange)
        {
            ptLocation.X += szChange.Width;
            ptLocation.Y += szChange.Height;
            szChange.Width = -szChange.Width;
            szChange.Height = -szChange.Height;
            UpdateOriginalResize(szChange.Width, szChange.Height);
        }

        private void ResizeOnBottomRightHandle(ref SizeF szChange)
        {
            UpdateOriginalResize(szChange.Width, szChange.Height);
        }

        /// <summary>
        /// Running total of the size change since the drag began, in model units. ClipResize uses
        /// it to derive the target size.
        /// </summary>
        private void UpdateOriginalResize(float width, float height)
        {
            m_szOriginalResize.Width += width;
            m_szOriginalResize.Height += height;
        }
    }
}
