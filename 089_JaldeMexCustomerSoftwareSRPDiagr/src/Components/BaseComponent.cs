using System;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    ///<summary>
    ///Class that describes basic behaviours of 
    ///network components present in the diagram.
    ///</summary>
    [Serializable]
    public class BaseComponent : IBound, ITranslate, IComparable
    {
    #region fields
        ///<summary>
        ///Unique guid that identifies the base component.
        ///</summary>
        private Guid baseComponentGuid;

        ///<summary>
        ///Composition of base component bound instance to hold de bound size.
        ///</summary>
        private Size boundSize;

        ///<summary>
        ///Composition of base component bound instance to hold de bound location upper left corner.
        ///</summary>
        ///<remarks>The defaut value is <see cref="Point.Empty">Empty</see>. It shall be change as soon as possible</remarks>
        private Point boundLocation = Point.Empty;

        ///<summary>
        ///Event triggered each time base component bound instance change its location.
        ///</summary>
        [NonSerialized]
        private EventHandler<ComponentMovedEventArg> _nonSerializableComponentMovedHandler;
        /// <summary>
        /// Not marked NonSerialized, so its handlers are written out with the component.
        /// </summary>
        private EventHandler<ComponentMovedEventArg> _serializableComponentMovedHandler;
    #endregion

        ///<summary>
        ///Event triggered each time base component bound instance change its location.
        ///</summary>
        public event EventHandler<ComponentMovedEventArg> ComponentMoved
        {
            add
            {
                if (value == null)
                {
                    // A null handler is rejected with an exception rather than ignored.
                    throw new ArgumentNullException("value");
                }
                // Handlers whose declaring type is serializable, or which are static, go to the
                // field that is serialized with the component, unless the method carries
                // NotSerializedHandlerAttribute. All other handlers go to the non-serialized
                // field, which is dropped when the component is serialized.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) &&
                    value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableComponentMovedHandler += value;
                }
                else
                {
                    _nonSerializableComponentMovedHandler += value;
                }
            }
            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) &&
                    value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableComponentMovedHandler -= value;
                }
                else
                {
                    _nonSerializableComponentMovedHandler -= value;
                }
            }
        }


        ///<summary>
        ///Component moved event trigerring mechanism to be overriden by child classes in order to trigger custom events.
        ///</summary>
        ///<param name="eventArgs">Container for base component topLeft corner old and new location.</param>
        protected virtual void ComponentMovedOccured(ComponentMovedEventArg eventArgs)
        {
            // Each handler is copied to a local before the null check, so a listener removed
            // between the check and the call cannot cause a null invocation. Non-serialized
            // listeners are always called before serialized ones.
            EventHandler<ComponentMovedEventArg> nonSerializabledHandler = _nonSerializableComponentMovedHandler;
            if (nonSerializabledHandler != null)
            {
                nonSerializabledHandler(this, eventArgs);
            }
            EventHandler<ComponentMovedEventArg> serializabledHandler = _serializableComponentMovedHandler;
            if (serializabledHandler != null)
            {
                serializabledHandler(this, eventArgs);
            }
        }

        ///<summary>
        ///Base component constructor.
        ///</summary>
        public BaseComponent()
        {
            // A new Guid is issued on every construction; equality does not use it.
            baseComponentGuid = Guid.NewGuid();
        }

        ///<summary>
        ///Returns base component unique identifier.
        ///</summary>
        public Guid ComponentGuid
        {
            get { return baseComponentGuid; }
        }

        ///<summary>
        ///Memorizes if base component has to signal its movement or not.
        ///</summary>
        private bool signalMove = true;

        ///<summary>
        ///Memorizes if base component has to signal its movement or not.
        ///</summary>
        ///<remarks>For internal use only.</remarks>
        internal bool SignalMove
        {
            get { return signalMove; }
            // Only Translate(Size) reads this flag.
            set { signalMove = value; }
        }


        ///<summary>
        ///Tells if coordinates and sizes are rounded.
        ///</summary>
        private bool roundedCoordinates = true;

        #region IBound Members
        ///<summary>
        ///Gets or sets the upper left corner location for base component.
        ///</summary>
        public virtual Point TopLeft
        {
            get { return boundLocation; }
            set
            {
                // The assignment also runs when the current location is empty, even if the value
                // is equal to it. Setting TopLeft never raises ComponentMoved.
                if (boundLocation != value || boundLocation.IsEmpty())
                {
                    if (roundedCoordinates)
                    {
                        // Math.Round with no mode rounds midpoints to even, so 2.5 becomes 2 and
                        // 3.5 becomes 4.
                        boundLocation = new Point((float)Math.Round(value.X), (float)Math.Round(value.Y));
                    }
                    else
                    {
                        boundLocation = value;
                    }
                }
            }
        }

        ///<summary>
        ///Translates the base component according to offset size.
        ///</summary>
        ///<remarks>If base component signals its move then upper left corner location is set after a <see cref="ComponentMovedEventArg"/> is created and assigned to the event. </remarks>
        ///<param name="offset">Abscissa and ordinate offsets as x-axis and y-axis.</param>
        public virtual void Translate(Size offset)
        {
            // A zero offset leaves the location unchanged and raises no event.
            if (offset.Heigth != 0f || offset.Width != 0f)
            {
                // The old location is captured before the update, so the event carries both
                // positions.
                Point oldLocation = boundLocation;
                if (roundedCoordinates)
                {
                    // The sum is rounded, not the offset alone: (10, 20) moved by (0.6, -0.4)
                    // becomes (11, 20).
                    boundLocation = new Point((float)Math.Round(boundLocation.X + offset.Width), (float)Math.Round(boundLocation.Y + offset.Heigth));
                }
                else
                {
                    boundLocation = new Point(boundLocation.X + offset.Width, boundLocation.Y + offset.Heigth);
                }
                // When SignalMove is false the location still changes; only the notification is
                // skipped.
                if (SignalMove)
                {
                    ComponentMovedOccured(new ComponentMovedEventArg(this, boundLocation, oldLocation));
                }
            }
        }

        ///<summary>
        ///Gets or sets the bounding size for base component.
        ///</summary>
        public virtual Size Bounding
        {
            get { return boundSize; }
            set
            {
                if (roundedCoordinates)
                {
                    boundSize = new Size((float)Math.Round(value.Width), (float)Math.Round(value.Heigth));
                }
                else
                {
                    boundSize = value;
                }
            }
        }

        #endregion IBound Members

        #region overrides

        ///<summary>
        ///Tells if two component are equal. 
        ///Equality evaluation is performed on reference only.
        ///</summary>
        ///<param name="baseComponentA">First base component to test equality.</param>
        ///<param name="baseComponentB">Second base component to test equality.</param>
        ///<returns>True if the two object are the same; false otherwise.</returns>
        public static bool operator ==(BaseComponent baseComponentA, BaseComponent baseComponentB)
        {
            // Identity only: two nulls are equal, and null is never equal to an instance.
            return ReferenceEquals(baseComponentA, baseComponentB);
        }

        ///<summary>
        ///Tells if two component are different. 
        ///Inequality evaluation identify non-reference equality.
        ///</summary>
        ///<param name="baseComponentA">First component to test inequality.</param>
        ///<param name="baseComponentB">Second component to test inequality.</param>
        ///<returns>True if the two object differ; false otherwise.</returns>
        public static bool operator !=(BaseComponent baseComponentA, BaseComponent baseComponentB)
        {
            return !(baseComponentA == baseComponentB);
        }


        ///<summary>
        ///Tests if BaseComponent A is less than component B.
        ///</summary>
        ///<param name="baseComponentA">First base component to test bound top left corner location.</param>
        ///<param name="baseComponentB">Second base component to test bound top left corner location.</param> 
        ///<returns>True if the x-axis and y-axis of the client area top left corner of A is inferior to x-axis and y-axis of the client area top left corner of B; false otherwise.</returns>
        public static bool operator <(BaseComponent baseComponentA, BaseComponent baseComponentB)
        {
            // The left operand must not be null, since CompareTo is called on it.
            return baseComponentA.CompareTo(baseComponentB) < 0;
        }

        ///<summary>
        ///Tests if BaseComponent A is greater than component B.
        ///</summary>
        ///<param name="baseComponentA">First base component to test bound top left corner location.</param>
        ///<param name="baseComponentB">Second base component to test bound top left corner location.</param> 
        ///<returns>True if the x-axis and y-axis of the client area top left corner of A is superior to x-axis and y-axis of the client area top left corner of B; false otherwise.</returns>
        public static bool operator >(BaseComponent baseComponentA, BaseComponent baseComponentB)
        {
            return baseComponentA.CompareTo(baseComponentB) > 0;
        }

        ///<summary>
        ///Computes hash code for base component instance.
        ///</summary>
        ///<returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Default identity hash, consistent with the reference equality used by == and Equals.
            return base.GetHashCode();
        }

        ///<summary>
        ///Tells if two component are the same instance. 
        ///</summary>
        ///<param name="obj">Instance to evaluate equality.</param>
        ///<returns>True if the two object are equals; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        #endregion

        #region IComparable Members

        ///<summary>
        ///Compares two instances of <see cref="BaseComponent"/>.
        ///</summary>
        ///<remarks>
        ///Compares regarding client top left corner:
        ///(x-axis of A and y-axis of A) when compared to (x-axis of B and y-axis of B).
        ///</remarks>
        ///<param name="obj">An object to compare with this instance.</param>
        ///<returns>The result of comparing the top left corners; -1 if the object is not a base component.</returns>
        public int CompareTo(object obj)
        {
            BaseComponent other = obj as BaseComponent;
            if (other == null)
            {
                // Null or a non-BaseComponent object always makes this instance sort first.
                return -1;
            }
            // Ordering is fully delegated to the Point comparison of the top-left corners. Size
            // and identity play no part, so two components at the same corner compare as 0.
            return TopLeft.CompareTo(other.TopLeft);
        }

        #endregion

        #region ITranslate Members
        ///<summary>
        ///Translates the base component according to x-axis and y-axis offset.
        ///</summary>
        ///<param name="deltaX">Value of x-axis offset.</param>
        ///<param name="deltaY">Value of y-axis offset.</param>
        ///<param name="signalMessage">Value for event notification.</param>
        ///<returns>True if the component moved; false otherwise.</returns>
        public virtual bool Translate(float deltaX, float deltaY, bool signalMessage)
        {
            if (deltaX != 0f || deltaY != 0f)
            {
                Point oldLocation = boundLocation;
                boundLocation = new Point(boundLocation.X + deltaX, boundLocation.Y + deltaY);
                // This overload never rounds and ignores SignalMove. It always raises the event
                // when it moves, passing signalMessage inside the event arguments.
                ComponentMovedOccured(new ComponentMovedEventArg(this, boundLocation, oldLocation, signalMessage));
                // Returns true only when a non-zero delta was applied.
                return true;
            }
            return false;
        }
        #endregion
    }
}
