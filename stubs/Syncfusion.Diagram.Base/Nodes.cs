// Stand-in for Syncfusion's Windows Forms diagram nodes (Syncfusion.Diagram.Base, paid, not served): the node
// classes that the diagram editor (043) derives from or creates, called members only. Nodes hold their name,
// parent, position, size, styles and children; a node is drawn only by its own Render override.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Syncfusion.Windows.Forms.Diagram
{
    public enum MeasureUnits { Default, Pixel, Point, Inch, Millimeter, Centimeter, Document, Display, World, Pixels = Pixel }

    /// <summary>
    /// The kind of a port. The editor names the same three port kinds under several names (a port made as
    /// Incoming is later compared with InPort, switched on as IN and mapped from Input), so those names
    /// share one value.
    /// </summary>
    public enum ConnectionPointType
    {
        Floating, StartPoint, EndPoint, InPort, OutPort, Both,
        Incoming = InPort, IN = InPort, Input = InPort, Outgoing = OutPort, OUT = OutPort, Output = OutPort,
        Inout = Both, Bidirectional = Both, Surround = Both
    }

    /// <summary>A node that holds child nodes.</summary>
    public interface ICompositeNode
    {
        int ChildCount { get; }
        Node GetChild(int childIndex);
        int AppendChild(Node child);
        bool RemoveChild(Node child);
    }

    /// <summary>A node whose children are kept in a z-order.</summary>
    public interface IZOrderContainer
    {
        int ZOrderDepth { get; }
    }

    public interface IServiceReferenceProvider { }

    /// <summary>A node with two ends (a line or a connector).</summary>
    public interface IEndPointContainer
    {
        EndPoint HeadEndPoint { get; }
        EndPoint TailEndPoint { get; }
    }

    /// <summary>The names of the node properties whose changes are announced.</summary>
    public static class DPN
    {
        public const string CanUngroup = "CanUngroup";
    }

    /// <summary>Position and size of a node in a given unit; this stand-in keeps one unit (pixels).</summary>
    public interface IUnitIndependent
    {
        PointF GetPinPoint(MeasureUnits units);
        void SetPinPoint(PointF ptValue, MeasureUnits units);
        SizeF GetSize(MeasureUnits units);
        void SetSize(SizeF szValue, MeasureUnits units);
        RectangleF GetBoundingRectangle(MeasureUnits units, bool bCorrectBounds);
        SizeF GetPinPointOffset(MeasureUnits units);
    }

    /// <summary>
    /// The bounds of a node, as read and set by its own code. Setting them here stores the value only:
    /// the node's move, size and pin offset actions do not run.
    /// </summary>
    public class BoundsInfo
    {
        private readonly Node node;
        public BoundsInfo(Node node) { this.node = node; }
        public PointF GetPinPoint(MeasureUnits units) { return node.PinPoint; }
        public void SetPinPoint(PointF ptValue, MeasureUnits units) { node.StorePinPoint(ptValue); }
        public SizeF GetSize(MeasureUnits units) { return node.Size; }
        public void SetSize(SizeF szValue, MeasureUnits units) { node.StoreSize(szValue); }
        public SizeF GetPinOffset(MeasureUnits units) { return node.PinPointOffset; }
        public void SetPinOffset(SizeF szValue, MeasureUnits units) { node.StorePinPointOffset(szValue); }
    }

    [Serializable]
    public abstract class Node : ICloneable, ISerializable, IUnitIndependent, IServiceReferenceProvider, IDeserializationCallback
    {
        [NonSerialized]
        protected Region[] m_rgnCache;
        [NonSerialized]
        protected LinkManager m_mgrLink;
        [NonSerialized]
        protected BridgeManager m_mgrBridge;
        protected bool m_bLockUpdate;
        [NonSerialized]
        protected EventSink m_eventSink;
        private ConnectionPointCollection ports;
        private BoundsInfo boundsInfo;

        public object Tag { get; set; }
        public float RotationAngle { get; set; }
        public bool FlipX { get; set; }
        public bool FlipY { get; set; }
        public bool EnableCentralPort { get; set; }
        public int ZOrder { get; set; }
        public float LineHitTestPadding { get; set; }
        public MeasureUnits MeasurementUnit { get { return MeasureUnits.Pixel; } }
        public bool CanRender { get; set; }
        public bool Modified { get; set; }

        public ConnectionPointCollection Ports { get { if (ports == null) ports = new ConnectionPointCollection(this); return ports; } }

        protected BoundsInfo BoundsInfo { get { if (boundsInfo == null) boundsInfo = new BoundsInfo(this); return boundsInfo; } }

        /// <summary>The model at the top of the node's parents, or null while the node is outside one.</summary>
        public Model Root
        {
            get
            {
                ICompositeNode cur = Parent;
                while (cur != null && !(cur is Model)) cur = (cur as Node) != null ? ((Node)cur).Parent : null;
                return cur as Model;
            }
        }

        protected EventSink EventSink { get { Model root = Root; return root != null ? root.EventSink : null; } }

        protected HistoryManager HistoryManager { get { Model root = Root; return root != null ? root.HistoryManager : null; } }

        public RectangleF RefreshRect { get { RectangleF rect = BoundingRectangle; rect.Inflate(1, 1); return rect; } }

        /// <summary>Renders the node, placed by its transformations, when it is visible.</summary>
        public virtual void Draw(Graphics gfx)
        {
            if (!Visible) return;
            GraphicsState state = gfx.Save();
            using (Matrix mtx = GetTransformations()) gfx.MultiplyTransform(mtx);
            Render(gfx);
            gfx.Restore(state);
        }

        public PointF GetPinPoint(MeasureUnits units) { return PinPoint; }

        void IUnitIndependent.SetPinPoint(PointF ptValue, MeasureUnits units) { SetPinPoint(ptValue, units); }

        public SizeF GetSize(MeasureUnits units) { return Size; }

        public void SetSize(SizeF szValue, MeasureUnits units) { Size = szValue; }

        public RectangleF GetBoundingRectangle(MeasureUnits units, bool bCorrectBounds) { return BoundingRectangle; }

        public SizeF GetPinPointOffset(MeasureUnits units) { return PinPointOffset; }

        public PointF GetUpperLeftPoint(MeasureUnits units) { return BoundingRectangle.Location; }

        public void Translate(float dx, float dy) { PinPoint = new PointF(PinPoint.X + dx, PinPoint.Y + dy); }

        public void Translate(float dx, float dy, MeasureUnits units) { Translate(dx, dy); }

        public void Rotate(float angle) { RotationAngle = (RotationAngle + angle) % 360; }

        /// <summary>The node's own placement: a move of its upper-left corner into the parent's coordinates, then its rotation about the pin point.</summary>
        public virtual Matrix GetTransformations()
        {
            RectangleF bounds = BoundingRectangle;
            Matrix mtx = new Matrix();
            mtx.Translate(bounds.X, bounds.Y, MatrixOrder.Append);
            if (RotationAngle != 0) mtx.RotateAt(RotationAngle, PinPoint, MatrixOrder.Append);
            return mtx;
        }

        public Matrix GetParentTransformation(bool bIncludeSelf)
        {
            Matrix mtx = new Matrix();
            for (Node cur = bIncludeSelf ? this : Parent as Node; cur != null && !(cur is Model); cur = cur.Parent as Node)
            {
                using (Matrix own = cur.GetTransformations()) mtx.Multiply(own, MatrixOrder.Append);
            }
            return mtx;
        }

        public PointF ConvertToModelCoordinates(PointF pt)
        {
            using (Matrix mtx = GetParentTransformation(true))
            {
                PointF[] pts = { pt };
                mtx.TransformPoints(pts);
                return pts[0];
            }
        }

        public PointF ConvertToNodeCoordinates(PointF pt)
        {
            using (Matrix mtx = GetParentTransformation(true))
            {
                mtx.Invert();
                PointF[] pts = { pt };
                mtx.TransformPoints(pts);
                return pts[0];
            }
        }

        public void AppendFlipTransforms(Matrix mtx, PointF ptPin, bool flipX, bool flipY)
        {
            if (flipX || flipY)
            {
                mtx.Translate(ptPin.X, ptPin.Y, MatrixOrder.Append);
                mtx.Scale(flipX ? -1 : 1, flipY ? -1 : 1, MatrixOrder.Append);
                mtx.Translate(-ptPin.X, -ptPin.Y, MatrixOrder.Append);
            }
        }

        public virtual void UpdateServiceReferences(IServiceReferenceProvider provider) { UpdateReferences(provider); }

        protected void SafeHistoryPause() { if (HistoryManager != null) HistoryManager.Pause(); }

        protected void SafeHistoryResume() { if (HistoryManager != null) HistoryManager.Resume(); }

        protected void QuiteBoundarySet(bool bEnabled) { Model root = Root; if (root != null) root.BoundaryConstraintsEnabled = bEnabled; }

        protected virtual string FullContainerName { get { return Name; } }

        protected bool OnPropertyChanging(string containerName, string propertyName, object newValue) { return true; }

        protected void OnPropertyChanged(string containerName, string propertyName) { }

        protected void RecordPropertyChanged(string propertyName) { }

        private string name;
        private ICompositeNode parent;
        private bool visible = true;
        private PointF pinPoint;
        private SizeF pinPointOffset;
        private SizeF size;
        private LineStyle lineStyle = new LineStyle();
        private FillStyle fillStyle = new FillStyle();
        private EditStyle editStyle = new EditStyle();

        protected Node() { }

        protected Node(Node src)
        {
            name = src.name;
            visible = src.visible;
            pinPoint = src.pinPoint;
            pinPointOffset = src.pinPointOffset;
            size = src.size;
            lineStyle = (LineStyle)src.lineStyle.Clone();
            fillStyle = (FillStyle)src.fillStyle.Clone();
            editStyle = (EditStyle)src.editStyle.Clone();
        }

        protected Node(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("name");
            visible = info.GetBoolean("visible");
            pinPoint = (PointF)info.GetValue("pinPoint", typeof(PointF));
            pinPointOffset = (SizeF)info.GetValue("pinPointOffset", typeof(SizeF));
            size = (SizeF)info.GetValue("size", typeof(SizeF));
            lineStyle = (LineStyle)info.GetValue("lineStyle", typeof(LineStyle));
            fillStyle = (FillStyle)info.GetValue("fillStyle", typeof(FillStyle));
            editStyle = (EditStyle)info.GetValue("editStyle", typeof(EditStyle));
        }

        public abstract object Clone();

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", name);
            info.AddValue("visible", visible);
            info.AddValue("pinPoint", pinPoint);
            info.AddValue("pinPointOffset", pinPointOffset);
            info.AddValue("size", size);
            info.AddValue("lineStyle", lineStyle);
            info.AddValue("fillStyle", fillStyle);
            info.AddValue("editStyle", editStyle);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { GetObjectData(info, context); }

        public virtual string Name { get { return name; } set { name = value; } }

        public virtual ICompositeNode Parent
        {
            get { return parent; }
            set { if (parent != value) { parent = value; OnParentChanged(); } }
        }

        public virtual bool Visible { get { return visible; } set { visible = value; } }

        public virtual bool DrawPorts { get; set; }

        public virtual PointF PinPoint { get { return pinPoint; } set { SetPinPoint(value, MeasureUnits.Default); } }

        public virtual SizeF PinPointOffset
        {
            get { return pinPointOffset; }
            set { SizeF old = pinPointOffset; pinPointOffset = value; DoPinOffsetRelatedActions(old, value); }
        }

        public virtual SizeF Size
        {
            get { return size; }
            set { SizeF old = size; size = value; DoSizeRelatedActions(old, value); }
        }

        public virtual RectangleF BoundingRectangle
        {
            get { return new RectangleF(pinPoint.X - pinPointOffset.Width, pinPoint.Y - pinPointOffset.Height, size.Width, size.Height); }
        }

        internal void StorePinPoint(PointF value) { pinPoint = value; }
        internal void StoreSize(SizeF value) { size = value; }
        internal void StorePinPointOffset(SizeF value) { pinPointOffset = value; }

        public LineStyle LineStyle { get { return lineStyle; } }

        public FillStyle FillStyle { get { return fillStyle; } }

        public EditStyle EditStyle { get { return editStyle; } }

        protected virtual GraphicsPath LogicalGraphicsPath
        {
            get { GraphicsPath path = new GraphicsPath(); path.AddRectangle(new RectangleF(PointF.Empty, size)); return path; }
        }

        protected virtual void SetPinPoint(PointF ptValue, MeasureUnits unit)
        {
            float dx = ptValue.X - pinPoint.X, dy = ptValue.Y - pinPoint.Y;
            pinPoint = ptValue;
            DoMoveRelatedActions(dx, dy);
        }

        public virtual bool ContainsPoint(PointF ptTest) { return BoundingRectangle.Contains(ptTest); }

        /// <summary>Takes the model's services (events, link and bridge managers) from the provider, or drops them when it is null.</summary>
        public virtual void UpdateReferences(IServiceReferenceProvider provider)
        {
            Model model = provider as Model ?? (provider != null ? Root : null);
            m_eventSink = model != null ? model.EventSink : null;
            m_mgrLink = model != null ? model.LinkManager : null;
            m_mgrBridge = model != null ? model.BridgeManager : null;
        }

        void IDeserializationCallback.OnDeserialization(object sender) { OnDeserialized(); }

        public RectangleF BoundingRect { get { return BoundingRectangle; } }

        protected static RectangleF GetBoundsRect(Node node) { return node.BoundingRectangle; }

        /// <summary>Lets the parent group take in this node's new bounds.</summary>
        protected void UpdateContainerBounds() { }

        public void AppendFlipTransforms(Matrix mtx) { AppendFlipTransforms(mtx, PinPoint, FlipX, FlipY); }

        protected virtual void Render(Graphics gfx) { }

        protected virtual RectangleF GetPathBounds() { return new RectangleF(PointF.Empty, size); }

        protected virtual void AccumulateRefreshRect(ref RectangleF rcRefresh) { }

        protected virtual void DoMoveRelatedActions(float fX, float fY) { }

        protected virtual void DoSizeRelatedActions(SizeF szOldSize, SizeF szNewSize) { }

        protected virtual void DoPinOffsetRelatedActions(SizeF szOldPinOffset, SizeF szNewPinOffset) { }

        protected virtual void OnDeserialized() { }

        protected virtual void OnParentChanged() { }

        protected virtual void UpdateHelperRegion() { }

        protected virtual void UpdateBoundingRectangle() { }

        protected virtual void OnMouseEnter(EventArgs e) { }

        protected virtual void OnMouseLeave(EventArgs e) { }
    }

    [Serializable]
    public abstract class PathNode : Node
    {
        protected PathNode() { }
        protected PathNode(PathNode src) : base(src) { points = (PointF[])src.points.Clone(); }
        protected PathNode(SerializationInfo info, StreamingContext context) : base(info, context) { points = (PointF[])info.GetValue("points", typeof(PointF[])); }
        protected override void GetObjectData(SerializationInfo info, StreamingContext context) { base.GetObjectData(info, context); info.AddValue("points", points); }
        private PointF[] points = new PointF[0];
        protected PathNode(PointF[] pts) { SetPoints(pts); }
        protected void SetPoints(PointF[] pts)
        {
            points = (PointF[])pts.Clone();
            RectangleF bounds = PathBounds(points);
            Size = bounds.Size;
            PinPoint = new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            PinPointOffset = new SizeF(bounds.Width / 2, bounds.Height / 2);
        }
        private static RectangleF PathBounds(PointF[] pts)
        {
            if (pts.Length == 0) return RectangleF.Empty;
            float minX = pts[0].X, minY = pts[0].Y, maxX = minX, maxY = minY;
            foreach (PointF pt in pts) { minX = Math.Min(minX, pt.X); minY = Math.Min(minY, pt.Y); maxX = Math.Max(maxX, pt.X); maxY = Math.Max(maxY, pt.Y); }
            return RectangleF.FromLTRB(minX, minY, maxX, maxY);
        }
        /// <summary>The points of the path, in the parent's coordinates.</summary>
        public PointF[] GetPoints() { return GetPathPoints(); }
        public PointF[] PathPoints { get { return GetPathPoints(); } }
        public GraphicsPath GraphicsPath { get { GraphicsPath path = new GraphicsPath(); PointF[] pts = GetPathPoints(); if (pts.Length > 1) path.AddLines(pts); return path; } }
        protected virtual PointF[] GetPathPoints() { return (PointF[])points.Clone(); }
        public virtual PointF[] BoundingPath() { return GetPathPoints(); }
    }

    [Serializable]
    public abstract class FilledPath : PathNode
    {
        protected FilledPath() { }
        protected FilledPath(PointF[] pts) : base(pts) { }
        protected FilledPath(FilledPath src) : base(src) { }
        protected FilledPath(SerializationInfo info, StreamingContext context) : base(info, context) { }
        protected static void SetBox(Node node, float x, float y, float width, float height)
        {
            node.Size = new SizeF(width, height);
            node.PinPointOffset = new SizeF(width / 2, height / 2);
            node.PinPoint = new PointF(x + width / 2, y + height / 2);
        }
        protected virtual void DrawBorder(Graphics gfx) { }
        protected virtual void DrawInterior(Graphics gfx) { }
    }

    [Serializable]
    public class Rectangle : FilledPath
    {
        public Rectangle() { }
        public Rectangle(float x, float y, float width, float height) { SetBox(this, x, y, width, height); }
        public Rectangle(RectangleF rect) : this(rect.X, rect.Y, rect.Width, rect.Height) { }
        public Rectangle(Rectangle src) : base(src) { }
        protected Rectangle(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new Rectangle(this); }
    }

    [Serializable]
    public class RoundRect : FilledPath
    {
        public RoundRect() { }
        protected float m_fCurveRadius;
        public RoundRect(float x, float y, float width, float height, float radius, MeasureUnits units) { SetBox(this, x, y, width, height); m_fCurveRadius = radius; }
        public float CurveRadius { get { return m_fCurveRadius; } set { m_fCurveRadius = value; } }
        public RoundRect(RoundRect src) : base(src) { }
        protected RoundRect(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new RoundRect(this); }
    }

    [Serializable]
    public class Ellipse : FilledPath
    {
        public Ellipse() { }
        public Ellipse(float x, float y, float width, float height) { SetBox(this, x, y, width, height); }
        public Ellipse(RectangleF rect) : this(rect.X, rect.Y, rect.Width, rect.Height) { }
        public Ellipse(Ellipse src) : base(src) { }
        protected Ellipse(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new Ellipse(this); }
    }

    [Serializable]
    public class Polygon : FilledPath
    {
        public Polygon() { }
        public Polygon(PointF[] pts) : base(pts) { }
        public Polygon(Polygon src) : base(src) { }
        protected Polygon(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new Polygon(this); }
    }

    [Serializable]
    public class Line : PathNode, IEndPointContainer
    {
        private EndPoint head, tail;
        public Line() { head = new Syncfusion.Windows.Forms.Diagram.HeadEndPoint(this); tail = new Syncfusion.Windows.Forms.Diagram.TailEndPoint(this); }
        public Line(PointF ptStart, PointF ptEnd) : base(new[] { ptStart, ptEnd })
        {
            tail = new Syncfusion.Windows.Forms.Diagram.TailEndPoint(this) { Location = ptStart };
            head = new Syncfusion.Windows.Forms.Diagram.HeadEndPoint(this) { Location = ptEnd };
        }
        public Line(Line src) : base(src) { tail = new Syncfusion.Windows.Forms.Diagram.TailEndPoint(this) { Location = src.tail.Location }; head = new Syncfusion.Windows.Forms.Diagram.HeadEndPoint(this) { Location = src.head.Location }; }
        public virtual EndPoint HeadEndPoint { get { return head; } }
        public virtual EndPoint TailEndPoint { get { return tail; } }
        protected Line(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new Line(this); }
    }

    /// <summary>A smooth curve through its points.</summary>
    [Serializable]
    public class CurveNode : PathNode
    {
        public CurveNode(PointF[] pts) : base(pts) { }
        public CurveNode(CurveNode src) : base(src) { }
        protected CurveNode(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new CurveNode(this); }
    }

    /// <summary>A spline from its first to its second point, bent towards its control point.</summary>
    [Serializable]
    public class SplineNode : PathNode
    {
        public SplineNode(PointF ptStart, PointF ptEnd, PointF ptControl) : base(new[] { ptStart, ptControl, ptEnd }) { }
        public SplineNode(SplineNode src) : base(src) { }
        protected SplineNode(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new SplineNode(this); }
    }

    /// <summary>A node hosting a Windows Forms control.</summary>
    [Serializable]
    public class ControlNode : Node
    {
        public ControlNode(System.Windows.Forms.Control control) { Control = control; }
        public ControlNode(ControlNode src) : base(src) { Control = src.Control; }
        public System.Windows.Forms.Control Control { get; private set; }
        public override object Clone() { return new ControlNode(this); }
    }

    [Serializable]
    public class TextNode : Rectangle
    {
        public TextNode() { }
        public TextNode(string text) { Text = text; }
        public TextNode(string text, RectangleF rcBounds) : base(rcBounds) { Text = text; }
        public TextNode(string text, RectangleF rcBounds, MeasureUnits units) : base(rcBounds) { Text = text; }
        public string Text { get; set; }
        public bool ReadOnly { get; set; }
        public TextNode(TextNode src) : base(src) { Text = src.Text; ReadOnly = src.ReadOnly; }
        protected TextNode(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new TextNode(this); }
    }

    [Serializable]
    public class BitmapNode : Node
    {
        public BitmapNode() { }
        public BitmapNode(Image image) { Image = image; if (image != null) { Size = image.Size; PinPointOffset = new SizeF(image.Width / 2f, image.Height / 2f); } }
        public BitmapNode(BitmapNode src) : base(src) { Image = src.Image; }
        public Image Image { get; set; }
        protected BitmapNode(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new BitmapNode(this); }
    }

    /// <summary>A node holding child nodes in z-order (first drawn first).</summary>
    [Serializable]
    public class Group : Node, ICompositeNode, IZOrderContainer
    {
        private NodeCollection nodes;

        public Group() { nodes = new NodeCollection(this); }
        public Group(Group src) : base(src)
        {
            nodes = new NodeCollection(this);
            foreach (Node child in src.nodes) AppendChild((Node)child.Clone());
        }
        protected Group(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            nodes = new NodeCollection(this);
            foreach (Node child in (Node[])info.GetValue("nodes", typeof(Node[]))) AppendChild(child);
        }
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            Node[] children = new Node[nodes.Count];
            nodes.CopyTo(children);
            info.AddValue("nodes", children);
        }
        public override object Clone() { return new Group(this); }

        public NodeCollection Nodes { get { return nodes; } }
        public int ChildCount { get { return nodes.Count; } }
        public int ZOrderDepth { get { return nodes.Count; } }
        public Node GetChild(int childIndex) { return nodes[childIndex]; }
        public virtual int AppendChild(Node child)
        {
            if (child.Parent != null && child.Parent != this) child.Parent.RemoveChild(child);
            child.Parent = this;
            int index = nodes.Add(child);
            child.ZOrder = index;
            return index;
        }
        public virtual bool RemoveChild(Node child)
        {
            if (!nodes.Contains(child)) return false;
            nodes.Remove(child);
            child.Parent = null;
            return true;
        }
    }

    [Serializable]
    public abstract class ConnectorBase : PathNode, IEndPointContainer
    {
        private EndPoint head, tail;
        protected ConnectorBase() { head = new Syncfusion.Windows.Forms.Diagram.HeadEndPoint(this); tail = new Syncfusion.Windows.Forms.Diagram.TailEndPoint(this); }
        protected ConnectorBase(PointF ptStart, PointF ptEnd) : base(new[] { ptStart, ptEnd })
        {
            tail = new Syncfusion.Windows.Forms.Diagram.TailEndPoint(this) { Location = ptStart };
            head = new Syncfusion.Windows.Forms.Diagram.HeadEndPoint(this) { Location = ptEnd };
        }
        public virtual EndPoint HeadEndPoint { get { return head; } }
        public virtual EndPoint TailEndPoint { get { return tail; } }
        protected ConnectorBase(ConnectorBase src) : base(src) { tail = new Syncfusion.Windows.Forms.Diagram.TailEndPoint(this) { Location = src.tail.Location }; head = new Syncfusion.Windows.Forms.Diagram.HeadEndPoint(this) { Location = src.head.Location }; }
        protected ConnectorBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
        protected virtual void DrawDecorators(Graphics gfx) { }
        public virtual void DrawControlPoints(Graphics gfx) { }
        public virtual void DrawControlPoint(Graphics gfx, ControlPoint ctrlPoint, SizeF szHandleSize, Pen penHandleOutline, Brush brushHandle) { }
    }

    [Serializable]
    public class OrthogonalConnector : ConnectorBase
    {
        private readonly System.Collections.Generic.List<ControlPoint> controlPoints = new System.Collections.Generic.List<ControlPoint>();
        private readonly System.Collections.Generic.List<OrthogonalLineSegment> lineSegments = new System.Collections.Generic.List<OrthogonalLineSegment>();
        public OrthogonalConnector() { }
        public OrthogonalConnector(PointF ptStart, PointF ptEnd) : base(ptStart, ptEnd) { }
        public System.Collections.Generic.List<ControlPoint> ControlPoints { get { return controlPoints; } }
        public System.Collections.Generic.List<OrthogonalLineSegment> LineSegments { get { return lineSegments; } }
        public bool LineBridgingEnabled { get; set; }
        /// <summary>The vertex at the index: the tail end first, then the path's inner points, then the head end.</summary>
        public PointF GetHandleAt(int index) { return GetPathPoints()[index]; }
        public OrthogonalConnector(OrthogonalConnector src) : base(src) { }
        protected OrthogonalConnector(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override object Clone() { return new OrthogonalConnector(this); }
    }

    /// <summary>The ports of a node.</summary>
    [Serializable]
    public class ConnectionPointCollection : CollectionBase
    {
        private readonly Node owner;
        public ConnectionPointCollection(Node owner) { this.owner = owner; }
        public ConnectionPoint this[int index] { get { return (ConnectionPoint)List[index]; } }
        public int Add(ConnectionPoint port) { port.Container = owner; return List.Add(port); }
        public void Remove(ConnectionPoint port) { if (List.Contains(port)) { List.Remove(port); port.Container = null; } }
        public bool Contains(ConnectionPoint port) { return List.Contains(port); }
    }

    /// <summary>The end points attached to a port.</summary>
    [Serializable]
    public class EndPointCollection : CollectionBase
    {
        public bool QuietMode { get; set; }
        public EndPoint this[int index] { get { return (EndPoint)List[index]; } }
        public int Add(EndPoint endPoint) { return List.Add(endPoint); }
        public void AddRange(EndPointCollection endPoints) { foreach (EndPoint endPoint in endPoints) List.Add(endPoint); }
        public void Remove(EndPoint endPoint) { List.Remove(endPoint); }
        public bool Contains(EndPoint endPoint) { return List.Contains(endPoint); }
    }

    /// <summary>An end of a line: its location and the port it is attached to.</summary>
    [Serializable]
    public class EndPoint
    {
        public EndPoint() { }
        public EndPoint(Node container) { Container = container; }
        public Node Container { get; set; }
        public PointF Location { get; set; }
        public ConnectionPoint Port { get; set; }
    }

    [Serializable]
    public class ConnectionPoint : ICloneable, ISerializable
    {
        private EndPointCollection connections = new EndPointCollection();

        public ConnectionPoint() { Visible = true; ConnectionsLimit = int.MaxValue; }
        public ConnectionPoint(ConnectionPoint src)
        {
            Visible = src.Visible;
            ConnectionsLimit = src.ConnectionsLimit;
            ConnectionPointType = src.ConnectionPointType;
            OffsetX = src.OffsetX;
            OffsetY = src.OffsetY;
            LineStyle = (LineStyle)src.LineStyle.Clone();
            FillStyle = (FillStyle)src.FillStyle.Clone();
        }

        public Node Container { get; set; }
        public bool Visible { get; set; }
        public int ConnectionsLimit { get; set; }
        public ConnectionPointType ConnectionPointType { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public LineStyle LineStyle { get; private set; } = new LineStyle();
        public FillStyle FillStyle { get; private set; } = new FillStyle();
        public EndPointCollection Connections { get { return connections; } }

        /// <summary>The port's position in its container's coordinates.</summary>
        public PointF GetPosition() { return new PointF(OffsetX, OffsetY); }

        public bool CanConnect(EndPoint endPoint) { return endPoint != null && (connections.Contains(endPoint) || connections.Count < ConnectionsLimit); }

        public bool Connect(EndPoint endPoint)
        {
            if (!CanConnect(endPoint)) return false;
            if (endPoint.Port != null && endPoint.Port != this) endPoint.Port.Disconnect(endPoint);
            if (!connections.Contains(endPoint)) connections.Add(endPoint);
            endPoint.Port = this;
            return true;
        }

        public void Disconnect(EndPoint endPoint)
        {
            connections.Remove(endPoint);
            if (endPoint.Port == this) endPoint.Port = null;
        }

        public void DisconnectAll()
        {
            foreach (EndPoint endPoint in new ArrayList(connections)) Disconnect(endPoint);
        }
        protected ConnectionPoint(SerializationInfo info, StreamingContext context) { }
        public virtual object Clone() { return new ConnectionPoint(this); }
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { GetObjectData(info, context); }
        protected virtual void Render(Graphics gfx) { }
    }

    [Serializable]
    public class HeadEndPoint : EndPoint
    {
        public HeadEndPoint(Node container) : base(container) { }
    }

    [Serializable]
    public class TailEndPoint : EndPoint
    {
        public TailEndPoint(Node container) : base(container) { }
    }

    /// <summary>A movable vertex of a connector.</summary>
    [Serializable]
    public class ControlPoint
    {
        public ControlPoint(Node container, PointF location, int index) { Container = container; Location = location; Index = index; AllowMoveX = true; AllowMoveY = true; }
        public Node Container { get; private set; }
        public PointF Location { get; set; }
        public int Index { get; private set; }
        public bool AllowMoveX { get; set; }
        public bool AllowMoveY { get; set; }
    }

    /// <summary>A straight piece of an orthogonal connector between two of its vertices.</summary>
    [Serializable]
    public class OrthogonalLineSegment
    {
        public OrthogonalLineSegment(PointF ptStart, PointF ptEnd) { StartPoint = ptStart; EndPoint = ptEnd; }
        public PointF StartPoint { get; private set; }
        public PointF EndPoint { get; private set; }
    }

    /// <summary>An ordered list of nodes; QuietMode only marks that the owner raises no change events.</summary>
    [Serializable]
    public class NodeCollection : CollectionBase, ICloneable
    {
        public NodeCollection() { }
        public NodeCollection(object owner) { Owner = owner; }
        public NodeCollection(NodeCollection nodes, bool cloneNodes)
        {
            foreach (Node node in nodes) Add(cloneNodes ? (Node)node.Clone() : node);
        }
        public object Owner { get; private set; }
        public bool QuietMode { get; set; }
        public Node this[int index] { get { return (Node)List[index]; } set { List[index] = value; } }
        /// <summary>The first node of the name, or null.</summary>
        public Node this[string name] { get { foreach (Node node in List) if (node.Name == name) return node; return null; } }
        public Node First { get { return Count > 0 ? this[0] : null; } }
        public int Add(Node node) { return List.Add(node); }
        public void AddRange(NodeCollection nodes) { foreach (Node node in nodes) List.Add(node); }
        public void Insert(int index, Node node) { List.Insert(index, node); }
        public void Remove(Node node) { List.Remove(node); }
        public void Remove(NodeCollection nodes) { foreach (Node node in nodes) List.Remove(node); }
        public bool Contains(Node node) { return List.Contains(node); }
        public void CopyTo(Node[] array) { InnerList.CopyTo(array); }
        public int IndexOf(Node node) { return List.IndexOf(node); }
        public void UpdateServiceReferences(IServiceReferenceProvider provider) { }
        public virtual object Clone()
        {
            NodeCollection clone = new NodeCollection();
            foreach (Node node in this) clone.Add((Node)node.Clone());
            return clone;
        }
    }
}

namespace Syncfusion.Documentation
{
    /// <summary>Marks a member left out of the maker's documentation; no effect.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DocumentationExcludeAttribute : Attribute { }
}
