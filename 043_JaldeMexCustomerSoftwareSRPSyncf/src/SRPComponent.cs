using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;
namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
	using SRPNodes;
	using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
	
	
	[Serializable()]
	public class SRPComponent : SRPGroup, IRigid, ISRPDynamicFeedTypeOfVisual, ISetInternalVisibility
	{   /// <summary>
		/// The member idInCircuit is the Id of the component in the current circuit.
		/// </summary>
		private int idInCircuit = -1;
		/// <summary>
		/// Private member isRigid says wether or not the component has a dynamical comportment in the circuit or not.
		/// For instance, a pump when properly configured is not rigid. When the circuit can not resolve his configuration, 
		/// it shows all the components that have no dynamical comportment. Later on, all super class should implement this not rigid member so when 
		/// this attribute is true, it means it's a rigid component.
		/// </summary>
		private bool isRigid=true;
		/// <summary>
		/// Type of the component.
		/// </summary>
		private SRPComponentTypes componentType;
		private SizeF annotationOffset;
		private bool hasFakeEnding;
		/// <summary>
		/// The member fakeEndingGuid is the Guid of the ending this component is connected to.
		///  It is used by SRPSubCircuit to find the exact element that needs tweeking.
		/// </summary>
		private Guid fakeEndingGuid;

		/// <summary>
		/// Component orientation when added to a circuit or sub circuit.
		/// </summary>
		private OrientationTypes orientationType;
		
		// Feed style related
		private VisualFeedTypeOfTypes feedStyle = VisualFeedTypeOfTypes.Unknown;
		private Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles;
		private Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles;

		private SRPActionBar actionBar;
		private SRPNotificationBar notificationBar;
		public SRPComponent(SizeF size, SRPComponentTypes componentType, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, 
			Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar, 
			Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, OrientationTypes isInHorizontalCircuit)
			: this(size, componentType, null, new SizeF(5, 5), isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, 0, isInHorizontalCircuit)
		{   
		}

		public SRPComponent(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, bool isRigid,
			Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles,
			Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar,
			Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, 
			OrientationTypes isInHorizontalCircuit)
			: this(size, componentType, specificAnnotationTypes, new SizeF(5, 5), isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, 0, isInHorizontalCircuit)
		{   
		}

		public SRPComponent(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid,
			Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles,
			Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles)
			: this(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, false, null, null, 0, OrientationTypes.Vertical)
		{
		}

		public SRPComponent(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid,
			Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles,
			Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar,
			Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems)
			: this(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, 0, OrientationTypes.Vertical)
		{
		}

		public SRPComponent(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid,
			Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles,
			Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar,
			Collection<SRPActionBarItem> actionBarItems, 
			Collection<SRPNotificationBarItem> notificationBarItems, float notificationBarItemsOffset, OrientationTypes isInHorizontalCircuit)
			: base(size)
		{
			this.isRigid = isRigid;
			this.annotationOffset = annotationOffset;
			OrientationType = isInHorizontalCircuit;
			this.componentType = componentType;
			
			this.lineStyles = lineStyles;
			// The caller's dictionary is mutated in place and kept by reference, so it must
			// contain Unfeed whenever Unknown is missing, or the lookup throws
			// KeyNotFoundException.
			if(!lineStyles.ContainsKey(VisualFeedTypeOfTypes.Unknown))
			{
				// Unknown is the initial feedStyle, so this entry guarantees InitializePort and
				// ApplyWpfStyle can look up the starting style.
				lineStyles.Add(VisualFeedTypeOfTypes.Unknown, lineStyles[VisualFeedTypeOfTypes.Unfeed]);
			}
			this.fillStyles = fillStyles;
			// Same rule as for lineStyles: without an Unknown entry, Unfeed must be
			// present.
			if(!fillStyles.ContainsKey(VisualFeedTypeOfTypes.Unknown))
			{
				fillStyles.Add(VisualFeedTypeOfTypes.Unknown, fillStyles[VisualFeedTypeOfTypes.Unfeed]);
			}

			Collection<AnnotationConfiguration> annotationTypes = defaultAnnotationTypes();
			if (specificAnnotationTypes != null && specificAnnotationTypes.Count > 0)
			{
				foreach(AnnotationConfiguration ac in specificAnnotationTypes)
				{
					annotationTypes.Add(ac);
				}
			}

			
			SRPAnnotation annotation = new SRPAnnotation(annotationTypes, false);
			// Any orientation other than Horizontal puts the annotation to the right of the body,
			// shifted by annotationOffset; Horizontal puts it directly below, ignoring the offset.
			// For example, a 40x20 body with the default 5x5 offset places it at (45, 5) or at (0,
			// 20).
			if(isInHorizontalCircuit!=OrientationTypes.Horizontal)
			{
				annotation.Translate(size.Width + annotationOffset.Width, annotationOffset.Height);
			}
			else
			{
				annotation.Translate(0, size.Height);
			}
			annotation.Name = ("retroAnnotation");
			annotation.EnableCentralPort = false;
			annotation.EditStyle.AllowSelect = true;
			annotation.Visible = true;
			annotation.EditStyle.Enabled = true;
			AppendChild(annotation);

			if (notificationBarItems != null && notificationBarItems.Count > 0)
			{
				notificationBar = new SRPNotificationBar(true);
				int position = 0;
				foreach(SRPNotificationBarItem item in notificationBarItems)
				    notificationBar.Insert(position++, item);
				// The notification bar is shifted left by the annotation offset width and down by
				// the given item offset.
				notificationBar.Translate(-annotationOffset.Width, notificationBarItemsOffset);
				notificationBar.Visible = true;
				AppendChild(notificationBar);
			}
			
			// actionBarItems is only dereferenced when hasActionBar is true, so it may be null
			// otherwise. The bar starts hidden.
			if (hasActionBar && actionBarItems.Count > 0)
			{
				actionBar = new SRPActionBar(false);
				int position = 0;
				foreach(SRPActionBarItem item in actionBarItems)
				    actionBar.Insert(position++, item);
				// The bar sits above the annotation's top edge with a 2 unit gap.
				actionBar.Translate(size.Width + annotationOffset.Width, annotationOffset.Height - actionBar.Size.Height - 2);
				actionBar.Visible = false;
				AppendChild(actionBar);
			}
		}

		/// <summary>
		/// Overridable. Notification bar items which are below the border of the annotation are not being drawn in AugerNegative annotation with InternalColor-->None,  BorderStyle --> Single.
		/// To avoid the overlay of this items, notificationBarItemsOffset must be to set (e.g. in AugerNegative 12f).
		/// </summary>
		protected virtual float NotificationBarItemsOffset
		{
			get { return 0; }
		}


		private static Collection<AnnotationConfiguration> defaultAnnotationTypes()
		{
			Collection<AnnotationConfiguration> annotationTypes = new Collection<AnnotationConfiguration>();
			annotationTypes.Add(new AnnotationConfiguration(false, SyncfusionDiagramAnnotationType.Name, SyncfusionAnnotationDisplayMode.All));
			return annotationTypes;
		}

		/// <summary>
		/// Clone constructor
		/// </summary>
		public SRPComponent(SRPComponent source) : this(source, true) {}

		public SRPComponent(SRPComponent source, bool complete)
			: base(source, complete)
		{
			// Basic attributes copy
			componentType = source.componentType;
			idInCircuit   = source.idInCircuit;
			annotationOffset = source.annotationOffset;
			isRigid = source.isRigid;
			OrientationType = source.OrientationType;
			// The style dictionaries are shared with the source, not copied, so adding an entry
			// through one component affects every clone.
			lineStyles = source.lineStyles;
			fillStyles = source.fillStyles;
			if (source.actionBar != null)
			{
				// The base clone constructor has already copied the children, so the bar fields
				// are re-bound by name to the clone's own children instead of pointing at the
				// source's bars.
				actionBar = GetChildByName(source.actionBar.Name) as SRPActionBar;
			}
			if (source.notificationBar != null)
			{
				notificationBar = GetChildByName(source.notificationBar.Name) as SRPNotificationBar;
			}
			if (complete)
			{
				// A complete clone drops the cached region so it is rebuilt from the copied shape.
				m_rgnCache = null;
			}
		}

		protected SRPComponent(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The attributes the clone constructor copies are read back by name.
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "componentType":
						componentType = (SRPComponentTypes)info.GetValue(entry.Name, typeof(SRPComponentTypes));
						break;
					case "idInCircuit":
						idInCircuit = info.GetInt32(entry.Name);
						break;
					case "annotationOffset":
						annotationOffset = (SizeF)info.GetValue(entry.Name, typeof(SizeF));
						break;
					case "isRigid":
						isRigid = info.GetBoolean(entry.Name);
						break;
					case "orientationType":
						orientationType = (OrientationTypes)info.GetValue(entry.Name, typeof(OrientationTypes));
						break;
					case "lineStyles":
						lineStyles = (Dictionary<VisualFeedTypeOfTypes, LineStyle>)info.GetValue(entry.Name, typeof(Dictionary<VisualFeedTypeOfTypes, LineStyle>));
						break;
					case "fillStyles":
						fillStyles = (Dictionary<VisualFeedTypeOfTypes, FillStyle>)info.GetValue(entry.Name, typeof(Dictionary<VisualFeedTypeOfTypes, FillStyle>));
						break;
					case "actionBar":
						actionBar = (SRPActionBar)info.GetValue(entry.Name, typeof(SRPActionBar));
						break;
					case "notificationBar":
						notificationBar = (SRPNotificationBar)info.GetValue(entry.Name, typeof(SRPNotificationBar));
						break;
				}
			}
		}
	   
		/// <summary>
		/// Access to the idInCircuit.
		/// </summary>
		public int IdInCircuit
		{
			get { return idInCircuit; }
			set  { idInCircuit = value; }
		}

		public SRPComponentTypes ComponentType
		{
			get { return componentType; }
		}

		public SizeF AnnotationOffset
		{
			get { return annotationOffset; }
		}

		public VisualFeedTypeOfTypes FeedStyle
		{
			set
			{
				// The value is ignored unless both dictionaries hold a style for it; setting the
				// current value again does nothing.
				if (feedStyle != value && lineStyles.ContainsKey(value) && fillStyles.ContainsKey(value))
				{
					feedStyle = value;
					ApplyWpfStyle(feedStyle);
				}
			}
			get
			{
				return feedStyle;
			}
		}

		public SRPActionBar ActionBar
		{
			set
			{
				if (actionBar != value)
				{
					if (actionBar != null)
					{
						RemoveChild(actionBar);
					}
					actionBar = value;
					if (actionBar != null)
					{
						AppendChild(actionBar);
					}
				}
			}
			get { return actionBar; }
		}

		public void AddActionBarItems(Collection<SRPActionBarItem> actionBarItems)
		{
			// Items are appended after any existing ones; a new bar is created only when none
			// exists yet.
			if(actionBarItems.Count>0)
			{
				int position = 0;
				bool isNewBar = actionBar == null;
				if (isNewBar)
				{
					actionBar = new SRPActionBar(false);
				}
				else
				{
					position = actionBar.ChildCount;
				}
				foreach(SRPActionBarItem item in actionBarItems)
				    actionBar.Insert(position++, item);
				// Placed like the constructor's action bar but relative to the current bounding
				// width rather than the construction size.
				if (isNewBar)
				{
					actionBar.Translate(BoundingRect.Width + annotationOffset.Width, annotationOffset.Height - actionBar.Size.Height - 2);
					actionBar.Visible = false;
					AppendChild(actionBar);
				}
			}
		}

		/// <summary>
		/// Access the member hasFakeEnding.
		/// </summary>
		public bool HasFakeEnding
		{
			set { hasFakeEnding = value; }
			get { return hasFakeEnding; }
		}
		/// <summary>
		/// Access the member fakeEndingGuid.
		/// </summary>
		public Guid FakeEndingGuid
		{
			set { fakeEndingGuid = value; }
			get { return fakeEndingGuid; }
		}

		/// <summary>
		/// Access the member orientationType.
		/// </summary>
		public OrientationTypes OrientationType
		{
			set { orientationType = value; }
			get { return orientationType; }
		}

		public SRPNotificationBar NotificationBar
		{
			get { return notificationBar; }
		}
		
		#region Overridden methods from Syncfusion
		protected override RectangleF GetPathBounds()
		{
			return base.GetPathBounds();
		}

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The key names written here must match those read in the serialization constructor.
			info.AddValue("componentType", componentType);
			info.AddValue("idInCircuit", idInCircuit);
			info.AddValue("annotationOffset", annotationOffset);
			info.AddValue("isRigid", isRigid);
			info.AddValue("orientationType", orientationType);
			info.AddValue("lineStyles", lineStyles);
			info.AddValue("fillStyles", fillStyles);
			info.AddValue("actionBar", actionBar);
			info.AddValue("notificationBar", notificationBar);
		}

		public override object Clone()
		{
			return new SRPComponent(this);
		}
		public override object PartialClone()
		{
			return new SRPComponent(this, false);
		}
		protected override System.Drawing.Drawing2D.GraphicsPath LogicalGraphicsPath
		{
			get
			{
				GraphicsPath tempPath = null;
				Matrix tempMatrix = null;
				// Winding fill mode makes overlapping child outlines combine into one region.
				GraphicsPath path = new GraphicsPath(FillMode.Winding);
				try
				{
					foreach (Node node in Nodes)
					{
						if (node.Visible)
						{
							if (tempPath != null)
							{
								tempPath.Dispose();
								tempPath = null;
							}

							tempPath = GetGraphicsPath(node);

							// Nodes whose path has empty bounds add nothing to the combined
							// outline.
							if (!(tempPath.GetBounds().Size.IsEmpty))
							{
								tempMatrix = GetTransformations(node);
								if (tempMatrix != null)
								{
									tempPath.Transform(tempMatrix);
									tempMatrix.Dispose();
									tempMatrix = null;
								}
								path.AddPath(tempPath, false);
							}
						}
					}
					// Each node's matrix is disposed right after it is applied.
					if (tempMatrix != null)
					{
						tempMatrix.Dispose();
						tempMatrix = null;
					}
					return path;
				}
				finally
				{
					if (tempMatrix != null)
					{
						tempMatrix.Dispose();
						tempMatrix = null;
					}
					if (tempPath != null)
					{
						tempPath.Dispose();
						tempPath = null;
					}
				}
			}
		}
		#endregion

			

		#region Public Method

		public void ApplyWpfStyle()
		{
			ApplyWpfStyle(VisualFeedTypeOfTypes.Unknown);
			applyEditStyle(EditStyle);
		}

		public void ApplyFakeWpfStyle()
		{
			ApplyWpfStyle(VisualFeedTypeOfTypes.Unknown);
			applyEditStyle(EditStyle);
		}

		public void ApplyWpfStyle(VisualFeedTypeOfTypes feedStyle)
		{
			// Lock
			SRPNodeUtilities.LockNodeUpdates(Parent);
			SRPNodeUtilities.LockNodeUpdates(this);

			// Apply on all members of the group
			foreach (Node node in Nodes)
			{
				SRPNodeUtilities.LockNodeUpdates(node);
				// Bounding rectangles and the node named "FakeBackground" keep their own styling.
				if(node.GetType()!= typeof(SRPBoundRectangle) && node.Name != "FakeBackground")
				{
					applyWpfStyleToNode(node, lineStyles[feedStyle], fillStyles[feedStyle]);		
				}
				SRPNodeUtilities.UnlockNodeUpdates(node);
			}
			ApplyWpfLineStyle(this, lineStyles[feedStyle]);

			foreach (JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPConnectionPoint point in HeadEndPoints)
			{
				SRPNodeUtilities.LockNodeUpdates(point);
				JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPStyleCreator.SetLineStyle(point, lineStyles[feedStyle]);
				SRPNodeUtilities.UnlockNodeUpdates(point);
			}

			// Apply on end point such that the connection line can be tweeked too
			foreach (JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPConnectionPoint point in TailEndPoints)
			{
				SRPNodeUtilities.LockNodeUpdates(point);
				JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPStyleCreator.SetLineStyle(point, lineStyles[feedStyle]);
				if (point.Connections.Count > 0) 
				{
					Node connectedNode = point.Connections[0].Container;
					if (connectedNode != null) 
					{
						ApplyWpfLineStyle(connectedNode, lineStyles[feedStyle]);
					}
				}
				SRPNodeUtilities.UnlockNodeUpdates(point);
			}
				
			SRPNodeUtilities.UnlockNodeUpdates(this);
			SRPNodeUtilities.UnlockNodeUpdates(Parent);
		}
		#endregion
	
		private void applyWpfStyleToNode(Node node, LineStyle newLineStyle, FillStyle newFillStyle)
		{
			ApplyWpfLineStyle(node, newLineStyle);
			applyEditStyle(node.EditStyle);
			
			FilledPath tmpFilledPath =  node as FilledPath;
			if (tmpFilledPath != null)
			{
				Color savedFillColor = newFillStyle.Color;
				// A path tagged "Filled" is filled with its own line color; the shared FillStyle
				// color is swapped temporarily and restored below, because that FillStyle object
				// is the one held in fillStyles.
				if(tmpFilledPath.Tag as string == "Filled")
				{
					newFillStyle.Color = tmpFilledPath.LineStyle.LineColor;
				}
				WpfFillStyle(tmpFilledPath, newFillStyle);
				if(tmpFilledPath.Tag as string == "Filled")
				{
					newFillStyle.Color = savedFillColor;
				}
			}
			node.EnableCentralPort = false;
		}

		protected virtual void ApplyWpfLineStyle(Node node, LineStyle newLineStyle)
		{
			JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPStyleCreator.SetLineStyle(node, newLineStyle);
		}

		protected virtual void WpfFillStyle(FilledPath filledPath, FillStyle newFillStyle)
		{
			JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPStyleCreator.SetFillStyle(filledPath, newFillStyle);
		}

		private static void applyEditStyle(EditStyle editStyle)
		{
			editStyle.HidePinPoint = true;
			editStyle.HideRotationHandle = true;
			editStyle.AllowChangeHeight = editStyle.AllowChangeWidth = false;
			// The delete is only availble for subcircuit
			editStyle.AllowDelete = false;
		}

		
		/// <summary>
		/// This methode return the rectangle (topleft rightrop...) that represent the bounds of the component.
		/// </summary>
		public override PointF[] BoundingPath()
		{
			// Corners in order NW, NE, SE, SW, each moved outward by the SRPGroup corner offsets.
			PointF[] result = new PointF[4];
			RectangleF boundingRectangle = BoundingRectangle;
			
			result[0] = new PointF(boundingRectangle.Left + SRPGroup.NorthWest.Width,
				boundingRectangle.Top + SRPGroup.NorthWest.Height);
			result[1] = new PointF(boundingRectangle.Right + SRPGroup.NorthEast.Width,
				boundingRectangle.Top + SRPGroup.NorthEast.Height);
			result[2] = new PointF(boundingRectangle.Right + SRPGroup.SudEast.Width,
				boundingRectangle.Bottom + SRPGroup.SudEast.Height);
			result[3] = new PointF(boundingRectangle.Left + SRPGroup.SudWest.Width,
				boundingRectangle.Bottom + SRPGroup.SudWest.Height);
			return result;
		}

		
		protected override void InitializePort(JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPConnectionPoint port)
		{
			// Uses the current FeedStyle, which is Unknown until one is applied, and so relies on
			// the Unknown entries added by the constructor.
			JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPStyleCreator.SetLineStyle(port, lineStyles[FeedStyle]);
			JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes.SRPStyleCreator.SetFillStyle(port, fillStyles[FeedStyle]);
		}

		public SRPComponent NotRigidComponent
		{
			get 
			{
				// Returns this only for a component with dynamic behaviour, so rigid components
				// yield null.
				if (isRigid)
				{
					return null;
				}
				return this;
			}
		}

		/// <summary>
		/// Access the member isRigid.
		/// </summary>
		public bool IsRigid
		{
			set {isRigid=value;}
			get {return isRigid;}
		}


		public virtual Image ExportAsImage
		{
			get
			{
				SizeF size = Size;
				// Two extra pixels per side leave room for antialiased edges; the size is
				// truncated to whole pixels.
				Bitmap bitmap = new Bitmap((int)size.Width + 2, (int)Size.Height + 2, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				Graphics graphics = Graphics.FromImage(bitmap);
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				graphics.Clear(Color.White);

				List<SRPConnectionPoint> hiddenPoints = new List<SRPConnectionPoint>();
				foreach (SRPConnectionPoint point in HeadEndPoints)
				{
					// Connection points are hidden for the snapshot and the visible ones are shown
					// again afterwards.
					if (point.Visible) hiddenPoints.Add(point);
					point.Visible = false;
				}
				foreach (SRPConnectionPoint point in TailEndPoints)
				{
					if (point.Visible) hiddenPoints.Add(point);
					point.Visible = false;
				}
				Draw(graphics);
				graphics.Dispose();
				foreach (SRPConnectionPoint point in hiddenPoints)
				{
					point.Visible = true;
				}
				// The white background becomes transparent, so any white drawn by the component
				// also turns transparent.
				bitmap.MakeTransparent(Color.White);
				return bitmap;
			}
		}

		#region ISRPVisualFeedType implementation
		public void ApplyVisualType(VisualFeedTypeOfTypes visualFeedTypeOfType)
		{
			// Unlike the FeedStyle setter, there is no check that the dictionaries hold this type,
			// so an unknown type throws KeyNotFoundException from ApplyWpfStyle.
			if (this.feedStyle != visualFeedTypeOfType)
			{
				this.feedStyle = visualFeedTypeOfType;
				this.ApplyWpfStyle(this.feedStyle);
				//cached region is shape dependent so need to kill.
				this.m_rgnCache = null;
				if (Root != null)
				{
					Root.Modified = true;
				}
			}
		}
		#endregion

		public void SetInternalVisibility(bool visible)
		{
			// The flag is raised so the visibility change does not trigger the usual update
			// handling.
			m_bLockUpdate = true;
			Visible = visible;
			m_bLockUpdate = false;
		}
	}
}
