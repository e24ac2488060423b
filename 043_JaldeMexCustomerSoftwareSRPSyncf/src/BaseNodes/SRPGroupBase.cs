using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.Serialization;

using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Documentation;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
	/// <summary>
	/// Group node that holds child nodes as one composite and manages their bounds, z-order and names.
	/// </summary>
#pragma warning disable 3005
    [Serializable]
	public partial class SRPGroupBase : Node, ICompositeNode, IZOrderContainer, IPartialCloneable 
	{
		#region Class SRPGroupBase

		#region private fields

		bool m_bCanUngroup;
		NodeCollection m_nodesChildren;
		bool m_bInitialize;

		[DocumentationExcludeAttribute]
		System.Collections.Hashtable m_tableName;
        Image m_bmpCache;

		#endregion

		#region Constructor/Destructor

		public SRPGroupBase()
		{
            m_bInitialize = true;
            m_bCanUngroup = true;
        }

		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
		public SRPGroupBase(NodeCollection nodesChildren) : this()
		{
			int nStartInd;
			AppendChildren(nodesChildren, out nStartInd);
		}

		/// <summary>
		/// Create a clone, clone all the children.
		/// </summary>
		/// <param name="src"></param>
		public SRPGroupBase(SRPGroupBase src) : this(src, true)
		{
		}

		/// <summary>
		/// Create a clone, whether to clone the children is determined by the bClone parameter.
		/// </summary>
		/// <param name="src"></param>
		/// <param name="complete"></param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
		public SRPGroupBase(SRPGroupBase src, bool complete) : base(src)
		{
            m_bInitialize = true;
            NodeCollection nodesClone = null;

			if (complete)
			{
				nodesClone = (NodeCollection) src.m_nodesChildren.Clone();
			}
			else
			{
				nodesClone = new NodeCollection();
				// In partial-clone mode a child that reports it is not part of the partial clone
				// is dropped; children without the partial-clone interface are always kept.
				foreach (Node node in src.m_nodesChildren)
				{
                    IPartialCloned pc = node as IPartialCloned;
                    if (pc == null || pc.IsClonedInPartialClone)
                    {
                        IPartialCloneable ipc = node as IPartialCloneable;
                        if (ipc == null)
                        {
                            nodesClone.Add((Node) node.Clone());
                        }
                        else
                        {
                            // Children that support partial cloning are partial-cloned too, so the
                            // same filtering applies down the whole nested group tree.
                            nodesClone.Add((Node) ipc.PartialClone());
                        }
                    }
				}
			}
			// A fresh collection owned by this group is built; the cloned collection itself is not
			// kept because its owner would not be this node.
			m_nodesChildren = new NodeCollection(this);
			m_nodesChildren.AddRange(nodesClone);

			//Bug 45556: Connection Tab point issue in the Group Node of SRP.Gui
			//Updating child node's parent to fix the BRS issue while create group and copy/paste group node
			bool bLock = m_bLockUpdate;
			// Reparenting children raises change notifications; the lock keeps each one from
			// re-running UpdateGroupInfo on a half-built group, and the previous lock state is
			// restored afterwards.
			m_bLockUpdate = true;
			UpdateChildrenParents();
			m_bLockUpdate = bLock;
			m_bCanUngroup = src.m_bCanUngroup;            

            // Recomputing the bounding rectangle after the children are attached brings the
            // connection points of attached lines up to date.
            UpdateBoundingRectangle(); // This seems necessary to update line connection points.
		}

		protected SRPGroupBase(SerializationInfo info, StreamingContext context) : base( info, context )
		{
            m_bInitialize = true;
            m_bCanUngroup = true;
            // Entries are matched by name so a stream without "CanUngroup" still loads and keeps
            // the constructor's value; the children are reparented later in OnDeserialized.
            foreach ( SerializationEntry entry in info )

			{
				switch ( entry.Name )
				{
					case "children":
						m_nodesChildren = (NodeCollection) info.GetValue("children", typeof(NodeCollection));
						break;

                    case "CanUngroup":
                        m_bCanUngroup = info.GetBoolean("CanUngroup");
                        break;
				}

			}
		}

		#endregion 
        
        #region Public

		/// <summary>
		/// Overriden. Returns the container's visible property. 
		/// If the container's visiblilty is true then checks whether there
		/// any elements inside it. If no elements found then return false else true.
		/// </summary>
		public override bool Visible
		{
			get 
			{
				bool bResult = base.Visible;
				if(bResult)
				{
					// A group with no children is reported invisible even when its own flag is
					// set, so empty groups are neither drawn nor offered for interaction.
					if(Nodes == null || Nodes.Count == 0)
						bResult = false;
				}
				return bResult;
			}
			set
			{
				base.Visible = value;
			}
		}

		/// <summary>
		/// Overridden. Returns the group's GraphicsPath.
		/// </summary>
		/// <value>GraphicsPath object</value>
		[Browsable( false )]
		protected override GraphicsPath LogicalGraphicsPath
		{

			get
			{			
					GraphicsPath gfxpath = null;				
					Matrix mtxGraphics = null;

					GraphicsPath gfxPathClone = new GraphicsPath(FillMode.Winding);

					try
					{
						foreach (Node node in Nodes) 
						{
							// Modified for Task-27785
							if (gfxpath != null)
							{
								// Only the path of the current child is kept alive; the previous
								// one is disposed before it is replaced, and the finally block
								// disposes the last.
								gfxpath.Dispose(); 
								gfxpath = null;
							}

							gfxpath = SRPGroupBase.GetGraphicsPath(node);
							
							// Children with an empty outline add nothing to the group path and are
							// skipped before any transform is built.
							if(gfxpath.GetBounds().Size.IsEmpty)
								continue;

							// Applying transformations to take into account the children's rotation
							if ( mtxGraphics != null )
								mtxGraphics.Dispose();
							mtxGraphics = SRPGroupBase.GetTransformations(node);
							if ( mtxGraphics != null )
								gfxpath.Transform ( mtxGraphics );

							gfxPathClone.AddPath ( gfxpath, false );						
						}

						// The matrix of the last child with a transform is disposed here;
						// matrices built for earlier children are disposed before being replaced.
						if ( mtxGraphics != null )
						{
							mtxGraphics.Dispose();
							mtxGraphics = null;
						}
					}
					finally
					{
						if ( mtxGraphics != null )
						{
							mtxGraphics.Dispose();
							mtxGraphics = null;
						}
						if ( gfxpath != null )
						{
							gfxpath.Dispose();
							gfxpath = null;
						}
					}

				    // The caller owns the returned path; it uses Winding fill so overlapping child
				    // outlines merge into one filled area instead of cancelling.
				    return gfxPathClone;				
			}
		}	
		
		/// <summary>
		/// Returns a matrix of the transformations per node.
		/// </summary>
		/// <param name="node">Node</param>
		/// <returns>Matrix object</returns>
		public static Matrix GetTransformations ( Node node )
		{
			// Normalizing angle between 0 and 360
			float fAngle = Geometry.ConvertToFullCircle( node.RotationAngle );
			return SRPGroupBase.GetTransformations( node.PinPoint, node.PinPointOffset, fAngle );
		}

		/// <summary>
		/// Returns a transformation matrix for the current pinpoint and angle
		/// </summary>
		/// <param name="ptPinPoint">Node's pinpoint</param>
		/// <param name="szPinOffset">Node's pinpoint offset</param>
		/// <param name="fAngle">Node's angle</param>
		/// <returns>Transformation matrix</returns>
		protected static Matrix GetTransformations( PointF ptPinPoint, SizeF szPinOffset, float fAngle )
		{
			// return null if no rotation & pinpoint offset available
			if ( ptPinPoint.X - szPinOffset.Width == 0 && ptPinPoint.Y - szPinOffset.Height == 0 && fAngle == 0 )
				return null;

			Matrix mtxGraphics = new Matrix();
			// Translation is applied first and rotation appended about the pinpoint; with pin
			// (50,40), offset (10,10) and 90 degrees, the shape moves by (40,30) and then turns
			// about (50,40).
			mtxGraphics.Translate( ptPinPoint.X - szPinOffset.Width, ptPinPoint.Y - szPinOffset.Height, MatrixOrder.Append );
			if ( fAngle != 0 )
				mtxGraphics.RotateAt( fAngle, ptPinPoint, MatrixOrder.Append );
			return mtxGraphics;
		}

		/// <summary>
		/// Returns the individual graphicspaths of the node for the grouppath
		/// </summary>
		/// <param name="node">Node</param>
		/// <returns>GraphicsPath object</returns>
		protected static GraphicsPath GetGraphicsPath ( Node node )
		{
			GraphicsPath retVal = null;

			GraphicsPath gPath = ( GraphicsPath ) logicalGraphicsPathPropertyInfo.GetValue ( node, null );
			if ( gPath != null )
				lock ( gPath )
				{
					// The clone is taken under a lock on the child's path so a concurrent rebuild
					// cannot change it mid-copy; the caller owns and must dispose the returned
					// copy.
					retVal = ( GraphicsPath ) gPath.Clone();
				}
			return retVal;
		}

		/// <summary>
		/// Property indicating to hide or show connection tabs.
		/// </summary>
		public override bool DrawPorts
		{
			get
			{
				return base.DrawPorts;
			}
			set
			{
				//Start atomic action for undo-redo when group node is collapsed/expanded.
				HistoryManager historyManager = HistoryManager;	
				// All child changes and the group's own change form one atomic action, so a single
				// undo reverts collapsing or expanding the ports.
				if(historyManager != null)
					historyManager.StartAtomicAction("Property Changed");

				foreach (Node node in this.Nodes)
				{
					node.DrawPorts=value;
				}
				base.DrawPorts=value;

				if(historyManager != null)
					historyManager.EndAtomicAction();
			}
		}
		/// <summary>
		/// Gets the child nodes count for this group node.
		/// </summary>
		public int ChildCount 
		{
			get { return Nodes.Count; }
		}

		/// <summary>
		/// Indicates whether group node can be ungrouped
		/// </summary>
		[
			Browsable(true), 
			Category( "Behavior" ), 
			Description( "Indicates whether composite node can be ungrouped" ), 
			DefaultValue(true)
		]
		public bool CanUngroup
		{
			get { return m_bCanUngroup; }
			set
			{
				// The value is written only when it differs and the changing handler has not
				// cancelled it; the history entry is recorded before the assignment.
				if (m_bCanUngroup != value && OnPropertyChanging(FullContainerName,DPN.CanUngroup, value))
				{
					RecordPropertyChanged(DPN.CanUngroup);
					m_bCanUngroup = value;
					OnPropertyChanged(FullContainerName,DPN.CanUngroup);
				}
			}
		}

		/// <summary>
		/// Provides access to lock state of update 
		/// </summary>
		[
		Browsable(false), 
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public bool LockUpdate
		{
			get{return m_bLockUpdate;}
			set{m_bLockUpdate= value;}
		}

		/// <summary>
		/// Property indicating the group nodes.
		/// </summary>
		protected NodeCollection Nodes 
		{
			get 
			{
				// Created lazily with this group as owner, so Nodes is never null even before any
				// child has been added.
				if (m_nodesChildren == null) 
					m_nodesChildren = new NodeCollection ( this ); 
				return m_nodesChildren;
			}
		}

		/// <summary>
		/// Property indicating the group nodes name.
		/// </summary>
		protected Hashtable NameTable 
		{
			get
			{
				if(m_tableName == null)
					m_tableName = new Hashtable();

				return m_tableName;
			}
		}
		#endregion

		#region Public methods

		public override object Clone ( ) 
		{
			return new SRPGroupBase ( this, true ); 
		}

		/// <summary>
		/// Virtual Clone used in partial Clone mode
		/// </summary>
		/// <returns>Node</returns>
		public virtual object PartialClone()
		{
			return new SRPGroupBase( this, false );
		}

		/// <summary>
		/// Returns false if the group has no child nodes; otherwise uses the base ContainsPoint.
		/// </summary>
		/// <param name="ptTest">Point</param>
		/// <returns></returns>
		public override bool ContainsPoint ( System.Drawing.PointF ptTest )
		{
			// An empty group has no outline to hit, so it never contains any point.
			if (Nodes.Count > 0)
				return base.ContainsPoint( ptTest );
			else
				return false;
		}

		/// <summary>
		/// If children is not null, perform the operations.
		/// </summary>
		protected override void UpdateHelperRegion ( )
		{
			if(Nodes.Count!=0)
				base.UpdateHelperRegion ( );
		}

		protected override void DoMoveRelatedActions ( float fX, float fY )
		{
			// Bridge and link updates are held while the base moves the group, so intersections
			// and connections are recomputed once, not for each child.
			if(m_mgrBridge!=null)
				m_mgrBridge.BeginUpdateIntersection();

			if(m_mgrLink!=null)
			{
				m_mgrLink.BeginSynchronization();
				m_mgrLink.SynchronizeNodeConnections(this);
			}

			base.DoMoveRelatedActions ( fX, fY );

			if(m_mgrBridge!=null)
				m_mgrBridge.EndUpdateIntersection();
			if(m_mgrLink!=null)
				m_mgrLink.EndSynchronization();
        }

        protected override void DoSizeRelatedActions(SizeF szOldSize, SizeF szNewSize)
        {
            NodeCollection nodes = this.Nodes;
            // History is paused while the children are rescaled, so only the group's own resize is
            // recorded and a single undo reverses it.
            this.SafeHistoryPause();

            if (this.m_mgrBridge != null)
                m_mgrBridge.BeginUpdateIntersection();

            if (this.m_mgrLink != null)
                this.m_mgrLink.BeginSynchronization();
            
            // ResizeChildren may change szNewSize when the group is scaled uniformly, and the base
            // call after it must see the adjusted size.
            this.ResizeChildren(nodes,szOldSize,ref szNewSize);

            this.SafeHistoryResume();
            // The cached bitmap is out of date once the children are resized, so it is dropped
            // before the base redraw path runs.
            this.ResetRenderCache();
            base.DoSizeRelatedActions(szOldSize, szNewSize);

            if (this.m_mgrBridge != null)
                m_mgrBridge.EndUpdateIntersection();

            if (this.m_mgrLink != null)
                this.m_mgrLink.EndSynchronization();
		}


		/// <summary>
		/// Each saved connection is removed from its port, so the list returned here is the only
		/// record and must be passed to RestoreConnections to reconnect.
		/// </summary>
		protected ArrayList SaveConnections( NodeCollection nodes )
		{
			ArrayList savedConnectionsList = new ArrayList();
			ArrayList nChList = null;
			EndPointConnection ecItem = null;

			//Get the end point if connected

			foreach (Node node in nodes)
			{
				ICompositeNode group = node as ICompositeNode;
				if (group != null)
				{
					NodeCollection childNodes = new NodeCollection();
					int nCount = group.ChildCount;
					for (int i = 0; i < nCount; i++)
					{
						Node curNode = group.GetChild(i);
						childNodes.Add(curNode);
					}
				
					// Nested groups are gathered through GetChild into a temporary collection, so
					// their connections are saved and disconnected as well.
					nChList = SaveConnections(childNodes);
					if (nChList != null && nChList.Count > 0)
					{
						savedConnectionsList.AddRange(nChList);
					}
				}

				IEndPointContainer epContainer = node as IEndPointContainer;
				if(epContainer != null)
				{
					if(epContainer.HeadEndPoint.Port != null)
					{
						ecItem = new EndPointConnection();
						ecItem.Port =epContainer.HeadEndPoint.Port;

						EndPointCollection epList = new EndPointCollection();
						epList.AddRange(ecItem.Port.Connections);
						ecItem.EndPoints = epList;
						
						savedConnectionsList.Add(ecItem);

						// The whole port is disconnected, so every endpoint on it is saved
						// and restored.
						ecItem.Port.DisconnectAll();
					}
					if(epContainer.TailEndPoint.Port!=null)
					{
						ecItem = new EndPointConnection();
						ecItem.Port = epContainer.TailEndPoint.Port;

						EndPointCollection epList = new EndPointCollection();
						epList.AddRange(ecItem.Port.Connections);
						ecItem.EndPoints = epList;
						
						savedConnectionsList.Add(ecItem);

						ecItem.Port.DisconnectAll();
					}
				}
				foreach(ConnectionPoint cp in node.Ports)
				{
					if(cp.Connections.Count>0)
					{
						ecItem = new EndPointConnection();
						ecItem.Port = cp;

						EndPointCollection epList = new EndPointCollection();
						epList.AddRange(cp.Connections);
						ecItem.EndPoints = epList;
						
						savedConnectionsList.Add(ecItem);

						cp.DisconnectAll();
					}
				}
			}
			return savedConnectionsList;
		}
		
		protected static void RestoreConnections( ArrayList portConnections )
		{
			foreach(EndPointConnection curSet in portConnections) 
            {
				// Quiet mode keeps reconnection from raising a collection event for each endpoint;
				// it is reset after each port even if the list is empty.
				curSet.Port.Connections.QuietMode = true;
				foreach(EndPoint ep in curSet.EndPoints)
				{
					curSet.Port.Connect(ep);
				}
				curSet.Port.Connections.QuietMode = false;
            }
	    }
		
		#endregion 

		#region Protected methods

		/// <summary>
		/// If provider is set, subscribe to NodeCollectionChanging and NodeCollectionChanged events. If it is null, unsubscribe.
		/// </summary>
		/// <param name="provider"></param>
		public override void UpdateReferences ( IServiceReferenceProvider provider )
		{
			// Handlers are added when a provider arrives and removed when it is cleared, so
			// calling this twice with a provider subscribes twice and each event is handled twice.
			if ( m_eventSink != null && provider != null )
			{
				m_eventSink.NodeCollectionChanging += new CollectionExEventHandler(EventSink_NodeCollectionChanging);
				m_eventSink.NodeCollectionChanged += new CollectionExEventHandler(EventSink_NodeCollectionChanged);
			}
			else if ( m_eventSink != null && provider == null )
			{
				m_eventSink.NodeCollectionChanging -= new CollectionExEventHandler(EventSink_NodeCollectionChanging);
				m_eventSink.NodeCollectionChanged -= new CollectionExEventHandler(EventSink_NodeCollectionChanged);
			}

			base.UpdateReferences( provider );

			// Service references reach the child collection and then each child, so nested groups
			// receive the same provider.
			Nodes.UpdateServiceReferences( provider );
			
			foreach ( Node nodeCur in Nodes )
				nodeCur.UpdateServiceReferences( provider );
		}

		/// <summary>
		/// Save the object data
		/// </summary>
		/// <param name="info">Object for storing data</param>
		/// <param name="context">Stream storage for object</param>
		protected override void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData ( info, context );

			// The key names written here must match those read in the serialization constructor.
			info.AddValue("children", Nodes); 
            info.AddValue("CanUngroup", m_bCanUngroup);
		}

		protected override void Render ( System.Drawing.Graphics gfx )
		{
			base.Render ( gfx );
			this.RenderChildren ( gfx );
		}

		protected virtual void RenderChildren ( Graphics gfx )
		{
            // The cached bitmap is used only at page scale 1; at any other scale every child is
            // drawn directly.
            if (m_bmpCache != null && gfx.PageScale == 1)
            {
                RenderCachedImage(gfx);
                return;
            }
			foreach ( Node childCur in Nodes )
				childCur.Draw( gfx);
		}

		protected override void OnParentChanged ( )
		{
			bool bLock = m_bLockUpdate;
			// Reparenting raises notifications that would re-run the group update; the lock holds
			// them off until every child points to this group.
			m_bLockUpdate = true;
			foreach ( Node child in Nodes )
			{				
				child.Parent = this;
			}
			m_bLockUpdate = bLock;
		}

		/// <summary>
		/// Re-initalizes the children after node is deserialized
		/// </summary>
		protected override void OnDeserialized()
		{
			base.OnDeserialized();

			NodeCollection nodeParentsChildren = new NodeCollection( this );
			
			bool bLockUpdateOld = m_bLockUpdate;
			m_bLockUpdate = true;
			
			foreach ( object child in Nodes )
			{
				Node nodeChild = child as Node;
				if ( nodeChild != null )
				{
					nodeChild.Parent = this;
					nodeChild.UpdateServiceReferences (this);
					(( IDeserializationCallback ) nodeChild).OnDeserialization ( null );
					nodeParentsChildren.Add( nodeChild );
				}
			}
			
			m_bLockUpdate = bLockUpdateOld;
			
			nodeParentsChildren.UpdateServiceReferences ( this );

			//map our member variables to the deserialized versions
			m_nodesChildren = nodeParentsChildren;
		}

		protected override void AccumulateRefreshRect ( ref RectangleF rcRefresh )
		{
			rcRefresh = RectangleF.Empty;
			foreach ( Node nodeCur in Nodes )
			{
				RectangleF	rcNodeRefresh = nodeCur.RefreshRect;
				// Empty child rectangles are skipped so they do not pull the union toward the
				// origin; the first non-empty one seeds the result.
				if ( rcRefresh.Size.IsEmpty )
					rcRefresh = rcNodeRefresh;
				else
					if ( ! rcNodeRefresh.Size.IsEmpty )
						rcRefresh = System.Drawing.RectangleF.Union( rcRefresh, rcNodeRefresh );
			}
			base.AccumulateRefreshRect ( ref rcRefresh );
		}

		/// <summary>
		/// Returns the actual enclosing rectangle for all the nodes contained in the current CompositeNode.
		/// </summary>
		/// <returns></returns>
		protected override RectangleF GetPathBounds ( )
		{
			RectangleF rcBounds = RectangleF.Empty;
			foreach(Node node in Nodes)
			{
				RectangleF nodeBound = GetBoundsRect(node);
				if(rcBounds.Size.IsEmpty)
					rcBounds = nodeBound;
				else
					rcBounds = RectangleF.Union(rcBounds,nodeBound);
			}
			return rcBounds;
		}

		/// <summary>
		/// Resizes the child nodes. HandlesHitTesting.CanResizeChildren determine whether the children can
		/// be stretched, or simply scaled to the changed width or height.
		/// </summary>
		/// <param name="nodes"></param>
		/// <param name="szOldSize"></param>
		/// <param name="szNewSize"></param>
		private void ResizeChildren ( NodeCollection nodes, SizeF szOldSize, ref SizeF szNewSize )
		{
			// When the size is unchanged no matrix is built and szNewSize stays as passed.
			if (szOldSize == szNewSize)
				return;		

			SRPGroupBase parent = Parent as SRPGroupBase;

			bool bLock = false;
			if (parent != null)
			{
				bLock = parent.LockUpdate;
				// The parent group's own updates are held while this group rescales, so its bounds
				// are recomputed once at the end and not for each child.
				parent.LockUpdate = true;
			}

			// The scale is uniform only when the aspect ratio is not locked and the children may
			// not be stretched; otherwise width and height scale independently.
			bool bScaling = !EditStyle.AspectRatio
				&& !HandlesHitTesting.CanResizeChildren(this);

			using (Matrix mtxScale = new Matrix())
			{
				RectangleF rcResult = RectangleF.Empty;
				bool bFirst = true;

				if (bScaling)
				{
					float fScale;
					// Growing in either dimension, compared after rounding to whole units, uses
					// the larger ratio and shrinking uses the smaller: 100x50 to 120x55 gives
					// max(1.2, 1.1) = 1.2.
					if((Math.Round(szNewSize.Width,0) > Math.Round(szOldSize.Width,0)) || (Math.Round(szNewSize.Height,0) > Math.Round(szOldSize.Height,0)))
						fScale = Math.Max(szNewSize.Width / szOldSize.Width, szNewSize.Height / szOldSize.Height);
					else
						fScale = Math.Min(szNewSize.Width / szOldSize.Width, szNewSize.Height / szOldSize.Height);

					mtxScale.Scale(fScale, fScale);
				}
				else
				{
					// A new dimension of zero keeps a factor of 1 on that axis; an old dimension
					// of zero with a non-zero new one divides by zero and yields infinity.
					float fScaleX = szNewSize.Width != 0?(szNewSize.Width / szOldSize.Width):1, 
						fScaleY = szNewSize.Height != 0?(szNewSize.Height / szOldSize.Height):1;
						
					mtxScale.Scale(fScaleX, fScaleY);
				}

				// adjust pinpoint & size information
				foreach ( Node nodeCur in nodes )
				{
					UpdateChildBoundsInfo( nodeCur, mtxScale );

					// accumulate bounding rectangle
					RectangleF bndCur = (( IUnitIndependent ) nodeCur).GetBoundingRectangle( MeasureUnits.World, false );
					rcResult = bFirst ? bndCur : RectangleF.Union( rcResult, bndCur );
					bFirst = false;
				}

				if (bScaling)
				{	
					// if scaling, adjust the group's size
					RectangleF rcAdjusted = rcResult;
					// With uniform scaling the children's union can differ from the size asked
					// for; if it differs by more than 2 units, the group takes the union size and
					// reports it back through szNewSize.
					if (! Geometry.EqualPoints(szNewSize.ToPointF(),rcAdjusted.Size.ToPointF(),2))
					{
						// Set through BoundsInfo directly so the adjusted size is not recorded in
						// the history a second time.
						this.BoundsInfo.SetSize(rcAdjusted.Size, MeasureUnits.World);	// don't record this

						szNewSize = rcAdjusted.Size;
					}
				}

				// The parent's lock is restored inside the using block, so the matrix is disposed
				// only after the parent may update again.
				if (parent != null)
					parent.LockUpdate = bLock;
			}
		}

		/// <summary>
		/// Updates the group's child nodes' parent.
		/// </summary>
		protected virtual void UpdateChildrenParents()
		{
			foreach(Node node in m_nodesChildren)
			{
				node.Parent = this;
			}
		}

		/// <summary>
		/// Returns the child nodes' bounding rectangle.
		/// </summary>
		/// <param name="nodes"></param>
		/// <returns>RectangleF structure</returns>
		protected virtual RectangleF GetBoundingRect( NodeCollection nodes )
		{
			int nNoOfNodes = nodes.Count;
			RectangleF rcBoundingRect = RectangleF.Empty;

			if ( nNoOfNodes > 0 )
			{
				// Bounds are in world units without the parent transform, the same space in which
				// UpdateGroupInfo translates the children.
				rcBoundingRect = (( IUnitIndependent ) nodes [ 0 ]).GetBoundingRectangle ( MeasureUnits.World, false );
                
                RectangleF rcBoundingRectangle;
				for ( int iNode = 1; iNode < nNoOfNodes; ++ iNode )
				{
					rcBoundingRectangle = (( IUnitIndependent ) nodes [ iNode ]).GetBoundingRectangle ( MeasureUnits.World, false );
                    rcBoundingRect = RectangleF.Union ( rcBoundingRect, rcBoundingRectangle );
                }
			}
			return rcBoundingRect;
		}

		/// <summary>
		/// Update the individual child node's parent transformation.
		/// </summary>
		/// <param name="nodeCur"></param>
		/// <param name="mtxScale"></param>
		private void UpdateChildBoundsInfo( Node nodeCur, Matrix mtxScale )
		{
			// Edit-style locks are lifted so the group can resize and move a child that the user
			// may not; they are restored at the end.
			EditStyle currEditStyle = QuiteResetEditStyle(nodeCur);
			
			PointF ptPinPoint = (( IUnitIndependent ) nodeCur).GetPinPoint( MeasureUnits.World );
			SizeF szSize = (( IUnitIndependent ) nodeCur).GetSize( MeasureUnits.World );
				
			ptPinPoint = Geometry.AppendMatrix( ptPinPoint, mtxScale );

			using (Matrix matrix = new Matrix ())
			{
				matrix.Rotate ( nodeCur.RotationAngle );
				PointF [] aptSizeAxis = new PointF [ 2 ];
				aptSizeAxis [ 0 ] = new PointF ( szSize.Width, 0 );
				aptSizeAxis [ 1 ] = new PointF ( 0, szSize.Height );
				// The size axes are rotated into the group frame, scaled there, then rotated back;
				// a 10x20 child at 90 degrees under a scale of (2,1) becomes 10x40.
				matrix.TransformPoints ( aptSizeAxis );
				mtxScale.TransformPoints ( aptSizeAxis );
				matrix.Invert ();
				matrix.TransformPoints ( aptSizeAxis );
				SizeF szNewSize = SizeF.Empty;
				// Adding and subtracting the old width leaves the new length of the scaled axis:
				// the new width equals the length of the first axis vector.
				szNewSize.Width = szSize.Width + ( ( float ) ( Geometry.PointDistance ( PointF.Empty, aptSizeAxis [ 0 ] ) ) - szSize.Width );
				szNewSize.Height = szSize.Height + ( ( float ) ( Geometry.PointDistance ( PointF.Empty, aptSizeAxis [ 1 ] ) ) - szSize.Height );

				this.UpdatePinAndSize( nodeCur, ptPinPoint, szNewSize );

				this.QuiteRestoreEditStyle(nodeCur, currEditStyle);
			}
		}

		/// <summary>
		/// Update the node's pinpoint and the group's size.
		/// </summary>
		/// <param name="nodeCur"></param>
		/// <param name="ptPinPoint"></param>
		/// <param name="szSize"></param>
		private void UpdatePinAndSize( Node nodeCur, PointF ptPinPoint, SizeF szSize )
		{
			//___________________________________________________________________Bugfix start for BB23430
			//Disable BoundaryConstraint to avoid the infinite loop.
			Model rootModel = this.Root;
			bool oldEnabled = false;
			if(rootModel != null)
			{
				oldEnabled = rootModel.BoundaryConstraintsEnabled;
				// Boundary constraints are switched off while the size and pinpoint are set one
				// after the other, because a check between the two steps would reposition the
				// child and start an update loop.
				base.QuiteBoundarySet(false);
			}
			//_____________________________________________________________________Bugfix end for BB23430
			
			(( IUnitIndependent ) nodeCur).SetSize( szSize, MeasureUnits.World );
			(( IUnitIndependent ) nodeCur).SetPinPoint( ptPinPoint, MeasureUnits.World );
			
			//___________________________________________________________________Bugfix start for BB23430
			//Restore the BoundaryConstraint.
			if(rootModel != null) 
			{
				base.QuiteBoundarySet(oldEnabled);
			}
			//_____________________________________________________________________Bugfix end for BB23430
		}

		/// <summary>
		/// Updates group's position and size.
		/// </summary>
		protected virtual void UpdateGroupInfo ()
		{
			// The lock guard stops recursion: moving the children below raises notifications that
			// come back to this method.
			if(m_bLockUpdate == false)
			{
				m_bLockUpdate = true;
				base.SafeHistoryPause();
				
				EditStyle currEditStyle = this.QuiteResetEditStyle(this);

				NodeCollection nodes = this.Nodes;

				// update composite node bounds
				RectangleF rcBoundingRect = GetBoundingRect( nodes );
				UpdateBoundsInfo( rcBoundingRect );
				
				// ajust children origin according to pinpoint
				EditStyle currChildEditStyle;
				foreach( Node  nodeChild in nodes)
				{
					currChildEditStyle = this.QuiteResetEditStyle(nodeChild);
					
					// Children are shifted so the union's top-left becomes the group's local
					// origin; for a union starting at (30,20) every child moves by (-30,-20).
					nodeChild.Translate(-rcBoundingRect.X, -rcBoundingRect.Y, MeasureUnits.World );
					
					this.QuiteRestoreEditStyle(nodeChild, currChildEditStyle);
				}

				this.QuiteRestoreEditStyle(this, currEditStyle);

				base.SafeHistoryResume();
				m_bLockUpdate = false;
			}
		}

		/// <summary>
		/// Updates the group's positions and rotation.
		/// </summary>
		/// <param name="rcBounds"></param>
		protected virtual void UpdateBoundsInfo ( RectangleF rcBounds )
		{
			SizeF szPinOffset = BoundsInfo.GetPinOffset ( MeasureUnits.World );
			SizeF szBoundingSize = BoundsInfo.GetSize ( MeasureUnits.World );
			float fNodeAngle = RotationAngle;
			PointF ptUpperLeftPoint = GetUpperLeftPoint ( MeasureUnits.World );
			PointF ptCurrentPinPoint = BoundsInfo.GetPinPoint ( MeasureUnits.World );

			rcBounds.Offset ( ptUpperLeftPoint );

            // Evaluate offset in terms of current boundary (fix ratio if necessary)
            SizeF szPinOffsetNew;
			// The first bounds update after construction centres the pin; after that the pin keeps
			// its fractional position, so with an offset of 25 on a width of 100 and a new width
			// of 200, the new offset is 50.
			if ( m_bInitialize)
			{
				szPinOffsetNew = new SizeF( rcBounds.Width / 2, rcBounds.Height / 2 );
                m_bInitialize = false;
			}
		    else
			{
				// A zero old dimension falls back to the centre ratio of 0.5.
				float fWidthRatio = szBoundingSize.Width != 0 ? szPinOffset.Width / szBoundingSize.Width : 0.5f;
				float fHeightRatio = szBoundingSize.Height != 0 ? szPinOffset.Height / szBoundingSize.Height : 0.5f;
				szPinOffsetNew = new SizeF( rcBounds.Width * fWidthRatio, rcBounds.Height * fHeightRatio );
			}

			// Evaluate new node (absolute) pin position
			PointF ptPinPointNew = new PointF( rcBounds.X + szPinOffsetNew.Width, rcBounds.Y + szPinOffsetNew.Height );
			PointF[] aptCurPinPoint = { ptPinPointNew };
			using ( Matrix mtxRotate = new Matrix ( ) )
			{
				// The new pin is rotated and flipped about the current pin, so a rotated or
				// flipped group keeps its visual placement when its bounds change.
				mtxRotate.RotateAt ( fNodeAngle, ptCurrentPinPoint, MatrixOrder.Append );
				this.AppendFlipTransforms ( mtxRotate, ptCurrentPinPoint, FlipX, FlipY );
				mtxRotate.TransformPoints ( aptCurPinPoint );
			}
			ptPinPointNew = aptCurPinPoint [ 0 ];

			// update bounds and pin offset without recording
			SizeF szSize = rcBounds.Size;
			// Size, offset and pin are written in this order without recording, so a history entry
			// is never made from a half-updated bounds state.
			BoundsInfo.SetSize ( szSize, MeasureUnits.World );	// don't record this

			BoundsInfo.SetPinOffset ( szPinOffsetNew, MeasureUnits.World );
			BoundsInfo.SetPinPoint ( ptPinPointNew, MeasureUnits.World );
		}

		/// <summary>
		/// Temporarily allows (without recording any history) moving, deleting, rotating and resizing of a node.
		/// </summary>
		/// <param name="node">Node to be resetted</param>
		/// <returns>Original EditStyle value of the node</returns>
		protected EditStyle QuiteResetEditStyle( Node node )
		{
			// A copy of the style is returned, since the node's own style object is changed below;
			// callers must pass it to QuiteRestoreEditStyle.
			EditStyle currEditStyle = (EditStyle) node.EditStyle.Clone ( );

			// pause event notification since this is a change controlled from the composite node
			Model rootModel = this.Root;
			if ( rootModel != null )
			{
				// Events and history are paused so lifting the locks leaves no undo entry and
				// raises no property events.
				rootModel.EventSink.Pause();
				rootModel.HistoryManager.Pause();
			}

            // temporarily change node's editstyle
            node.EditStyle.AllowMoveX = true;
            node.EditStyle.AllowMoveY = true;
            node.EditStyle.AllowDelete = true;
            node.EditStyle.AllowRotate = true;
            node.EditStyle.AllowChangeWidth = true;
            node.EditStyle.AllowChangeHeight = true;

            // resume events
            if (rootModel != null)
            {
                rootModel.HistoryManager.Resume();
                rootModel.EventSink.Resume();
            }

			return currEditStyle;
		}

		/// <summary>
		/// Temporarily restores (without recording any history) the editstyle of a node to its previous value.
		/// </summary>
		/// <param name="node">Node whose EditStyle is to be restored</param>
		/// <param name="editStyle">EditStyle which is to be restored</param>
		protected void QuiteRestoreEditStyle ( Node node, EditStyle editStyle )
		{
			Model rootModel = this.Root;
			if ( rootModel != null )
			{
				// pause event notification since this is a change controlled from the composite node
				rootModel.EventSink.Pause();
				rootModel.HistoryManager.Pause();
			}

			// restore node's editstyle
			node.EditStyle.AllowMoveX = editStyle.AllowMoveX;
			node.EditStyle.AllowMoveY = editStyle.AllowMoveY;
			node.EditStyle.AllowDelete = editStyle.AllowDelete;
			node.EditStyle.AllowRotate = editStyle.AllowRotate;
			node.EditStyle.AllowChangeWidth = editStyle.AllowChangeWidth;
			node.EditStyle.AllowChangeHeight = editStyle.AllowChangeHeight;
    
			// resume events
			if ( rootModel != null )
			{
				rootModel.HistoryManager.Resume();
				rootModel.EventSink.Resume();
			}
		}
		#endregion

		#region ICompositeNode Interface private implementation

		/// <summary>
		/// Returns whether the node can be append to the parent. 
		/// If parent's child matches with the node, return false.
		/// If parent is a compostite node then unroll it and carry out the same procedure.
		/// </summary>
		/// <param name="parent">Parent node</param>
		/// <param name="nodeAppending">Child node</param>
		/// <returns>true if the node can be appended</returns>
		public bool CanAppendChild ( ICompositeNode parent, Node nodeAppending )
		{
			// The search recurses into nested groups, so a node already anywhere in the tree is
			// refused; the search stops as soon as the node is found at any depth.
			bool bCanAppend = true;
			for ( int i = 0; i < parent.ChildCount; ++ i )
			{
				Node child = parent.GetChild ( i );
				ICompositeNode nodeGroup = child as ICompositeNode;
				if ( nodeGroup != null )
				{
					bCanAppend = CanAppendChild ( nodeGroup, nodeAppending );
					if ( !bCanAppend )
						break;
				}
				else if ( child.Equals ( nodeAppending ) )
				{
					bCanAppend = false;
					break;
				}
			}
			return bCanAppend;
		}


		private static bool IsBridgable ( Node node )
		{
			return node is ConnectorBase;
		}

		public void UpdateCompositeBounds ()
		{
			// Bounds, connections and render caches are refreshed only when no update lock is
			// held; names are generated either way.
			if (m_bLockUpdate == false)
			{
				UpdateGroupInfo();
				if(m_mgrLink!=null)
				{
					/*Check the layout*/
					m_mgrLink.SynchronizeNodeConnections(this);
				}

				UpdateContainerBounds ();

				// force path calculations to be done after the bounds have been set
				m_rgnCache = null;
				ResetRenderCache();

				UpdateBoundingRectangle(); // This seems necessary to update line connection points.
			}

			//Bug 45466: Requirement: SRP.Gui needs to support multiple objects in a Group node
			GenerateChildrenUniqueNames();
		}

		/// <summary>
		/// Reads the base class's non-public LogicalGraphicsPath through reflection, so
		/// GetGraphicsPath can fetch each child's outline from a static context; resolved once per
		/// type load, and GetValue throws if the property is absent.
		/// </summary>
		private static PropertyInfo logicalGraphicsPathPropertyInfo = typeof ( Node ).GetProperty ( "LogicalGraphicsPath", BindingFlags.Instance | BindingFlags.NonPublic );

		#endregion

		#region IZOrderContainer Interface private implementation

		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public int ZOrderDepth
		{
			get { return Nodes.Count; }
		}

		/// <summary>
		/// Gets the collection index of the node
		/// </summary>
		/// <param name="node">child node</param>
		/// <returns>index of the node in the nodes collection</returns>
		public int GetZOrder(Node node)
		{
			return Nodes.IndexOf(node);
		}

		/// <summary>
		/// Changes the z-order
		/// </summary>
		/// <param name="node">z-order changed node</param>
		/// <param name="zOrder">New Z-Order</param>
		/// <returns>Previous Z-Order</returns>
		public int SetZOrder(Node node, int zOrder)
		{
			int nNoOfNodes = Nodes.Count;
			if(node==null)
				throw new ArgumentNullException("node");

			int nCurIndex = -1;
			ZOrderUpdate eChange = ZOrderUpdate.Move;
			// Out-of-range targets and cancelled changes are rejected before any history is
			// recorded; -1 is returned then.
			if ((nNoOfNodes>zOrder) && (zOrder>= 0) && OnZOrderChanging(node, eChange, zOrder))
			{
				lock ( Nodes )
				{
					RecordZOrderChanged ( node, eChange );

					bool bLock = Nodes.QuietMode;
					// Quiet mode stops the remove and reinsert from raising add and remove events,
					// which would otherwise convert coordinates and re-run the bounds update.
					Nodes.QuietMode=true;
					nCurIndex = Nodes.IndexOf(node);
					Nodes.RemoveAt(nCurIndex);
					Nodes.Insert(zOrder,node);
					Nodes.QuietMode=bLock;
				}

				if (IsBridgable(node)) UpdateBridges( node as ConnectorBase );

				OnZOrderChanged( node, eChange, zOrder);
			}
			return nCurIndex;
		}

		/// <summary>
		/// Brings the node one step forward in the z-order
		/// </summary>
		/// <param name="node">Node</param>
		/// <returns>previous index of the node, or -1</returns>
		public int BringForward(Node node)
		{
			if(node==null)
				throw new ArgumentNullException("node");

			int nCurIndex = -1, nNoOfNodes = Nodes.Count;
			ZOrderUpdate eChange = ZOrderUpdate.BringForward;
            int nIndex = Nodes.IndexOf(node) + 1;
			// The child already in front gives an index equal to the count and is rejected; a node
			// not in the group gives index 0 and passes the check.
			if( (nNoOfNodes>nIndex) && OnZOrderChanging( node, eChange, nIndex ) )
			{			
				lock ( Nodes )
				{
					RecordZOrderChanged ( node, eChange );

					bool bLock = Nodes.QuietMode;

					Nodes.QuietMode=true;

					nCurIndex = Nodes.IndexOf(node);

					if(nCurIndex < Nodes.Count - 1)
					{
						Nodes.RemoveAt(nCurIndex);
						Nodes.Insert(nCurIndex + 1, node);
					}
					else
						nCurIndex = -1;
					
					Nodes.QuietMode=bLock;
				}

				if (IsBridgable(node)) 
					UpdateBridges(node as ConnectorBase);

                OnZOrderChanged(node, eChange, nIndex);
			}
			return nCurIndex;
		}
		
		/// <summary>
		/// Sends the view of the node backwards in the z-order.
		/// </summary>
		/// <param name="node">Node</param>
		/// <returns>previous index of the node, or -1</returns>
		public int SendBackward(Node node)
		{
			if(node==null)
				throw new ArgumentNullException("node");

			int nCurIndex = -1;
			ZOrderUpdate eChange = ZOrderUpdate.SendBackward;
            int nIndex = Nodes.IndexOf(node) - 1;
			if((nIndex >= 0) && OnZOrderChanging( node, eChange, nIndex ))
			{				
				lock ( Nodes )
				{
					RecordZOrderChanged ( node, eChange );

					bool bLock = Nodes.QuietMode;

					Nodes.QuietMode=true;

					nCurIndex = Nodes.IndexOf(node);

					if(nCurIndex > 0)
					{
						Nodes.RemoveAt(nCurIndex);
						Nodes.Insert(nCurIndex - 1, node);
					}
					else
						nCurIndex = -1;
					
					Nodes.QuietMode=bLock;
				}

				if (IsBridgable(node)) UpdateBridges(node as ConnectorBase);

				OnZOrderChanged( node, eChange, nIndex);
			}
			return nCurIndex;
		}
		
		/// <summary>
		/// Brings the node to the front.
		/// </summary>
		/// <param name="node"> Node</param>
		/// <returns>previous index of the node, or -1</returns>
		public int BringToFront(Node node)
		{
			if(node==null)
				throw new ArgumentNullException("node");

			int nCurIndex = -1;
			int nNoOfNodes = Nodes.Count;
			ZOrderUpdate eChange = ZOrderUpdate.BringToFront;
			int nIndex=nNoOfNodes-1;
			// This condition is always true, so the only guard is the changing event; a node not
			// found gives IndexOf -1, which RemoveAt rejects.
			if((nNoOfNodes >= nIndex) && OnZOrderChanging( node, eChange, nIndex ))
			{
				lock ( Nodes )
				{
					RecordZOrderChanged ( node, eChange );

					bool bLock = Nodes.QuietMode;

					Nodes.QuietMode=true;

					nCurIndex = Nodes.IndexOf(node);
					if(nCurIndex < nIndex)
					{		
						Nodes.RemoveAt(nCurIndex);
						Nodes.Insert(nIndex , node);
					}
					else
						nCurIndex = -1;

					Nodes.QuietMode=bLock;
				}

				if (IsBridgable(node)) 
					UpdateBridges(node as ConnectorBase);
				
				OnZOrderChanged( node, eChange, nIndex);
			}
			return nCurIndex;
		}

		/// <summary>
		/// Sends the node to the back.
		/// </summary>
		/// <param name="node">Node</param>
		/// <returns>previous index of the node, or -1</returns>
		public int SendToBack(Node node)
		{
			if(node==null)
				throw new ArgumentNullException("node");

			int nCurIndex = -1;
			int nNoOfNodes = Nodes.Count;
			ZOrderUpdate eChange = ZOrderUpdate.SendToBack;
			int nIndex=0;
			// This condition is always true; the event reports index 0, where the node moves, as
			// the new z-order.
			if((nNoOfNodes >= nIndex) && OnZOrderChanging( node, eChange, nIndex ))
			{
				lock ( Nodes )
				{
					RecordZOrderChanged ( node, eChange );

					bool bLock = Nodes.QuietMode;

					Nodes.QuietMode=true;

					nCurIndex = Nodes.IndexOf(node);
					if(nCurIndex != 0)
					{		
						Nodes.RemoveAt(nCurIndex);
						Nodes.Insert( 0 , node);
					}
					else
						nCurIndex = -1;

					Nodes.QuietMode=bLock;
				}

				if (IsBridgable(node)) 
					UpdateBridges(node as ConnectorBase);
				
				OnZOrderChanged( node, eChange, nIndex);
			}
			return nCurIndex;
		}

		/// <summary>
		/// Raises the z-order changing event
		/// </summary>
		/// <param name="node">Node</param>
		/// <param name="changeType">Type of change</param>
		/// <param name="nNewZOrder">New Z-Order</param>
		/// <returns>false if the change was cancelled</returns>
		protected virtual bool OnZOrderChanging(Node node, ZOrderUpdate changeType, int nNewZOrder)
		{
			ZOrderChangingEventArgs evtArgs = new ZOrderChangingEventArgs( node, changeType,nNewZOrder);
			if (EventSink != null)
				EventSink.RaiseZOrderChanging( evtArgs );

			// Any subscriber that sets Cancel vetoes the change.
			return !evtArgs.Cancel;
		}

		/// <summary>
		/// Raises the z-order changed event
		/// </summary>
		/// <param name="node">Node</param>
		/// <param name="changeType">Type of change</param>
		/// <param name="nNewZOrder">New Z-Order</param>
		protected virtual void OnZOrderChanged(Node node, ZOrderUpdate changeType, int nNewZOrder)
		{
			ZOrderChangedEventArgs evtArgs = new ZOrderChangedEventArgs( node, changeType,nNewZOrder);
			if (EventSink != null)
				EventSink.RaiseZOrderChanged( evtArgs );
		}

		/// <summary>
		/// Records the z-order change in the history
		/// </summary>
		/// <param name="node">Node</param>
		/// <param name="changeType">Type of change</param>
		protected void RecordZOrderChanged(Node node, ZOrderUpdate changeType)
		{
			if(HistoryManager!=null)
				HistoryManager.RecordZorderChanged( node, changeType );
		}

		private void UpdateBridges(Node node)
		{			
			ConnectorBase line = node as ConnectorBase;
			SRPGroupBase group = node as SRPGroupBase;

			if(line!=null && m_mgrBridge!=null)
			{
				m_mgrBridge.AddToIntersectCollection(line);
                return;
			}
		}
		#endregion

		#region EventSink handlers

		/// <summary>
		/// Update the parent's editstyle and size rectangle (bounds).
		/// </summary>
		/// <param name="evtArgs">CollectionExEventArgs</param>
		private void EventSink_NodeCollectionChanging ( CollectionExEventArgs evtArgs )
		{
			// The sink reports changes for every collection, so only changes to this group's own
			// children are handled.
			if (!this.Equals(evtArgs.Owner))
				return;
			// If an object is added to or removed from the group node 
			// then update the Editstyle and Bounds of the group node.
			if (evtArgs.ChangeType == CollectionExChangeType.Added || evtArgs.ChangeType == CollectionExChangeType.Removed)
			{
				EditStyle currEditStyle;
				foreach (Node node in evtArgs.Elements)
				{
					currEditStyle = this.QuiteResetEditStyle(node);

					// Added or removed nodes are converted into this group's coordinates before
					// the change, and into model coordinates after it in the changed handler.
					HandlesHitTesting.ConvertToParentCoordinates(node, this);

					this.QuiteRestoreEditStyle(node, currEditStyle);
				}
			}
		}

		/// <summary>
		/// Will be triggered for every adding/removing of a node from the group node. 
		/// We will update the unique node names for the objects contained in the group node.
		/// </summary>
		/// <param name="evtArgs">CollectionExEventArgs</param>
		private void EventSink_NodeCollectionChanged ( CollectionExEventArgs evtArgs )
		{
			// When this group itself is the changed element, its children get names whatever the
			// owner is.
			if(this.Equals(evtArgs.Element))
			{
				GenerateChildrenUniqueNames();
			}

			if (!this.Equals(evtArgs.Owner))
				return;
			//Bug 52649: If we add an object in a group node the composite node shrinks
			//Scaling is wrong
			if (evtArgs.ChangeType == CollectionExChangeType.PostAddition || evtArgs.ChangeType == CollectionExChangeType.PostRemoval)
			{
				EditStyle currEditStyle;
				foreach (Node node in evtArgs.Elements)
				{
					currEditStyle = this.QuiteResetEditStyle(node);

                    HandlesHitTesting.ConvertToModelCoordinates(node, this);
					
					this.QuiteRestoreEditStyle(node, currEditStyle);
				}
			}
            
			// Every change this group sees runs a bounds update, even one that is neither a
			// post-add nor a post-remove.
			UpdateCompositeBounds();
		}
		#endregion //EventSink handlers
		
		/// <summary>
		/// Generates unique node names for the child objects contained in the group node.
		/// </summary>
		private void GenerateChildrenUniqueNames()
		{
			// Names are generated only while the table is empty; once filled, later children are
			// named through GenerateUniqueName as they are added.
			if (NameTable.Count > 0)
			{
				return;
			}

			//For each node under the group node.
			foreach(Node node in Nodes) 
			{
				GenerateUniqueName(node, HandlesHitTesting.NameIndex);
			}
		}

		/// <summary>
		/// Generates a unique name for the node if its parent is this node
		/// </summary>
		/// <param name="curNode">node</param>
		/// <param name="regex">index</param>
		private void GenerateUniqueName(Node curNode, System.Text.RegularExpressions.Regex regex)
		{
			//Update the node's name, if parent is this node
			if (curNode.Parent != this)
			{
				return;
			}
			string strName;
			if (HandlesHitTesting.GenerateUniqueNodeName(NameTable, curNode, out strName, regex))
			{
				curNode.Name = strName;
			}
			HandlesHitTesting.RegisterNode(NameTable, curNode, regex);
		}

		/// <summary>
		/// Returns the child node at the specified index.  This method is used so that CompositeNode child nodes can 
		/// be iterated uniformly with other ICompositeObjects.
		/// </summary>
		/// <param name="childIndex">index parameter</param>
		/// <returns>Child node</returns>
		public Node GetChild( int childIndex )
		{
			if ( 0 > childIndex || childIndex > Nodes.Count - 1 )
				throw new ArgumentOutOfRangeException ( "childIndex" );
			return Nodes [ childIndex ];
		}
				
		/// <summary>
		/// Retrieves the child node at the specified name
		/// </summary>
		/// <param name="childName">Name</param>
		/// <returns>Child node</returns>
		public Node GetChildByName( string childName )
		{
			return this.Nodes[childName];
		}


		/// <summary>
		/// Determines the index or z-order of a specific child of composite node.
		/// </summary>
		/// <param name="child">Child node</param>
		/// <returns>index location of node</returns>
		public int GetChildIndex( Node child )
		{
			return Nodes.IndexOf(child);
		}

		/// <summary>
		/// Appends a child node to the end of the list of child objects contained in the current node.
		/// </summary>
		/// <param name="child">Child node</param>
		/// <returns>index location of child node</returns>
		public int AppendChild( Node child )
		{
			int nIndex=-1;
			if(CanAppendChild(this, child))
			{
				// The parent is set before naming because GenerateUniqueName skips nodes whose
				// parent is not this group.
				child.Parent = this;
				GenerateUniqueName(child, HandlesHitTesting.NameIndex);
                nIndex = Nodes.Add(child);

				/*The addition process is broken down into QuietMode of true and false.
				  Call UpdateCompositeBounds here to update the selection helper status*/
				UpdateCompositeBounds();
			}
			return nIndex;
		}

		/// <summary>
		/// Appends a collection of child nodes to the end of the list of child objects contained in the current node
		/// </summary>
		/// <param name="children">Children</param>
		/// <param name="startIdx">Start index</param>
		/// <returns>number of child nodes</returns>
		public int AppendChildren( NodeCollection children, out int startIdx)
		{
			// The returned start index is the child count before the range is added.
			startIdx = Nodes.Count;
			bool locked = m_bLockUpdate;
			// Holding the lock during AddRange stops the changed handler's bounds update for each
			// child, so the single update below covers the whole range.
			m_bLockUpdate = true;
			Nodes.AddRange(children);
			m_bLockUpdate=locked;
			/*The addition process is broken down into QuietMode of true and false.
			  Call UpdateCompositeBounds here to update the selection helper status*/
			UpdateCompositeBounds();
			return children.Count;
		}

        /// <summary>
		/// Inserts a child node into the specified location of the collection of child objects contained in the current node.
		/// </summary>
		/// <param name="child">Child node</param>
		/// <param name="childIndex">Index location where the child node needs to be inserted</param>
		public void InsertChild( Node child, int childIndex )
        {
            child.Parent = this;
            Nodes.Insert(childIndex, child);
            GenerateUniqueName(child, HandlesHitTesting.NameIndex);

            /*If root is not null, because the removal functions call each InsertChild/RemoveChild.
              Call UpdateCompositeBounds here to update the selection helper status*/
            if (this.Root == null)
            {
                UpdateCompositeBounds();
            }
        }

        /// <summary>
        /// Removes the child node at the specified location.
        /// </summary>
        /// <param name="childIndex">Index</param>
        /// <returns></returns>
        public bool RemoveChild( int childIndex ) // removes the child node at the specified location in the child nodes collection
        {
            Node child = Nodes[childIndex] as Node;
            if (child != null && EditStyle.CanDelete(child))
            {
                Nodes.RemoveAt(childIndex);
                // if all child nodes removed, then delete the node itself.
                if (Nodes.Count == 0 && Parent != null)
                    Parent.RemoveChild(this);

                HandlesHitTesting.UnregisterNode(NameTable, child, HandlesHitTesting.NameIndex);

                /*If root is not null, because the removal functions call each InsertChild/RemoveChild.
                 * Call UpdateCompositeBounds here to update the selection helper status*/
                if (this.Root == null)
                    UpdateCompositeBounds();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the specified child node from the current node.
        /// </summary>
        /// <param name="child">Child Node</param>
        /// <returns>true if the node is remved else false</returns>
        public bool RemoveChild( Node child )	// removes the specified child node
        {
            if (child != null && EditStyle.CanDelete(child))
            {
                Nodes.Remove(child);
                // if all child nodes removed, then delete the node itself.
                if (Nodes.Count == 0 && Parent != null)
                    Parent.RemoveChild(this);
        
                // remove the node from its' name cache
                HandlesHitTesting.UnregisterNode(NameTable, child, HandlesHitTesting.NameIndex);
        
                /*If root is not null, because the removal functions call each InsertChild/RemoveChild.
                 * Call UpdateCompositeBounds here to update the selection helper status*/
                if (this.Root == null)
                    UpdateCompositeBounds();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the specified child node from the current node by toggling the AllowDelete EditStyle flag.
        /// </summary>
        /// <param name="child">Child Node</param>
        /// <param name="overrideAllowDelete">bool value</param>
        /// <returns></returns>
        public bool RemoveChild(Node child, bool overrideAllowDelete)   // removes the specified child node
        {
            // Remove the child from the group node while bypassing the EditStyle.CanDelete check
            if (child != null)
            {
                // Without the override flag nothing is removed and false is returned, even if the
                // edit style would allow deletion.
                if (overrideAllowDelete)
                {
                    Nodes.Remove(child);
                    // if all child nodes removed, then delete the node itself.
                    if (Nodes.Count == 0 && Parent != null)
                        Parent.RemoveChild(this);

                    // remove the node from its' name cache
                    HandlesHitTesting.UnregisterNode(NameTable, child, HandlesHitTesting.NameIndex);

                    /*If root is not null, because the removal functions call each InsertChild/RemoveChild.
                     * Call UpdateCompositeBounds here to update the selection helper status*/
                    if (this.Root == null)
                        UpdateCompositeBounds();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes all the child nodes from the current node.
        /// </summary>
        public void RemoveAllChildren() // removes all child nodes from the nodes collection
        {
            Nodes.Clear();
			ResetRenderCache();
            // The name table is cleared along with the children, so names are generated again on
            // the next bounds update.
            NameTable.Clear();
            if (Parent != null)
                Parent.RemoveChild(this);
        }

        /// <summary>
        /// Verifies whether the child node lies within the region constrained by the composite node; boundaries are not checked.
        /// </summary>
        /// <param name="node">Child node</param>
        /// <returns>always false</returns>
        public bool CheckConstrainingRegion(Node node) // verifies if the child node is within the region constrained by the composite node
        {
            return false;     // don't check the boundaries
        }

        /// <summary>
        /// Returns the child nodes contained in the CompositeNode at the given location
        /// </summary>
        /// <param name="childNodes">Child node collection</param>
        /// <param name="ptModel">A point on the nodes</param>
        /// <returns>Index of the node in the nodes collection.</returns>
        public int GetChildrenAtPoint(NodeCollection childNodes, System.Drawing.PointF ptModel) // returns the child nodes for the given location
        {
            int iChild = -1;
            // child nodes are still defined with the coordinate system of their direct parent.
            // so, we need some conversions from model coordinates into this CompositeNode's model
            // coordinates. ( Only case this is not needed is when this CompositeNode lies on the top level:
            // the root node )

            // calculate the UpperLeft corner point
            PointF[] aptModelPt =  { this.GetUpperLeftPoint ( MeasureUnits.World ) };
            // The group's top-left corner is mapped into model space here, but aptModelPt is not
            // used afterwards.
            using ( Matrix mtxAppended = this.GetParentTransformation ( false ) )
            {
                mtxAppended.TransformPoints ( aptModelPt );
            }

            // calculate the transformation from model to this CompositeNode's model
            PointF[] aptNodeModelPt = { ptModel };
            using ( Matrix mtxNodeTransform = HandlesHitTesting.GetParentsTransformations ( this, true ) )
            {
                // The inverted parent chain maps the model point into this group's local space,
                // where the children's geometry is defined.
                mtxNodeTransform.Invert ( );
                mtxNodeTransform.TransformPoints ( aptNodeModelPt );
            }

            // determine child objects at the given point
            foreach(Node node in Nodes)
            {
                if(node.ContainsPoint(aptNodeModelPt[0]))
                {
                    childNodes.Add(node);
                    // Every hit child is added, but only the index of the last hit, the topmost,
                    // is returned; -1 if nothing is hit.
                    iChild = Nodes.IndexOf(node);
                }
            }
            return iChild;
        }

        #endregion
        #region Caching
		protected virtual void RenderCachedImage(Graphics gfx)
		{
            var rcDeviceSize = this.RefreshRect;
            // The gap between the refresh and bounding rectangles is treated as a margin; the
            // image is drawn inset by twice that margin on each side, so a margin of 3 on a
            // 100-wide box gives an 88-wide image at x = 6.
            var sizeScreen = new SizeF(rcDeviceSize.X - BoundingRect.X,
                                       rcDeviceSize.Y - BoundingRect.Y);
                                      
            var rcBitmap = new RectangleF(2 * sizeScreen.Width,
                                          2 * sizeScreen.Height,
                                          BoundingRect.Width - 4 * sizeScreen.Width,
                                          BoundingRect.Height - 4 * sizeScreen.Height);
			gfx.DrawImage(m_bmpCache, rcBitmap);
        }


		protected void ResetRenderCache()
		{
			if ( m_bmpCache != null )
			{
				// The bitmap is disposed as well as released, so a reference to it held elsewhere
				// becomes unusable.
				m_bmpCache.Dispose();
				m_bmpCache = null;
			}
		}
        #endregion
    }
#pragma warning restore 3005
}
