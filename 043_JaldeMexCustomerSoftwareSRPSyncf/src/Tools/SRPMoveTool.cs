namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Windows.Forms;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC;
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// Moves the nodes it is given. The nodes are not moved here: on release the offset from the
    /// press (or, when inserting or pasting, from the first pointer position) is handed on through
    /// NodeMoving, whose handlers move the diagram data and so the nodes. Free ports that the move
    /// lays onto free ports of other circuits are then offered through ConnectionAsking, and, when
    /// the request is accepted, the connections answered valid are handed on through Connecting. A release without a move selects
    /// the tool's nodes through SelectingNode. A read-only tool reports nothing.
    /// </summary>
    public class SRPMoveTool : Tool
    {
        /// <summary>How close two ports must lie, in model units, to be offered for connection.</summary>
        private const float ConnectionTolerance = 1f;

        private readonly NodeCollection movingNodes;
        private readonly MovingTypes movingType;
        private readonly bool isReadOnly;
        private PointF startPoint;
        private bool started;

        public static event EventHandler<AskConnectionEventArgs> ConnectionAsking;
        public static event EventHandler<AskConnectionEventArgs> ReconnectionAsking;
        public static event EventHandler<AskConnectionEventArgs> Connecting;
        public static event EventHandler<AskConnectionEventArgs> Reconnecting;
        public static event EventHandler<AskConnectionEventArgs> Disconnecting;
        public static event EventHandler<MovingEventArgs> NodeMoving;
        public static event EventHandler<SelectingEventArgs> SelectingNode;

        private SRPMoveTool(SRPController controller, Tool toolPrevious, NodeCollection nodes, MovingTypes movingType, bool isReadOnly)
            : base(controller, "MoveTool")
        {
            this.m_toolPreceding = toolPrevious;
            this.movingNodes = nodes ?? new NodeCollection();
            this.movingType = movingType;
            this.isReadOnly = isReadOnly;
        }

        /// <summary>
        /// An inserted or pasted circuit is carried as soon as the tool is active (again after a pan), so Escape aborts it.
        /// </summary>
        public override void ActivateTool()
        {
            base.ActivateTool();
            if (this.movingType != MovingTypes.Normal)
            {
                this.InAction = true;
            }
        }

        public static SRPMoveTool CreateSRPMoveTool(SRPController controller, Tool toolPrevious, NodeCollection nodes, MovingTypes movingType, bool isReadOnly)
        {
            return new SRPMoveTool(controller, toolPrevious, nodes, movingType, isReadOnly);
        }

        /// <summary>
        /// Reports a move of the nodes by the offset without any pointer action.
        /// </summary>
        public static void SendNodeMoving(SRPController controller, SizeF offset, bool canUndo, NodeCollection nodes)
        {
            MovingEventArgs movingEventArgs = new MovingEventArgs(offset, canUndo, MovingTypes.Normal);
            foreach (Node node in nodes)
            {
                movingEventArgs.AddNode(node);
            }
            if (NodeMoving != null)
            {
                NodeMoving(controller, movingEventArgs);
            }
        }

        /// <summary>Whether the pointer has moved since the tool started.</summary>
        public bool Moved { get; private set; }

        public MovingTypes MovingType
        {
            get { return this.movingType; }
        }

        public override Tool ProcessMouseDown(MouseEventArgs evtArgs)
        {
            if (!this.started)
            {
                this.startPoint = this.Controller.ConvertToModelCoordinates(evtArgs.Location);
                this.started = true;
            }
            this.InAction = true;
            return this;
        }

        public override Tool ProcessMouseMove(MouseEventArgs evtArgs)
        {
            PointF point = this.Controller.ConvertToModelCoordinates(evtArgs.Location);
            if (!this.started)
            {
                // An inserted or pasted circuit follows the pointer from where the pointer is first seen.
                this.startPoint = point;
                this.started = true;
            }
            else if (point != this.startPoint)
            {
                this.Moved = true;
            }
            this.CurrentPoint = evtArgs.Location;
            return this;
        }

        public override Tool ProcessMouseUp(MouseEventArgs evtArgs)
        {
            PointF point = this.Controller.ConvertToModelCoordinates(evtArgs.Location);
            SizeF offset = this.started ? new SizeF(point.X - this.startPoint.X, point.Y - this.startPoint.Y) : SizeF.Empty;
            this.InAction = false;

            if (!this.isReadOnly)
            {
                if (offset != SizeF.Empty || this.movingType != MovingTypes.Normal)
                {
                    this.Moved = this.Moved || offset != SizeF.Empty;
                    // A palette circuit's or a paste's drop places what was added, which is no undo step.
                    MovingEventArgs movingEventArgs = new MovingEventArgs(offset, this.movingType == MovingTypes.Normal, this.movingType);
                    foreach (Node node in this.movingNodes)
                    {
                        movingEventArgs.AddNode(node);
                    }
                    if (NodeMoving != null)
                    {
                        NodeMoving(this, movingEventArgs);
                    }
                    this.askConnections();
                }
                else if (SelectingNode != null)
                {
                    SelectingEventArgs selectingEventArgs = new SelectingEventArgs();
                    foreach (Node node in this.movingNodes)
                    {
                        selectingEventArgs.AddNode(node);
                    }
                    SelectingNode(this, selectingEventArgs);
                }
            }
            return this.m_toolPreceding;
        }

        /// <summary>
        /// Offers each free port of a moved circuit that lies on a free port of another circuit for
        /// connection, then hands on the connections that the answer accepts.
        /// </summary>
        private void askConnections()
        {
            Model model = this.Controller.Model;
            if (model == null)
            {
                return;
            }
            AskConnectionEventArgs askArgs = new AskConnectionEventArgs();
            foreach (Node node in this.movingNodes)
            {
                SRPGroup moved = node as SRPGroup;
                if (moved == null)
                {
                    continue;
                }
                foreach (SRPConnectionPoint port in freePorts(moved))
                {
                    PointF position = modelPosition(port);
                    foreach (Node other in model.Nodes)
                    {
                        SRPGroup target = other as SRPGroup;
                        if (target == null || this.movingNodes.Contains(target))
                        {
                            continue;
                        }
                        foreach (SRPConnectionPoint targetPort in freePorts(target))
                        {
                            PointF targetPosition = modelPosition(targetPort);
                            if (Math.Abs(position.X - targetPosition.X) <= ConnectionTolerance && Math.Abs(position.Y - targetPosition.Y) <= ConnectionTolerance)
                            {
                                askArgs.AddItem(new AskConnectionItem(moved.BusinessIdentifier, port.BusinessIdentifier, port.ConnectionPointType,
                                    target.BusinessIdentifier, targetPort.BusinessIdentifier, targetPort.ConnectionPointType));
                            }
                        }
                    }
                }
            }
            if (askArgs.AskConnections.Count == 0 || ConnectionAsking == null)
            {
                return;
            }
            ConnectionAsking(this, askArgs);
            // A refused request connects nothing, even the items that were answered valid.
            if (askArgs.ConnectionType != ConnectionTypeForAskConnectionStatus.ValidConnection)
            {
                return;
            }

            AskConnectionEventArgs connectArgs = new AskConnectionEventArgs();
            foreach (AskConnectionItem item in askArgs.AskConnections)
            {
                if (item.AskConnectionItemStatus == ConnectionTypeForAskConnectionStatus.ValidConnection)
                {
                    connectArgs.AddItem(item);
                }
            }
            if (connectArgs.AskConnections.Count > 0 && Connecting != null)
            {
                Connecting(this, connectArgs);
            }
        }

        private static Collection<SRPConnectionPoint> freePorts(SRPGroup group)
        {
            Collection<SRPConnectionPoint> ports = new Collection<SRPConnectionPoint>();
            foreach (SRPConnectionPoint port in group.HeadEndPoints)
            {
                if (port.Connections.Count == 0) ports.Add(port);
            }
            foreach (SRPConnectionPoint port in group.TailEndPoints)
            {
                if (port.Connections.Count == 0 && !ports.Contains(port)) ports.Add(port);
            }
            return ports;
        }

        private static PointF modelPosition(SRPConnectionPoint port)
        {
            return port.Container != null ? port.Container.ConvertToModelCoordinates(port.GetPosition()) : port.GetPosition();
        }
    }
}
