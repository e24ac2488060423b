using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// A block that grows and shrinks in whole steps of the output point offset, with one margin at
    /// each end, and keeps its input and output connection points in line with that width.
    /// </summary>
    [Serializable]
    public class BusinessResizeableComponent : BusinessComponent
    {
        #region Properties

        /// <summary>
        /// Caps both step-counting loops in resize, so a zero or negative offset cannot make them
        /// run forever.
        /// </summary>
        private static int maxSteps
        {
            get
            {
                return 1000;
            }
        }

        #endregion

        #region Class variables

        /// <summary>
        /// Handlers whose target cannot be serialized go into the NonSerialized fields, so that
        /// serializing the component does not fail on them.
        /// </summary>
        [NonSerialized]
        private EventHandler<ComponentConnectionPointChangedEventArg>
            _nonSerializableComponentConnectionPointChangedHandler;

        /// <summary>
        /// Gets handlers on serializable or static methods that lack NotSerializedHandlerAttribute;
        /// these are serialized with the component.
        /// </summary>
        private EventHandler<ComponentConnectionPointChangedEventArg>
            _serializableComponentConnectionPointChangedHandler;
        [NonSerialized]
        private EventHandler<ComponentConnectionPointMovedEventArg>
            _nonSerializableComponentConnectionPointMovedHandler;

        private EventHandler<ComponentConnectionPointMovedEventArg>
            _serializableComponentConnectionPointMovedHandler;
        [NonSerialized]
        private EventHandler<ComponentConnectionPointAddedEventArg>
            _nonSerializableComponentConnectionPointAddedHandler;

        private EventHandler<ComponentConnectionPointAddedEventArg>
            _serializableComponentConnectionPointAddedHandler;
        [NonSerialized]
        private EventHandler<ComponentConnectionPointRemovedEventArg>
            _nonSerializableComponentConnectionPointRemovedHandler;

        private EventHandler<ComponentConnectionPointRemovedEventArg>
            _serializableComponentConnectionPointRemovedHandler;
        [NonSerialized]
        private EventHandler<ComponentResizedEventArg>
            _nonSerializableComponentResizedHandler;

        private EventHandler<ComponentResizedEventArg>
            _serializableComponentResizedHandler;

        /// <summary>
        /// Points this component generated itself, keyed by identifier. AddConnectionPoint takes
        /// one of them for reuse when an incoming point has its own identifier, and the trims
        /// ignore them.
        /// </summary>
        private GuidDictionary<BusinessConnectionPoint> dynamicConnectionPoints;

        /// <summary>
        /// Each of the four offsets starts at -1 and is always set by the constructor. The margin
        /// offsets are the distance from either edge to the first point; the point offsets are the
        /// spacing between points.
        /// </summary>
        private float outputPointOffset = -1;

        private float outputPointMarginOffset = -1;

        private float inputPointOffset = -1;

        private float inputPointMarginOffset = -1;

        private bool automatedOutputPoints;

        private bool automatedInputPoints;

        #endregion

        #region Evenements

        /// <summary>
        /// Handles a Connection Point change event.
        /// </summary>
        public event EventHandler<ComponentConnectionPointChangedEventArg> ComponentConnectionPointChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A handler counts as serializable only if its declaring type is serializable or
                // it is static and it does not carry NotSerializedHandlerAttribute.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableComponentConnectionPointChangedHandler +=
                            value;
                    }
                    else
                    {
                        _nonSerializableComponentConnectionPointChangedHandler
                            += value;
                    }
                }
                else
                {
                    _nonSerializableComponentConnectionPointChangedHandler
                        += value;
                }
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // The same test as in add picks the list, so a handler is removed from the list
                // the add placed it in.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableComponentConnectionPointChangedHandler -=
                        value;
                }
                else
                {
                    _nonSerializableComponentConnectionPointChangedHandler -=
                        value;
                }
            }
        }

        /// <summary>
        /// Handles logically and physically a Connection Point changedment.
        /// </summary>
        protected virtual void ComponentConnectionPointChangedOccured(ComponentConnectionPointChangedEventArg eventArgs)
        {
            // Each delegate is copied to a local first, so an unsubscribe on another thread cannot
            // null it between the check and the call. Non-serialized handlers always run before
            // serialized ones.
            EventHandler<ComponentConnectionPointChangedEventArg> nonSerializableComponentConnectionPointChangedHandler = _nonSerializableComponentConnectionPointChangedHandler;

            if (nonSerializableComponentConnectionPointChangedHandler != null)
            {
                nonSerializableComponentConnectionPointChangedHandler(this, eventArgs);
            }

            EventHandler<ComponentConnectionPointChangedEventArg> serializableComponentConnectionPointChangedHandler = _serializableComponentConnectionPointChangedHandler;

            if (serializableComponentConnectionPointChangedHandler != null)
            {
                serializableComponentConnectionPointChangedHandler(this, eventArgs);
            }
        }
        /// <summary>
        /// Handles a Connection Point moved event.
        /// </summary>
        public event EventHandler<ComponentConnectionPointMovedEventArg> ComponentConnectionPointMoved
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableComponentConnectionPointMovedHandler +=
                            value;
                    }
                    else
                    {
                        _nonSerializableComponentConnectionPointMovedHandler
                            += value;
                    }
                }
                else
                {
                    _nonSerializableComponentConnectionPointMovedHandler
                        += value;
                }
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableComponentConnectionPointMovedHandler -=
                        value;
                }
                else
                {
                    _nonSerializableComponentConnectionPointMovedHandler -=
                        value;
                }
            }
        }

        /// <summary>
        /// Handles logically and physically a Connection Point movement.
        /// </summary>
        protected virtual void ComponentConnectionPointMovedOccured(ComponentConnectionPointMovedEventArg eventArgs)
        {
            EventHandler<ComponentConnectionPointMovedEventArg> nonSerializableComponentConnectionPointMovedHandler = _nonSerializableComponentConnectionPointMovedHandler;

            if (nonSerializableComponentConnectionPointMovedHandler != null)
            {
                nonSerializableComponentConnectionPointMovedHandler(this, eventArgs);
            }

            EventHandler<ComponentConnectionPointMovedEventArg> serializableComponentConnectionPointMovedHandler = _serializableComponentConnectionPointMovedHandler;

            if (serializableComponentConnectionPointMovedHandler != null)
            {
                serializableComponentConnectionPointMovedHandler(this, eventArgs);
            }
        }
        /// <summary>
        /// Handles a Connection Point added event.
        /// </summary>
        public event EventHandler<ComponentConnectionPointAddedEventArg> ComponentConnectionPointAdded
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableComponentConnectionPointAddedHandler +=
                            value;
                    }
                    else
                    {
                        _nonSerializableComponentConnectionPointAddedHandler
                            += value;
                    }
                }
                else
                {
                    _nonSerializableComponentConnectionPointAddedHandler
                        += value;
                }
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableComponentConnectionPointAddedHandler -=
                        value;
                }
                else
                {
                    _nonSerializableComponentConnectionPointAddedHandler -=
                        value;
                }
            }
        }

        /// <summary>
        /// Handles logically and physically a Connection Point added.
        /// </summary>
        protected virtual void ComponentConnectionPointAddedOccured(ComponentConnectionPointAddedEventArg eventArgs)
        {
            EventHandler<ComponentConnectionPointAddedEventArg> nonSerializableComponentConnectionPointAddedHandler = _nonSerializableComponentConnectionPointAddedHandler;

            if (nonSerializableComponentConnectionPointAddedHandler != null)
            {
                nonSerializableComponentConnectionPointAddedHandler(this, eventArgs);
            }

            EventHandler<ComponentConnectionPointAddedEventArg> serializableComponentConnectionPointAddedHandler = _serializableComponentConnectionPointAddedHandler;

            if (serializableComponentConnectionPointAddedHandler != null)
            {
                serializableComponentConnectionPointAddedHandler(this, eventArgs);
            }
        }
        /// <summary>
        /// Handles a Connection Point removed event.
        /// </summary>
        public event EventHandler<ComponentConnectionPointRemovedEventArg> ComponentConnectionPointRemoved
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableComponentConnectionPointRemovedHandler +=
                            value;
                    }
                    else
                    {
                        _nonSerializableComponentConnectionPointRemovedHandler
                            += value;
                    }
                }
                else
                {
                    _nonSerializableComponentConnectionPointRemovedHandler
                        += value;
                }
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableComponentConnectionPointRemovedHandler -=
                        value;
                }
                else
                {
                    _nonSerializableComponentConnectionPointRemovedHandler -=
                        value;
                }
            }
        }

        /// <summary>
        /// Handles logically and physically a Connection Point removal.
        /// </summary>
        protected virtual void ComponentConnectionPointRemovedOccured(ComponentConnectionPointRemovedEventArg eventArgs)
        {
            EventHandler<ComponentConnectionPointRemovedEventArg> nonSerializableComponentConnectionPointRemovedHandler = _nonSerializableComponentConnectionPointRemovedHandler;

            if (nonSerializableComponentConnectionPointRemovedHandler != null)
            {
                nonSerializableComponentConnectionPointRemovedHandler(this, eventArgs);
            }

            EventHandler<ComponentConnectionPointRemovedEventArg> serializableComponentConnectionPointRemovedHandler = _serializableComponentConnectionPointRemovedHandler;

            if (serializableComponentConnectionPointRemovedHandler != null)
            {
                serializableComponentConnectionPointRemovedHandler(this, eventArgs);
            }
        }
        /// <summary>
        /// Handles a Component resized event.
        /// </summary>
        public event EventHandler<ComponentResizedEventArg> ComponentResized
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableComponentResizedHandler +=
                            value;
                    }
                    else
                    {
                        _nonSerializableComponentResizedHandler
                            +=
                            value;
                    }
                }
                else
                {
                    _nonSerializableComponentResizedHandler
                        +=
                        value;
                }
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(
                                     typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableComponentResizedHandler -=
                        value;
                }
                else
                {
                    _nonSerializableComponentResizedHandler -=
                        value;
                }
            }
        }

        /// <summary>
        /// Handles logically and physically a Component resizement.
        /// </summary>
        protected virtual void ComponentResizedOccured(ComponentResizedEventArg eventArgs)
        {
            EventHandler<ComponentResizedEventArg> nonSerializableComponentResizedHandler = _nonSerializableComponentResizedHandler;

            if (nonSerializableComponentResizedHandler != null)
            {
                nonSerializableComponentResizedHandler(this, eventArgs);
            }

            EventHandler<ComponentResizedEventArg> serializableComponentResizedHandler = _serializableComponentResizedHandler;

            if (serializableComponentResizedHandler != null)
            {
                serializableComponentResizedHandler(this, eventArgs);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public
            BusinessResizeableComponent(
            Guid businessComponentIdentifier,
            ComponentType componentType,
            bool automatedOutputPoints, float outputPointMarginOffset, float outputPointOffset,
            bool automatedInputPoints, float inputPointMarginOffset, float inputPointOffset) :
            base(businessComponentIdentifier, componentType)
        {
            this.automatedOutputPoints = automatedOutputPoints;
            this.automatedInputPoints = automatedInputPoints;
            this.outputPointOffset = outputPointOffset;
            this.inputPointOffset = inputPointOffset;
            this.outputPointMarginOffset = outputPointMarginOffset;
            this.inputPointMarginOffset = inputPointMarginOffset;

            dynamicConnectionPoints = new GuidDictionary<BusinessConnectionPoint>();
            // The starting width holds a single output point: with margin 10 and offset 20 the
            // width is 2*10+20 = 40. The height is always 5.
            Bounding = new Size(2 * this.outputPointMarginOffset + this.outputPointOffset, 5);
        }

        /// <summary>
        /// Resizes the business resizeable component to the specified ConnectionPorts size
        /// </summary>
        /// <param name="inputs">The input ports numbers.</param>
        /// <param name="outputs">The output ports numbers.</param>
        public void ResizeToConnectionPorts(int inputs, int outputs)
        {
            // The wider side sets the width: with 3 inputs, input offset 20 and margin 10 the
            // width is 3*20+2*10 = 80, unless the outputs need more. The height passed in is
            // ignored by resize.
            resize(new Size(0, 0), Bounding, new Size(Math.Max(inputs * inputPointOffset + 2 * inputPointMarginOffset, outputs * outputPointOffset + 2 * outputPointMarginOffset), 0), true);
        }

        #region Resize methods

        /// <summary>
        /// Resizes the specified business resizeable component.
        /// </summary>
        /// <param name="toolOffset">The tool offset.</param>
        /// <param name="oldSize">Old size.</param>
        /// <param name="newToolSize">New size of the tool.</param>
        public virtual void Resize(Size toolOffset, Size oldSize, Size newToolSize)
        {
            resize(toolOffset, oldSize, newToolSize, true);
        }

        /// <summary>
        /// Resizes the specified business resizeable component.
        /// </summary>
        /// <param name="toolOffset">The tool offset.</param>
        /// <param name="oldSize">Old size.</param>
        /// <param name="newToolSize">New size of the tool.</param>
        /// <param name="useExistingPoint">If true, try use connection point displacement to create new ones</param>
        private void resize(Size toolOffset, Size oldSize, Size newToolSize, bool useExistingPoint)
        {
            // Nothing is recalculated and no event fires when the size is unchanged, even if a
            // tool offset was given.
            if (oldSize != newToolSize)
            {
                Size actualToolOffset;
                float actualToolSizeRightOffset = outputPointOffset;
                int stepToolOffsetSign = 0;

                // Counts how many whole output steps fit in the drag offset, with a half-margin
                // tolerance. With offset 20, margin 10 and a drag of 45, the loop stops at 3,
                // which gives a shift of 2*20 = 40.
                while (stepToolOffsetSign < maxSteps && actualToolSizeRightOffset * stepToolOffsetSign <= Math.Abs(toolOffset.Width) + outputPointMarginOffset / 2)
                {
                    stepToolOffsetSign++;
                }

                // The shift keeps the sign of the drag. The vertical offset is passed through
                // without snapping.
                actualToolOffset = new Size((stepToolOffsetSign - 1) * actualToolSizeRightOffset * Math.Sign(toolOffset.Width), toolOffset.Heigth);

                Size actualNewToolSize;
                float updatedToolSizeRightOffset = outputPointOffset;
                int stepToolSizeRight = 0;

                // Snaps the requested width to margins plus whole steps with half-step rounding:
                // offset 20, margin 10 and a request of 75 give (3-1)*20+20 = 60.
                while (stepToolSizeRight < maxSteps && updatedToolSizeRightOffset * stepToolSizeRight + 2 * outputPointMarginOffset <= Math.Abs(newToolSize.Width) + outputPointOffset / 2)
                {
                    stepToolSizeRight++;
                }

                float actualNewToolWidth = (stepToolSizeRight - 1) * updatedToolSizeRightOffset + 2 * outputPointMarginOffset;

                actualNewToolSize = new Size(
                                        actualNewToolWidth,
                                        Bounding.Heigth);

                // Captured before the move so the resized event can report both the old and the
                // new position.
                Point oldTopLeft = TopLeft;

                Bounding = actualNewToolSize;

                if (actualToolOffset.Heigth != 0 || actualToolOffset.Width != 0)
                {
                    // When the body moves left by the shift, the points move right by the same
                    // amount, so their absolute positions on the diagram stay put.
                    TopLeft = new Point(TopLeft.X + actualToolOffset.Width, TopLeft.Y + actualToolOffset.Heigth);

                    foreach (BusinessConnectionPoint businessConnectionPoint in
                        ClonedConnectionPoints.Values)
                    {
                        businessConnectionPoint.TopLeft =
                            new Point(businessConnectionPoint.TopLeft.X - actualToolOffset.Width,
                            businessConnectionPoint.TopLeft.Y - actualToolOffset.Heigth);
                    }
                }

                ComponentResizedEventArg componentResizedEventArg =
                    new ComponentResizedEventArg(
                        this,
                        TopLeft,
                        oldTopLeft,
                        Bounding);

                ComponentResizedOccured(componentResizedEventArg);

                foreach (BusinessConnectionPoint connectionPoint in ClonedConnectionPoints.Values)
                {
                    //To maintain the connection points up-to-date on the diagram.
                    ComponentConnectionPointMovedEventArg componentConnectionPointMovedEventArg =
                        new ComponentConnectionPointMovedEventArg(
                        this,
                        connectionPoint);

                    ComponentConnectionPointMovedOccured(componentConnectionPointMovedEventArg);
                }

                // Runs after the events so that new points are laid out against the final Bounding
                // width.
                updateDynamicConnectionPoint(useExistingPoint);
            }
        }
        #endregion

        #region Trim methods

        /// <summary>
        /// Trims the business resizeable component.
        /// </summary>
        public void Trim()
        {
            TrimRight();
        }

        /// <summary>
        /// Trims the business resizeable component on the right.
        /// </summary>
        public void TrimRight()
        {
            // Starts at float.MinValue, so with no non-dynamic points the minimum width below is
            // used.
            float rightBounding = float.MinValue;

            foreach (BusinessConnectionPoint connectionPoint in ClonedConnectionPoints.Values)
            {
                if (connectionPoint.TopLeft.X > rightBounding
                    && !dynamicConnectionPoints.ContainsKey(connectionPoint.BusinessIdentifier))
                {
                    rightBounding = connectionPoint.TopLeft.X;

                    if (connectionPoint.PointType == ConnectionPointType.Input)
                    {
                        // An input point at the far right still needs half a step plus a margin
                        // after it for the block to enclose it.
                        rightBounding += outputPointOffset / 2 + outputPointMarginOffset;
                    }
                }
            }

            // The width never falls below one step plus two margins, the smallest block the
            // constructor creates.
            if (rightBounding > outputPointOffset + 2 * outputPointMarginOffset)
            {
                resize(
                    new Size(),
                    Bounding,
                    new Size(
                    rightBounding,
                    Bounding.Heigth), true);
            }
            else
            {
                resize(
                    new Size(),
                    Bounding,
                    new Size(
                    outputPointOffset + 2 * outputPointMarginOffset,
                    Bounding.Heigth), true);
            }
        }

        /// <summary>
        /// Trims the business resizeable component on the left.
        /// </summary>
        public void TrimLeft()
        {
            float leftBounding = float.MaxValue;

            foreach (BusinessConnectionPoint connectionPoint in ClonedConnectionPoints.Values)
            {
                if (connectionPoint.TopLeft.X < leftBounding
                    && !dynamicConnectionPoints.ContainsKey(connectionPoint.BusinessIdentifier))
                {
                    leftBounding = connectionPoint.TopLeft.X;

                    if (connectionPoint.PointType == ConnectionPointType.Output)
                    {
                        // Mirrors TrimRight: an output point at the far left needs half a step
                        // plus a margin before it.
                        leftBounding -= outputPointOffset / 2 + outputPointMarginOffset;
                    }
                }
            }

            // The left shift is given relative to TopLeft.X. With no non-dynamic points,
            // leftBounding stays at float.MaxValue and the minimum-width branch is taken.
            if (Bounding.Width - (leftBounding - TopLeft.X) > outputPointOffset + 2 * outputPointMarginOffset)
            {
                resize(
                    new Size(leftBounding - TopLeft.X, 0),
                    Bounding,
                    new Size(
                    Bounding.Width - (leftBounding - TopLeft.X),
                    Bounding.Heigth), true);
            }
            else
            {
                resize(
                    new Size(outputPointOffset + 2 * outputPointMarginOffset - TopLeft.X, 0),
                    Bounding,
                    new Size(
                    Bounding.Width - (outputPointOffset + 2 * outputPointMarginOffset - TopLeft.X),
                    Bounding.Heigth), true);
            }
        }

        #endregion

        /// <summary>
        /// Initializes the business resizeable component size and its connection points.
        /// </summary>
        public void InitializeSizeAndConnectionPoint()
        {
            // Point.Empty serves as the old position, because there is no earlier placement to
            // report.
            ComponentResizedEventArg componentResizedEventArg =
                new ComponentResizedEventArg(
                this,
                TopLeft,
                Point.Empty,
                Bounding);

            ComponentResizedOccured(componentResizedEventArg);

            foreach (BusinessConnectionPoint connectionPoint in ClonedConnectionPoints.Values)
            {
                //Message sent to the diagram for an update of the diag and the associated structure
                ComponentConnectionPointAddedEventArg componentConnectionPointAddedEventArg =
                    new ComponentConnectionPointAddedEventArg(
                    this,
                    connectionPoint);

                ComponentConnectionPointAddedOccured(componentConnectionPointAddedEventArg);
            }
        }

        /// <summary>
        /// Updates the connection point of a dynamic component.
        /// </summary>
        public void UpdateDynamicConnectionPoint()
        {
            updateDynamicConnectionPoint(true);
        }

        /// <summary>
        /// Updates the connection point of a dynamic component.
        /// </summary>
        private void updateDynamicConnectionPoint(bool useExistingPoint)
        {
            if (automatedInputPoints)
            {
                List<Point> newInputPorts = new List<Point>();

                //Get the new list of input ports
                foreach (BusinessConnectionPoint businessConnectionPoint in ClonedConnectionPoints.Values)
                {
                    if (businessConnectionPoint.PointType == ConnectionPointType.Input)
                    {
                        newInputPorts.Add(businessConnectionPoint.TopLeft);
                    }
                }

                // With existing inputs, new points are placed on the grid of the first one found,
                // outward in both directions, and positions already in use are skipped. Without
                // them, or when reuse is off, a fresh row is laid from the left margin.
                if (newInputPorts.Count > 0 && useExistingPoint)
                {
                    float existingXPositionPort = newInputPorts[0].X;

                    //Add all new ports on the left side
                    float currentLeftPosition = existingXPositionPort - inputPointOffset;
                            
                    // Input points sit at Y 0, the top edge of the block.
                    while (currentLeftPosition >= inputPointMarginOffset)
                    {
                        Point pointPosition = new Point(currentLeftPosition, 0);

                        if (!newInputPorts.Contains(pointPosition))
                        {
                            BusinessConnectionPoint connectionPoint = new BusinessConnectionPoint(Guid.Empty, BusinessIdentifier, ConnectionPointType.Input);
                            connectionPoint.TopLeft = pointPosition;

                            AddConnectionPoint(connectionPoint);
                            ComponentConnectionPointAddedOccured(new ComponentConnectionPointAddedEventArg(this, connectionPoint));
                        }

                        currentLeftPosition -= inputPointOffset;
                    }

                    //Add all new ports on the right side
                    float currentRightPosition = existingXPositionPort + inputPointOffset;
                    
                    // Points are created only while they stay at least one margin inside the right
                    // edge.
                    while (currentRightPosition <= (Bounding.Width - inputPointMarginOffset))
                    {
                        Point pointPosition = new Point(currentRightPosition, 0);

                        if (!newInputPorts.Contains(pointPosition))
                        {
                            BusinessConnectionPoint connectionPoint = new BusinessConnectionPoint(Guid.Empty, BusinessIdentifier, ConnectionPointType.Input);
                            connectionPoint.TopLeft = pointPosition;

                            AddConnectionPoint(connectionPoint);
                            ComponentConnectionPointAddedOccured(new ComponentConnectionPointAddedEventArg(this, connectionPoint));
                        }

                        currentRightPosition += inputPointOffset;
                    }
                }
                else
                {
                    // Without reuse every slot is added again, even where a point already exists
                    // at that position.
                    for (float growingIn = inputPointMarginOffset;
                         growingIn <= Bounding.Width - inputPointMarginOffset;
                         growingIn += inputPointOffset)
                    {
                        BusinessConnectionPoint connectionPoint =
                            new BusinessConnectionPoint(Guid.Empty, BusinessIdentifier, ConnectionPointType.Input);

                        connectionPoint.TopLeft =
                            new Point(
                            growingIn,
                            0);

                        AddConnectionPoint(connectionPoint);
                        ComponentConnectionPointAddedOccured(new ComponentConnectionPointAddedEventArg(this, connectionPoint));
                    }
                }
            }
            else
            {
                // Not automated: check that there is at least one input
                Dictionary<Point, bool> existingInputPorts = new Dictionary<Point, bool>();

                foreach (BusinessConnectionPoint businessConnectionPoint in ClonedConnectionPoints.Values)
                {
                    if (businessConnectionPoint.PointType == ConnectionPointType.Input)
                    {
                        // Dictionary.Add throws if two inputs share a position.
                        existingInputPorts.Add(businessConnectionPoint.TopLeft, true);
                    }
                }

                // A non-automated block still always gets at least one input point.
                if (existingInputPorts.Count < 1)
                {
                    BusinessConnectionPoint connectionPoint =
                           new BusinessConnectionPoint(Guid.Empty, BusinessIdentifier, ConnectionPointType.Input);

                    connectionPoint.TopLeft =
                        new Point(
                        inputPointOffset,
                        0);

                    AddConnectionPoint(connectionPoint);
                    ComponentConnectionPointAddedOccured(new ComponentConnectionPointAddedEventArg(this, connectionPoint));
                }
            }

            if (automatedOutputPoints)
            {
                List<Point> newOutputPorts = new List<Point>();

                //Get the new list of output ports
                foreach (BusinessConnectionPoint businessConnectionPoint in
                    ClonedConnectionPoints.Values)
                {
                    if (businessConnectionPoint.PointType == ConnectionPointType.Output)
                    {
                        newOutputPorts.Add(businessConnectionPoint.TopLeft);
                    }
                }

                if (newOutputPorts.Count > 0 && useExistingPoint)
                {
                    //Create all connection point
                    float existingXPositionPort = newOutputPorts[0].X;

                    //Add all new ports on the left side
                    float currentLeftPosition = existingXPositionPort - outputPointOffset;

                    while (currentLeftPosition >= outputPointMarginOffset)
                    {
                        // Output points sit at Y equal to the height, the bottom edge of the
                        // block.
                        Point pointPosition = new Point(currentLeftPosition, Bounding.Heigth);

                        if (!newOutputPorts.Contains(pointPosition))
                        {
                            BusinessConnectionPoint connectionPoint = new BusinessConnectionPoint(Guid.Empty, BusinessIdentifier, ConnectionPointType.Output);
                            connectionPoint.TopLeft = pointPosition;

                            AddConnectionPoint(connectionPoint);
                            ComponentConnectionPointAddedOccured(new ComponentConnectionPointAddedEventArg(this, connectionPoint));
                        }

                        currentLeftPosition -= outputPointOffset;
                    }

                    //Add all new ports on the right side
                    float currentRightPosition = existingXPositionPort + outputPointOffset;

                    while (currentRightPosition <= (Bounding.Width - outputPointMarginOffset))
                    {
                        Point pointPosition = new Point(currentRightPosition, Bounding.Heigth);

                        if (!newOutputPorts.Contains(pointPosition))
                        {
                            BusinessConnectionPoint connectionPoint = new BusinessConnectionPoint(Guid.Empty, BusinessIdentifier, ConnectionPointType.Output);
                            connectionPoint.TopLeft = pointPosition;

                            AddConnectionPoint(connectionPoint);
                            ComponentConnectionPointAddedOccured(new ComponentConnectionPointAddedEventArg(this, connectionPoint));
                        }

                        currentRightPosition += outputPointOffset;
                    }
                }
                else
                {
                    for (float growingOut = outputPointMarginOffset;
                         growingOut <= Bounding.Width - outputPointMarginOffset;
                         growingOut += outputPointOffset)
                    {
                        BusinessConnectionPoint connectionPoint =
                            new BusinessConnectionPoint(Guid.Empty, BusinessIdentifier, ConnectionPointType.Output);

                        connectionPoint.TopLeft =
                            new Point(
                            growingOut,
                            Bounding.Heigth);

                        AddConnectionPoint(connectionPoint);
                        ComponentConnectionPointAddedOccured(new ComponentConnectionPointAddedEventArg(this, connectionPoint));
                    }
                }

                //Check useless (free points only: a linked circuit keeps its point) and remove
                foreach (BusinessConnectionPoint businessConnectionPoint in
                    ClonedConnectionPoints.Values)
                {
                    if ((businessConnectionPoint.TopLeft.X > Bounding.Width || businessConnectionPoint.TopLeft.X < 0) && dynamicConnectionPoints.ContainsKey(businessConnectionPoint.BusinessIdentifier))
                    {
                        RemoveConnectionPoint(businessConnectionPoint);
                        dynamicConnectionPoints.Remove(businessConnectionPoint.BusinessIdentifier);
                        ComponentConnectionPointRemovedOccured(new ComponentConnectionPointRemovedEventArg(this, businessConnectionPoint));
                    }
                }
            }
        }

        public override void AddConnectionPoint(BusinessConnectionPoint connectionPoint)
        {
            // Guid.Empty marks a point made by this component: it gets a fresh identifier and is
            // recorded as dynamic.
            if (connectionPoint.BusinessIdentifier == Guid.Empty)
            {
                connectionPoint.BusinessIdentifier = Guid.NewGuid();
                dynamicConnectionPoints.Add(
                    connectionPoint.BusinessIdentifier, connectionPoint);
            }
            else
            {
                // A point that comes with its own identifier takes over a generated point of the
                // same type. The block is widened one step at a time until a point of that type
                // exists.
                this.UpdateDynamicConnectionPoint();

                // need add the same type
                BusinessConnectionPoint dynamicConnPortToReplace = null;
                while (dynamicConnPortToReplace == null)
                {
                    foreach (KeyValuePair<Guid, BusinessConnectionPoint> item in
                         this.dynamicConnectionPoints)
                    {
                        if (item.Value.PointType == connectionPoint.PointType)
                        {
                            dynamicConnPortToReplace = item.Value;
                            break;
                        }
                    }

                    // no dynamic connection port of that type exists => regenerate them
                    if (dynamicConnPortToReplace == null)
                    {
                        // Resize regenerates the points after widening, which is how the next pass
                        // of the loop can find a point of the needed type.
                        this.Resize(new Size(), this.Bounding, new Size(this.Bounding.Width + this.IncreaseStep, this.Bounding.Heigth));
                    }
                }

                // Moves the taken-over generated point's slot to the incoming identifier;
                // base.AddConnectionPoint below then registers the incoming point under that same
                // identifier.
                this.UpdateConnectionPointIdentifier(dynamicConnPortToReplace.BusinessIdentifier,
                    connectionPoint.BusinessIdentifier);
            }

            base.AddConnectionPoint(connectionPoint);
        }

        public override void UpdateConnectionPointIdentifier(Guid oldIdentifier, Guid newIdentifier)
        {
            if (oldIdentifier != newIdentifier)
            {
                if (this.dynamicConnectionPoints.ContainsKey(oldIdentifier))
                {
                    BusinessConnectionPoint modifiedConnectionPoint =
                        this.dynamicConnectionPoints[oldIdentifier];
                    base.RemoveConnectionPoint(modifiedConnectionPoint);

                    modifiedConnectionPoint.BusinessIdentifier = newIdentifier;
                    base.AddConnectionPoint(modifiedConnectionPoint);

                    this.dynamicConnectionPoints.Remove(oldIdentifier);

                    ComponentConnectionPointChangedOccured(
                        new ComponentConnectionPointChangedEventArg(
                            this,
                            new BusinessConnectionPoint(
                                oldIdentifier,
                                modifiedConnectionPoint.OwnerIdentifier,
                                modifiedConnectionPoint.PointType),
                            modifiedConnectionPoint)
                        );
                }
                else if (this.ClonedConnectionPoints.ContainsKey(oldIdentifier))
                {
                    BusinessConnectionPoint modifiedConnectionPoint =
                        this.ClonedConnectionPoints[oldIdentifier];
                    base.RemoveConnectionPoint(modifiedConnectionPoint);

                    modifiedConnectionPoint.BusinessIdentifier = newIdentifier;
                    base.AddConnectionPoint(modifiedConnectionPoint);

                    this.dynamicConnectionPoints.Add(newIdentifier, modifiedConnectionPoint);

                    ComponentConnectionPointChangedOccured(
                        new ComponentConnectionPointChangedEventArg(
                            this,
                            new BusinessConnectionPoint(
                                oldIdentifier,
                                modifiedConnectionPoint.OwnerIdentifier,
                                modifiedConnectionPoint.PointType),
                            modifiedConnectionPoint)
                        );
                }
            }
        }

        #region Input/Output connection points sorted

        /// <summary>
        /// Get an enumerator containing the input connection points sorted by the topleft X position
        /// </summary>
        public SortedDictionary<float, BusinessConnectionPoint> InputConnectionPointSorted
        {
            get
            {
                return this.getSortedBusinessConnectionPoint(ConnectionPointType.Input);
            }
        }

        /// <summary>
        /// Get an enumerator containing the output connection points sorted by the topleft X position
        /// </summary>
        public SortedDictionary<float, BusinessConnectionPoint> OutputConnectionPointSorted
        {
            get
            {
                return this.getSortedBusinessConnectionPoint(ConnectionPointType.Output);
            }
        }

        /// <summary>
        /// Get an enumerator containing the given connection points sorted by the topleft X position
        /// </summary>
        /// <param name="connectionPointType">The wanted connection point type</param>
        private SortedDictionary<float, BusinessConnectionPoint> getSortedBusinessConnectionPoint(ConnectionPointType connectionPointType)
        {
            SortedDictionary<float, BusinessConnectionPoint> connectionPointList = new SortedDictionary<float, BusinessConnectionPoint>();
            foreach (BusinessConnectionPoint connectionPoint in this.ClonedConnectionPoints.Values)
            {
                // XPosition is the key
                float xPosition = connectionPoint.TopLeft.X;
                if (connectionPoint.PointType == connectionPointType)
                {
                    // Points that share an X position are nudged by 0.0001 so that each gets its
                    // own key; the keys may therefore differ slightly from the true positions.
                    while (connectionPointList.ContainsKey(xPosition))
                    {
                        xPosition += 0.0001f;
                    }
                    
                    connectionPointList.Add(xPosition, connectionPoint);
                }
            }
            return connectionPointList;
        }

        #endregion
       
        public float IncreaseStep
        {
            get
            {
                // Each increase adds one output point spacing, the same step resize snaps widths
                // to.
                return this.outputPointOffset;
            }
        }

        #region Standard component methods

        /// <summary>
        /// Gets or sets the bounding of the component.
        /// </summary>
        /// <value>The bounding size.</value>
        public new Size Bounding
        {
            get
            {
                return base.Bounding;
            }
            set
            {
                base.Bounding = value;
            }
        }

        #endregion
    }
}
