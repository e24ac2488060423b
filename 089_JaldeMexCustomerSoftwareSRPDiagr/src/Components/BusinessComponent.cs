using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components {
    /// <summary>
    /// A diagram component that owns its connection points keyed by business identifier, and relays
    /// annotation and electrical property changes as its own events so views can redraw.
    /// </summary>
    [Serializable]
    public class BusinessComponent : BaseComponent, IBusinessIdentifiable{  
        private Guid businessComponentIdentifier;
        private Guid linkedBusinessComponentIdentifier;
        private Boolean isFake;
        private Boolean isLinkedToFake;
        private ComponentType componentType;
        private GuidDictionary<BusinessConnectionPoint> connectionPoints;
        private BusinessConnectionPoint firstInput;
        private BusinessConnectionPoint firstOutput;
        /// <summary>
        /// Annotations and the owning complex component are not serialized, so after
        /// deserialization both are null until set again.
        /// </summary>
        [NonSerialized]
        private ComponentAnnotations componentAnnotation;
        [NonSerialized]
        private BusinessComplexeComponent ownerComponent;

        #region behavioral

        public event EventHandler<ComponentAnnotationChangedEventArg> ComponentAnnotationChanged;
        
        public event EventHandler<ComponentVisualChangedEventArg> ComponentVisualChanged;
        
        public event EventHandler<ComponentActionToolItemStateChangedEventArg> ComponentActionToolItemStateChanged;
        
        public event EventHandler<ComponentNotificationItemStateChangedEventArg> ComponentNotificationItemStateChanged;

        #endregion


        #region constructors
        /// <summary>
        /// Creates a fake component that stands for the component with the linked identifier; only
        /// this constructor sets isFake.
        /// </summary>
        public BusinessComponent(Guid businessComponentIdentifier, ComponentType componentType, Guid linkedBusinessComponentIdentifier)
            : this(businessComponentIdentifier, componentType) {
            this.isFake = true;
            this.linkedBusinessComponentIdentifier = linkedBusinessComponentIdentifier;
        }

        /// <summary>
        /// Each dictionary keeps one subscribed property per key, so the handler can be detached
        /// when the key is replaced.
        /// </summary>
        private Dictionary<string, ElectricalProperty> visualDependentElectricalProperties = new Dictionary<string, ElectricalProperty>();
        private Dictionary<string, ElectricalProperty> visualActionToolItemStateDependentElectricalProperties = new Dictionary<string, ElectricalProperty>();
        private Dictionary<string, ElectricalProperty> visualNotificationItemStateDependentElectricalProperties = new Dictionary<string, ElectricalProperty>();

        public BusinessComponent(Guid businessComponentIdentifier, ComponentType componentType) {
            this.businessComponentIdentifier = businessComponentIdentifier;
            this.componentType = componentType;
            connectionPoints = new GuidDictionary<BusinessConnectionPoint>();
        }


       
        /// <summary>
        /// Re-raises the annotation event with this component as sender, so listeners never see the
        /// annotation object itself.
        /// </summary>
        private void componentAnnotation_ComponentAnnotationChanged(object sender, ComponentAnnotationChangedEventArg e) {
            if (this.ComponentAnnotationChanged != null) {
                this.ComponentAnnotationChanged(this, e);
            }
        }
        #endregion


        public Guid BusinessIdentifier {
            get {
                return businessComponentIdentifier;
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot add or remove points without going through
        /// AddConnectionPoint and RemoveConnectionPoint.
        /// </summary>
        public virtual Dictionary<Guid, BusinessConnectionPoint> ClonedConnectionPoints {
            get {
                return connectionPoints.Clone;
            }
        }
        
        public ComponentAnnotations ComponentAnnotation {
            get {
                return componentAnnotation;
            }
            // Detaches the old annotation before attaching the new one, so a replaced annotation
            // neither keeps this parent nor raises events through it. Null clears the annotation.
            set {
                if (componentAnnotation != null) {
                    componentAnnotation.Parent = null;
                    componentAnnotation.ComponentAnnotationChanged -= componentAnnotation_ComponentAnnotationChanged;
                }
                componentAnnotation = value;
                if (componentAnnotation != null) {
                    componentAnnotation.Parent = this;
                    componentAnnotation.ComponentAnnotationChanged += componentAnnotation_ComponentAnnotationChanged;
                }
            }
        }


        /// <summary>
        /// Replacing an existing key first unsubscribes the old property; without this, the old one
        /// would keep raising visual events and Add would throw on the duplicate key.
        /// </summary>
        public void AddOrReplaceVisualDependency(ElectricalProperty electricalProperty) {
            if (this.visualDependentElectricalProperties.ContainsKey(electricalProperty.Key)) {
                this.visualDependentElectricalProperties[electricalProperty.Key].PropertyChanged -= electricalPropertyComponentVisualChanged;
                this.visualDependentElectricalProperties.Remove(electricalProperty.Key);
            }
            electricalProperty.PropertyChanged += new PropertyChangedEventHandler(electricalPropertyComponentVisualChanged);
            this.visualDependentElectricalProperties.Add(electricalProperty.Key, electricalProperty);
        }


        /// <summary>
        /// Only DisplayedValue changes count; other property notifications are ignored.
        /// </summary>
        private void electricalPropertyComponentVisualChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayedValue") {
                if (this.ComponentVisualChanged != null) {
                    this.ComponentVisualChanged(this, new ComponentVisualChangedEventArg(this, sender as ElectricalProperty));
                }
            }
        }

        public void AddOrReplaceVisualActionToolItemStateDependency(ElectricalProperty electricalProperty) {
            if (this.visualActionToolItemStateDependentElectricalProperties.ContainsKey(electricalProperty.Key)) {
                this.visualActionToolItemStateDependentElectricalProperties[electricalProperty.Key].PropertyChanged -= electricalPropertyComponentActionToolItemStateChanged;
                this.visualActionToolItemStateDependentElectricalProperties.Remove(electricalProperty.Key);
            }
            electricalProperty.PropertyChanged += new PropertyChangedEventHandler(electricalPropertyComponentActionToolItemStateChanged);
            this.visualActionToolItemStateDependentElectricalProperties.Add(electricalProperty.Key, electricalProperty);
        }


        public void AddOrReplaceVisualNotificationItemStateDependency(ElectricalProperty electricalProperty)
        {
            AddOrReplaceVisualNotificationItemStateDependency(electricalProperty, false);
        }
        /// <summary>
        /// The DDR variant gets its own key suffix, so the same property key can be tracked twice,
        /// for example "Ik" and "IkDDR", without one replacing the other.
        /// </summary>
        public void AddOrReplaceVisualNotificationItemStateDependency(ElectricalProperty electricalProperty, bool isDDR) {

            String key = electricalProperty.Key;
            if (isDDR)
            {
                key += "DDR";
            }

            if (this.visualNotificationItemStateDependentElectricalProperties.ContainsKey(key)) {
                this.visualNotificationItemStateDependentElectricalProperties[key].PropertyChanged -= electricalPropertyComponentNotificationItemStateChanged;
                this.visualNotificationItemStateDependentElectricalProperties.Remove(key);
            }
            electricalProperty.PropertyChanged += new PropertyChangedEventHandler(electricalPropertyComponentNotificationItemStateChanged);
            this.visualNotificationItemStateDependentElectricalProperties.Add(key, electricalProperty);
        }

        /// <summary>
        /// Same DisplayedValue filter as the visual handler, raised as an action tool item state
        /// change.
        /// </summary>
        private void electricalPropertyComponentActionToolItemStateChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayedValue") {
                if (this.ComponentActionToolItemStateChanged != null) {
                    this.ComponentActionToolItemStateChanged(this, new ComponentActionToolItemStateChangedEventArg(this, sender as ElectricalProperty));
                }
            }
        }
        private void electricalPropertyComponentNotificationItemStateChanged(object sender, PropertyChangedEventArgs e) {
            
             if (e.PropertyName == "DisplayedValue") {
                if (this.ComponentNotificationItemStateChanged != null) {
                    this.ComponentNotificationItemStateChanged(this, new ComponentNotificationItemStateChangedEventArg(this, sender as ElectricalProperty));
                }
            }
        }

        

        public ComponentType ComponentType {
            get {
                return componentType;
            }
            set {
                componentType = value;
            }
        }

        /// <summary>
        /// With exactly two points, the first Input found while enumerating takes precedence over
        /// the cached firstInput; with any other count, or when no point is of type Input, the
        /// cached value is returned and may be null.
        /// </summary>
        public virtual BusinessConnectionPoint FirstInput {
            get {
                if (connectionPoints.Count == 2) {
                    foreach (KeyValuePair<Guid, BusinessConnectionPoint> icp in connectionPoints) {
                        if (icp.Value.PointType == ConnectionPointType.Input) {
                            return icp.Value;
                        }
                    }
                }
                return firstInput;
            }
        }

        /// <summary>
        /// Same rule as FirstInput, looking for an Output point when there are exactly two.
        /// </summary>
        public virtual BusinessConnectionPoint FirstOutput {
            get {
                if (connectionPoints.Count == 2) {
                    foreach (KeyValuePair<Guid, BusinessConnectionPoint> icp in connectionPoints) {
                        if (icp.Value.PointType == ConnectionPointType.Output) {
                            return icp.Value;
                        }
                    }
                }
                return firstOutput;
            }
        }



        public Guid LinkedBusinessComponentIdentifier {
            get {
                return linkedBusinessComponentIdentifier;
            }
            // Setting the link always marks the component as linked to a fake, even when the value
            // is an empty Guid.
            set {
                this.linkedBusinessComponentIdentifier = value;
                this.isLinkedToFake = true;
            }
        }

        public Boolean IsFake {
            get {
                return isFake;
            }
        }

        public Boolean IsLinkedToFake {
            get {
                return isLinkedToFake;
            }
        }

        public BusinessComplexeComponent OwnerComponent {
            get {
                return ownerComponent;
            }
            set {
                ownerComponent = value;
            }
        }


        /// <summary>
        /// Duplicate identifiers are ignored. Only the first point of each role is cached: Input,
        /// DirectUpsInput and a left coupler fill firstInput; Output and a right coupler fill
        /// firstOutput.
        /// </summary>
        public virtual void AddConnectionPoint(BusinessConnectionPoint connectionPoint)
        {
            if (!connectionPoints.ContainsKey(connectionPoint.BusinessIdentifier))
            {
                if (connectionPoint.PointType == ConnectionPointType.Input && firstInput == null)
                {
                    firstInput = connectionPoint;
                }
                else if (connectionPoint.PointType == ConnectionPointType.DirectUpsInput && firstInput == null) {
                    firstInput = connectionPoint;
                }
                else if (connectionPoint.PointType == ConnectionPointType.Output && firstOutput == null){
                    firstOutput = connectionPoint;
                }
                else if (connectionPoint.PointType == ConnectionPointType.Coupling && !connectionPoint.IsRightCoupler && firstInput == null)
                {
                    firstInput = connectionPoint;
                }
                else if (connectionPoint.PointType == ConnectionPointType.Coupling && connectionPoint.IsRightCoupler && firstOutput == null)
                {
                    firstOutput = connectionPoint;
                }
                connectionPoints.Add(connectionPoint.BusinessIdentifier, connectionPoint);
            }
        }
        
        /// <summary>
        /// Clears the cached first input or output if it was this point; no other point is promoted
        /// in its place.
        /// </summary>
        public virtual void RemoveConnectionPoint(BusinessConnectionPoint connectionPoint) {
            if (connectionPoints.ContainsKey(connectionPoint.BusinessIdentifier)) {
                connectionPoints.Remove(connectionPoint.BusinessIdentifier);
            }
            if (firstOutput == connectionPoint) {
                firstOutput = null;
            }
            if (firstInput == connectionPoint) {
                firstInput = null;
            }      
        }

        /// <summary>
        /// Toggling SignalMove off then on makes every point signal a move even if the flag was
        /// already true.
        /// </summary>
        public override void Translate(Size offset) {
            base.Translate(offset);
            foreach(BusinessConnectionPoint bcp in connectionPoints.Values){
                bcp.SignalMove = false;
                bcp.SignalMove = true;
            }
        }
        
        /// <summary>
        /// The negated top left of the point, or an empty size for an unknown identifier. Example:
        /// a point at (10, 20) gives (-10, -20).
        /// </summary>
        protected virtual Size GetPointOffset(Guid pointIdentifier) {
            if (connectionPoints.ContainsKey(pointIdentifier)) {
                BusinessConnectionPoint cp = this.connectionPoints[pointIdentifier];
                return new Size(-cp.TopLeft.X, -cp.TopLeft.Y);
            }
            return new Size();
        }

        /// <summary>
        /// Translates the whole component by newPosition minus the point's top left, so the point
        /// lands on newPosition. Example: a point at (10, 20) moved to (50, 60) shifts the
        /// component by (40, 40).
        /// </summary>
        public virtual void MoveConnectionPointTo(Guid pointIdentifier, Point newPosition) {
            Size offset = this.GetPointOffset(pointIdentifier);
            this.Translate(new Size(newPosition.X + offset.Width, newPosition.Y + offset.Heigth));
        }


        public virtual void UpdateConnectionPointIdentifier(Guid oldIdentifier, Guid newIdentifier) { 
            
        }
        
        /// <summary>
        /// Public entry point; subclasses release their own subscriptions by overriding
        /// UnsubscribeAllEventsFromInheritors.
        /// </summary>
        public void UnsubscribeAllEvents()  {
            foreach (ElectricalProperty p in visualDependentElectricalProperties.Values) {
                p.PropertyChanged -= electricalPropertyComponentVisualChanged;
            }
            visualDependentElectricalProperties.Clear();
            foreach (ElectricalProperty p in visualActionToolItemStateDependentElectricalProperties.Values) {
                p.PropertyChanged -= electricalPropertyComponentActionToolItemStateChanged;
            }
            visualActionToolItemStateDependentElectricalProperties.Clear();
            foreach (ElectricalProperty p in visualNotificationItemStateDependentElectricalProperties.Values) {
                p.PropertyChanged -= electricalPropertyComponentNotificationItemStateChanged;
            }
            visualNotificationItemStateDependentElectricalProperties.Clear();
            UnsubscribeAllEventsFromInheritors();
        }

        virtual protected void UnsubscribeAllEventsFromInheritors()   {

        }
    }
}
