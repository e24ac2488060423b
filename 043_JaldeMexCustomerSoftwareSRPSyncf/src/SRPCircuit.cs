using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;
using System.Windows;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using System.Diagnostics;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Specific diagram node type, it is the representation of a not yet transformed SR function block.
    /// This represent 4 different circuit type (Busbars, End Feeder, Switch boards, Ups) that has each 
    /// different value and menu and could not fuse together.
    /// Contains directly SRP components and connect them to SRP links: "A - - - B"
    /// </summary>
    [Serializable]
    public class SRPCircuit : SRPGroup, IRigid, IDisconnectable
    {
        #region Local Variables

        /// <summary>
        /// Width handed to every annotation configuration this circuit creates. It is fixed at
        /// construction and copied as-is by the clone constructor.
        /// </summary>
        private float nameAnnotationWidth;
        /// <summary>
        /// Contains the value end the key to identified the type of 
        /// SR function block represented by this circuit
        /// </summary>
        private SRPCircuitTypes circuitType;
        /// <summary>
        /// Offset from the first component's bounding box to the name annotation's pin point. For a
        /// lone busbar it is shifted 30 up at construction, so the default (-20, 0) becomes (-20,
        /// -30).
        /// </summary>
        private SizeF annotationOffset;

        /// <summary>
        /// Keyed by chain position. The code assumes keys 0..n-1 with no gaps, because it indexes
        /// with a running counter, with [0] for the head and [Count - 1] for the tail.
        /// </summary>
        private SortedDictionary<int, SRPComponent> srpComponents;
        /// <summary>
        /// Key k holds the link from component k-1's first out-port to component k's first in-port.
        /// Keys therefore run 1..n-1, and an empty or single-component circuit has no links.
        /// </summary>
        private SortedDictionary<int, SRPOrthogonalLink> srpLinks;
        
        /// <summary>
        /// Contains the representation of the Horizontal and Vertical property
        /// </summary>
        private bool isHorizontal;

        /// <summary>
        /// When true, the name annotation is rotated 270 degrees and its pin point is pushed down
        /// by the annotation's own width plus 5.
        /// </summary>
        private bool verticalAnnotation;

        /// <summary>
        /// This property is used to modelize a local variation of the model, that is to say, 
        /// a modification that don't alterate the CDG file.
        /// In fact, the drawing engine don't repaint the diagram when this switch is checked
        /// to "true".
        /// Modifications performed to the diagram doesn't alterate the CDG data.
        /// </summary>
        [NonSerialized]
        private bool stillNotInserted;

        /// <summary>
        /// This attribute contain the reference Link.
        /// It is assigned when the ActionBar is built, it can be modified if the user click on another Link.
        /// If no change has been made, the original Link is used.
        /// </summary>
        /// <remarks>
        /// Not serialized because it is just a reference on the Link of the clone,
        /// the user performing his modification on the clone.
        /// </remarks>
        [NonSerialized]
        private SRPOrthogonalLink referenceLink;

        /// <summary>
        /// This attribute contain the SRPComponent owning the referenceLink in the original circuit.
        /// It is assigned when the ActionBar is built, it can be modified if the user click on another SRPComponent.
        /// If no change has been made, the original SRPComponent is used.
        /// </summary>
        /// <remarks>
        /// Not serialized because it is just a reference on the IsolationSwitch of the clone,
        /// the user performing his modification on the clone.
        /// </remarks>
        [NonSerialized]
        private SRPComponent actionBarReferenceLinkComponentOwner;

        #endregion Local Variables

        /// <summary>
        /// Construct an SRPCircuit with given size, type, underlaying SRPComponents and direction
        /// </summary>
        /// <param name="size">The size of the circuit itself</param>
        /// <param name="circuitType">the type of represented SR function block, to display appropriate annotation</param>
        /// <param name="components">Underlying SRPComponent into a circuit</param>
        /// <param name="isHorizontal">Specify whether the circuit is horizontal or vertical</param>
        public SRPCircuit(SizeF size, SRPCircuitTypes circuitType, SortedDictionary<int, SRPComponent> components, bool isHorizontal)
            : this(size, circuitType, components, new SizeF(-20, 0), 100, false, true, isHorizontal)
        {
        }
        
        public SRPCircuit(SizeF size, SRPCircuitTypes circuitType, SortedDictionary<int, SRPComponent> components, float customNameAnnotationWidth, bool verticalAnnotation, bool displayName)
            : this(size, circuitType, components, customNameAnnotationWidth, verticalAnnotation, displayName, false)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="size">The size of the group</param>
        /// <param name="circuitType">the type of the circuit</param>
        /// <param name="components">Collection of component childs</param>
        /// <param name="customNameAnnotationWidth">Width of the name annotation</param>
        /// <param name="verticalAnnotation">true if the name annotation is vertical</param>
        /// <param name="displayName">true to display the name when created</param>
        /// <param name="isHorizontal">true if the circuit is horizontal</param>
        public SRPCircuit(SizeF size, SRPCircuitTypes circuitType, SortedDictionary<int, SRPComponent> components, float customNameAnnotationWidth, bool verticalAnnotation, bool displayName, bool isHorizontal)
            : this (size, circuitType, components, new SizeF(-20, 0), customNameAnnotationWidth, verticalAnnotation, displayName, isHorizontal)
        { }
        
        /// <summary>
        /// Only stored and copied by the clone constructor; no behaviour in this class reads it.
        /// </summary>
        private bool isDisconnectable = true;

        /// <summary>
        /// Flag of the circuit itself. It is separate from the per-component IsRigid that
        /// BoundingPath inspects.
        /// </summary>
        private bool isRigid = true;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="size">The size of the group</param>
        /// <param name="circuitType">the type of the circuit</param>
        /// <param name="components">Collection of component childs</param>
        /// <param name="annotationOffset">Distance to the components</param>
        /// <param name="customNameAnnotationWidth">Width of the name annotation</param>
        /// <param name="verticalAnnotation">true if the name annotation is vertical</param>
        /// <param name="displayName">true to display the name when created</param>
        /// <param name="isHorizontal">true if the circuit is horizontal</param>
        public SRPCircuit(SizeF size, SRPCircuitTypes circuitType, SortedDictionary<int, SRPComponent> components, SizeF annotationOffset, float customNameAnnotationWidth, bool verticalAnnotation, bool displayName, bool isHorizontal)
            : base(size, false)
        {
            // Must be set before the annotation helpers below run, because they read this field
            // rather than the parameter.
            nameAnnotationWidth = customNameAnnotationWidth;
            // A new circuit starts hidden: Render draws nothing until Insert is called.
            stillNotInserted = true;

            this.circuitType = circuitType;
            this.annotationOffset = annotationOffset;

            srpComponents = new SortedDictionary<int, SRPComponent>();
            srpLinks = new SortedDictionary<int, SRPOrthogonalLink>();

            this.verticalAnnotation = verticalAnnotation;

            // Set before the loop so every link created below gets the same orientation as the
            // circuit.
            IsHorizontal = isHorizontal;

            // Running chain position. It must match the keys of the incoming dictionary (0, 1, 2,
            // ...) because it is used to index srpComponents directly.
            int cpt = 0;
            
            // Each component is cloned, so the caller's dictionary and its components are never
            // wired into this circuit.
            foreach (KeyValuePair<int, SRPComponent> pair in components)
            {
                // At this time, Childs of Circuit are not connected with Link
                // This is a little bit tricky, because by now this.Model == null, this.Root == null :-(
                srpComponents.Add(pair.Key, pair.Value.Clone() as SRPComponent);
                
                // Now we connect the clone, to a new orientedLInk
                // !!!! Be carefull :: connect != connected (AppendChild internally perform a Connect), but connect(Point p1, Point p2) calls connectWith(int LinkId,int IdPoint, db, link, msg), which call connect(ConnectionPoint p)
                // Sequence So we must modifies ports orientation before pass them to Connect
                // it will automatically update accumulators :)

                if (cpt > 0)
                {
                    // internal ports
                    srpComponents[cpt - 1].OutPorts[0].InternalCircuitPort = true;
                    // Both ends of an inner link are flagged as internal circuit ports. Only the
                    // head's in-port and the tail's out-port remain free for outside connections.
                    srpComponents[cpt].InPorts[0].InternalCircuitPort = true;
                    // The link is created from port positions converted into this node's
                    // coordinates, before either end is connected.
                    PointF pOut = srpComponents[cpt - 1].OutPorts[0].GetPosition();
                    pOut = this.ConvertToNodeCoordinates(pOut);
                    PointF pIn = srpComponents[cpt].InPorts[0].GetPosition();
                    pIn = this.ConvertToNodeCoordinates(pIn);
                    // Link k is created as soon as component k exists. For three components (keys
                    // 0, 1, 2) this gives links 1 (0→1) and 2 (1→2).
                    SRPOrthogonalLink link = new SRPOrthogonalLink(pOut, pIn);
                    link.IsHorizontal = IsHorizontal;
                    link.ApplyWpfStyle();
                    // The head end goes to the downstream component's in-port and the tail end to
                    // the upstream component's out-port. The clone constructor reconnects in the
                    // same pairing.
                    srpComponents[cpt].InPorts[0].Connect(link.HeadEndPoint);
                    srpComponents[cpt - 1].OutPorts[0].Connect(link.TailEndPoint);
                    srpLinks.Add(cpt, link);//Append at the end of the chain
                }
                // Incremented for every component, including the first, which gets no link.
                cpt++;
            }

            // This must be done in two separate foreach to ensure port orientation, because orientation are added at this moment
            // and we need to use port versus link
            // This is also necessary to galvaniclly connect two ports in the same direction
            // We populate circuit related IDs
            cpt = 0;
            // Ids are assigned only after all links exist, and are 1-based in key order: component
            // key 0 gets IdInCircuit 1. BoundingPath relies on this with its "index - 1" lookup.
            foreach (KeyValuePair<int, SRPComponent> pair in srpComponents)
            {
                pair.Value.IdInCircuit = ++cpt;
                // Appending as a child happens in this second pass, after the links are connected.
                this.AppendChild(pair.Value);
            }
            // Link ids restart at 1. Since link keys also start at 1, each link's IdInCircuit
            // equals its key, which the clone constructor uses when it looks up srpLinks by
            // IdInCircuit.
            cpt = 0;
            // Links are appended after all components, so child order is every component followed
            // by every link.
            foreach (KeyValuePair<int, SRPOrthogonalLink> pair in srpLinks)
            {
                pair.Value.IdInCircuit = ++cpt;
                this.AppendChild(pair.Value);
            }

            // A single busbar component gets the switchboard annotation set: name, range, IP and
            // rating. Any other chain gets only the name.
            Collection<AnnotationConfiguration> annotationTypes;
            // This reads the caller's dictionary, not the clones, and expects key 0 to be present.
            if (components.Count == 1 && components[0].ComponentType == SRPComponentTypes.Busbar)
            {
                annotationTypes = this.switchboardAnnotationTypes();
                this.annotationOffset += new SizeF(0, -30);
            }
            else
            {
                annotationTypes = this.defaultAnnotationTypes();
            }

            // The annotation is always built, but it is appended only when displayName is true.
            SRPAnnotation retroEngineeringAnnotation =new SRPAnnotation(annotationTypes, false, customNameAnnotationWidth);
            if (displayName)
            {
                if (verticalAnnotation)
                {
                    // Rotated before being appended, so the first layout already uses the vertical
                    // orientation.
                    retroEngineeringAnnotation.Rotate(270);
                }
                // retroAnnotation, necessary to automatically propagate SyncfusionPropertyLabel creation/removal
                retroEngineeringAnnotation.Name = "retroAnnotation";
                // The central port is turned off so links cannot attach to the label.
                retroEngineeringAnnotation.EnableCentralPort = false;
                retroEngineeringAnnotation.EditStyle.AllowSelect = true;
                retroEngineeringAnnotation.Visible = true;
                retroEngineeringAnnotation.EditStyle.Enabled = true;

                AppendChild(retroEngineeringAnnotation);
            }
        }

        /// <summary>
        /// Constructs an {circuit} by cloning a given {circuit}.
        /// </summary>
        /// <param name="source">The template circuit definition object.</param>
        public SRPCircuit(SRPCircuit source) : this(source, true)
        {
        }

        /// <summary>
        /// Controls the behavior of cloning operation.
        /// Constructs an {connector} by cloning a given {connector}.
        /// </summary>
        /// <param name="source">The template connector definition object.</param>
        /// <param name="complete">Whether cloning is complete or partial.</param>
        public SRPCircuit(SRPCircuit source, bool complete) : base(source, complete)
        {
            // Copies the hidden/shown state, so a clone of a hidden circuit renders nothing until
            // Insert is called.
            stillNotInserted = source.StillNotInserted;
            circuitType = source.circuitType;

            isDisconnectable = source.isDisconnectable;
            isRigid = source.isRigid;

            annotationOffset = source.annotationOffset;
            nameAnnotationWidth = source.nameAnnotationWidth;
            verticalAnnotation = source.verticalAnnotation;
            // Goes through the property to stay consistent with the main constructor.
            IsHorizontal = source.isHorizontal;

            // The dictionaries are rebuilt to point at the clone's own children, which the base
            // copy has already produced.
            srpComponents = new SortedDictionary<int, SRPComponent>();
            srpLinks = new SortedDictionary<int, SRPOrthogonalLink>();

            // Matching uses IdInCircuit, not object identity. A source entry whose id has no
            // matching child is stored as null.
            foreach (KeyValuePair<int, SRPComponent> pair in source.srpComponents)
            {
                srpComponents.Add(pair.Key, GetComponentById(pair.Value.IdInCircuit));
            }

            // Each link's IdInCircuit equals its key, so link key k maps back to link k.
            foreach (KeyValuePair<int, SRPOrthogonalLink> pair in source.srpLinks)
            {
                srpLinks.Add(pair.Key, GetLinkById(pair.Value.IdInCircuit));
            }

            // The copied children are reconnected with the same pairing as in construction: link k
            // joins component k-1's out-port to component k's in-port.
            foreach (KeyValuePair<int, SRPOrthogonalLink> pair in srpLinks)
            {
                // Null entries come from unmatched ids during lookup and are skipped.
                if (pair.Value != null)
                {
                    srpComponents[pair.Key].InPorts[0].Connect(pair.Value.HeadEndPoint);
                    srpComponents[pair.Key - 1].OutPorts[0].Connect(pair.Value.TailEndPoint);
                }
            }

            // Only the reference link is carried over. The component-owner field is not copied, so
            // a clone starts with it null.
            if (source.ReferenceLink != null)
            {
                // Uses the source link's IdInCircuit as a key into this clone's link table, which
                // resolves to the clone's own link.
                referenceLink = srpLinks[source.ReferenceLink.IdInCircuit];
            }
        }

        /// <summary>
        /// Defines a ref on the link that was selected by the user.
        /// Called from ActionBar of the FuseBox if the Link is used in it
        /// </summary>
        /// <param name="linkIdInCircuit">Id in the circuit of the selected link</param>
        /// <param name="getOppositeConnectedComponentName">Delegate giving the name of the opposite connected component</param>
        public void DefineReferenceLink(int linkIdInCircuit, GetOppositeConnectedComponentName getOppositeConnectedComponentName)
        {
            // Both lookups return null when nothing carries the id, and the previous references
            // are overwritten either way.
            referenceLink = GetLinkById(linkIdInCircuit);
            actionBarReferenceLinkComponentOwner = GetComponentById(linkIdInCircuit);
            // The delegate is attached only when a link with that id exists.
            if (ReferenceLink != null)
            {
                ReferenceLink.GetOppositeConnectedComponentNameDelegate = getOppositeConnectedComponentName;
            }
        }

        /// <summary>
        /// Deserializer implementation.
        /// </summary>
        /// <param name="info">The data carrier for object serialization.</param>
        /// <param name="context">Serialization context.</param>
        protected SRPCircuit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Serializer implementation.
        /// </summary>
        /// <param name="info">The data carrier for object serialization.</param>
        /// <param name="context">Serialization context.</param>
        protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Only base state is serialized. The fields of this class, including the component and
            // link tables, are not written here.
            base.GetObjectData(info, context);
        }

        #region Properties

        /// <summary>
        /// Return a dictionnary of underlaying SRP components contained in this circuit
        /// </summary>
        public SortedDictionary<int, SRPComponent> SrpComponents
        {
            // The live dictionary is returned, so callers that change it change this circuit's
            // chain.
            get { return this.srpComponents; }
        }
        
        /// <summary>
        /// Return a dictionnary of underlaying SRP links contained in this circuit
        /// </summary>
        public SortedDictionary<int, SRPOrthogonalLink> SrpLinks
        {
            get { return this.srpLinks; }
        }

        /// <summary>
        /// Returns whether the node is horizontal.
        /// </summary>
        public bool IsHorizontal
        {
            get { return isHorizontal; }
            set { isHorizontal = value; }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Perform an unlock of the circuit, cause it to be rendered when necessary
        /// </summary>
        public void Insert()
        {
            // Once this is cleared, Render draws the circuit again.
            stillNotInserted = false;
        }

        /// <summary>
        /// Perform a lock of the circuit, freezing it in diagram (use when empty orthogonal 
        /// circuit are replaced by orthogonal link between components)
        /// </summary>
        public void Hide()
        {
            // Sets the same flag that the constructors set, which suppresses Render.
            stillNotInserted = true;
        }

        /// <summary>
        /// Retrieve the pin point in the units specified by
        /// the graphics unit variable.
        /// </summary>
        protected override void SetPinPoint(PointF ptValue, MeasureUnits unit)
        {
            // A NaN coordinate in either axis drops the whole call, leaving the previous pin point
            // in place.
            if (!float.IsNaN(ptValue.X) && !float.IsNaN(ptValue.Y))
            {
                base.SetPinPoint(ptValue, unit);
            }
        }

        /// <summary>
        /// Function that returns clone of this node.
        /// </summary>
        /// <returns>The cloned node object.</returns>
        public override object Clone()
        {
            // Full clone: the children are copied by the base class and then rewired by the copy
            // constructor.
            SRPCircuit clone = new SRPCircuit(this);

            return clone;
        }

        /// <summary>
        /// Function that returns partial clone of this node.
        /// </summary>
        /// <returns> Returns the cloned object. </returns>
        public override object PartialClone()
        {
            // Partial clone: the copy constructor still rebuilds the tables, but any child the
            // base did not copy resolves to null.
            SRPCircuit clone = new SRPCircuit(this, false);

            return clone;
        }

        /// <summary>
        /// Overridden function
        /// </summary>
        public override ConnectionPoint HeadEndPoint
        {
            get
            {
                // With components present, the circuit's head is the first component's head, so
                // outside links attach to component key 0.
                if (this.SrpComponents.Count > 0)
                {
                    return this.SrpComponents[0].HeadEndPoint;
                }
                else
                {
                    // An empty circuit falls back to the group's own end point.
                    return base.HeadEndPoint;
                }
            }
        }

        /// <summary>
        /// Overridden function
        /// </summary>
        public override Collection<SRPConnectionPoint> HeadEndPoints
        {
            get
            {
                if (this.SrpComponents.Count > 0)
                {
                    // Same delegation as HeadEndPoint, for the full collection.
                    return this.SrpComponents[0].HeadEndPoints;
                }
                else
                {
                    return base.HeadEndPoints;
                }
            }
        }

        /// <summary>
        /// Overridden function
        /// </summary>
        public override ConnectionPoint TailEndPoint
        {
            get
            {
                // The tail comes from key Count - 1, which depends on keys being contiguous from
                // 0.
                if (this.SrpComponents.Count > 0)
                {
                    return this.SrpComponents[this.SrpComponents.Count - 1].TailEndPoint;
                }
                else
                {
                    return base.TailEndPoint;
                }
            }
        }

        /// <summary>
        /// Overridden function
        /// </summary>
        public override Collection<SRPConnectionPoint> TailEndPoints
        {
            get
            {
                if (this.SrpComponents.Count > 0)
                {
                    // Same tail delegation as TailEndPoint, for the full collection.
                    return this.SrpComponents[this.SrpComponents.Count - 1].TailEndPoints;
                }
                else
                {
                    return base.TailEndPoints;
                }
            }
        }

        /// <summary>
        /// Direct access to annotation offsets
        /// </summary>
        public SizeF AnnotationOffset
        {
            get { return annotationOffset; }
        }

        /// <summary>
        /// Overrides node rendering when needed
        /// </summary>
        /// <param name="gfx">The graphics to draw on</param>
        protected override void Render(Graphics gfx)
        {
            // Hidden circuits skip drawing entirely; children are not drawn either, since
            // base.Render is never reached.
            if (!StillNotInserted)
            {
                base.Render(gfx);
            }
        }

        /// <summary>
        /// Retrieves a subcomponent given Id
        /// </summary>
        /// <param name="id">Id of the component in the circuit</param>
        /// <returns>The component, or null if none has this id</returns>
        protected SRPComponent GetComponentById(int id)
        {
            // Linear search over direct child nodes. Returns the first match.
            foreach (Node childNode in this.Nodes)
            {
                SRPComponent component = childNode as SRPComponent;

                if (component != null && component.IdInCircuit == id)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Retrieves a link given {id}.
        /// </summary>
        /// <param name="id">Id of the link in the circuit</param>
        /// <returns>The link, or null if none has this id</returns>
        protected SRPOrthogonalLink GetLinkById(int id)
        {
            // Same linear search as GetComponentById, filtered to links.
            foreach (Node childNode in this.Nodes)
            {
                SRPOrthogonalLink component = childNode as SRPOrthogonalLink;

                if (component != null && component.IdInCircuit == id)
                {
                    return component;
                }
            }
            return null;
        }

        #endregion
        #region private code
        /// <summary>
        /// Factorized annotation types definition, designed for customization
        /// </summary>
        private Collection<AnnotationConfiguration> defaultAnnotationTypes()
        {
            // A single name annotation, using the width given at construction.
            Collection<AnnotationConfiguration> annotationTypes = new Collection<AnnotationConfiguration>();
            annotationTypes.Add(new AnnotationConfiguration(false, nameAnnotationWidth , SyncfusionDiagramAnnotationType.Name, SyncfusionAnnotationDisplayMode.All, true));
            return annotationTypes;
        }

        /// <summary>
        /// Annotation type definition for a switchboard annotation
        /// </summary>
        private Collection<AnnotationConfiguration> switchboardAnnotationTypes()
        {
            // Four annotations share one width: name, range, IP and rating.
            Collection<AnnotationConfiguration> annotationTypes = new Collection<AnnotationConfiguration>();
            annotationTypes.Add(new AnnotationConfiguration(false, nameAnnotationWidth, SyncfusionDiagramAnnotationType.Name, SyncfusionAnnotationDisplayMode.All, true));
            annotationTypes.Add(new AnnotationConfiguration(false, nameAnnotationWidth, SyncfusionDiagramAnnotationType.SwitchboardRange, SyncfusionAnnotationDisplayMode.All, true));
            annotationTypes.Add(new AnnotationConfiguration(false, nameAnnotationWidth, SyncfusionDiagramAnnotationType.SwitchboardIp, SyncfusionAnnotationDisplayMode.All, true));
            annotationTypes.Add(new AnnotationConfiguration(false, nameAnnotationWidth, SyncfusionDiagramAnnotationType.SwitchboardRating, SyncfusionAnnotationDisplayMode.All, true));
            return annotationTypes;
        }

        /// <summary>
        /// srpComponents is still null until the constructor body assigns it. A call arriving
        /// before that only updates the base bounds.
        /// </summary>
        protected override void UpdateBoundingRectangle()
        {
            if (srpComponents != null)
            {
                this.SynchronizeMainAnnotationPosition();
            }
            base.UpdateBoundingRectangle();
        }

        /// <summary>
        /// Update MainAnnotation.PinPoint with respect to circuit units
        /// </summary>
        public void SynchronizeMainAnnotationPosition()
        {
            // Always anchored on component key 0; the circuit is expected to hold at least one
            // component.
            RectangleF bounds = this.srpComponents[0].BoundingRectangle; 

            // No-op until the circuit sits in a model and has a main annotation.
            if (this.Root != null && this.MainAnnotation != null)
            {
                if (verticalAnnotation)
                {
                    // With the label rotated 270 degrees, its width runs downward. Pinning at y +
                    // width + 5 keeps the label's far end 5 below the first component's top,
                    // before the offset is applied.
                    this.MainAnnotation.PinPoint = new PointF(bounds.X + annotationOffset.Width, bounds.Y + this.MainAnnotation.Size.Width + 5 + annotationOffset.Height);
                }
                else
                {
                    this.MainAnnotation.PinPoint = new PointF(bounds.X + annotationOffset.Width, bounds.Y + annotationOffset.Height);
                }
            }
        }

        /// <summary>
        /// Builds the outline polygon around the chain in model coordinates, and records where the
        /// outline may be broken for outside connections.
        /// </summary>
        public override PointF[] BoundingPath()
        {
            // wDecal (15) and hDecal (10) are the margins used to step the outline around bends.
            float wDecal = 15;
            float hDecal = 10;

            // The breakable indexes are rebuilt on every call; only the vertical branch adds
            // entries, so a horizontal path leaves them empty.
            OutputStartBreakablePathIndex.Clear();
            OutputEndBreakablePathIndex.Clear();
            InputStartBreakablePathIndex.Clear();
            InputEndBreakablePathIndex.Clear();

            PointF[] pmid;
            // IdInCircuit is 1-based, so index > 0 means some component is not rigid, and
            // srpComponents[index - 1] is that component.
            int index = -1;
            foreach (SRPComponent component in srpComponents.Values)
            {
                if (!component.IsRigid)
                {
                    index = component.IdInCircuit;
                    break;
                }
            }
            if (index > 0)
            {
                if (this.IsHorizontal)
                {
                    // Starts from a plain box: pmid[0] and [3] come from the first component's
                    // left side, and [1] and [2] from the last component's right side.
                    pmid = new PointF[4];

                    PointF tlPoint = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                    RectangleF rect = new RectangleF(tlPoint, srpComponents[0].BoundingRectangle.Size);
                    pmid[0] = TranslatePoint(new PointF(rect.Left, rect.Top), NorthWest);
                    pmid[3] = TranslatePoint(new PointF(rect.Left, rect.Bottom), SudWest);

                    tlPoint = srpComponents[srpComponents.Count - 1].ConvertToModelCoordinates(PointF.Empty);
                    rect = new RectangleF(tlPoint, srpComponents[srpComponents.Count - 1].BoundingRectangle.Size);
                    pmid[1] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                    pmid[2] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);

                    PointF[] pmid2 = pmid;
                    // The first component is to the left of the last and lower. The outline steps
                    // up with a notch, using 10 points when there are more than two components and
                    // 8 otherwise.
                    if (pmid[0].X < pmid[1].X && pmid[0].Y > pmid[1].Y)
                    {
                        if (srpComponents.Count > 2)
                        {
                            pmid2 = new PointF[10];
                            pmid2[0] = pmid[0];
                            pmid2[1] = pmid[3];
                            pmid2[5] = pmid[1];
                            pmid2[4] = pmid[2];
                            // The notch sits 5 × hDecal = 50 left of the last component's
                            // bottom-right corner.
                            pmid2[2] = new PointF(pmid2[4].X - 5 * hDecal, pmid2[1].Y);
                            pmid2[3] = new PointF(pmid2[2].X, pmid2[4].Y);
                            pmid2[6] = TranslatePoint(new PointF(rect.Left, rect.Top), NorthWest);
                            pmid2[6].X -= hDecal;
                            pmid2[7] = TranslatePoint(new PointF(rect.Left, rect.Bottom), SudWest);
                            pmid2[7].X -= hDecal;
                            pmid2[8] = new PointF(pmid2[7].X, pmid2[0].Y);
                            pmid2[9] = pmid[0];
                        }
                        else
                        {
                            pmid2 = new PointF[8];
                            pmid2[0] = pmid[0];
                            pmid2[1] = pmid[3];
                            pmid2[3] = pmid[2];
                            pmid2[4] = pmid[1];
                            pmid2[2] = new PointF(pmid2[3].X, pmid2[1].Y);
                            // With only two components, the upper notch is 3 × hDecal = 30 left of
                            // the last component's top-right corner.
                            pmid2[5] = new PointF(pmid2[4].X - 3 * hDecal, pmid2[4].Y);
                            pmid2[6] = new PointF(pmid2[5].X, pmid2[0].Y);
                            pmid2[7] = pmid[0];
                        }
                    }
                    else if (pmid[0].X < pmid[1].X && pmid[0].Y < pmid[1].Y)
                    {
                        pmid2 = new PointF[9];
                        pmid2[0] = pmid[0];
                        pmid2[1] = pmid[3];
                        pmid2[4] = pmid[2];
                        pmid2[5] = pmid[1];
                        pmid2[8] = pmid2[0];
                        if (srpComponents.Count > 2)
                        {
                            PointF tmpPointF = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                            rect = new RectangleF(tmpPointF, srpComponents[0].BoundingRectangle.Size);
                            float referenceWidthForSudWest = rect.Width;
                            rect.Width = referenceWidthForSudWest + srpComponents[1].BoundingRectangle.Width;
                        }
                        else
                        {
                            PointF tmpPointF = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                            rect = new RectangleF(tmpPointF, srpComponents[0].BoundingRectangle.Size);
                        }
                        pmid2[2] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);
                        // The lower step is pulled in 2 × hDecal = 20 and the upper one is pushed
                        // out by hDecal, so the two edges do not overlap.
                        pmid2[2].X -= 2 * hDecal;
                        pmid2[3] = new PointF(pmid2[2].X, pmid2[4].Y);
                        pmid2[7] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                        pmid2[7].X += hDecal;
                        pmid2[6] = new PointF(pmid2[7].X, pmid2[5].Y);
                    }
                    else if (pmid[0].X > pmid[1].X && pmid[0].Y > pmid[1].Y)
                    {
                        if (srpComponents.Count > 2)
                        {
                            pmid2 = new PointF[12];

                            pmid2[0] = pmid[3];
                            pmid2[1] = pmid[0];
                            pmid2[8] = pmid[2];
                            pmid2[7] = pmid[1];// determination du point pour tracé tout droit entre les deux


                            // Lowered by wDecal so the outline clears the joint of the power
                            // chain.
                            pmid2[0].Y += wDecal; // ajout de wDecal pour le point de liaison de la chaine de puissance
                            PointF tmpPointF = srpComponents[1].ConvertToModelCoordinates(PointF.Empty);
                            rect = new RectangleF(tmpPointF, srpComponents[1].BoundingRectangle.Size);//Calcul de la position
                            pmid2[2] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                            pmid2[3] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);
                            pmid2[3].Y += wDecal;  
                            //Attention : placer la 2eme conversion dans la 1ere n'est pas équivalent
                            PointF tmpPointF2 = srpComponents[srpComponents.Count - 1].ConvertToModelCoordinates(PointF.Empty);
                            RectangleF rect2 = new RectangleF(tmpPointF2, srpComponents[srpComponents.Count - 1].BoundingRectangle.Size);
                            pmid2[5] = TranslatePoint(new PointF(rect2.Left, rect2.Bottom), SudWest);
                            pmid2[6] = TranslatePoint(new PointF(rect2.Left, rect2.Top), NorthWest);
                            pmid2[5].X -= hDecal;
                            pmid2[6].X -= hDecal;
                            pmid2[4] = new PointF(pmid2[5].X, pmid2[3].Y);
                            pmid2[9] = new PointF(pmid2[5].X + 3 * hDecal, pmid2[5].Y);
                            // Points 10 and 11 close the loop at the vertical midpoint of the
                            // first component's left edge. For example, Y values 100 and 140 give
                            // 120.
                            pmid2[10] = new PointF(pmid2[9].X, (pmid2[1].Y + pmid2[0].Y) / 2);
                            pmid2[11] = new PointF(pmid2[1].X, (pmid2[1].Y + pmid2[0].Y) / 2);
                        }
                        else
                        {
                            pmid2 = new PointF[10];
                            pmid2[0] = pmid[3];
                            pmid2[1] = pmid[0];
                            pmid2[7] = pmid[2];
                            pmid2[6] = pmid[1];
                            PointF tmpPointF = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                            rect = new RectangleF(tmpPointF, srpComponents[0].BoundingRectangle.Size);
                            pmid2[2] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                            pmid2[3] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);
                            pmid2[3].Y += wDecal; //ajout de wDecal pour le point de liaison de la chaine de puissance
                            pmid2[8] = new PointF(pmid2[7].X, (pmid2[0].Y + pmid2[1].Y) / 2);
                            pmid2[9] = new PointF(pmid2[0].X, (pmid2[0].Y + pmid2[1].Y) / 2);
                            pmid2[5] = new PointF(pmid2[6].X - 2 * hDecal, pmid2[6].Y);
                            pmid2[4] = new PointF(pmid2[5].X, pmid2[3].Y);
                        }
                    }
                    else if (pmid[0].X > pmid[1].X && pmid[0].Y < pmid[1].Y)
                    {
                        pmid2 = new PointF[12];
                        pmid2[0] = pmid[3];
                        pmid2[1] = pmid[0];
                        pmid2[7] = pmid[2];
                        pmid2[6] = pmid[1];
                        if (srpComponents.Count > 2)
                        {
                            PointF tmpPointF = srpComponents[1].ConvertToModelCoordinates(PointF.Empty);
                            rect = new RectangleF(tmpPointF, srpComponents[1].BoundingRectangle.Size);
                        }
                        else
                        {
                            PointF tmpPointF = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                            rect = new RectangleF(tmpPointF, srpComponents[0].BoundingRectangle.Size);
                        }
                        pmid2[2] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                        pmid2[3] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);
                        pmid2[3].Y += wDecal;
                        pmid2[0].Y += wDecal;
                        PointF tmpPointF2 = srpComponents[srpComponents.Count - 1].ConvertToModelCoordinates(PointF.Empty);
                        RectangleF rect2 = new RectangleF(tmpPointF2, srpComponents[srpComponents.Count - 1].BoundingRectangle.Size);
                        pmid2[5] = TranslatePoint(new PointF(rect2.Left, rect2.Top), NorthWest);
                        pmid2[5].X -= hDecal;
                        pmid2[6] = TranslatePoint(new PointF(rect2.Right, rect2.Top), NorthEast);
                        pmid2[7] = TranslatePoint(new PointF(rect2.Right, rect2.Bottom), SudEast);
                        pmid2[8] = TranslatePoint(new PointF(rect2.Left, rect2.Bottom), SudWest);
                        pmid2[8].X -= hDecal;
                        pmid2[4] = new PointF(pmid2[5].X, pmid2[3].Y);
                        pmid2[9] = new PointF(pmid2[8].X - 3 * hDecal, pmid2[8].Y);
                        pmid2[10] = new PointF(pmid2[9].X, (pmid2[1].Y + pmid2[0].Y) / 2);
                        pmid2[11] = new PointF(pmid2[0].X, pmid2[10].Y);
                    }
                    // If none of the four strict comparisons holds (equal X or equal Y), the plain
                    // 4-point box is kept.
                    pmid = pmid2;
                }
                else
                {
                    // Vertical outline: 16 fixed slots, running 0–7 down the right side and 8–15
                    // back up the left side. The slots are filled with duplicates first and
                    // adjusted by case.
                    pmid = new PointF[16];
                    PointF tmpPointF = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                    RectangleF rect = new RectangleF(tmpPointF, srpComponents[0].BoundingRectangle.Size);
                    pmid[0] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                    pmid[15] = TranslatePoint(new PointF(rect.Left, rect.Top), NorthWest);
                    
                    // Slots 1 and 14 take the bottom corners of the first non-rigid component,
                    // where the chain may bend.
                    tmpPointF = srpComponents[index - 1].ConvertToModelCoordinates(PointF.Empty);
                    rect = new RectangleF(tmpPointF, srpComponents[index - 1].BoundingRectangle.Size);
                    pmid[1] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);
                    pmid[14] = TranslatePoint(new PointF(rect.Left, rect.Bottom), SudWest);

                    tmpPointF = srpComponents[srpComponents.Count - 1].ConvertToModelCoordinates(PointF.Empty);
                    rect = new RectangleF(tmpPointF, srpComponents[srpComponents.Count - 1].BoundingRectangle.Size);
                    pmid[6] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                    pmid[9] = TranslatePoint(new PointF(rect.Left, rect.Top), NorthWest);


                    // When the bend and the last component line up in X (within 0.1) but the last
                    // sits higher, their Ys are swapped so the right side still runs downward.
                    if (Math.Abs(pmid[6].X - pmid[1].X) < 0.1 && pmid[6].Y < pmid[1].Y) // loop on X
                    {
                        // We flip y
                        float tmp = pmid[6].Y;
                        pmid[6].Y = pmid[1].Y;
                        pmid[1].Y = tmp;
                    }

                    // All intermediate right-side slots start as copies of slot 6. Repeated points
                    // are removed by the de-duplication pass below.
                    pmid[5] = pmid[4] = pmid[3] = pmid[2] = pmid[6];
                    if (Math.Abs(pmid[9].X - pmid[14].X) < 0.1 && pmid[14].Y > pmid[9].Y) // loop on X
                    {
                        // We flip y
                        float tmp = pmid[9].Y;
                        pmid[9].Y = pmid[14].Y;
                        pmid[14].Y = tmp;
                    }

                    pmid[13] = pmid[12] = pmid[11] = pmid[10] = pmid[14];
                    // The bend point lies left of the last component by more than 0.1, so the
                    // chain loops toward the right.
                    if (pmid[1].X < pmid[6].X - 0.1) // loop on left
                    {
                        // A gap wider than 8 × hDecal = 80 gets a full step; narrower gaps only
                        // shift the edges by wDecal.
                        if (pmid[1].X < pmid[6].X - 8 * hDecal)
                        {
                            if (pmid[1].Y < pmid[6].Y - 0.1)
                            {
                                pmid[2].X = pmid[1].X;
                                // The step is placed wDecal above the midpoint between the two
                                // levels. For example, Ys 200 and 300 give 235.
                                pmid[2].Y = (pmid[1].Y + pmid[6].Y) / 2 - wDecal; // because a Link is balanced between its ends in Y
                                pmid[4] = pmid[3] = pmid[2];
                                pmid[5].X = pmid[6].X;
                                pmid[5].Y = (pmid[1].Y + pmid[6].Y) / 2 - wDecal;
                                pmid[13].X = pmid[14].X;
                                pmid[13].Y = (pmid[9].Y + pmid[14].Y) / 2 + wDecal;
                                pmid[12] = pmid[11] = pmid[13];
                                pmid[10].X = pmid[9].X;
                                pmid[10].Y = (pmid[9].Y + pmid[14].Y) / 2 + wDecal;
                            }
                            else if (pmid[6].Y < pmid[1].Y - wDecal)
                            {
                                pmid[2].X = pmid[1].X;
                                pmid[2].Y = pmid[1].Y;
                                // The step X sits hDecal left of the midpoint between the left
                                // bend and the last component's right. The left side uses hDecal
                                // right of it, so the two edges stay 20 apart.
                                pmid[3].X = (pmid[14].X + pmid[6].X) / 2 - hDecal;
                                pmid[3].Y = pmid[2].Y;
                                pmid[4].X = pmid[3].X;
                                pmid[4].Y = pmid[6].Y - wDecal;
                                pmid[5].X = pmid[6].X;
                                pmid[5].Y = pmid[4].Y;
                                pmid[10].X = pmid[9].X;
                                pmid[10].Y = pmid[9].Y;
                                pmid[11].X = (pmid[14].X + pmid[6].X) / 2 + hDecal;
                                pmid[11].Y = pmid[10].Y;
                                pmid[12].X = pmid[11].X;
                                pmid[12].Y = pmid[14].Y + wDecal;
                                pmid[13].X = pmid[14].X;
                                pmid[13].Y = pmid[12].Y;
                            }
                            else
                            {
                                // Levels closer than wDecal (but more than 0.1 apart) collapse
                                // into a single horizontal run at wDecal above the higher one.
                                if (pmid[6].Y < pmid[1].Y - 0.1)
                                {
                                    pmid[2].X = pmid[1].X;
                                    pmid[2].Y = pmid[6].Y - wDecal;
                                    pmid[1].Y = pmid[2].Y;
                                    pmid[3].X = pmid[6].X;
                                    pmid[3].Y = pmid[2].Y;
                                    pmid[4] = pmid[5] = pmid[6];
                                    pmid[13].X = pmid[14].X;
                                    pmid[13].Y = pmid[14].Y + wDecal;
                                    pmid[12].X = pmid[9].X;
                                    pmid[12].Y = pmid[13].Y;
                                    pmid[9].Y = pmid[12].Y;
                                    pmid[11] = pmid[10] = pmid[9];
                                }
                            }
                        }
                        else
                        {
                            // In the narrow case, both right-side points are lifted to the higher
                            // of the two after the shift, and all later right slots share that
                            // point.
                            pmid[2].Y = pmid[2].Y - wDecal;
                            pmid[1].Y = Math.Min(pmid[2].Y, pmid[1].Y);
                            pmid[2].Y = Math.Min(pmid[2].Y, pmid[1].Y);
                            pmid[6] = pmid[5] = pmid[4] = pmid[3] = pmid[2];
                            pmid[10].Y = pmid[10].Y + wDecal;
                            pmid[9].Y = Math.Max(pmid[9].Y, pmid[10].Y);
                            pmid[10].Y = Math.Max(pmid[9].Y, pmid[10].Y);
                            pmid[14] = pmid[13] = pmid[12] = pmid[11] = pmid[10];
                        }
                    }
                    else
                    {
                        // Mirror of the left-loop case: the last component lies left of the bend
                        // point, and the offsets use opposite signs.
                        if (pmid[6].X < pmid[1].X - 0.1)
                        {
                            if (pmid[6].X < pmid[1].X - 8 * hDecal)
                            {
                                if (pmid[1].Y < pmid[6].Y - 0.1)
                                {
                                    pmid[2].X = pmid[1].X;
                                    pmid[2].Y = (pmid[1].Y + pmid[6].Y) / 2 + wDecal;
                                    pmid[4] = pmid[3] = pmid[2];
                                    pmid[5].X = pmid[6].X;
                                    pmid[5].Y = (pmid[1].Y + pmid[6].Y) / 2 + wDecal;
                                    pmid[13].X = pmid[14].X;
                                    pmid[13].Y = (pmid[9].Y + pmid[14].Y) / 2 - wDecal;
                                    pmid[12] = pmid[11] = pmid[13];
                                    pmid[10].X = pmid[9].X;
                                    pmid[10].Y = (pmid[9].Y + pmid[14].Y) / 2 - wDecal;
                                }
                                else if (pmid[6].Y < pmid[1].Y - wDecal)
                                {
                                    pmid[2].X = pmid[1].X;
                                    pmid[2].Y = pmid[1].Y + wDecal;
                                    pmid[3].X = (pmid[14].X + pmid[6].X) / 2 - hDecal;
                                    pmid[3].Y = pmid[2].Y;
                                    pmid[4].X = pmid[3].X;
                                    pmid[4].Y = pmid[6].Y;
                                    pmid[5].X = pmid[6].X;
                                    pmid[5].Y = pmid[4].Y;
                                    pmid[10].X = pmid[9].X;
                                    pmid[10].Y = pmid[9].Y - wDecal;
                                    pmid[11].X = (pmid[14].X + pmid[6].X) / 2 + hDecal;
                                    pmid[11].Y = pmid[10].Y;
                                    pmid[12].X = pmid[11].X;
                                    pmid[12].Y = pmid[14].Y;
                                    pmid[13].X = pmid[14].X;
                                    pmid[13].Y = pmid[12].Y;
                                }
                                else if (pmid[6].Y < pmid[1].Y - 0.1)
                                {
                                    pmid[2].X = pmid[1].X;
                                    pmid[2].Y = pmid[1].Y + wDecal;
                                    pmid[3].X = pmid[6].X;
                                    pmid[3].Y = pmid[2].Y;
                                    pmid[4] = pmid[5] = pmid[6] = pmid[3];
                                    pmid[13].X = pmid[14].X;
                                    pmid[13].Y = pmid[9].Y - wDecal;
                                    pmid[12].X = pmid[9].X;
                                    pmid[12].Y = pmid[13].Y;
                                    pmid[9].Y = pmid[12].Y;
                                    pmid[11] = pmid[10] = pmid[9];
                                    pmid[14] = pmid[13];
                                }
                            }
                            else
                            {
                                // Narrow mirror case: points are pushed down by wDecal, and the
                                // lower Y wins on the right side.
                                pmid[1].Y = pmid[1].Y + wDecal;
                                pmid[1].Y = Math.Max(pmid[2].Y, pmid[1].Y);
                                pmid[2].Y = Math.Max(pmid[2].Y, pmid[1].Y);
                                pmid[6] = pmid[5] = pmid[4] = pmid[3] = pmid[2];
                                pmid[9].Y = pmid[9].Y - wDecal;
                                pmid[10].Y = Math.Min(pmid[9].Y, pmid[10].Y);
                                pmid[9].Y = Math.Min(pmid[9].Y, pmid[10].Y);
                                pmid[14] = pmid[13] = pmid[12] = pmid[11] = pmid[10];
                            }
                        } // fi left loops
                    } // fi something
                    
                    // Slots 7 and 8 are always the last component's bottom corners, since rect
                    // still holds the last component here.
                    pmid[7] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);
                    pmid[8] = TranslatePoint(new PointF(rect.Left, rect.Bottom), SudWest);
                }
            }
            else
            {
                if (this.IsHorizontal)
                {
                    pmid = new PointF[4];

                    PointF tmp = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                    RectangleF rect = new RectangleF(tmp, srpComponents[0].BoundingRectangle.Size);

                    // All components rigid, horizontal: a 4-point box from the first component's
                    // left side to the last component's right side.
                    pmid[0] = TranslatePoint(new PointF(rect.Left, rect.Top), NorthWest);
                    pmid[3] = TranslatePoint(new PointF(rect.Left, rect.Bottom), SudWest);

                    tmp = srpComponents[srpComponents.Count - 1].ConvertToModelCoordinates(PointF.Empty);
                    rect = new RectangleF(tmp, srpComponents[srpComponents.Count - 1].BoundingRectangle.Size);
                    pmid[1] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                    pmid[2] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);

                }
                else
                {
                    pmid = new PointF[4];
                    PointF tmp = srpComponents[0].ConvertToModelCoordinates(PointF.Empty);
                    RectangleF rect = new RectangleF(tmp, srpComponents[0].BoundingRectangle.Size);

                    // All components rigid, vertical: the right side runs from the first
                    // component's top down to the last component's bottom.
                    pmid[0] = TranslatePoint(new PointF(rect.Right, rect.Top), NorthEast);
                    pmid[3] = TranslatePoint(new PointF(rect.Left, rect.Top), NorthWest);

                    tmp = srpComponents[srpComponents.Count - 1].ConvertToModelCoordinates(PointF.Empty);
                    rect = new RectangleF(tmp, srpComponents[srpComponents.Count - 1].BoundingRectangle.Size);

                    pmid[1] = TranslatePoint(new PointF(rect.Right, rect.Bottom), SudEast);
                    if (circuitType == SRPCircuitTypes.UpsBlockType)
                    {
                        // UPS blocks widen the lower right corner by 20.
                        pmid[1].X += 20;
                    }
                    pmid[2] = TranslatePoint(new PointF(rect.Left, rect.Bottom), SudWest);
                }
            }
            // The remaining formatting runs only for vertical circuits; horizontal paths are
            // returned as built.
            if (!IsHorizontal)
            {
                List<PointF> validatingPmidPointF = new List<PointF>();
                if (pmid != null)
                {
                    for (int i = 0; i < pmid.Length; i++)
                    {
                        if (i < pmid.Length - 2)
                        {
                            // When three consecutive points share an X (within 0.1), the middle
                            // one takes the first one's Y. This flattens stacked duplicates so the
                            // next check can drop them.
                            if (Math.Abs(pmid[i].X - pmid[i + 1].X) < 0.1 && Math.Abs(pmid[i].X - pmid[i + 2].X) < 0.1)
                            {
                                pmid[i + 1].Y = pmid[i].Y;
                            }
                        }
                        // A point within 0.1 of the last kept point in both axes is dropped. For
                        // example, (0,0), (0.05,0), (10,0) keeps (0,0) and (10,0).
                        if (validatingPmidPointF.Count != 0 && Math.Abs(pmid[i].X - validatingPmidPointF[validatingPmidPointF.Count - 1].X) <= 0.1 && Math.Abs(pmid[i].Y - validatingPmidPointF[validatingPmidPointF.Count - 1].Y) <= 0.1)
                        {
                            continue;
                        }
                        validatingPmidPointF.Add(pmid[i]);
                    }

                    bool addedLastSegmentToInput = false;
                    bool addedLastSegmentToOutput = false;

                    List<PointF> formattedVerticalOutils = new List<PointF>();
                    SRPComponent head = SrpComponents[0];
                    // When the head's in-end has connections, a gap of 2 × SudWest.Height is
                    // opened under both the first and last outline points. Index 1 to Count - 2
                    // then marks the breakable span.
                    if (head.HeadEndPoint != null && head.HeadEndPoint.Connections.Count > 0)
                    {
                        // Assumes at least one point survived de-duplication.
                        formattedVerticalOutils.Add(validatingPmidPointF[0]);
                        formattedVerticalOutils.Add(new PointF(validatingPmidPointF[0].X, validatingPmidPointF[0].Y + 2 * SudWest.Height));
                        for (int i = 1; i < validatingPmidPointF.Count - 1; i++)
                        {
                            formattedVerticalOutils.Add(validatingPmidPointF[i]);
                        }
                        formattedVerticalOutils.Add(new PointF(validatingPmidPointF[validatingPmidPointF.Count - 1].X, validatingPmidPointF[validatingPmidPointF.Count - 1].Y + 2 * SudWest.Height));
                        formattedVerticalOutils.Add(validatingPmidPointF[validatingPmidPointF.Count - 1]);
                        addedLastSegmentToInput = true;
                    }
                    // With no head connection, the list is the de-duplicated outline unchanged.
                    if (formattedVerticalOutils.Count == 0)
                    {
                        formattedVerticalOutils = validatingPmidPointF;
                    }

                    List<PointF> formattedVerticalIns = new List<PointF>();
                    SRPComponent tail = SrpComponents[SrpComponents.Count - 1];
                    // When the tail's out-end has connections, a second gap is opened around the
                    // outline's midpoint, which assumes the right and left sides have equal point
                    // counts. For example, with 8 points the gap goes between indexes 3 and 4.
                    if (tail.TailEndPoint != null && tail.TailEndPoint.Connections.Count > 0)
                    {
                        addedLastSegmentToOutput = true;
                        for (int i = 0; i < formattedVerticalOutils.Count / 2 - 1; i++)
                        {
                            formattedVerticalIns.Add(formattedVerticalOutils[i]);
                        }
                        formattedVerticalIns.Add(new PointF(formattedVerticalOutils[formattedVerticalOutils.Count / 2 - 1].X, formattedVerticalOutils[formattedVerticalOutils.Count / 2 - 1].Y - 2 * SudWest.Height));
                        formattedVerticalIns.Add(formattedVerticalOutils[formattedVerticalOutils.Count / 2 - 1]);
                        formattedVerticalIns.Add(formattedVerticalOutils[formattedVerticalOutils.Count / 2]);
                        formattedVerticalIns.Add(new PointF(formattedVerticalOutils[formattedVerticalOutils.Count / 2].X, formattedVerticalOutils[formattedVerticalOutils.Count / 2].Y - 2 * SudWest.Height)); 
                        for (int i = formattedVerticalOutils.Count / 2 + 1; i < formattedVerticalOutils.Count; i++)
                        {
                            formattedVerticalIns.Add(formattedVerticalOutils[i]);
                        }
                    }
                    if (formattedVerticalIns.Count == 0)
                    {
                        formattedVerticalIns = formattedVerticalOutils;
                    }

                    if (addedLastSegmentToInput)
                    {
                        // The head indexes are taken from the final list. Inserting tail points
                        // after the midpoint never shifts index 1, but it does change Count - 2.
                        this.InputEndBreakablePathIndex.Add(head, formattedVerticalIns.Count - 2);
                        this.InputStartBreakablePathIndex.Add(head, 1);
                    }
                    if (addedLastSegmentToOutput)
                    {
                        // The tail gap was inserted around the midpoint, so the indexes are read
                        // relative to Count / 2 of the final list.
                        this.OutputEndBreakablePathIndex.Add(tail, formattedVerticalIns.Count / 2 - 2);
                        this.OutputStartBreakablePathIndex.Add(tail, formattedVerticalIns.Count / 2 +1);
                    }
                    // The formatted list replaces the raw slots; fixed-size slot arrays are never
                    // returned for vertical circuits.
                    if (formattedVerticalIns.Count > 0)
                    {
                        pmid = formattedVerticalIns.ToArray();
                  
                    }
                    else if (validatingPmidPointF.Count > 0)
                    {
                        pmid = validatingPmidPointF.ToArray();
                    }
                }
            }

            return pmid;
        }

        private static void rectifyPath1(ref PointF pmid4, ref PointF pmid3)
        {
            if (Math.Abs(pmid4.X - pmid3.X) < 0.1)
            {
                pmid3.Y = Math.Min(pmid3.Y, pmid4.Y);
            }
        }

        private static void rectifyPath2(ref PointF pmid4, ref PointF pmid3)
        {
            if (Math.Abs(pmid4.X - pmid3.X) < 0.1)
            {
                pmid3.Y = Math.Max(pmid3.Y, pmid4.Y);
            }
        }

        /// <summary>
        /// If the Component is rigid or not. Allows to moves its children cross this component. When false, must reconnect them after a move.
        /// </summary>
        public bool IsRigid
        {
            get
            {
                return isRigid;
            }
            set
            {
                isRigid = value;
            }
        }

        /// <summary>
        /// Gets the fist component of circuit is not rigid.
        /// </summary>
        public SRPComponent NotRigidComponent
        {
            // Returns the first non-rigid component in key order, or null if all components are
            // rigid. This is the same one BoundingPath bends around.
            get
            {
                foreach (var srpComponent in this.srpComponents.Values)
                {
                    if (!srpComponent.IsRigid)
                    {
                        return srpComponent;
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// If the component can be disconnected from its parent (persistent Moves).
        /// </summary>
        public bool IsDisconnectable
        {
            get
            {
                return isDisconnectable;
            }
            set
            {
                isDisconnectable = value;
            }
        }

        #endregion
        
        #region internal properties
        
        /// <summary>
        /// True from construction until Insert, and again after Hide; Render checks this.
        /// </summary>
        internal bool StillNotInserted { get { return stillNotInserted; } }
 
        #endregion

        /// <summary>
        /// Gets the reference Link.
        /// This is public API. No WPF cast.
        /// </summary>
        public SRPOrthogonalLink ReferenceLink { get { return referenceLink; } }

        /// <summary>
        /// Gets the SRPComponent owning the reference Link in the original circuit.
        /// This is public API. No WPF cast.
        /// </summary>
        public SRPComponent ActionBarReferenceLinkComponentOwner { get { return actionBarReferenceLinkComponentOwner; } }
    }
}
