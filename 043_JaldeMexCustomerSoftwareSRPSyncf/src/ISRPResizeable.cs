namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    using System.Drawing;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// A custom ResizableCircuit interface used to benefit from the Syncfusion Node offering resizing capabilities.
    /// </summary>
    internal interface ISRPResizeable
    {
        /// <summary>
        /// Updates the position and size of the ResizableCircuit.
        /// </summary>
        /// <param name="pinPoint">The pin point of the ResizableCircuit.</param>
        /// <param name="newSize">The size of the ResizableCircuit.</param>
        void UpdatePositionAndSize(PointF pinPoint, SizeF newSize);

        /// <summary>
        /// Updates the size of the ResizableCircuit.
        /// </summary>
        /// <param name="newSize">The size of the ResizableCircuit.</param>
        void UpdateSize(SizeF newSize);

        /// <summary>
        /// Updates the position of the ResizableCircuit.
        /// </summary>
        /// <param name="pinPoint">The pin point.</param>
        void UpdatePosition(PointF pinPoint);

        /// <summary>
        /// Adds a Connection Point to a ISRPResizeable node.
        /// </summary>
        /// <param name="pinPoint">Position of the associated pin point.</param>
        /// <param name="connectionPointType">Type of the connection point.</param>
        /// <returns>The new connection point.</returns>
        SRPConnectionPoint AddConnectionPoint(PointF pinPoint, ConnectionPointType connectionPointType);

        /// <summary>
        /// Adds a Connection Point to a ISRPResizeable node.
        /// </summary>
        /// <param name="pinPoint">Position of the associated pin point.</param>
        /// <param name="businessConnectionPointIdentifier">The connection point business identifier.</param>
        /// <param name="businessComponentIdentifier">The business component identifier.</param>
        /// <param name="connectionPointType">Type of the connection point.</param>
        /// <returns>The new connection point.</returns>
        SRPConnectionPoint AddConnectionPoint(PointF pinPoint, System.Guid businessConnectionPointIdentifier, System.Guid businessComponentIdentifier, ConnectionPointType connectionPointType);

        /// <summary>
        /// Moves a connection point to a new pin point
        /// </summary>
        /// <param name="pinPoint">New pin point moved</param>
        /// <param name="businessComponentIdentifier">The component identifier</param>
        void MoveConnectionPoint(PointF pinPoint, System.Guid businessComponentIdentifier);

        /// <summary>
        /// Increase/Decrease step
        /// </summary>
        float IncreaseStep
        {
            // The step used for each increase or decrease in size.
            get;
            set;
        }

        /// <summary>
        /// Gets the min X
        /// </summary>
        float MinX
        {
            // MinX and MaxX are read-only bounds for the X axis, and implementations are expected
            // to keep MinX no greater than MaxX.
            get;
        }

        /// <summary>
        /// Gets the maximum X
        /// </summary>
        float MaxX
        {
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is resizing
        /// </summary>
        bool InResize
        {
            // Set while a resize is under way so the node can tell a resize from other size
            // changes.
            get;
            set;
        }
    }
}
