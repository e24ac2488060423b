using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Windows.Forms.Diagram;
using SyncfusionRectangle = Syncfusion.Windows.Forms.Diagram.Rectangle;
using SyncfusionEllipse = Syncfusion.Windows.Forms.Diagram.Ellipse;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// 
    /// </summary>
    [Serializable()]
    public class SRPGroup : SRPGroupBase, IDisposable
    {
        #region CompilerVariables

        /// <summary>
        /// Half-width, in pixels, of the square spread applied by the corner offsets below;
        /// changing it moves all four corners together.
        /// </summary>
        private static float widenvalue = 4f;

        /// <summary>
        /// Corner offsets of a box widened by widenvalue on every side, so with 4 the north-west
        /// corner moves by (-4, -4) and the south-east by (4, 4).
        /// </summary>
        private static SizeF nw = new SizeF(-widenvalue, -widenvalue);
        private static SizeF ne = new SizeF(widenvalue, -widenvalue);
        private static SizeF sw = new SizeF(-widenvalue, widenvalue);
        private static SizeF se = new SizeF(widenvalue, widenvalue);

        /// <summary>
        /// NorthWest size
        /// </summary>
        protected static SizeF NorthWest
        {
            get
            {
                return nw;
            }
        }

        /// <summary>
        /// NorthEast size
        /// </summary>
        protected static SizeF NorthEast
        {
            get
            {
                return ne;
            }
        }

        /// <summary>
        /// South West size
        /// </summary>
        protected static SizeF SudWest
        {
            get
            {
                return sw;
            }
        }

        /// <summary>
        /// South East size
        /// </summary>
        protected static SizeF SudEast
        {
            get
            {
                return se;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Starts as Guid.Empty and stays empty until a caller sets BusinessIdentifier, so lookups
        /// by an empty identifier can match fresh groups.
        /// </summary>
        private Guid businessIdentifier;

        /// <summary>
        /// Ports are kept here in the order they were added; index 0 of each collection is what
        /// HeadEndPoint and TailEndPoint return.
        /// </summary>
        private Collection<SRPConnectionPoint> inPorts = new Collection<SRPConnectionPoint>();
        private Collection<SRPConnectionPoint> outPorts = new Collection<SRPConnectionPoint>();

        private bool showBackground = true;

        /// <summary>
        /// Set only from inside this assembly through the Inserting property; nothing in this class
        /// reads it.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Reused by UpdateHelperRegion on each call to avoid allocating a matrix per update;
        /// released in Dispose.
        /// </summary>
        private Matrix matrixUpdateHelperRegion = new Matrix();

        /// <summary>
        /// Keyed by component, so each component can hold only one start and one end index per
        /// direction.
        /// </summary>
        private Dictionary<SRPComponent, int> inputStartBreakablePathIndex = new Dictionary<SRPComponent, int>();
        private Dictionary<SRPComponent, int> inputEndBreakablePathIndex = new Dictionary<SRPComponent, int>();

        private Dictionary<SRPComponent, int> outputStartBreakablePathIndex = new Dictionary<SRPComponent, int>();
        private Dictionary<SRPComponent, int> outputEndBreakablePathIndex = new Dictionary<SRPComponent, int>();  

        #endregion

        #region Constructors

        /// <summary>
        /// SRPGroup
        /// </summary>
        /// <param name="size"></param>
        public SRPGroup(SizeF size)
            : this(size, true)
        {
        }

        /// <summary>
        /// SRPGroup
        /// </summary>
        /// <param name="size"></param>
        /// <param name="ibd"></param>
        public SRPGroup(SizeF size, bool ibd)
        {
            // Remove Useless pinpoint rectangle
            PinPoint = new PointF();
            // Pin point and offset are zeroed so the group's own pin marker sits at the origin and
            // adds nothing to the bounds.
            PinPointOffset = new SizeF();

            businessIdentifier = Guid.Empty;

            // The bounding rectangle is the first child; MainRectangle looks it up by name, so
            // SRPBoundRectangle must carry the name "Background" or port handling fails with a
            // null reference.
            SRPBoundRectangle bounds = new SRPBoundRectangle(size);
            AppendChild(bounds);
            // When false, UpdateBoundingRectangle resizes this rectangle to fit the other children
            // instead of letting it define the bounds.
            bounds.InBoundingBox = ibd;
            // Connections go through the added in and out ports only, not through a port at the
            // group centre.
            EnableCentralPort = false;
        }

        #endregion

        #region PublicMethods

        #region Serializable

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/>
        /// class with serialized data
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>
        /// that holds the serialized object data</param>
        /// <param name="context">The <see cref="StreamingContext"/>
        /// that indicates the source and destination for a given
        /// serialized stream</param>
        protected SRPGroup( SerializationInfo info , StreamingContext context )
            : base( info , context )
        {

        }

        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface and returns the data needed
        /// to serialize the Node
        /// </summary>
        /// <param name="info">Contains the information required to serialize the Node</param>
        /// <param name="context">A <see cref="StreamingContext"/> containing the source and 
        /// destination of the serialized stream associated with the Node</param>
        protected override void GetObjectData( SerializationInfo info , StreamingContext context )
        {
            base.GetObjectData( info , context );
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        public Guid BusinessIdentifier
        {
            get
            {
                return businessIdentifier;
            }
            set
            {
                businessIdentifier = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="businessIdentifier"></param>
        /// <param name="connectionPointType"></param>
        /// <returns></returns>
        public virtual SRPConnectionPoint GetSRPConnectionPointFromBusinessIdentifier(Guid businessIdentifier, ConnectionPointType connectionPointType)
        {
            #region CheckInputPorts
            // In-ports are searched first, then only the first out-port, so other out-ports are
            // never matched here. Both identifier and type must agree; null entries are skipped.
            foreach (SRPConnectionPoint input in this.InPorts)
            {
                if (input != null)
                    if (input.BusinessIdentifier == businessIdentifier)
                    {
                        if (input.ConnectionPointType == connectionPointType)
                        {
                            return input;
                        }
                    }
            }
            #endregion

            #region CheckTailEndPoint
            // TailEndPoint is the first out-port, or null when there are none.
            SRPConnectionPoint tp = TailEndPoint as SRPConnectionPoint;
            if (tp != null)
            {           
                if (tp.BusinessIdentifier == businessIdentifier)
                {
                    if (tp.ConnectionPointType == connectionPointType)
                    {
                        return tp;
                    }
                }                
            }

            #endregion

            // Null when no port matches both identifier and type.
            return null;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="connectionPointType"></param>
        /// <returns></returns>
        public virtual SRPConnectionPoint GetSRPConnectionPointFromType(ConnectionPointType connectionPointType)
        {
            #region CheckHeadEndPoint

            // Only the first in-port and the first out-port are checked, in that order; when both
            // have the type, the in-port wins.
            SRPConnectionPoint hp = HeadEndPoint as SRPConnectionPoint;
            if (hp != null)
            {
                if (hp.ConnectionPointType == connectionPointType)
                {
                    return hp;                    
                }
            }
            #endregion

            #region CheckTailEndPoint
            SRPConnectionPoint tp = TailEndPoint as SRPConnectionPoint;
            if (tp != null)
            {
                if (tp.ConnectionPointType == connectionPointType)
                {
                    return tp;
                }
            }

            #endregion

            return null;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="g1"></param>
        /// <param name="g2"></param>
        public void Permut( SRPGroupBase g1 , SRPGroupBase g2 )
        {
            // When g1 is listed more than once, the last match is kept; nothing changes when g1 is
            // not a direct child or g2 is null.
            SRPGroupBase s = null;
            foreach( Node n in Nodes )
            {
                SRPGroupBase g = n as SRPGroupBase;
                if( g == g1 )
                {
                    s = g;
                }
            }
            if( s != null && g2 != null )
            {
                // g2 takes g1's slot so the order of the other children is preserved. g2 is not
                // removed from any earlier position, so a g2 already in Nodes ends up listed
                // twice.
                int nIndex = Nodes.IndexOf( s );
                Nodes.Remove( s );
                Nodes.Insert( nIndex , g2 );
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool ShowBackground
        {
            get
            {
                return showBackground;
            }
            set
            {
                showBackground = value;
            }
        }

        

        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="complete"></param>
        public SRPGroup(SRPGroup source, bool complete)
            : base(source, complete)
        {
            // The base copy constructor has already cloned the children, so ports are found again
            // among the copies rather than shared with the source.
            businessIdentifier = source.businessIdentifier;

            showBackground = source.showBackground;

            // Each source port is matched to the cloned port with the same Guid; if no clone
            // carries that Guid, null is added to the collection.
            foreach( SRPConnectionPoint scp in source.InPorts)
            {
                if( scp != null)
                    inPorts.Add(findCustomPortFromGuid(scp.Guid));
            }

            foreach(SRPConnectionPoint scp in source.OutPorts)
            {
                if( scp != null)
                    outPorts.Add( findCustomPortFromGuid( scp.Guid ) );
            }
            
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
        public SRPGroup( SRPGroup source )
            : this( source , true )
        {
        }

        /// <summary>
        /// Depth-first search of this group and its nested groups; the first port with a matching
        /// Guid wins, and null is returned when none matches.
        /// </summary>
        private SRPConnectionPoint findCustomPortFromGuid(Guid guid)
        {
            foreach (var cp in allIntrernalPorts(this))
            {
                SRPConnectionPoint dcp = cp as SRPConnectionPoint;
                if (dcp != null)
                {
                    if( dcp.Guid == guid)
                    {
                        return dcp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gathers the node's own ports and then recurses into nested SRPGroup children; nodes of
        /// other types contribute their own ports only.
        /// </summary>
        private static Collection<SRPConnectionPoint> allIntrernalPorts(Node node)
        {
            Collection<SRPConnectionPoint> cps = new Collection<SRPConnectionPoint>();
            foreach (ConnectionPoint cp in node.Ports)
            {
                SRPConnectionPoint custom = cp as SRPConnectionPoint;
                if(custom != null)
                {
                    cps.Add( custom );
                }
            }

            SRPGroup innerCustom = node as SRPGroup;
            if( innerCustom != null )
            {
                foreach( Node n in innerCustom.Nodes )
                {
                    foreach( ConnectionPoint cp in allIntrernalPorts(n))
                    {
                        SRPConnectionPoint custom = cp as SRPConnectionPoint;
                        if( custom != null )
                        {
                            cps.Add( custom );
                        }
                    }
                }
            }
            
            return cps; 
        }

        /// <summary>
        /// Clone in fully
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // A full clone copies the children as well, through the (source, true) constructor.
            return new SRPGroup( this );
        }

        /// <summary>
        /// Clone in partial
        /// </summary>
        /// <returns></returns>
        public override object PartialClone()
        {
            return new SRPGroup( this , false );
        }

        /// <summary>
        /// Bounding rectangle
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        protected override RectangleF GetBoundingRect( NodeCollection nodes )
        {
            // A quiet collection is used only to feed the base calculation, so filling it raises
            // no change events on the group.
            NodeCollection _nodes = new NodeCollection( this );
            _nodes.QuietMode = true;
            foreach( Node node in Nodes )
            {
                {
                    IBoundable bound = node as IBoundable;
                    // Orthogonal links and children that opt out through IBoundable are left out,
                    // so connectors and notification bars do not stretch the group's bounds.
                    if (!(node is SRPOrthogonalLink ))
                    {
                        if( bound == null || bound.InBoundingBox )
                        {
                            _nodes.Add( node );
                        }
                    }
                }
            }
            return base.GetBoundingRect( _nodes );
        }
        

        /// <summary>
        /// Pathbounds
        /// </summary>
        /// <returns></returns>
        protected override RectangleF GetPathBounds()
        {
            // Same filter as GetBoundingRect. Returns RectangleF.Empty when no child qualifies.
            RectangleF rcF = RectangleF.Empty;
            foreach( Node n in Nodes )
            {
                {
                    IBoundable bound = n as IBoundable;

                    if (!(n is SRPOrthogonalLink ))
                    {
                        if( bound == null || bound.InBoundingBox )
                        {
                            RectangleF rcFNode = GetBoundsRect( n );

                            // A first rectangle with zero size is replaced by the next one rather
                            // than unioned, so a degenerate child does not pull the union toward
                            // its location.
                            if( rcF.Size.IsEmpty )
                            {
                                rcF = rcFNode;
                            }
                            else
                            {
                                rcF = RectangleF.Union( rcF , rcFNode );
                            }

                        }
                    }
                }
            }
            return rcF;
        }
        

        /// <summary>
        /// Update the rectangle
        /// </summary>
        protected override void UpdateBoundingRectangle()
        {
            // Applies only when the background rectangle does not itself set the bounds; then it
            // is stretched over the other children before the base update runs.
            SRPBoundRectangle bounds = MainRectangle as SRPBoundRectangle;
            if (bounds != null && !bounds.InBoundingBox)
            {
                RectangleF rect = GetPathBounds();
                // The offset is cleared before PinPoint is set so the pin point is the rectangle's
                // top-left corner and the location is not shifted by an old offset.
                bounds.PinPointOffset = new SizeF(0, 0);
                bounds.PinPoint = rect.Location;
                bounds.Size = rect.Size;
            }
            base.UpdateBoundingRectangle();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="rcBounds"></param>
        protected override void UpdateBoundsInfo( RectangleF rcBounds )
        {
            // Pin point is read before rcBounds is shifted; it is the centre used for rotation and
            // flipping.
            float fAngle = RotationAngle;
            PointF pntUpperLeft = GetUpperLeftPoint( MeasureUnits.Pixels );
            PointF pntPin = base.BoundsInfo.GetPinPoint( MeasureUnits.Pixels );

            // Makes rcBounds absolute: a local rectangle at (5, 5) with the upper-left point at
            // (100, 40) becomes (105, 45).
            rcBounds.Offset( pntUpperLeft );

            SizeF szPinOffset = new SizeF(); // always zero for Group
            PointF ptUpperLeft = new PointF( rcBounds.X + szPinOffset.Width , rcBounds.Y + szPinOffset.Height );

            PointF[] pts = new PointF[] { ptUpperLeft };

            // Rotate and Flip
            if( fAngle != 0 || FlipX || FlipY )
            {
                using( Matrix mtx = new Matrix() )
                {
                    // Rotation is applied before the flips, so the corner is rotated about the pin
                    // and then mirrored.
                    mtx.RotateAt( fAngle , pntPin , MatrixOrder.Append );
                    AppendFlipTransforms( mtx , pntPin , FlipX , FlipY );

                    mtx.TransformPoints( pts );
                }
            }
            ptUpperLeft = pts[0];
            SizeF szNewSize = rcBounds.Size;

            // The pin offset is zero, so the pin point stored is the transformed upper-left corner
            // itself.
            BoundsInfo.SetSize( szNewSize , MeasureUnits.Pixels );
            BoundsInfo.SetPinOffset( szPinOffset , MeasureUnits.Pixels );
            BoundsInfo.SetPinPoint( ptUpperLeft , MeasureUnits.Pixels );

        }

        /// <summary>
        /// Updateservice
        /// </summary>
        /// <param name="provider"></param>
        public override void UpdateReferences(IServiceReferenceProvider provider)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public SyncfusionRectangle MainRectangle
        {
            get
            {
                // Throws InvalidCastException when the "Background" child is not a Syncfusion
                // Rectangle, and returns null when there is no such child.
                return (SyncfusionRectangle)GetChildByName( "Background" );
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public SRPAnnotation MainAnnotation
        {
            get
            {
                return (SRPAnnotation)GetChildByName( "retroAnnotation" );
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="position"></param>
        public void AddInPort( SRPConnectionPoint port, PointF position )
        {
            // The port is placed on the background rectangle before it is typed and listed;
            // InitializePort runs last so subclasses see the final type and the port already in
            // the collection.
            addPort( port, position );
            port.ConnectionPointType = ConnectionPointType.Incoming;
            inPorts.Add( port );
            InitializePort( port );
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        public void RemoveInPort( SRPConnectionPoint port )
        {
            // Removes from both the rectangle and the list; a port that is not present is ignored
            // by both.
            removePort( port );
            inPorts.Remove( port );
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="position"></param>
        public void AddOutPort( SRPConnectionPoint port, PointF position )
        {
            addPort( port, position );
            port.ConnectionPointType = ConnectionPointType.Outgoing;
            outPorts.Add( port );
            InitializePort( port );
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="position"></param>
        public void AddInOutPortonOut( SRPConnectionPoint port, PointF position )
        {
            addPort( port, position );
            port.ConnectionPointType = ConnectionPointType.Bidirectional;
            // Bidirectional ports on the out side are marked as right couplers; the in-side
            // variant clears the flag.
            port.IsRightCoupler = true;
            outPorts.Add( port );
            InitializePort( port );
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="position"></param>
        public void AddInOutPortonIn( SRPConnectionPoint port, PointF position )
        {
            addPort( port, position );
            port.ConnectionPointType = ConnectionPointType.Bidirectional;
            port.IsRightCoupler = false;
            inPorts.Add( port );
            InitializePort( port );
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        public void RemoveInOutPortOnIn( SRPConnectionPoint port )
        {
            removePort( port );
            inPorts.Remove( port );
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        public void RemoveInOutPortOnOut( SRPConnectionPoint port )
        {
            removePort( port );
            outPorts.Remove( port );
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        public void RemoveOutPort( SRPConnectionPoint port )
        {
            removePort( port );
            outPorts.Remove( port );
        }

        /// <summary>
        /// 
        /// </summary>
        public Collection<SRPConnectionPoint> InPorts
        {
            get
            {
                return inPorts;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Collection<SRPConnectionPoint> OutPorts
        {
            get
            {
                return outPorts;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="position"></param>
        private void addPort( ConnectionPoint port, PointF position )
        {
            MainRectangle.Ports.Add( port );
            // Update locking is held while both offsets are written so the base does not recompute
            // after X alone is set.
            m_bLockUpdate = true;
            port.OffsetX = position.X;
            port.OffsetY = position.Y;
            m_bLockUpdate = false;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        private void removePort( ConnectionPoint port )
        {
            MainRectangle.Ports.Remove( port );
        }


        /// <summary>
        /// Update
        /// </summary>
        [SuppressMessage( "Microsoft.Design" , "CA1031:DoNotCatchGeneralExceptionTypes" )]
        protected override void UpdateHelperRegion()
        {
            // The padding is converted to pixels so the hit band has the same on-screen width
            // whatever the measurement unit.
            float fWidth = MeasureUnitsConverter.ToPixelX( LineHitTestPadding , MeasurementUnit );
            using( Pen pen = new Pen( Color.Black , fWidth ) )
            {
                using( GraphicsPath gp = GetGraphicsPath( this ) )
                {
                    matrixUpdateHelperRegion.Reset();
                    // The path is moved by the pin point so the cached region sits where the group
                    // is drawn.
                    matrixUpdateHelperRegion.Translate( PinPoint.X , PinPoint.Y );
                    gp.Transform( matrixUpdateHelperRegion );
                    RectangleF rcFBound = gp.GetBounds();

                    // Widening a path with no height or width would give an empty or failing
                    // outline, so a flat path is kept unwidened.
                    if( Math.Round( rcFBound.Height ) != 0 && Math.Round( rcFBound.Width ) != 0 )
                    {
                        try
                        {
                            // A failure to widen is ignored; the region is then built from the
                            // unwidened path.
                            gp.Widen( pen );
                        }
                        catch
                        {
                        }
                    }

                    m_rgnCache = Geometry.CreateRegionFromGraphicsPath( gp );
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override GraphicsPath LogicalGraphicsPath
        {
            get
            {
                // Winding fill, so overlapping child outlines form one solid area instead of
                // cancelling each other out.
                GraphicsPath path = new GraphicsPath( FillMode.Winding );
                GraphicsPath tmpPath = null;
                Matrix matrix = null;
                try
                {
                    foreach( Node node in Nodes )
                    {
                        // The bounding rectangle and hidden children stay out of the outline, so
                        // only visible drawing shapes are hit-tested.
                        if( !( node is SRPBoundRectangle ) && node.Visible )
                        {
                            if( tmpPath != null )
                            {
                                tmpPath.Dispose();
                                tmpPath = null;
                            }
                            // The previous child's path is disposed before the next is fetched, so
                            // at most one temporary path is alive.
                            tmpPath = GetGraphicsPath( node );
                            // Empty paths are skipped, so their transform is neither fetched nor
                            // applied.
                            if( !tmpPath.GetBounds().Size.IsEmpty )
                            {
                                if( matrix != null )
                                    matrix.Dispose();
                                matrix = GetTransformations( node );
                                if( matrix != null )
                                {
                                    tmpPath.Transform( matrix );
                                }
                                path.AddPath( tmpPath , false );
                            }
                        }
                    }
                    // Only the last matrix is disposed here; matrices fetched for earlier children
                    // are disposed before being replaced.
                    if( matrix != null )
                    {
                        matrix.Dispose();
                        matrix = null;
                    }
                    // The caller owns the returned path and must dispose it; the finally block
                    // releases only the temporaries.
                    return path;
                }
                finally
                {
                    if( matrix != null )
                    {
                        matrix.Dispose();
                        matrix = null;
                    }
                    if( tmpPath != null )
                    {
                        tmpPath.Dispose();
                        tmpPath = null;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Name attribute on parent and one child element per node, named after the
        /// node's runtime type; nested groups are written recursively in the same form.
        /// </summary>
        private System.Xml.XmlElement ExportToXml( System.Xml.XmlElement parent , System.Xml.XmlDocument xmlDoc )
        {
            System.Xml.XmlAttribute xmlAtt = xmlDoc.CreateAttribute( "Name" );
            xmlAtt.Value = base.Name;
            parent.Attributes.Append( xmlAtt );

            foreach( Node n in Nodes )
            {
                System.Xml.XmlElement childNode = xmlDoc.CreateElement( n.GetType().ToString() );

                SRPGroup box = n as SRPGroup;
                if( box != null )
                {
                    box.ExportToXml( childNode , xmlDoc );
                }
                else
                {
                    xmlAtt = xmlDoc.CreateAttribute( "Name" );
                    xmlAtt.Value = n.Name;
                    childNode.Attributes.Append( xmlAtt );

                    Line line = n as Line;
                    SyncfusionRectangle rect = n as SyncfusionRectangle;
                    SyncfusionEllipse elli = n as SyncfusionEllipse;
                    TextNode text = n as TextNode;
                    RoundRect rRect = n as RoundRect;
                    SRPOrthogonalLink custLine = n as SRPOrthogonalLink;

                    // The checks run in order and the first match wins, so a node matching more
                    // than one type is written only in the first matching form.
                    if( line != null )
                    {
                        xmlAtt = xmlDoc.CreateAttribute( "X1" );
                        // Invariant culture keeps the decimal separator a period whatever the
                        // machine's locale.
                        xmlAtt.Value = line.HeadEndPoint.Location.X.ToString( System.Globalization.CultureInfo.InvariantCulture );
                        childNode.Attributes.Append( xmlAtt );
                        xmlAtt = xmlDoc.CreateAttribute( "Y1" );
                        xmlAtt.Value = line.HeadEndPoint.Location.Y.ToString( System.Globalization.CultureInfo.InvariantCulture );
                        childNode.Attributes.Append( xmlAtt );
                        xmlAtt = xmlDoc.CreateAttribute( "X2" );
                        xmlAtt.Value = line.TailEndPoint.Location.X.ToString( System.Globalization.CultureInfo.InvariantCulture );
                        childNode.Attributes.Append( xmlAtt );
                        xmlAtt = xmlDoc.CreateAttribute( "Y2" );
                        xmlAtt.Value = line.TailEndPoint.Location.Y.ToString( System.Globalization.CultureInfo.InvariantCulture );
                        childNode.Attributes.Append( xmlAtt );
                    }
                    else if( rect != null )
                    {
                        addBoundingInfo( xmlDoc , childNode , rect );
                    }
                    else if( elli != null )
                    {
                        addBoundingInfo( xmlDoc , childNode , elli );
                    }
                    else if( rRect != null )
                    {
                        addBoundingInfo( xmlDoc , childNode , rRect );
                        xmlAtt = xmlDoc.CreateAttribute( "CurveRadius" );
                        xmlAtt.Value = rRect.CurveRadius.ToString( System.Globalization.CultureInfo.InvariantCulture );
                        childNode.Attributes.Append( xmlAtt );
                    }
                    else if( text != null )
                    {
                        addBoundingInfo( xmlDoc , childNode , text );
                        xmlAtt = xmlDoc.CreateAttribute( "Text" );
                        xmlAtt.Value = text.Text;
                        childNode.Attributes.Append( xmlAtt );
                    }
                    else if( custLine != null )
                    {
                        // Points are numbered P0, P1 and so on. X and Y are joined with "|" using
                        // the current culture, unlike the other attributes.
                        int i = 0;
                        foreach( PointF pf in custLine.GraphicsPath.PathPoints )
                        {
                            xmlAtt = xmlDoc.CreateAttribute( "P" + i++ );
                            xmlAtt.Value = pf.X + "|" + pf.Y;
                            childNode.Attributes.Append( xmlAtt );
                        }

                    }
                }
                parent.AppendChild( childNode );
            }
            return parent;
        }

        /// <summary>
        /// Writes the corners as rounded integers: a rectangle at 10.4, 20.6 with size 30 by 5
        /// gives X1=10, Y1=21, X2=40, Y2=26.
        /// </summary>
        private static void addBoundingInfo( System.Xml.XmlDocument xmlDoc , System.Xml.XmlElement childNode , Node elli )
        {
            System.Xml.XmlAttribute xmlAtt = xmlDoc.CreateAttribute( "X1" );
            xmlAtt.Value = Math.Round( elli.BoundingRectangle.Location.X ).ToString( System.Globalization.CultureInfo.InvariantCulture );
            childNode.Attributes.Append( xmlAtt );
            xmlAtt = xmlDoc.CreateAttribute( "Y1" );
            xmlAtt.Value = Math.Round( elli.BoundingRectangle.Location.Y ).ToString( System.Globalization.CultureInfo.InvariantCulture );
            childNode.Attributes.Append( xmlAtt );
            xmlAtt = xmlDoc.CreateAttribute( "X2" );
            xmlAtt.Value = Math.Round( elli.BoundingRectangle.Location.X + elli.BoundingRectangle.Width ).ToString( System.Globalization.CultureInfo.InvariantCulture );
            childNode.Attributes.Append( xmlAtt );
            xmlAtt = xmlDoc.CreateAttribute( "Y2" );
            xmlAtt.Value = Math.Round( elli.BoundingRectangle.Location.Y + elli.BoundingRectangle.Height ).ToString( System.Globalization.CultureInfo.InvariantCulture );
            childNode.Attributes.Append( xmlAtt );
        }

        /// <summary>
        /// 
        /// </summary>
        public void ExportToXml()
        {
            string xmlFile = @"c:\test.xml";
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // With no resolver, loading never fetches external DTDs or entities.
            xmlDoc.XmlResolver = null;

            try
            {
                // Each call appends another element to the existing file rather than replacing its
                // contents.
                xmlDoc.Load( xmlFile );
            }
            catch( System.IO.FileNotFoundException )
            {
                // On first use a file holding only an empty Root element is created, so
                // DocumentElement is not null afterwards.
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter( xmlFile , System.Text.Encoding.UTF8 );
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteProcessingInstruction( "xml" , "version='1.0' encoding='UTF-8'" );
                writer.WriteStartElement( "Root" );
                writer.Close();
                xmlDoc.Load( xmlFile );
            }
            System.Xml.XmlNode xmlNode = xmlDoc.DocumentElement;
            System.Xml.XmlElement childNode = xmlDoc.CreateElement( this.GetType().ToString() );
            xmlNode.AppendChild( ExportToXml( childNode, xmlDoc ) );
            xmlDoc.Save( xmlFile );

        }
        /// <summary>
        /// 
        /// </summary>
        public virtual ConnectionPoint HeadEndPoint
        {
            get
            {
                // Null when the group has no in-ports.
                if( inPorts.Count > 0 )
                {
                    return inPorts[0];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual Collection<SRPConnectionPoint> HeadEndPoints
        {
            get
            {
                // A new collection each call, so changes to the result do not reach inPorts.
                Collection<SRPConnectionPoint> nodePoints = new Collection<SRPConnectionPoint>();
                foreach( SRPConnectionPoint point in inPorts )
                {
                    nodePoints.Add( point );
                }

                return nodePoints;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual ConnectionPoint TailEndPoint
        {
            get
            {
                // Null when the group has no out-ports.
                if( outPorts.Count > 0 )
                {
                    return outPorts[0];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual Collection<SRPConnectionPoint> TailEndPoints
        {
            get
            {
                Collection<SRPConnectionPoint> nodePoints = new Collection<SRPConnectionPoint>();
                foreach( SRPConnectionPoint point in outPorts )
                {
                    nodePoints.Add( point );
                }

                return nodePoints;                
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public Dictionary<SRPComponent,int> InputStartBreakablePathIndex
        {
            get
            {
                return inputStartBreakablePathIndex;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Dictionary<SRPComponent,int>  InputEndBreakablePathIndex
        {
            get
            {
                return inputEndBreakablePathIndex;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Dictionary<SRPComponent,int> OutputStartBreakablePathIndex
        {
            get
            {
                return outputStartBreakablePathIndex;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Dictionary<SRPComponent,int> OutputEndBreakablePathIndex
        {
            get
            {
                return outputEndBreakablePathIndex;
            }
        }



        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual PointF[] BoundingPath()
        {
            // Returns null here; callers must check for null unless a subclass overrides it.
            return null;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="point"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        protected static PointF TranslatePoint(PointF point, SizeF offset)
        {
            return new PointF(point.X + offset.Width, point.Y + offset.Height);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="port"></param>
        protected virtual void InitializePort(SRPConnectionPoint port)
        {

        }

        #region UpdateHitRegion

        /// <summary>
        /// 
        /// </summary>
        public virtual void UpdateHitRegion()
        {
            // Clearing the cache forces the region to be rebuilt on the next hit test. Parents are
            // cleared up the chain, but the walk stops at the first group whose cache is already
            // empty.
            if (m_rgnCache != null)
            {
                m_rgnCache = null; // force an update when we re-evaluate    

                SRPGroup group = this.Parent as SRPGroup;
                if (group != null)
                {
                    group.UpdateHitRegion();
                }
            }
        }
        #endregion



        #region IDisposable Members
        /// <summary>
        /// 
        /// </summary>
        ~SRPGroup()
        {
            // The finalizer passes true, so the matrix is disposed on the finalizer thread as
            // well.
            Dispose(true);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if( disposing )
            {
                if( matrixUpdateHelperRegion != null )
                {
                    matrixUpdateHelperRegion.Dispose();
                    matrixUpdateHelperRegion = null;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            // Suppressing finalization stops the matrix from being disposed a second time.
            GC.SuppressFinalize( this );
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        public bool Inserting
        {
            get
            {
                return inserting;
            }
            internal set
            {
                inserting = value;
            }
        }


        #endregion
    }
}
