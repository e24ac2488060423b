namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;

    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// SRP specific Node.
    /// </summary>
    [Serializable]
    public class SRPOrthogonalLink : OrthogonalConnector, ISRPLink
    {
        /// <summary>
        /// Minimal offset for setting the shape of two horizontal points.
        /// </summary>
        private const float minPointOffsetForLinkVisibility = 2f;

        /// <summary>
        /// Returns true if the link is a reference link.
        /// </summary>
        private bool isReferenceLink;

        /// <summary>
        /// The business identifier.
        /// </summary>
        private Guid businessIdentifier;

        /// <summary>
        /// The get opposite connected component name delegate
        /// </summary>
        private GetOppositeConnectedComponentName getOppositeConnectedComponentNameDelegate;

        /// <summary>
        /// The delegate maps a connection point's business identifier to a caption. Render only
        /// draws reference arrows and captions when this is set and IsReferenceLink is true.
        /// </summary>
        public GetOppositeConnectedComponentName GetOppositeConnectedComponentNameDelegate
        {
            get { return this.getOppositeConnectedComponentNameDelegate; }
            set { this.getOppositeConnectedComponentNameDelegate = value; }
        }

        public bool IsReferenceLink
        {
            get { return this.isReferenceLink; }
            set { this.isReferenceLink = value; }
        }

        /// <summary>
        /// Id of the orthogonal link in the electric circuit
        /// </summary>
        private int idInCircuit = -1;

        /// <summary>
        /// Line bridging is turned off, so crossing wires are drawn without jumps.
        /// </summary>
        public SRPOrthogonalLink(PointF ptStart, PointF ptEnd) : base(ptStart, ptEnd)
        {
            this.businessIdentifier = Guid.Empty;
            this.LineBridgingEnabled = false;
        }

        /// <summary>
        /// Only the circuit id and orientation are copied; the business identifier, reference flag
        /// and caption delegate start at their defaults in a clone.
        /// </summary>
        public SRPOrthogonalLink(SRPOrthogonalLink source) : base(source)
        {
            this.idInCircuit = source.idInCircuit;
            // Cloning keeps the orientation because GetPathPoints picks its route shape from
            // isHorizontal.
            this.isHorizontal = source.isHorizontal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPOrthogonalLink"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming Context.</param>
        protected SRPOrthogonalLink(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "srpIdInCircuit":
                        this.idInCircuit = (int)entry.Value;
                        break;
                    case "srpIsHorizontal":
                        this.isHorizontal = (bool)entry.Value;
                        break;
                    case "srpBusinessIdentifier":
                        this.businessIdentifier = (Guid)entry.Value;
                        break;
                    case "srpIsReferenceLink":
                        this.isReferenceLink = (bool)entry.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The is horizontal
        /// </summary>
        private bool isHorizontal;

        /// <summary>
        /// Returns true if the port has horizontal orientation.
        /// </summary>
        public bool IsHorizontal
        {
            get
            {
                return this.isHorizontal;
            }

            set
            {
                this.isHorizontal = value;
            }
        }

        /// <summary>
        /// Gets/Sets the id of the orthogonal link in the electric circuit.
        /// </summary>
        public int IdInCircuit
        {
            get
            {
                return this.idInCircuit;
            }

            set
            {
                this.idInCircuit = value;
            }
        }

        /// <summary>
        /// The unique identifier of the business object representing this visual link
        /// </summary>
        public Guid BusinessIdentifier
        {
            get
            {
                return this.businessIdentifier;
            }

            set
            {
                this.businessIdentifier = value;
            }
        }

        /// <summary>
        /// Called when serializing.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // idInCircuit, isHorizontal, the business identifier and the reference flag are
            // written alongside the base data.
            base.GetObjectData(info, context);
            info.AddValue("srpIdInCircuit", this.idInCircuit);
            info.AddValue("srpIsHorizontal", this.isHorizontal);
            info.AddValue("srpBusinessIdentifier", this.businessIdentifier);
            info.AddValue("srpIsReferenceLink", this.isReferenceLink);
        }

        /// <summary>
        /// Gets the points which needs to bet transformed.
        /// </summary>
        /// <returns>The points.</returns>
        protected override PointF[] GetPathPoints()
        {
            // This empty array is returned when no branch below assigns a route.
            PointF[] pathPoints = new PointF[0];

            using (Matrix matrix = this.GetTransformations())
            {
                this.AppendFlipTransforms(matrix);
                matrix.Invert();

                //Calculate the head and tail end points of the connector line in its parent coordinates system
                PointF[] points = new PointF[2];
                // These defaults are read before the null checks below, so a null HeadEndPoint or
                // TailEndPoint throws here anyway.
                points[0] = this.HeadEndPoint.Location;
                points[1] = this.TailEndPoint.Location;

                if (this.HeadEndPoint != null && this.HeadEndPoint.Port != null)
                {
                    SRPConnectionPoint srpConnectionPoint = this.HeadEndPoint.Port as SRPConnectionPoint;

                    if (srpConnectionPoint != null)
                    {
                        // Incoming and Inout ports are placed in slot 0 and Outgoing ports in slot
                        // 1, so the route runs from the input terminal to the output no matter
                        // which end was drawn first. When both ends have the same type, the tail
                        // overwrites the head and both slots can hold the same location.
                        switch (srpConnectionPoint.ConnectionPointType)
                        {
                            case ConnectionPointType.Inout:
                                points[0] = this.HeadEndPoint.Location;
                                break;
                            case ConnectionPointType.Incoming:
                                points[0] = this.HeadEndPoint.Location;
                                break;
                            case ConnectionPointType.Outgoing:
                                points[1] = this.HeadEndPoint.Location;
                                break;
                            default:
                                break;
                        }
                    }
                }

                if (this.TailEndPoint != null && this.TailEndPoint.Port != null)
                {
                    SRPConnectionPoint srpConnectionPoint = this.TailEndPoint.Port as SRPConnectionPoint;

                    if (srpConnectionPoint != null)
                    {
                        switch (srpConnectionPoint.ConnectionPointType)
                        {
                            case ConnectionPointType.Inout:
                                points[0] = this.TailEndPoint.Location;
                                break;
                            case ConnectionPointType.Incoming:
                                points[0] = this.TailEndPoint.Location;
                                break;
                            case ConnectionPointType.Outgoing:
                                points[1] = this.TailEndPoint.Location;
                                break;
                            default:
                                break;
                        }
                    }
                }

                // The points are mapped through the inverted local transform so the route is built
                // in the link's own coordinates, the space that path points are expressed in.
                matrix.TransformPoints(points);

                if (points.Length > 1)
                {
                    PointF startPoint = points[0];
                    PointF endPoint = points[1];

                    if (this.isHorizontal)
                    {
                        // Horizontal case with the output to the right of and below the input: the
                        // route drops 20 units below the output, runs across, and climbs to the
                        // input. The array is filled from the end point toward the start.
                        if (startPoint.X < endPoint.X && startPoint.Y < endPoint.Y)
                        {
                            pathPoints = new PointF[4];
                            pathPoints[3] = startPoint;
                            pathPoints[2] = new PointF(startPoint.X, endPoint.Y + 20);
                            pathPoints[1] = new PointF(endPoint.X, endPoint.Y + 20);
                            pathPoints[0] = endPoint;

                            this.ControlPoints.Clear();
                            // Each control point is fixed in X and Y, so the user cannot drag the
                            // route; it is rebuilt on every call.
                            ControlPoint ctrlPoint1 = new ControlPoint(this, pathPoints[1], 1);
                            ctrlPoint1.AllowMoveX = ctrlPoint1.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint1);
                            ControlPoint ctrlPoint2 = new ControlPoint(this, pathPoints[2], 1);
                            ctrlPoint2.AllowMoveX = ctrlPoint2.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint2);

                            this.LineSegments.Clear();
                            // Segments join consecutive handles. For 4 points that gives 3
                            // segments; this relies on the handles already matching the control
                            // points just added.
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }

                            return pathPoints;
                        }
                        else if (startPoint.X > endPoint.X && startPoint.Y > endPoint.Y)
                        {
                            pathPoints = new PointF[4];
                            pathPoints[0] = endPoint;
                            pathPoints[1] = new PointF(endPoint.X, startPoint.Y);
                            pathPoints[2] = new PointF(startPoint.X, startPoint.Y);
                            pathPoints[3] = startPoint;

                            this.ControlPoints.Clear();
                            ControlPoint ctrlPoint1 = new ControlPoint(this, pathPoints[1], 1);
                            ctrlPoint1.AllowMoveX = ctrlPoint1.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint1);
                            ControlPoint ctrlPoint2 = new ControlPoint(this, pathPoints[2], 1);
                            ctrlPoint2.AllowMoveX = ctrlPoint2.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint2);

                            this.LineSegments.Clear();
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }

                            return pathPoints;
                        }
                        else if (startPoint.X < endPoint.X && startPoint.Y > endPoint.Y)
                        {
                            pathPoints = new PointF[6];
                            pathPoints[5] = startPoint;
                            pathPoints[4] = new PointF(startPoint.X, startPoint.Y + 10);
                            pathPoints[3] = new PointF(startPoint.X - 30, startPoint.Y + 10);
                            pathPoints[2] = new PointF(startPoint.X - 30, endPoint.Y + 20);
                            pathPoints[1] = new PointF(endPoint.X, endPoint.Y + 20);
                            pathPoints[0] = endPoint;

                            this.ControlPoints.Clear();
                            ControlPoint ctrlPoint1 = new ControlPoint(this, pathPoints[1], 1);
                            ctrlPoint1.AllowMoveX = ctrlPoint1.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint1);
                            ControlPoint ctrlPoint2 = new ControlPoint(this, pathPoints[2], 1);
                            ctrlPoint2.AllowMoveX = ctrlPoint2.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint2);
                            ControlPoint ctrlPoint3 = new ControlPoint(this, pathPoints[3], 1);
                            ctrlPoint3.AllowMoveX = ctrlPoint3.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint3);
                            ControlPoint ctrlPoint4 = new ControlPoint(this, pathPoints[4], 1);
                            ctrlPoint4.AllowMoveX = ctrlPoint4.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint4);

                            this.LineSegments.Clear();
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }

                            return pathPoints;
                        }
                        else if (startPoint.X > endPoint.X && startPoint.Y < endPoint.Y)
                        {
                            pathPoints = new PointF[4];
                            pathPoints[0] = endPoint;
                            pathPoints[1] = new PointF(endPoint.X, startPoint.Y + 10);
                            pathPoints[2] = new PointF(startPoint.X, startPoint.Y + 10);
                            pathPoints[3] = startPoint;

                            this.ControlPoints.Clear();
                            ControlPoint ctrlPoint1 = new ControlPoint(this, pathPoints[1], 1);
                            ctrlPoint1.AllowMoveX = ctrlPoint1.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint1);
                            ControlPoint ctrlPoint2 = new ControlPoint(this, pathPoints[2], 1);
                            ctrlPoint2.AllowMoveX = ctrlPoint2.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint2);

                            this.LineSegments.Clear();
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }

                            return pathPoints;
                        }
                        else
                        {
                            ////      2------3
                            ////      |
                            //// 0----1
                            PointF pointForInnerControlPoint = new PointF(startPoint.X, endPoint.Y);

                            pathPoints = new PointF[3];
                            pathPoints[2] = startPoint;
                            pathPoints[1] = pointForInnerControlPoint;
                            pathPoints[0] = endPoint;

                            this.ControlPoints.Clear();
                            ControlPoint innerControlPoint = new ControlPoint(this, pointForInnerControlPoint, 1);
                            innerControlPoint.AllowMoveX = innerControlPoint.AllowMoveY = false;
                            this.ControlPoints.Add(innerControlPoint);

                            this.LineSegments.Clear();
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }
                        }
                    }
                    else
                    {
                        // The offset of the two points in both axes is less than two pixels, we simply
                        // draw a zero width line in this case.
                        if (Math.Abs(startPoint.X - endPoint.X) < minPointOffsetForLinkVisibility &&
                            Math.Abs(startPoint.Y - endPoint.Y) < minPointOffsetForLinkVisibility)
                        {
                            pathPoints = new PointF[3];
                            pathPoints[0] = startPoint;
                            pathPoints[1] = new PointF(endPoint.X, startPoint.Y);
                            pathPoints[2] = endPoint;

                            this.ControlPoints.Clear();
                            ControlPoint ctrlPoint1 = new ControlPoint(this, pathPoints[1], 1);
                            ctrlPoint1.AllowMoveX = ctrlPoint1.AllowMoveY = false;
                            this.ControlPoints.Add(ctrlPoint1);

                            this.LineSegments.Clear();
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }
                        }
                        else if (startPoint.Y < endPoint.Y - 0.1)
                        {
                            ////           6
                            ////           |
                            //// 5------4  |
                            //// 2------3  |
                            //// |         |
                            //// 0         1
                            PointF endPointLowerNeighbourPoint = new PointF(endPoint.X, endPoint.Y + 10);
                            PointF startPointUpperNeighbourPoint = new PointF(startPoint.X, startPoint.Y - 10);

                            PointF innerControlPoint1 = new PointF((startPoint.X + endPoint.X) / 2f, endPointLowerNeighbourPoint.Y);
                            PointF innerControlPoint2 = new PointF((startPoint.X + endPoint.X) / 2f, startPointUpperNeighbourPoint.Y);

                            pathPoints = new PointF[6];
                            pathPoints[5] = endPoint;
                            pathPoints[4] = endPointLowerNeighbourPoint;
                            pathPoints[3] = innerControlPoint1;
                            pathPoints[2] = innerControlPoint2;
                            pathPoints[1] = startPointUpperNeighbourPoint;
                            pathPoints[0] = startPoint;

                            this.ControlPoints.Clear();
                            ControlPoint controlPoint1 = new ControlPoint(this, startPointUpperNeighbourPoint, 1);
                            controlPoint1.AllowMoveX = controlPoint1.AllowMoveY = false;
                            this.ControlPoints.Add(controlPoint1);
                            // These control point indices 1 to 4 follow the path order, unlike the
                            // other branches, which pass 1 for every point.
                            ControlPoint controlPoint2 = new ControlPoint(this, innerControlPoint2, 2);
                            controlPoint2.AllowMoveX = controlPoint2.AllowMoveY = false;
                            this.ControlPoints.Add(controlPoint2);
                            ControlPoint controlPoint3 = new ControlPoint(this, innerControlPoint1, 3);
                            controlPoint3.AllowMoveX = controlPoint3.AllowMoveY = false;
                            this.ControlPoints.Add(controlPoint3);
                            ControlPoint controlPoint4 = new ControlPoint(this, endPointLowerNeighbourPoint, 4);
                            controlPoint4.AllowMoveX = controlPoint4.AllowMoveY = false;
                            this.ControlPoints.Add(controlPoint4);

                            this.LineSegments.Clear();
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }
                        }
                        else
                        {
                            ////         1----2
                            ////         |    |
                            //// 0-------1    2------3
                            PointF innerControlPoint1 = new PointF(startPoint.X, (startPoint.Y + endPoint.Y) / 2f);
                            PointF innerControlPoint2 = new PointF(endPoint.X, (startPoint.Y + endPoint.Y) / 2f);

                            pathPoints = new PointF[4];
                            pathPoints[0] = startPoint;
                            pathPoints[1] = innerControlPoint1;
                            pathPoints[2] = innerControlPoint2;
                            pathPoints[3] = endPoint;

                            this.ControlPoints.Clear();
                            ControlPoint controlPoint1 = new ControlPoint(this, innerControlPoint1, 1);
                            controlPoint1.AllowMoveX = controlPoint1.AllowMoveY = false;
                            this.ControlPoints.Add(controlPoint1);
                            ControlPoint controlPoint2 = new ControlPoint(this, innerControlPoint2, 2);
                            controlPoint2.AllowMoveX = controlPoint2.AllowMoveY = false;
                            this.ControlPoints.Add(controlPoint2);

                            this.LineSegments.Clear();
                            for (int i = 0, j = pathPoints.Length; i < j - 1; i++)
                            {
                                OrthogonalLineSegment lineSegment = new OrthogonalLineSegment(this.GetHandleAt(i), this.GetHandleAt(i + 1));
                                this.LineSegments.Add(lineSegment);
                            }
                        }
                    }
                }
            }

            return pathPoints;
        }

        /// <summary>
        /// Gets the input of the link
        /// </summary>
        private SRPConnectionPoint InputPoint
        {
            get
            {
                return getSrpConnectionPointFromType(ConnectionPointType.Incoming) ?? getSrpConnectionPointFromType(ConnectionPointType.Inout);
            }
        }

        /// <summary>
        /// Gets the output of the link
        /// </summary>
        private SRPConnectionPoint OutputPoint
        {
            get
            {
                return getSrpConnectionPointFromType(ConnectionPointType.Outgoing);
            }
        }

        private SRPConnectionPoint getSrpConnectionPointFromType(ConnectionPointType incoming)
        {
            // A null HeadEndPoint or TailEndPoint throws here. When neither end has the requested
            // type the result is null.
            SRPConnectionPoint headPoint = this.HeadEndPoint.Port as SRPConnectionPoint;
            SRPConnectionPoint tailPoint = this.TailEndPoint.Port as SRPConnectionPoint;

            if (headPoint != null && headPoint.ConnectionPointType == incoming)
            {
                return headPoint;
            }
            if (tailPoint != null && tailPoint.ConnectionPointType == incoming)
            {
                return tailPoint;
            }
            return null;
        }

        /// <summary>
        /// Draw control point.
        /// </summary>
        /// <param name="gfx">The GFX environment.</param>
        /// <param name="ctrlPoint">The ctrl point.</param>
        /// <param name="szHandleSize">Size of the handle.</param>
        /// <param name="penHandleOutline">The pen handle outline.</param>
        /// <param name="brushHandle">The brush handle.</param>
        public override void DrawControlPoint(Graphics gfx, ControlPoint ctrlPoint, SizeF szHandleSize, Pen penHandleOutline, Brush brushHandle)
        {
            // OVERRIDES ControlPoints rendering to avoid displaying of Control Points in the link, this must not disturb the rerouting of connectors
        }

        /// <summary>
        /// Draw control points.
        /// </summary>
        /// <param name="gfx">The GFX environment.</param>
        public override void DrawControlPoints(Graphics gfx)
        {
            // OVERRIDES ControlPoints rendering to avoid displaying of Control Points in the link, this must not disturb the rerouting of connectors
        }

        /// <summary>
        /// Draw port caps or not.
        /// </summary>
        /// <value><c>true</c> if DrawPorts; otherwise, <c>false</c>.</value>
        public override bool DrawPorts
        {
            get
            {
                return false;
            }

            // Any assigned value is ignored and port caps stay off.
            set
            {
                base.DrawPorts = false;
            }
        }

        /// <summary>
        /// Draw decorators. Custom decorators are only used. The only predefined decorators in Diagram are: JumpForward, JumpBackward, Arrow #358
        /// </summary>
        /// <param name="gfx">The <see cref="Graphics"/>.</param>
        protected override void DrawDecorators(Graphics gfx)
        {
            // OVERRIDES in order to no draw arrow at the endings of the connector rendering to avoid displaying of Control Points in the link, this must not disturb the rerouting of connectors #358
        }

        /// <summary>
        /// Clone method for Orthogonal Link.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            return new SRPOrthogonalLink(this);
        }

        /// <summary>
        /// Apply Line Colour and thickness of Line according to WPF guidelines.
        /// </summary>
        public void ApplyWpfStyle()
        {
            applyWpfLineStyle(this.LineStyle);
        }

        /// <summary>
        /// Apply Line Colour and thickness of line according to WPF guidelines.
        /// </summary>
        /// <param name="lineStyle">The <see cref="LineStyle"/>.</param>
        private static void applyWpfLineStyle(LineStyle lineStyle)
        {
            lineStyle.LineColor = Color.Black;
            lineStyle.LineWidth = 2f;
            lineStyle.LineJoin = LineJoin.MiterClipped;
        }

        /// <summary>
        /// The empty override stops the base class from resolving references for this link.
        /// </summary>
        public override void UpdateReferences(IServiceReferenceProvider provider)
        {
        }

        /// <summary>
        /// Gets the connection point on the head of the connector, null if not found
        /// </summary>
        public SRPConnectionPoint HeadSRPConnectionPoint
        {
            get
            {
                return this.HeadEndPoint.Port as SRPConnectionPoint;
            }
        }

        /// <summary>
        /// Gets the connection point on the tail of the connector, null if not found
        /// </summary>
        public SRPConnectionPoint TailSRPConnectionPoint
        {
            get
            {
                return this.TailEndPoint.Port as SRPConnectionPoint;
            }
        }

        /// <summary>
        /// Renders the path
        /// </summary>
        /// <param name="gfx">The <see cref="Graphics"/>.</param>
        protected override void Render(Graphics gfx)
        {
            if (this.isReferenceLink && this.getOppositeConnectedComponentNameDelegate != null)
            {
                // Font size scales with PageScale so the captions keep a constant size on screen;
                // at zoom 1.5 the font is 12 points.
                float zoom = gfx.PageScale;

                // Determining path points:
                string startPointCaption;
                string endPointCaption;
                // Horizontal links label the end with the input's counterpart and the start with
                // the output's counterpart; vertical links do the reverse. This matches the order
                // in which GetPathPoints fills each orientation. If either end has no port of the
                // needed type, InputPoint or OutputPoint is null and this throws.
                if (this.isHorizontal)
                {
                    endPointCaption = this.getOppositeConnectedComponentNameDelegate(this.InputPoint.BusinessIdentifier);
                    startPointCaption = this.getOppositeConnectedComponentNameDelegate(this.OutputPoint.BusinessIdentifier);
                }
                else
                {
                    startPointCaption = this.getOppositeConnectedComponentNameDelegate(this.InputPoint.BusinessIdentifier);
                    endPointCaption = this.getOppositeConnectedComponentNameDelegate(this.OutputPoint.BusinessIdentifier);
                }

                // GDI related drawing
                Pen drawingPen = this.LineStyle.CreatePen();
                Brush textBrush = new SolidBrush(drawingPen.Color);
                Font font = new Font("Arial", 8f * zoom);

                // Determing endPoints
                PointF startPoint = this.PathPoints[0];
                // This assumes PathPoints is not empty; the empty array that GetPathPoints can
                // return would make both indexes fail.
                PointF endPoint = this.PathPoints[this.PathPoints.Length - 1];


                // Drawing arrow
                gfx.DrawLine(drawingPen, endPoint, new PointF(endPoint.X, endPoint.Y + 10));
                gfx.DrawLine(drawingPen, new PointF(endPoint.X, endPoint.Y + 10), new PointF(endPoint.X - 4, endPoint.Y + 4));
                gfx.DrawLine(drawingPen, new PointF(endPoint.X, endPoint.Y + 10), new PointF(endPoint.X + 4, endPoint.Y + 4));

                // Drawing arrow
                gfx.DrawLine(drawingPen, startPoint, new PointF(startPoint.X, startPoint.Y - 6));
                gfx.DrawLine(drawingPen, new PointF(startPoint.X, startPoint.Y - 6), new PointF(startPoint.X - 4, startPoint.Y - 10));
                gfx.DrawLine(drawingPen, new PointF(startPoint.X, startPoint.Y - 6), new PointF(startPoint.X + 4, startPoint.Y - 10));

                // Writing captions if elementes are sufficiently large.
                if ((startPoint.X - endPoint.X) * (startPoint.X - endPoint.X) + (startPoint.Y - endPoint.Y) * (startPoint.Y - endPoint.Y) > 4000)
                {
                    // Finding Size
                    SizeF size = gfx.MeasureString(endPointCaption, font);
                    // Each caption is centred on its end X, 12 units below the end point or 12
                    // units above the start point.
                    gfx.DrawString(endPointCaption, font, textBrush, endPoint.X - size.Width / 2, endPoint.Y + 12);

                    size = gfx.MeasureString(startPointCaption, font);
                    gfx.DrawString(startPointCaption, font, textBrush, startPoint.X - size.Width / 2, startPoint.Y - 12 - size.Height);
                }

                // Disposing and cleanup
                drawingPen.Dispose();
                textBrush.Dispose();
                font.Dispose();
            }

            // The base line is drawn for every link, after any reference arrows.
            base.Render(gfx);
        }
    }
}
