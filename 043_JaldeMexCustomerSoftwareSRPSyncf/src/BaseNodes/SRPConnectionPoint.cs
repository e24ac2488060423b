using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Event arg passed to IdentifierChanged
    /// </summary>
    public class IdentifierChangedEventArg : EventArgs
    {
        private Guid oldGuid;
        private Guid newGuid;

        public IdentifierChangedEventArg(Guid oldValue, Guid newValue)
        {
            oldGuid = oldValue;
            newGuid = newValue;
        }

        public Guid OldGuid
        {
            get { return oldGuid; }
        }
        public Guid NewGuid
        {
            get { return newGuid; }
        }
    }

    /// <remarks>
    /// Connection point used in SRP
    /// </remarks>
    [Serializable]
    public class SRPConnectionPoint : ConnectionPoint, IDisposable
    {
        /// <summary>
        /// The type bytes are standard GDI+ path types. 0 starts the figure, 1 is a line, and 3
        /// marks Bézier points, so the three 3 entries form one curve. The points and types arrays
        /// must stay the same length.
        /// </summary>
        private static PointF[] plugOutgoingPathPoints = new PointF[] {   new PointF(-4, 2),   new PointF(-1, 2),   new PointF(-1, -1),   new PointF(1, -1),   new PointF(1, 2),   new PointF( 4, 2),   new PointF(4, 2),   new PointF( 3, -5),   new PointF( -3, -5),   new PointF(-4,2),   new PointF(-1,2)};
        private static byte[] plugOutgoingPathTypes = new byte[] { 0, 1, 1, 1, 1, 1, 1, 3,3,3,1 };
        private static GraphicsPath plugOutgoingPath = new GraphicsPath(plugOutgoingPathPoints, plugOutgoingPathTypes);

        /// <summary>
        /// This shape mirrors the outgoing plug across the horizontal axis, so incoming plugs point
        /// the other way.
        /// </summary>
        private static PointF[] plugIncommingPathPoints = new PointF[] {   new PointF(-4, -2),   new PointF(-1, -2),   new PointF(-1, -5),   new PointF(1, -5),   new PointF(1, -2),   new PointF( 4, -2),   new PointF(4, -2),   new PointF( 3, 5),   new PointF( -3, 5),   new PointF(-4,-2),   new PointF(-1,-2)};
        private static byte[] plugIncommingPathTypes = new byte[] { 0, 1, 1, 1, 1, 1, 1, 3, 3, 3, 1 };
        private static GraphicsPath plugIncommingPath = new GraphicsPath(plugIncommingPathPoints, plugIncommingPathTypes);

        private static RectangleF connectedConnectorRectangle = new RectangleF(-2, -2, 4, 4);
        private static Brush freeCircleBrush = Brushes.White;


        /// <summary>
        /// The odd initial offset guarantees that the first Render sees a mismatch and translates
        /// to the real position.
        /// </summary>
        private Matrix matrixParentRotate = new Matrix(1, 0, 0, 1, float.MinValue, -1);

        private string customName;
        private Guid guid;
        private Guid businessIdentifier;

        private Guid businessComponentIdentifier;
        private Guid businessCircuitIdentifier;
        private bool internalCircuitPort;

        private bool isRightCoupler;
        public bool IsRightCoupler
        {
            get { return isRightCoupler; }
            set { isRightCoupler = value; }
        }

        /// <summary>
        /// Event sent when business identifier are changed
        /// </summary>
        public event EventHandler<IdentifierChangedEventArg> IdentifierChanged;
        private Pen circlePen;
        private SolidBrush ellipseBrush;

        /// <summary>
        /// Constructor: limits the point to one connection and creates a guid for the connector
        /// </summary>
        public SRPConnectionPoint(string name)
        {
            // Each point accepts only one connection.
            ConnectionsLimit = 1;
            customName = name;
            guid = Guid.NewGuid();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"></param>
        public SRPConnectionPoint(SRPConnectionPoint source)
            : base(source)
        {
            // The copy keeps the same Guid, so a clone and its source share an identity.
            // IdentifierChanged subscribers are not copied.
            customName = source.customName;
            guid = source.guid;
            businessIdentifier = source.businessIdentifier;
            businessCircuitIdentifier = source.businessCircuitIdentifier;
            businessComponentIdentifier = source.businessComponentIdentifier;
            internalCircuitPort = source.internalCircuitPort;
            Visible = source.Visible;
            isRightCoupler = source.isRightCoupler;
        }

        protected SRPConnectionPoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        public Guid BusinessIdentifier
        {
            get { return businessIdentifier; }
            // The event fires on every set, even when the value does not change.
            set
            {
                Guid oldBusinessIdentifier = businessIdentifier;
                businessIdentifier = value;
                if (IdentifierChanged != null)
                {
                    IdentifierChanged(this, new IdentifierChangedEventArg(oldBusinessIdentifier, businessIdentifier));
                }
            }
        }
        public Guid BusinessComponentIdentifier
        {
            get { return businessComponentIdentifier; }
            set { businessComponentIdentifier = value; }
        }
        public Guid BusinessCircuitIdentifier
        {
            get { return businessCircuitIdentifier; }
            set { businessCircuitIdentifier = value; }
        }

        /// <summary>
        /// Custom name used for little X perspective 
        /// </summary>
        public string CustomName
        {
            get { return customName; }
        }

        public Guid Guid
        {
            get { return guid; }
        }

        /// <summary>
        /// Internal port of a circuit transfer
        /// </summary>
        public bool InternalCircuitPort
        {
            get { return internalCircuitPort; }
            set { internalCircuitPort = value; }
        }


        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            return new SRPConnectionPoint(this);
        }

        /// <summary>
        /// Overrided to ease debug information reading
        /// </summary>
        public override string ToString()
        {
            // customName is null for instances restored by the serialization constructor, and
            // then shows as empty.
            return customName + " of ID : " + businessIdentifier.ToString();
        }

        protected override void Render(Graphics gfx)
        {
            if (!InternalCircuitPort && Visible)
            {
                PointF p = this.GetPosition();
                // The translation is rebuilt only when the position moves. GetPosition gives the
                // point's location, which is used as the drawing origin.
                if (matrixParentRotate.OffsetX != p.X || matrixParentRotate.OffsetY != p.Y)
                {
                    matrixParentRotate.Reset();
                    matrixParentRotate.Translate(p.X, p.Y);
                }

                // The saved state is restored at the end, so the pixel offset mode and transform
                // do not leak to other shapes.
                GraphicsState state = gfx.Save();

                // Here we can make much smoother drawing by using Grpahics.PixelOffsetMode property.
                // We should use this for all cases when Paths are used, specially in small items.
                gfx.PixelOffsetMode = PixelOffsetMode.Half;
                gfx.MultiplyTransform(matrixParentRotate);

                // The pen and brush are created lazily and then only recoloured, so each Render
                // does not allocate GDI objects.
                if (circlePen == null)
                {
                    circlePen = this.LineStyle.CreatePen();
                    circlePen.Width = 1;
                }
                else
                {
                    circlePen.Color = LineStyle.LineColor;
                }

                // A connected point draws a filled dot. A free point draws a plug, incoming for
                // end or floating points and outgoing for start points, and nothing for other
                // types.
                if (Connections.Count > 0)
                {
                    if (ellipseBrush == null)
                    {
                        ellipseBrush = new SolidBrush(circlePen.Color);
                    }
                    else
                    {
                        ellipseBrush.Color = LineStyle.LineColor;
                    }

                    gfx.FillEllipse(ellipseBrush, connectedConnectorRectangle);
                    gfx.DrawEllipse(circlePen, connectedConnectorRectangle);
                }
                else
                {
                    if (ConnectionPointType == ConnectionPointType.EndPoint || ConnectionPointType == ConnectionPointType.Floating)
                    {
                        gfx.FillPath(freeCircleBrush, plugIncommingPath);
                        gfx.DrawPath(circlePen, plugIncommingPath);
                    }
                    else if (ConnectionPointType == ConnectionPointType.StartPoint)
                    {
                        gfx.FillPath(freeCircleBrush, plugOutgoingPath);
                        gfx.DrawPath(circlePen, plugOutgoingPath);
                    }
                }

                gfx.Restore(state);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used for debug purpose")]
        private string smallId
        {
            get
            {
                // This throws if the identifier string is shorter than four characters. A Guid
                // string is always longer than that.
                return businessIdentifier.ToString().Substring(0, 4);
            }
        }

        /// <summary>Destructor</summary>
        ~SRPConnectionPoint()
        {
            // The finalizer passes true, so it also disposes the managed GDI objects.
            Dispose(true);
        }

        /// <summary>
        /// Fields are set to null after disposal, so a second call does nothing. A Render after
        /// disposal would fail on the null matrix.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (matrixParentRotate != null)
                {
                    matrixParentRotate.Dispose();
                    matrixParentRotate = null;
                }

                if (circlePen != null)
                {
                    circlePen.Dispose();
                    circlePen = null;
                }

                if (ellipseBrush != null)
                {
                    ellipseBrush.Dispose();
                    ellipseBrush = null;
                }
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
