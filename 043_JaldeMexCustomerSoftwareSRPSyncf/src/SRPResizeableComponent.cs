using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
	/// <summary>
	/// Summary description for SRPResizeableComponent.
	/// </summary>
	[Serializable]
	public class SRPResizeableComponent : SRPComponent, ISRPResizeable, ISRPDynamicEarthConnectionTypeOfVisual, ISRPDynamicSEAVisual, ISRPDrawingChangeWhenSelected
	{
        private const float SEAOFFSET = 30;
	    private const float SEALINEHOFFSET = 4;
        private const float SEALINEVOFFSET = 2;
        private const float SEAARROWSIZE = 2;

	    private SRPBusbarRectangle resizeRectangle;

        private bool inResize;
        private VisualEarthConnectionTypeOfTypes visualEarthConnectionTypeOfType;

        private VisualSeaTypes visualSEAType;

        private Pen pen;
        private Pen bluePen;
        
	    private bool selected;
	    private float increaseStep = 180;
	    private string ra = "RA";


		/// <summary>
		/// Initializes a new instance of the SRPResizeableComponent class.
		/// </summary>
		public SRPResizeableComponent(SizeF size, SRPComponentTypes componentType, System.Collections.ObjectModel.Collection<AnnotationConfiguration> specificAnnotationTypes, System.Collections.Generic.Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, System.Collections.Generic.Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles)
			: base(size, componentType, specificAnnotationTypes, true, lineStyles, fillStyles, false, null, null, OrientationTypes.Vertical)
		{
		}

		public SRPResizeableComponent(SizeF size, SRPComponentTypes componentType, System.Collections.ObjectModel.Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, System.Collections.Generic.Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, System.Collections.Generic.Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, System.Collections.ObjectModel.Collection<SRPNotificationBarItem> notificationBarItems)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, true, lineStyles, fillStyles, false, null, notificationBarItems, -100F, OrientationTypes.Vertical)
		{
			// The rectangle matches the component size at the origin. Its name is what the copy
			// constructor uses to find it among the cloned children.
			SRPBusbarRectangle resizeRect = new SRPBusbarRectangle(0.0f, 0.0f, size.Width, size.Height);
			resizeRect.Name = "resizeRectangle";
			this.AppendChild(resizeRect);

			this.resizeRectangle = resizeRect;

		}

		public SRPResizeableComponent(SRPResizeableComponent source)
			: base(source)
		{
			// child objects
			this.resizeRectangle = this.GetChildByName(source.resizeRectangle.Name) as SRPBusbarRectangle;
		    // The visual types and the step setting are copied from the source.
		    this.visualEarthConnectionTypeOfType = source.visualEarthConnectionTypeOfType;
		    this.visualSEAType = source.visualSEAType;
		    this.increaseStep = source.increaseStep;
		}

        protected override float NotificationBarItemsOffset
        {
            // This is the vertical gap added below the annotation offset for notification bar
            // items.
            get { return 25; }
        }

        // Deserializing ctor
		protected SRPResizeableComponent(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "visualEarthConnectionTypeOfType":
						this.visualEarthConnectionTypeOfType = (VisualEarthConnectionTypeOfTypes)info.GetValue(entry.Name, typeof(VisualEarthConnectionTypeOfTypes));
						break;
					case "visualSEAType":
						this.visualSEAType = (VisualSeaTypes)info.GetValue(entry.Name, typeof(VisualSeaTypes));
						break;
				}
			}
		}

		/// <summary>
		/// Binds the resize rectangle again once the children are restored.
		/// </summary>
		protected override void OnDeserialized()
		{
			base.OnDeserialized();
			this.resizeRectangle = this.GetChildByName("resizeRectangle") as SRPBusbarRectangle;
		}

        public float IncreaseStep
        {
            get { return this.increaseStep; }
            set { this.increaseStep = value; }
        }

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("visualEarthConnectionTypeOfType", this.visualEarthConnectionTypeOfType);
			info.AddValue("visualSEAType", this.visualSEAType);
		}

		public override object Clone()
		{
			// Cloning goes through the copy constructor, which re-binds child references.
			return new SRPResizeableComponent(this);
		}

		protected override void DoSizeRelatedActions(SizeF szOldSize, SizeF szNewSize)
		{
			// The main rectangle is moved to index 0 so it is scaled first and its bounds start
			// the union built in ResizeChildren.
			NodeCollection allNodes = new NodeCollection(this.Nodes, false);
			//add the first occurance of the main rectangle to the list (the one to be resized)
			allNodes.Remove(this.MainRectangle);
			allNodes.Insert(0, this.MainRectangle);

			// History is paused so the child updates made while resizing are not recorded one by
			// one.
			SafeHistoryPause();

			// Each Begin call here is paired with an End call after the base call, and only for
			// managers that are present.
			if (m_mgrBridge != null)
				m_mgrBridge.BeginUpdateIntersection();
			if (m_mgrLink != null)
				m_mgrLink.BeginSynchronization();

			ResizeChildren(allNodes, szOldSize, ref szNewSize);

			SafeHistoryResume();

			//update the internal lists once the nodes have been resized
            this.ResetRenderCache();

			// The new size is passed as both the old and the new size, after the children have
			// already been resized here.
			base.DoSizeRelatedActions(szNewSize, szNewSize);

			if (m_mgrBridge != null)
				m_mgrBridge.EndUpdateIntersection();
			if (m_mgrLink != null)
				m_mgrLink.EndSynchronization();

		}

		public override System.Drawing.PointF[] BoundingPath()

        {
            PointF[] pts = new PointF[4];

            RectangleF basicRect = this.BoundingRectangle;
            pts[0] = new PointF(basicRect.Left + SRPGroup.NorthWest.Width / 2, basicRect.Top + SRPGroup.NorthWest.Height / 2);
            pts[1] = new PointF(basicRect.Right + SRPGroup.NorthEast.Width / 2, basicRect.Top + SRPGroup.NorthEast.Height / 2);
            pts[2] = new PointF(basicRect.Right + SRPGroup.SudEast.Width / 2, basicRect.Bottom + SRPGroup.SudEast.Height / 2);
            pts[3] = new PointF(basicRect.Left + SRPGroup.SudWest.Width / 2, basicRect.Bottom + SRPGroup.SudWest.Height / 2);

            return pts;
        }

		private void ResizeChildren(NodeCollection nodes, SizeF szOldSize, ref SizeF szNewSize)
		{
			// When the sizes are equal there is nothing to scale, and no ratios are computed.
			if (szOldSize == szNewSize)
				return;

			// The parent group's LockUpdate is forced on while children change and its earlier
			// value is put back afterwards.
			SRPGroupBase srpGroup = this.Parent as SRPGroupBase;
			bool bOldLockUpdate = false;
			if (srpGroup != null)
			{
				bOldLockUpdate = srpGroup.LockUpdate;
				srpGroup.LockUpdate = true;
			}

			// Uniform scaling is used only when the edit style has no aspect ratio set and the
			// handles cannot resize children.
			bool bResizeSameRatio = !EditStyle.AspectRatio && !HandlesHitTesting.CanResizeChildren(this);
			using (Matrix mtxScale = new Matrix())
			{
				RectangleF rcNewRect = RectangleF.Empty;
				bool bFirst = true;
				if (bResizeSameRatio)
				{
					// When either rounded dimension grew, the larger ratio is used, otherwise the
					// smaller one, so one factor drives both axes. Example: old 100x50 and new
					// 120x50 give max(1.2, 1.0) = 1.2.
					float flScale = Math.Round(szNewSize.Width, 0) > Math.Round(szOldSize.Width, 0) || Math.Round(szNewSize.Height, 0) > Math.Round(szOldSize.Height, 0) ? Math.Max(szNewSize.Width / szOldSize.Width, szNewSize.Height / szOldSize.Height) : Math.Min(szNewSize.Width / szOldSize.Width, szNewSize.Height / szOldSize.Height);
					mtxScale.Scale(flScale, flScale);
				}
				else
				{
					// A zero target width or height gives a factor of 1 on that axis, so children
					// keep their extent there.
					float flScaleX = szNewSize.Width == 0 ? 1 : szNewSize.Width / szOldSize.Width;
					float flScaleY = szNewSize.Height == 0 ? 1 : szNewSize.Height / szOldSize.Height;
					mtxScale.Scale(flScaleX, flScaleY);
				}

				foreach (Node nodeCur in nodes)
				{
					// Rotate, scale the pin-point and size accordingly
					UpdateChildBoundsInfo(nodeCur, mtxScale);
					RectangleF rcNodeBounds = nodeCur.GetBoundingRectangle(MeasureUnits.Default, false);
					rcNewRect = bFirst ? rcNodeBounds : RectangleF.Union(rcNewRect, rcNodeBounds);
					bFirst = false;
				}

				if (bResizeSameRatio)
				{
					SizeF szRealSize = rcNewRect.Size;
					// A uniform scale can give a size other than the one requested. Example:
					// 100x50 asked to become 120x50 ends up 120x60. When the gap is more than 2,
					// the real size is stored and handed back through the ref argument.
					if (!Geometry.EqualPoints(szNewSize.ToPointF(), szRealSize.ToPointF(), 2))
					{
						BoundsInfo.SetSize(szRealSize, MeasureUnits.Default);
						szNewSize = szRealSize;
					}
				}

				if (srpGroup != null)
					srpGroup.LockUpdate = bOldLockUpdate;
			}
		}

		private void UpdateChildBoundsInfo(Node nodeCur, Matrix mtxScale)
		{
			// The child's edit style is reset around the update and restored afterwards.
			EditStyle editStyle = this.QuiteResetEditStyle(nodeCur);

			PointF ptPinPoint = nodeCur.GetPinPoint(MeasureUnits.Default);
			SizeF szSize = nodeCur.GetSize(MeasureUnits.Default);

			SRPAnnotation childAnnotation = nodeCur as SRPAnnotation;
			SRPNotificationBar childNotificationBarItem = nodeCur as SRPNotificationBar;
            if (childAnnotation != null)
                    {
                        SRPResizeableComponent childParent = childAnnotation.Parent as SRPResizeableComponent;
                        if (childParent != null)
                        {
                            SizeF nodeSize = ((Node) childParent.MainRectangle).Size;
                            // An annotation is not scaled. It is pinned just right of the main
                            // rectangle at the fixed AnnotationOffset.
                            ptPinPoint = new PointF(nodeSize.Width + childParent.AnnotationOffset.Width, childParent.AnnotationOffset.Height);
                        }
                    }
			else if (childNotificationBarItem != null)
                    {
                        SRPResizeableComponent childParent = childNotificationBarItem.Parent as SRPResizeableComponent;
                        if (childParent != null)
                        {
                            SizeF anotationOffset = childParent.AnnotationOffset;
                            // A notification bar is pinned left of the component, at the
                            // annotation height plus NotificationBarItemsOffset (25).
                            ptPinPoint = new PointF(-anotationOffset.Width, childParent.AnnotationOffset.Height + NotificationBarItemsOffset);
                        }
                    }
                    else
                        ptPinPoint = Geometry.AppendMatrix(ptPinPoint, mtxScale);
			Matrix mtxRotate = new Matrix();

			try
			{
				// The size vectors are rotated into the model frame, scaled there, then rotated
				// back. This lets scaling act on a rotated child along the model axes.
				mtxRotate.Rotate(nodeCur.RotationAngle);

				// Get the new updated bounding size
				PointF[] pts = new PointF[2];
				pts[0] = new PointF(szSize.Width, 0);
				pts[1] = new PointF(0, szSize.Height);

				// Apply rotation
				mtxRotate.TransformPoints(pts);

				// Apply scaling
				mtxScale.TransformPoints(pts);

				// Apply rotation once again
				mtxRotate.Invert();
				mtxRotate.TransformPoints(pts);

				// Calculate new size of the node
				SizeF szNewSize = SizeF.Empty;
				// This reduces to the length of the transformed vector. Example: rotation 0, size
				// 40x10 and scale 2x1 give 80x10.
				szNewSize.Width = szSize.Width + ((float)(Geometry.PointDistance(PointF.Empty, pts[0])) - szSize.Width);
				szNewSize.Height = szSize.Height + ((float)(Geometry.PointDistance(PointF.Empty, pts[1])) - szSize.Height);

				//annotation offset is donne by business rules and so should not be scaled onblock resize
				//the only time we want to scale is a transformation (resizing/rotating the block)

				// Set new area

				UpdatePinAndSize(nodeCur, ptPinPoint, szNewSize);

                this.QuiteRestoreEditStyle(nodeCur, editStyle);
			}
			finally
			{
				if (mtxRotate != null)
					mtxRotate.Dispose();
			}
		}

		private void UpdatePinAndSize(Node nodeCur, PointF ptPinPoint, SizeF szSize)
		{
			Model modelThis = this.Root;
			// Boundary constraints are switched off while the child is set, so a child placed at a
			// computed point is not clamped. The previous setting is then restored.
			bool bEnabled = false;
			if (modelThis != null)
			{
				bEnabled = modelThis.BoundaryConstraintsEnabled;
				this.QuiteBoundarySet(false);
			}

			// The size is set before the pin point.
			nodeCur.SetSize(szSize, MeasureUnits.Default);
			((IUnitIndependent)nodeCur).SetPinPoint(ptPinPoint, MeasureUnits.Default);

			if (modelThis != null)
				this.QuiteBoundarySet(bEnabled);
		}

        public void UpdatePositionAndSize(PointF pinPoint, SizeF newSize)
		{
			// When the parent is a circuit, the circuit takes the position and size. The component
			// then sits at its origin with no pin offset.
			SRPCircuit parent = this.Parent as SRPCircuit;

            if (parent != null)
            {
                parent.Size = newSize;
                parent.PinPoint = pinPoint;
                PinPointOffset = new SizeF();
                this.PinPoint = new PointF();
                this.UpdateBoundingRectangle();

                // Fix the problem of moving
                var pinOffset = parent.PinPointOffset;
                parent.PinPointOffset = new SizeF();
                parent.PinPoint = new PointF(parent.PinPoint.X - pinOffset.Width, parent.PinPoint.Y - pinOffset.Height);
			}


            // The cached region is cleared so the next hit test or paint rebuilds it.
            m_rgnCache = null;

		}

        public void UpdateSize(SizeF newSize)
	    {
            this.Size = newSize;
	    }

	    public void UpdatePosition(PointF pinPoint)
	    {
	        this.PinPoint = pinPoint;
	    }
		#region ISRPComponent Members

        public SRPConnectionPoint AddConnectionPoint(PointF pinPoint, ConnectionPointType connectionPointType)
        {
            return this.AddConnectionPoint(pinPoint, Guid.Empty, Guid.Empty, connectionPointType);
        }

        public SRPConnectionPoint AddConnectionPoint(PointF pinPoint, Guid businessConnectionPointIdentifier, Guid businessComponentIdentifier, ConnectionPointType connectionPointType)
		{
            SRPConnectionPoint srpConnectionPoint = null;
            switch (connectionPointType)
            {
                    case ConnectionPointType.IN:
                        // Create new input
                        srpConnectionPoint = new SRPConnectionPoint("inputport");
                        this.AddInPort(srpConnectionPoint, pinPoint);
                        break;
                    case ConnectionPointType.OUT:
                        // Create new output
                        srpConnectionPoint = new SRPConnectionPoint("outputport");
                        this.AddOutPort(srpConnectionPoint, pinPoint);
                        break;
                    default:
                        break;
            }

            return srpConnectionPoint;
		}

        public void RemoveConnectionPoint(Guid businessConnectionPointIdentifier, ConnectionPointType connectionPointType)
		{
            // Removed port
            SRPConnectionPoint port = this.GetSRPConnectionPointFromBusinessIdentifier(businessConnectionPointIdentifier, connectionPointType);

            if (port != null)
            {
                switch (connectionPointType)
                {
                    case ConnectionPointType.IN:
                        this.RemoveInPort(port);
                        break;
                    case ConnectionPointType.OUT:
                        this.RemoveOutPort(port);
                        break;
                }
            }
		}

		public void MoveConnectionPoint(PointF pinPoint, Guid businessComponentIdentifier)
		{
			SRPBoundRectangle srpMainRectangle = this.MainRectangle as SRPBoundRectangle;
			// Every port on the main rectangle whose identifier matches is moved, not just the
			// first one.
			foreach (ConnectionPoint mo in srpMainRectangle.Ports)
			{
				SRPConnectionPoint srpConnectionPoint = mo as SRPConnectionPoint;
				if (srpConnectionPoint != null)
					if (srpConnectionPoint.BusinessIdentifier == businessComponentIdentifier)
					{
						// m_bLockUpdate is held only while both offsets are written, so X and Y
						// change together.
						m_bLockUpdate = true;
						srpConnectionPoint.OffsetX = pinPoint.X;
						srpConnectionPoint.OffsetY = pinPoint.Y;
						m_bLockUpdate = false;
					}
			}
		}

        public void UpdateConnectionPoint(Guid oldBusinessComponentIdentifier, Guid newBusinessComponentIdentifier)
        {
            SRPBoundRectangle srpMainRectangle = this.MainRectangle as SRPBoundRectangle;
			foreach (ConnectionPoint mo in srpMainRectangle.Ports)
			{
				SRPConnectionPoint srpConnectionPoint = mo as SRPConnectionPoint;
				if (srpConnectionPoint != null)
					if (srpConnectionPoint.BusinessIdentifier == oldBusinessComponentIdentifier)
					{
						srpConnectionPoint.BusinessIdentifier = newBusinessComponentIdentifier;
					}
			}
        }

        #endregion

	
       	public override SRPConnectionPoint GetSRPConnectionPointFromBusinessIdentifier(Guid businessIdentifier, ConnectionPointType connectionPointType)
		{
			switch (connectionPointType)
			{
				case ConnectionPointType.OUT:
					foreach (SRPConnectionPoint port in this.OutPorts)
					{
						// Only a port with no connections can match. If none is free, the search
						// falls back to the base class.
						if (port.Connections.Count == 0
							&&  businessIdentifier == port.BusinessIdentifier)
						{
							return port;
						}
					}
					break;
				case ConnectionPointType.IN:
					foreach (SRPConnectionPoint port in this.InPorts)
					{
						if (port.Connections.Count == 0
							&&  businessIdentifier == port.BusinessIdentifier)
						{
							return port;
						}
					}
					break;
			}
			return base.GetSRPConnectionPointFromBusinessIdentifier(businessIdentifier, connectionPointType);
		}

        public override SRPConnectionPoint GetSRPConnectionPointFromType(ConnectionPointType connectionPointType)
        {
			switch (connectionPointType)
			{
				case ConnectionPointType.OUT:
					foreach (SRPConnectionPoint port in this.OutPorts)
					{
						// The first free port of the given direction is returned, otherwise the
						// base result.
						if (port.Connections.Count == 0)
						{
							return port;
						}
					}
					break;
				case ConnectionPointType.IN:
					foreach (SRPConnectionPoint port in this.InPorts)
					{
						if (port.Connections.Count == 0)
						{
							return port;
						}
					}
					break;
			}
			return base.GetSRPConnectionPointFromType(connectionPointType);
        }

	    public float MinX
        {
            get
            {
                // This is the bottom-right corner of the resize rectangle in model coordinates.
                PointF p = this.ConvertToModelCoordinates(new PointF(this.resizeRectangle.PinPoint.X + this.resizeRectangle.Size.Width, this.resizeRectangle.PinPoint.Y + this.resizeRectangle.Size.Height));
                // Only connected ports count. With none, minX stays at float.MaxValue, so the
                // right edge minus IncreaseStep decides.
                float minX = float.MaxValue;
                foreach (SRPConnectionPoint connectionPoint in this.InPorts)
                {
                    PointF position;
                    if (connectionPoint.Connections.Count > 0)
                    {


                        position = ConvertToModelCoordinates(new PointF(connectionPoint.OffsetX, connectionPoint.OffsetY));

                        if (position.X < minX)
                            minX = position.X;
                    }
                }
                foreach (SRPConnectionPoint connectionPoint in this.OutPorts)
                {
                    PointF position;
                    if (connectionPoint.Connections.Count > 0)
                    {


                        position = ConvertToModelCoordinates(new PointF(connectionPoint.OffsetX, connectionPoint.OffsetY));

                        if (position.X < minX)
                            minX = position.X;
                    }
                }

                // The left limit is whichever is further left: the leftmost connected port or the
                // right edge minus the step. Example: right edge 400 and step 180 give 220. A
                // connected port at 150 gives 150.
                return Math.Min(minX, p.X - this.increaseStep);
                  
                

            }
        }

        public float MaxX
        {
            get
            {
                // This is the resize rectangle's pin point in model coordinates, used as the left
                // reference.
                PointF p = this.ConvertToModelCoordinates(this.resizeRectangle.PinPoint);
                float maxX = float.MinValue;
                foreach (SRPConnectionPoint connectionPoint in this.InPorts)
                {
                    PointF position;
                    if (connectionPoint.Connections.Count > 0)
                    {


                        position = ConvertToModelCoordinates(new PointF(connectionPoint.OffsetX, connectionPoint.OffsetY));

                        if (position.X > maxX)
                            maxX = position.X;
                    }
                }
                foreach (SRPConnectionPoint connectionPoint in this.OutPorts)
                {
                    PointF position;
                    if (connectionPoint.Connections.Count > 0)
                    {


                        position = ConvertToModelCoordinates(new PointF(connectionPoint.OffsetX, connectionPoint.OffsetY));

                        if (position.X > maxX)
                            maxX = position.X;
                    }
                }

                // The right limit is the rightmost connected port or the left reference plus the
                // step, whichever is larger. Example: 100 + 180 = 280 unless a connected port lies
                // further right.
                return Math.Max(maxX, p.X + this.increaseStep);
            }
        }

        protected override void AccumulateRefreshRect(ref RectangleF rcRefresh)
        {
            base.AccumulateRefreshRect(ref rcRefresh);

            // The refresh area is widened left by SEAOFFSET and up by 24 to cover the earthing
            // symbol drawn outside the bounds.
            rcRefresh.X += -SRPResizeableComponent.SEAOFFSET;
            rcRefresh.Width += SEAOFFSET;

            rcRefresh.Y += -24;
            rcRefresh.Height += 24;
        }

        public void ApplyVisualType(VisualEarthConnectionTypeOfTypes visualEarthConnectionTypeOfType)
        {
            // Nothing happens when the value is unchanged. A change clears the region cache and
            // marks the model modified.
            if (this.visualEarthConnectionTypeOfType != visualEarthConnectionTypeOfType)
            {
                this.visualEarthConnectionTypeOfType = visualEarthConnectionTypeOfType;
                this.m_rgnCache = null;

                if (this.Root != null)
                {
                    this.Root.Modified = true;
                }
            }
        }

        public void ApplyVisualType(VisualSeaTypes visualSEAType)
        {
            // This follows the same rule as the earthing type: an actual change clears the cache
            // and flags the model.
            if (this.visualSEAType != visualSEAType)
            {
                this.visualSEAType = visualSEAType;
                this.m_rgnCache = null;

                if (this.Root != null)
                {
                    this.Root.Modified = true;
                }
            }
        }

        public bool InResize
        {
            get { return this.inResize; }
            set { this.inResize = value; }
        }

        protected override void Render(Graphics gfx)
        {
            base.Render(gfx);

            // Render symbology

            if (!this.inResize)
            {

                // The pen is created once and reused, but its colour is copied from the line style
                // on every render.
                if (this.pen == null)
                {
                    this.pen = LineStyle.CreatePen();
                    this.pen.Width = 1;
                }
                this.pen.Color = this.LineStyle.LineColor;

                float pageScale = gfx.PageScale;
                PointF center = new PointF();

                // Without head end points the center stays at the origin.
                if (this.HeadEndPoints.Count > 0)
                {
                    ConnectionPoint headPoint = (ConnectionPoint) this.HeadEndPoints[0];
                    center = headPoint.GetPosition();
                }

                // The symbol anchor is moved 12 (30 * 2 / 5) up and left of the first head end
                // point.
                center = new PointF(center.X - SRPResizeableComponent.SEAOFFSET * 2 / 5, center.Y - SRPResizeableComponent.SEAOFFSET * 2/5);

                switch (this.visualSEAType)
                {
                    case VisualSeaTypes.Normal:
                        break;
                    case VisualSeaTypes.Drawing:
                        switch (this.visualEarthConnectionTypeOfType)
                        {
                            case VisualEarthConnectionTypeOfTypes.Ground:
                                // The short vertical stub is 12 long and the horizontal lead is
                                // SEAOFFSET (30) long to the left.
                                gfx.DrawLine(this.pen, center, new PointF(center.X, center.Y + SRPResizeableComponent.SEAOFFSET * 2 / 5));
                                gfx.DrawLine(this.pen, center, new PointF(center.X - SRPResizeableComponent.SEAOFFSET, center.Y));

                                 // Three bars stand 4 apart going left, with half-heights 6, 4 and
                                 // 2, so they shrink away from the lead.
                                 gfx.DrawLine(this.pen, new PointF(center.X - SRPResizeableComponent.SEAOFFSET, center.Y - 3 *  SRPResizeableComponent.SEALINEVOFFSET), new PointF(center.X - SRPResizeableComponent.SEAOFFSET, center.Y + 3 * SRPResizeableComponent.SEALINEVOFFSET));
                                 gfx.DrawLine(this.pen, new PointF(center.X - SRPResizeableComponent.SEAOFFSET - SRPResizeableComponent.SEALINEHOFFSET, center.Y - 2 * SRPResizeableComponent.SEALINEVOFFSET), new PointF(center.X - SRPResizeableComponent.SEAOFFSET - SRPResizeableComponent.SEALINEHOFFSET, center.Y + 2 * SRPResizeableComponent.SEALINEVOFFSET));
                                 gfx.DrawLine(this.pen, new PointF(center.X - SRPResizeableComponent.SEAOFFSET - 2*SRPResizeableComponent.SEALINEHOFFSET, center.Y - SRPResizeableComponent.SEALINEVOFFSET), new PointF(center.X - SRPResizeableComponent.SEAOFFSET - 2 * SRPResizeableComponent.SEALINEHOFFSET, center.Y + SRPResizeableComponent.SEALINEVOFFSET));

                                 // The font size follows the page scale.
                                 using (Font boldFont = new Font("Arial", 6 * pageScale))
                                 {
                                     SizeF size = gfx.MeasureString(this.ra, boldFont);

                                     // The label is right-aligned to the last bar and centred
                                     // vertically on the lead.
                                     gfx.DrawString(this.ra, boldFont, Brushes.Black, new PointF(center.X - SRPResizeableComponent.SEAOFFSET - 2 * SRPResizeableComponent.SEALINEHOFFSET - size.Width, center.Y - size.Height/2));
                                 }
                                 break;
                            case VisualEarthConnectionTypeOfTypes.Detached:
                                 break;
                        }
                        break;
                }
            }

            if(this.Selected)
            {
                // One grip is placed at each horizontal end. Each is centred on the edge, 4 either
                // side.
                this.RenderGrip(gfx, new PointF(-4, -5));
                this.RenderGrip(gfx, new PointF(this.Size.Width - 4, -5));
            }
        }

        private void RenderGrip(Graphics gfx, PointF topLeft)
        {
            // The grip height is Size.Height minus twice the top, so a top of -5 makes it Height +
            // 10, overhanging 5 above and 5 below.
            gfx.FillRectangle(Brushes.LightGray, topLeft.X, topLeft.Y, 8, this.Size.Height - 2 * topLeft.Y);
            // The blue pen is created once and kept until Dispose.
            if (this.bluePen == null)
            {
                this.bluePen = this.LineStyle.CreatePen();
                this.bluePen.Color = Color.Blue;
            }
            // Two columns of four short dashes, 3 apart, mark the grip.
            gfx.DrawLine(this.bluePen, topLeft.X + 2, topLeft.Y + 3, topLeft.X + 3, topLeft.Y + 3);
            gfx.DrawLine(this.bluePen, topLeft.X + 2, topLeft.Y + 6, topLeft.X + 3, topLeft.Y + 6);
            gfx.DrawLine(this.bluePen, topLeft.X + 2, topLeft.Y + 9, topLeft.X + 3, topLeft.Y + 9);
            gfx.DrawLine(this.bluePen, topLeft.X + 2, topLeft.Y + 12, topLeft.X + 3, topLeft.Y + 12);
            gfx.DrawLine(this.bluePen, topLeft.X + 5, topLeft.Y + 3, topLeft.X + 6, topLeft.Y + 3);
            gfx.DrawLine(this.bluePen, topLeft.X + 5, topLeft.Y + 6, topLeft.X + 6, topLeft.Y + 6);
            gfx.DrawLine(this.bluePen, topLeft.X + 5, topLeft.Y + 9, topLeft.X + 6, topLeft.Y + 9);
            gfx.DrawLine(this.bluePen, topLeft.X + 5, topLeft.Y + 12, topLeft.X + 6, topLeft.Y + 12);

            if (this.pen == null)
            {
                this.pen = LineStyle.CreatePen();
                this.pen.Width = 1;
            }
            gfx.DrawRectangle(this.pen, topLeft.X, topLeft.Y, 8, this.Size.Height - 2 * topLeft.Y);
        }

        public bool Selected
	    {
	        get { return this.selected; }
	        set
	        {
	            this.selected = value;
	        }
	    }

        protected override void Dispose(bool disposing)
        {
            // Pens are released only on explicit disposal and set to null so a later render would
            // recreate them.
            if (disposing)
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (bluePen != null)
                {
                    bluePen.Dispose();
                    bluePen = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
