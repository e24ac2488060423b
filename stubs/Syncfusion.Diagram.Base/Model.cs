// Stand-in for Syncfusion's Windows Forms diagram model (Syncfusion.Diagram.Base, paid, not served): the
// document that holds the nodes, its event sink, undo history switch and link manager, called members only.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;

namespace Syncfusion.Windows.Forms.Diagram
{
    public enum ZOrderUpdate { Move, BringForward, SendBackward, BringToFront, SendToBack }

    public enum CollectionExChangeType { Insert, Added, Remove, Removed, Clear, PostAddition, PostRemoval }

    /// <summary>A change of a node collection: who owns it, and the node or nodes concerned.</summary>
    public class CollectionExEventArgs : EventArgs
    {
        public CollectionExEventArgs(CollectionExChangeType changeType, object owner, Node element, ICollection elements)
        {
            ChangeType = changeType;
            Owner = owner;
            Element = element;
            Elements = elements ?? (element != null ? new object[] { element } : new object[0]);
        }
        public CollectionExChangeType ChangeType { get; private set; }
        public object Owner { get; private set; }
        public Node Element { get; private set; }
        public ICollection Elements { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void CollectionExEventHandler(CollectionExEventArgs evtArgs);

    public class ZOrderChangingEventArgs : EventArgs
    {
        public ZOrderChangingEventArgs(Node node, ZOrderUpdate changeType, int newZOrder) { Node = node; ZOrderChange = changeType; ZOrder = newZOrder; }
        public Node Node { get; private set; }
        public ZOrderUpdate ZOrderChange { get; private set; }
        public int ZOrder { get; private set; }
        public bool Cancel { get; set; }
    }

    public class ZOrderChangedEventArgs : EventArgs
    {
        public ZOrderChangedEventArgs(Node node, ZOrderUpdate changeType, int newZOrder) { Node = node; ZOrderChange = changeType; ZOrder = newZOrder; }
        public Node Node { get; private set; }
        public ZOrderUpdate ZOrderChange { get; private set; }
        public int ZOrder { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class EventHandlerPriorityAttribute : Attribute
    {
        public EventHandlerPriorityAttribute(bool high) { }
    }

    /// <summary>Raises the model's events to their subscribers unless it is paused.</summary>
    public class EventSink
    {
        private int paused;
        public event EventHandler DocumentBeginUpdate;
        public event EventHandler DocumentEndUpdate;
        public event CollectionExEventHandler NodeCollectionChanging;
        public event CollectionExEventHandler NodeCollectionChanged;
        public event EventHandler<ZOrderChangingEventArgs> ZOrderChanging;
        public event EventHandler<ZOrderChangedEventArgs> ZOrderChanged;
        public bool IsPaused { get { return paused > 0; } }
        public void Pause() { paused++; }
        public void Resume() { if (paused > 0) paused--; }
        public void RaiseDocumentBeginUpdate() { if (!IsPaused && DocumentBeginUpdate != null) DocumentBeginUpdate(this, EventArgs.Empty); }
        public void RaiseDocumentEndUpdate() { if (!IsPaused && DocumentEndUpdate != null) DocumentEndUpdate(this, EventArgs.Empty); }
        public void RaiseNodeCollectionChanging(CollectionExEventArgs evtArgs) { if (!IsPaused && NodeCollectionChanging != null) NodeCollectionChanging(evtArgs); }
        public void RaiseNodeCollectionChanged(CollectionExEventArgs evtArgs) { if (!IsPaused && NodeCollectionChanged != null) NodeCollectionChanged(evtArgs); }
        public void RaiseZOrderChanging(ZOrderChangingEventArgs evtArgs) { if (!IsPaused && ZOrderChanging != null) ZOrderChanging(this, evtArgs); }
        public void RaiseZOrderChanged(ZOrderChangedEventArgs evtArgs) { if (!IsPaused && ZOrderChanged != null) ZOrderChanged(this, evtArgs); }
    }

    /// <summary>The undo history switch: this stand-in records nothing, it only counts pauses and atomic actions.</summary>
    public class HistoryManager
    {
        private int paused, atomic;
        public void Stop() { }
        public void Pause() { paused++; }
        public void Resume() { if (paused > 0) paused--; }
        public void StartAtomicAction(string name) { atomic++; }
        public void EndAtomicAction() { if (atomic > 0) atomic--; }
        public void RecordZorderChanged(Node node, ZOrderUpdate changeType) { }
    }

    /// <summary>Keeps links attached to ports while nodes move; synchronization runs when no sub-transaction is open.</summary>
    public class LinkManager
    {
        private int m_nSubTransactions;
        public void BeginSynchronization() { m_nSubTransactions++; }
        public void EndSynchronization() { if (m_nSubTransactions > 0) m_nSubTransactions--; }

        /// <summary>Moves the ends of the links attached to the ports of the node (and of its children) onto those ports.</summary>
        public void SynchronizeNodeConnections(Node node)
        {
            foreach (ConnectionPoint port in node.Ports)
            {
                PointF location = node.ConvertToModelCoordinates(port.GetPosition());
                foreach (EndPoint endPoint in port.Connections) endPoint.Location = location;
            }
            ICompositeNode composite = node as ICompositeNode;
            if (composite != null)
                for (int i = 0; i < composite.ChildCount; i++) SynchronizeNodeConnections(composite.GetChild(i));
        }
    }

    /// <summary>Keeps the crossings of connectors; this stand-in draws no bridges and only counts open updates.</summary>
    public class BridgeManager
    {
        private int updating;
        private readonly ArrayList intersectCollection = new ArrayList();
        public void BeginUpdateIntersection() { updating++; }
        public void EndUpdateIntersection() { if (updating > 0) updating--; }
        public void AddToIntersectCollection(ConnectorBase line) { if (!intersectCollection.Contains(line)) intersectCollection.Add(line); }
    }

    public enum ImageLayout { None, Tile, Center, Stretch, Zoom, Right }

    /// <summary>The size of the document, read and set in a measure unit (this stand-in keeps pixels).</summary>
    [Serializable]
    public class DocumentSize
    {
        private SizeF size;
        public DocumentSize(SizeF size) { this.size = size; }
        public SizeF GetSize(MeasureUnits units) { return size; }
        public void SetSize(SizeF value, MeasureUnits units) { size = value; }
        public void SetSize(float width, float height, MeasureUnits units) { size = new SizeF(width, height); }
    }

    /// <summary>The diagram document: the top group, with its units, bounds, background and services.</summary>
    [Serializable]
    public class Model : Group
    {
        [NonSerialized]
        private EventSink eventSink = new EventSink();
        [NonSerialized]
        private HistoryManager historyManager = new HistoryManager();
        [NonSerialized]
        private LinkManager linkManager = new LinkManager();
        [NonSerialized]
        private BridgeManager bridgeManager = new BridgeManager();
        private int m_iUpdateRequests;
        private bool m_bInUpdate;

        public Model() { Init(); }
        protected Model(SerializationInfo info, StreamingContext context) : base(info, context) { Init(); }

        private void Init()
        {
            eventSink = new EventSink();
            historyManager = new HistoryManager();
            linkManager = new LinkManager();
            bridgeManager = new BridgeManager();
            documentSize = new DocumentSize(DefaultDocumentSize);
            BackgroundStyle = new FillStyle();
            ShadowStyle = new ShadowStyle();
            HeaderFooterData = new HeaderFooterData();
            MinimumSize = new SizeF(100, 100);
            RenderingStyle = new RenderingStyle();
            MeasurementUnits = MeasureUnits.Pixel;
            BoundaryConstraintsEnabled = true;
        }

        public new EventSink EventSink { get { return eventSink; } }
        public new HistoryManager HistoryManager { get { return historyManager; } }
        public LinkManager LinkManager { get { return linkManager; } }
        public MeasureUnits MeasurementUnits { get; set; }
        public RenderingStyle RenderingStyle { get; private set; }
        public Image BackgroundImage { get; set; }
        public ImageLayout BackgroundImageLayout { get; set; }
        public bool BoundaryConstraintsEnabled { get; set; }
        public bool EnableSelectionListSubstitute { get; set; }
        private DocumentSize documentSize;
        public static readonly SizeF DefaultDocumentSize = new SizeF(1100, 850);
        public DocumentSize DocumentSize { get { return documentSize; } }
        public RectangleF Bounds { get { return new RectangleF(PointF.Empty, documentSize.GetSize(MeasurementUnits)); } }
        public BridgeManager BridgeManager { get { return bridgeManager; } }
        public FillStyle BackgroundStyle { get; private set; }
        public ShadowStyle ShadowStyle { get; private set; }
        public bool CanUngroup { get; set; }
        public SizeF MinimumSize { get; set; }
        public float RightMargin { get; set; }
        public float BottomMargin { get; set; }
        public NodeCollection Children { get { return Nodes; } }

        public void BeginUpdate() { if (m_iUpdateRequests++ == 0) { m_bInUpdate = true; eventSink.RaiseDocumentBeginUpdate(); } }
        public void EndUpdate() { if (m_iUpdateRequests > 0 && --m_iUpdateRequests == 0) { m_bInUpdate = false; eventSink.RaiseDocumentEndUpdate(); } }
        public HeaderFooterData HeaderFooterData { get; private set; }

        /// <summary>Removes every node of the model.</summary>
        public void Clear() { foreach (Node node in new ArrayList(Nodes)) RemoveChild(node); }

        /// <summary>The box around all the model's nodes.</summary>
        public RectangleF GetBoundingRect()
        {
            RectangleF rect = RectangleF.Empty;
            foreach (Node node in Nodes) rect = rect.IsEmpty ? node.BoundingRectangle : RectangleF.Union(rect, node.BoundingRectangle);
            return rect;
        }

        /// <summary>Appends the node and announces it (owner: the model) before and after, as an Insert.</summary>
        public override int AppendChild(Node child)
        {
            eventSink.RaiseNodeCollectionChanging(new CollectionExEventArgs(CollectionExChangeType.Insert, this, child, null));
            int index = base.AppendChild(child);
            child.UpdateServiceReferences(this);
            eventSink.RaiseNodeCollectionChanged(new CollectionExEventArgs(CollectionExChangeType.Insert, this, child, null));
            return index;
        }

        /// <summary>Removes the node and announces it (owner: the model) before and after, as a Remove.</summary>
        public override bool RemoveChild(Node child)
        {
            if (!Nodes.Contains(child)) return false;
            eventSink.RaiseNodeCollectionChanging(new CollectionExEventArgs(CollectionExChangeType.Remove, this, child, null));
            base.RemoveChild(child);
            eventSink.RaiseNodeCollectionChanged(new CollectionExEventArgs(CollectionExChangeType.Remove, this, child, null));
            return true;
        }

        public virtual void Draw(Graphics grfx, RectangleF rcArea) { foreach (Node node in Nodes) node.Draw(grfx); }
    }
}
