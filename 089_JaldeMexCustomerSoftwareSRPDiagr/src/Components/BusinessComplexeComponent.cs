using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    public class ComponentNotificationItemStateChangedEventArg : ComponentEventArg
    {
        private JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty electricalProperty;

        public ComponentNotificationItemStateChangedEventArg(BaseComponent baseComponent, JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty electricalProperty)
            : base(baseComponent)
        {
            this.electricalProperty = electricalProperty;
        }

        public Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty ElectricalProperty
        {
            get { return electricalProperty; }
        }
    }

    [Serializable]
    public class BusinessComplexeComponent : BusinessComponent
    {
        /// <summary>
        /// Content the complexe component structure
        /// </summary>
        private GuidDictionary<BusinessComponent> businessComponents;
        /// <summary>
        /// Content all link between component
        /// </summary>
        private GuidDictionary<BusinessLink> businessLinks;

        private ComplexeComponentType complexeComponentType;

        private bool showNotRigidPartAsReference = false;

        [field: NonSerialized()]
        private EventHandler<EventArgs> _nonSerializableShowNotRigidPartAsReferenceChangedHandler;

        private EventHandler<EventArgs> _serializableShowNotRigidPartAsReferenceChangedHandler;
        public event EventHandler<EventArgs> ShowNotRigidPartAsReferenceChanged
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // Handlers whose declaring type is serializable, or that are static, go into the
                // field that is serialized with the component; all others, and any method marked
                // NotSerializedHandlerAttribute, go into the NonSerialized field so serialization
                // never tries to write them.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableShowNotRigidPartAsReferenceChangedHandler = (EventHandler<EventArgs>)Delegate.Combine(_serializableShowNotRigidPartAsReferenceChangedHandler, value);
                else
                    _nonSerializableShowNotRigidPartAsReferenceChangedHandler = (EventHandler<EventArgs>)Delegate.Combine(_nonSerializableShowNotRigidPartAsReferenceChangedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // Same test as in add, so Delegate.Remove acts on the list the handler was added to.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableShowNotRigidPartAsReferenceChangedHandler = (EventHandler<EventArgs>)Delegate.Remove(_serializableShowNotRigidPartAsReferenceChangedHandler, value);
                else
                    _nonSerializableShowNotRigidPartAsReferenceChangedHandler = (EventHandler<EventArgs>)Delegate.Remove(_nonSerializableShowNotRigidPartAsReferenceChangedHandler, value);
            }
        }

        protected virtual void ShowNotRigidPartAsReferenceChangedOccured(EventArgs eventArgs)
        {
            // Each list is read into a local first so that a handler unsubscribing during the call
            // does not change the delegate being invoked; non-serialized handlers are always
            // called before serialized ones.
            EventHandler<EventArgs> nonSerializableHandler = this._nonSerializableShowNotRigidPartAsReferenceChangedHandler;
            if (nonSerializableHandler != null)
                nonSerializableHandler(this, eventArgs);
            EventHandler<EventArgs> serializableHandler = this._serializableShowNotRigidPartAsReferenceChangedHandler;
            if (serializableHandler != null)
                serializableHandler(this, eventArgs);
        }

        public BusinessComplexeComponent(Guid businessComponentIdentifier, ComplexeComponentType complexeComponentType)
            : base(businessComponentIdentifier, ComponentType.ComplexeComponent)
        {
            businessComponents = new GuidDictionary<BusinessComponent>();
            businessLinks = new GuidDictionary<BusinessLink>();            
            this.complexeComponentType = complexeComponentType;
        }

        /// <summary>
        /// Get a copy of all child component
        /// </summary>
        public Dictionary<Guid, BusinessComponent> ClonedBusinessComponents
        {
            get { return businessComponents.Clone; }
        }

        /// <summary>
        /// Get a copy of all child link
        /// </summary>
        public Dictionary<Guid, BusinessLink> ClonedBusinessLinks
        {
            get { return businessLinks.Clone; }
        }

        public ComplexeComponentType ComplexeComponentType
        {
            get { return complexeComponentType; }
        }

        #region public function
        /// <summary>
        /// Move the component
        /// </summary>
        /// <param name="deltaX">offet to the left</param>
        /// <param name="deltaY">offset to the top</param>
        public bool Translate(float deltaX, float deltaY)
        {
            return Translate(deltaX, deltaY, true);
        }

        /// <summary>
        /// Move the component
        /// </summary>
        /// <param name="deltaX">offet to the left</param>
        /// <param name="deltaY">offset to the top</param>
        /// <param name="signalMessage">true, a change message is sent</param>
        public override bool Translate(float deltaX, float deltaY, bool signalMessage)
        {
            //Pas de translation si vecteur nul
            if ((deltaX != 0.0f) || (deltaY != 0.0f))
            {
                //Ancienne position
                Point oldTopLeft = base.TopLeft;
                // The base position is moved first, then each child by the same delta, and only
                // then is ComponentMoved raised, so listeners see every part already in its new
                // place.
                base.TopLeft = new Point((base.TopLeft.X + deltaX), (base.TopLeft.Y + deltaY));
                foreach (KeyValuePair<Guid, BusinessComponent> pair in businessComponents)
                {
                    pair.Value.TopLeft = new Point((pair.Value.TopLeft.X + deltaX), (pair.Value.TopLeft.Y + deltaY));
                }
                ComponentMovedOccured(new ComponentMovedEventArg(this, base.TopLeft, oldTopLeft, signalMessage));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Add a business component
        /// </summary>
        /// <param name="businessComponent"></param>
        public virtual void AddBusinessComponent(BusinessComponent businessComponent)
        {
            // A duplicate identifier is ignored, so adding the same part twice does not subscribe
            // it twice.
            if (!businessComponents.ContainsKey(businessComponent.BusinessIdentifier))
            {
                businessComponents.Add(businessComponent.BusinessIdentifier, businessComponent);
                // Ownership is taken only when the part has no owner yet; a part already owned
                // elsewhere is stored here but keeps its owner and gets no move handler.
                if (businessComponent.OwnerComponent == null)
                {
                    businessComponent.OwnerComponent = this;
                    businessComponent.ComponentMoved += new EventHandler<ComponentMovedEventArg>(businessComponent_ComponentMoved);
                }
            }
        }

        void businessComponent_ComponentMoved(object sender, ComponentMovedEventArg e)
        {
            // The minimum computed here is never used; the handler's effect is only the SignalMove
            // toggle below.
            float minY = float.MaxValue;
            float minX = float.MaxValue;
            foreach (BusinessComponent component in businessComponents.Values)
            {
                if(minX > component.TopLeft.X)
                    minX = component.TopLeft.X;
                if(minY > component.TopLeft.Y)
                    minY = component.TopLeft.Y;
            }
            // Setting SignalMove to false and then back to true is kept as a pair; its effect
            // depends on the SignalMove setter in the base class.
            SignalMove = false;
            SignalMove = true;
        }

        /// <summary>
        /// Remove a business component
        /// </summary>
        /// <param name="businessComponent"></param>
        public virtual void RemoveBusinessComponent(BusinessComponent businessComponent)
        {
            if (businessComponents.ContainsKey(businessComponent.BusinessIdentifier))
            {
                businessComponents.Remove(businessComponent.BusinessIdentifier);
                // The move handler is removed and ownership cleared only when this component is
                // the owner, mirroring the condition in AddBusinessComponent.
                if (businessComponent.OwnerComponent == this)
                {
                    businessComponent.ComponentMoved -= new EventHandler<ComponentMovedEventArg>(businessComponent_ComponentMoved);
                    businessComponent.OwnerComponent = null;
                }
            }
        }

        /// <summary>
        /// Add a business link
        /// </summary>
        /// <param name="businessLink"></param>
        public virtual void AddBusinessLink(BusinessLink businessLink)
        {
            // A duplicate link identifier is ignored.
            if (!businessLinks.ContainsKey(businessLink.BusinessIdentifier))
            {
                businessLinks.Add(businessLink.BusinessIdentifier, businessLink);
            }
        }

        /// <summary>
        /// Remove a business link
        /// </summary>
        /// <param name="businessLink"></param>
        public virtual void RemoveBusinessLink(BusinessLink businessLink)
        {
            if (businessLinks.ContainsKey(businessLink.BusinessIdentifier))
            {
                businessLinks.Remove(businessLink.BusinessIdentifier);
            }
        }
        #endregion //public function

        /// <summary>
        /// Get/Set Top Left point of the BusinessComplexComponent
        /// </summary>
        public override Point TopLeft
        {
            get
            {
                // The top-left is the smallest X and smallest Y over all parts, which may come
                // from different parts; for example parts at (10, 40) and (30, 5) give (10, 5).
                float minX = float.MaxValue;
                float minY = float.MaxValue;
                foreach (BusinessComponent component in businessComponents.Values)
                {
                    if (component.TopLeft.X < minX)
                        minX = component.TopLeft.X;
                    if (component.TopLeft.Y < minY)
                        minY = component.TopLeft.Y;
                }                
                // With no parts the sentinels stay at float.MaxValue and a default Point is
                // returned.
                if (minX != float.MaxValue && minY != float.MaxValue)
                    return new Point(minX, minY);
                return new Point();
            }
        }

        /// <summary>
        /// Get the size of the BusinesComplexComponent
        /// </summary>
        public override Size Bounding
        {
            get
            {
                // The size spans from the smallest top-left to the largest top-left plus size; for
                // example a part at (0, 0) of 10 by 10 and one at (20, 5) of 5 by 5 give a width
                // of 25 and a height of 10.
                float minX = float.MaxValue;
                float maxX = float.MinValue;
                float minY = float.MaxValue;
                float maxY = float.MinValue;
                foreach (BusinessComponent component in businessComponents.Values)
                {
                    if (component.TopLeft.X < minX)
                        minX = component.TopLeft.X;
                    if (component.TopLeft.Y < minY)
                        minY = component.TopLeft.Y;
                    if (component.TopLeft.X + component.Bounding.Width > maxX)
                        maxX = component.TopLeft.X + component.Bounding.Width;
                    if (component.TopLeft.Y + component.Bounding.Heigth > maxY)
                        maxY = component.TopLeft.Y + component.Bounding.Heigth;
                }
                // With no parts a default Size is returned.
                if (minX != float.MaxValue && maxX != float.MinValue && minY != float.MaxValue && maxY != float.MinValue)
                    return new Size(maxX - minX, maxY - minY);
                return new Size();
            }
            // The size is always derived from the parts, so assignments are discarded.
            set
            {
            }
        }

        public override void Translate(Size offset)
        {
            foreach (BusinessComponent businessComponent in businessComponents.Values)
            {
                // Each part's move signal is switched off during its translation, so parts do not
                // each report a move; the base call then moves the compound once.
                businessComponent.SignalMove = false;
                businessComponent.Translate(offset);
                businessComponent.SignalMove = true;
            }
            base.Translate(offset);
        }

        /// <summary>
        /// The offset is the negated sum of the owning part's top-left and the point's top-left;
        /// for example a part at (10, 20) with a point at (2, 3) gives (-12, -23). A point found in
        /// no part gives a default Size.
        /// </summary>
        protected override Size GetPointOffset(Guid pointIdentifier)
        {
            foreach (BusinessComponent businessComponent in businessComponents.Values)
            {
                // Parts are searched in dictionary order and the first part holding the identifier
                // wins.
                if (businessComponent.ClonedConnectionPoints.ContainsKey(pointIdentifier))
                {
                    BusinessConnectionPoint connectionPoint = businessComponent.ClonedConnectionPoints[pointIdentifier];
                    return new Size((-businessComponent.TopLeft.X) - (connectionPoint.TopLeft.X), -businessComponent.TopLeft.Y - connectionPoint.TopLeft.Y);
                }
            }
            return new Size();
        }

        protected override void UnsubscribeAllEventsFromInheritors()
        {
            // Move handlers and the parts' property subscriptions are removed here; ownership of
            // the parts is left unchanged.
            foreach (BusinessComponent businessComponent in businessComponents.Values)
            {
                businessComponent.ComponentMoved -= new EventHandler<ComponentMovedEventArg>(businessComponent_ComponentMoved);
                businessComponent.UnsubscribeAllEvents();
            }
        }


        /// <summary>
        /// Reference the first input of the first part
        /// </summary>
        public override BusinessConnectionPoint FirstInput
        {
            get
            {
                // "First part" means the first entry in enumeration order of the parts dictionary;
                // with no parts the base implementation answers.
                BusinessComponent businessComponent = businessComponents.Values.FirstOrDefault();
                if (businessComponent != null)
                {
                    return businessComponent.FirstInput;
                }
                else
                    return base.FirstInput;
            }
        }

        /// <summary>
        /// Reference the first output of the last part
        /// </summary>
        public override BusinessConnectionPoint FirstOutput
        {
            get
            {
                // "Last part" means the last entry in enumeration order; with a single part, the
                // first and last part are the same.
                BusinessComponent businessComponent = businessComponents.Values.LastOrDefault();
                if (businessComponent != null)
                {
                    return businessComponent.FirstOutput;
                }
                else
                    return base.FirstOutput;
            }
        }

        /// <summary>
        /// Get a copy of all connection point that can be connect by wire
        /// </summary>
        public override Dictionary<Guid, BusinessConnectionPoint> ClonedConnectionPoints
        {
            get
            {
                // Outer points are the input, coupling and direct UPS input points of the first
                // part plus the output and coupling points of the last part.
                Dictionary<Guid, BusinessConnectionPoint> temporaryDictionnary = new Dictionary<Guid, BusinessConnectionPoint>();
                BusinessComponent businessComponent = businessComponents.Values.FirstOrDefault();
                if (businessComponent != null)
                {
                    foreach (BusinessConnectionPoint businessConnectionPoint in businessComponent.ClonedConnectionPoints.Values)
                    {
                        if (businessConnectionPoint.PointType == ConnectionPointType.Input ||
                            businessConnectionPoint.PointType == ConnectionPointType.Coupling ||
                            businessConnectionPoint.PointType == ConnectionPointType.DirectUpsInput)
                            temporaryDictionnary.Add(businessConnectionPoint.BusinessIdentifier, businessConnectionPoint);
                    }
                }
                // When the first and last part are the same, its coupling points are already
                // listed.
                businessComponent = businessComponents.Values.LastOrDefault();
                if (businessComponent != null)
                {
                    foreach (BusinessConnectionPoint businessConnectionPoint in businessComponent.ClonedConnectionPoints.Values)
                    {
                        if (businessConnectionPoint.PointType == ConnectionPointType.Output || businessConnectionPoint.PointType == ConnectionPointType.Coupling)
                            temporaryDictionnary[businessConnectionPoint.BusinessIdentifier] = businessConnectionPoint;
                    }
                }
                return temporaryDictionnary;
            }
        }

        /// <summary>
        /// Parts of the complex component that are not rigid display P+ symbol
        /// </summary>
        public bool ShowNotRigidPartAsReference
        {
            get { return showNotRigidPartAsReference; }
            set
            {
                // The change event is raised only when the value actually changes.
                if (showNotRigidPartAsReference != value)
                {
                    showNotRigidPartAsReference = value;
                    ShowNotRigidPartAsReferenceChangedOccured(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Forces the business complex component to set the OwnerComponent of the components it contains.
        /// This is useful when trying to access or remove a business component (using DiagramFacility.RemoveBusinessLink, for example)
        /// </summary>
        public void UpdateComponents()
        {
            // Ownership is set unconditionally here, unlike AddBusinessComponent, and no move
            // handlers are attached.
            foreach (BusinessComponent businessComponent in businessComponents.Values)
            {
                businessComponent.OwnerComponent = this;
            }
        }
    }
}
