using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    [Serializable]
    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Marked Serializable, so every instance field that is not NonSerialized is written with
        /// the diagram. These static flags are shared by all diagram instances in the process and
        /// are never saved. A flag set while one diagram is being processed is therefore visible to
        /// every other diagram until it is cleared.
        /// </summary>
        static bool automaticGeneration = false;
        static bool switchingComponentState = false;
        static bool pastingComponentState = false;
        static bool switchingFunctionalBlockState = false;

        /// <summary>
        /// Per-instance flag. It is saved with the diagram because it is not marked NonSerialized.
        /// </summary>
        bool layouting = false;

        /// <summary>
        /// Layout distances for busbar connection points, in diagram units. Input and output points
        /// use the same step of 160, but their margins from the busbar border differ: 100 for
        /// inputs and 20 for outputs.
        /// </summary>
        private const float busbarInputPointStep = 160.0f;
        private const float busbarInputPointBorderMargin = 100.0f;
        private const float busbarOutPointStep = 160.0f;
        private const float busbarOutPointBorderMargin = 20.0f;
        /// <summary>
        /// The component, switchboard, connection and link dictionaries are all serialized with the
        /// diagram, so every stored value must be serializable. They are readonly and never
        /// replaced, so other code may safely keep references to them.
        /// </summary>
        private readonly GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent> businessComplexeComponents = new GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent>();
        private readonly GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent> businessComponents = new GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent>();
        private readonly GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent> businessSwitchBoards = new GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessComponent>();
        private readonly GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessConnection> businessConnections = new GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessConnection>();

        /// <summary>
        /// NonSerialized: this index is dropped on save. Field initializers do not run when the
        /// formatter rebuilds an object, so after loading this field is null. It must be
        /// recreated and refilled from businessConnections before any lookup by connection point
        /// id.
        /// </summary>
        [NonSerialized]
        private GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessConnection> businessConnectionFromConnectionPointId = new GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessConnection>();

        private readonly GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessLink> businessLinks = new GuidDictionary<JaldeMex.CustomerSoftware.SRP.Diagram.Components.BusinessLink>();

        /// <summary>
        /// modelCenter, origin and size are saved with the diagram. Basics.Point and Basics.Size
        /// must therefore stay serializable.
        /// </summary>
        private JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Point modelCenter;
        private JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Point origin;
        private JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Size size;
        /// <summary>
        /// The exploitation mode identifier is saved. Guid.Empty is its value when nothing has been
        /// assigned.
        /// </summary>
        private Guid currentExploitationModeIdentifier;

        /// <summary>
        /// The electrical network is not saved, so after loading it stays null until it is attached
        /// again.
        /// </summary>
        [NonSerialized]
        private JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork electricalNetwork;
        /// <summary>
        /// The current graphical output and input point identifiers are editing state only. They
        /// are not saved and read as Guid.Empty after loading.
        /// </summary>
        [NonSerialized]
        private Guid currentGraphicalOutputPointIdentifier;
        [NonSerialized]
        private Guid currentGraphicalInputPointIdentifier;

        /// <summary>
        /// NonSerialized and null until the application assigns it, also on a deserialized
        /// instance.
        /// </summary>
        [NonSerialized]
        private JaldeMex.CustomerSoftware.SRP.Diagram.Components.ValueVisiblilityConverter visiblilityConverter;

        /// <summary>
        /// Same as visiblilityConverter: this is null on a deserialized instance until it is
        /// assigned again.
        /// </summary>
        [NonSerialized]
        private JaldeMex.CustomerSoftware.SRP.Diagram.Components.ValueVisiblilityConverter isApplicableVisiblilityConverter;

        /// <summary>
        /// Holds the identifiers of the components being moved in the current operation. It is not
        /// saved and is null after deserialization unless it is recreated.
        /// </summary>
        [NonSerialized]
        private Collection<Guid> currentlyMovedBusinessComponents = new Collection<Guid>();

        #region SingleLineDiagramDataComponentMoved event implementation

        public event EventHandler<SingleLineDiagramDataComponentMovedEventArg> SingleLineDiagramDataComponentMoved
        {
            add
            {
                // A null handler throws ArgumentNullException here, whereas a plain field-like
                // event would ignore it. Callers that pass a possibly null delegate must check it
                // first.
                if (value == null)
                    throw new ArgumentNullException("value");
                // A handler goes to the serializable list only when its method is static or
                // declared on a serializable type, and the method carries no
                // NotSerializedHandlerAttribute. Every other handler goes to the non-serializable
                // list, which is marked NonSerialized, so that subscription is dropped when the
                // diagram is saved. Serializable targets such as other diagram data objects stay
                // subscribed after a save and reload. Window or view objects are never written
                // into the saved stream.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    // The attribute lets a serializable type opt one handler out of persistence.
                    // Inherited attributes are ignored because the second argument is false, so
                    // the attribute must sit on the handler method itself.
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentMovedHandler = (EventHandler<SingleLineDiagramDataComponentMovedEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentMovedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentMovedHandler = (EventHandler<SingleLineDiagramDataComponentMovedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentMovedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentMovedHandler = (EventHandler<SingleLineDiagramDataComponentMovedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentMovedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentMovedHandler = (EventHandler<SingleLineDiagramDataComponentMovedEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentMovedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentMovedHandler = (EventHandler<SingleLineDiagramDataComponentMovedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentMovedHandler, value);
            }
        }

        /// <summary>
        /// Non-serializable handlers, which are usually live views, always run before the persisted
        /// ones. Changing this order changes what each listener sees if an earlier handler alters
        /// the diagram. An exception thrown by the first list stops the second list from running.
        /// </summary>
        protected virtual void SingleLineDiagramDataComponentMovedOccured(SingleLineDiagramDataComponentMovedEventArg eventArgs)
        {
            // The list is copied into a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation.
            EventHandler<SingleLineDiagramDataComponentMovedEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentMovedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentMovedEventArg> seh = this._serializableSingleLineDiagramDataComponentMovedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        /// <summary>
        /// NonSerialized: these subscribers hold references the formatter must not follow. After
        /// deserialization this field is null until handlers subscribe again.
        /// </summary>
        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentMovedEventArg> _nonSerializableSingleLineDiagramDataComponentMovedHandler;
        /// <summary>
        /// Serialized together with the diagram, so its invocation list and every target object in
        /// it are written out. Each target must therefore be serializable, which the add accessor
        /// enforces.
        /// </summary>
        private EventHandler<SingleLineDiagramDataComponentMovedEventArg> _serializableSingleLineDiagramDataComponentMovedHandler;
        #endregion

        #region SingleLineDiagramDataComponentAdded event implementation

        /// <summary>
        /// Uses the same split as SingleLineDiagramDataComponentMoved: persisted handlers come from
        /// static methods or serializable types without NotSerializedHandlerAttribute, and
        /// everything else is transient.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentEventArg> SingleLineDiagramDataComponentAdded
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentAddedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentAddedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentAddedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentAddedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentAddedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentAddedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentAddedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentAddedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentAddedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentAddedHandler, value);
            }
        }

        /// <summary>
        /// Transient handlers run first, then the persisted ones.
        /// </summary>
        protected virtual void SingleLineDiagramDataComponentAddedOccured(SingleLineDiagramDataComponentEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentAddedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentEventArg> seh = this._serializableSingleLineDiagramDataComponentAddedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentEventArg> _nonSerializableSingleLineDiagramDataComponentAddedHandler;
        private EventHandler<SingleLineDiagramDataComponentEventArg> _serializableSingleLineDiagramDataComponentAddedHandler;
        #endregion

        #region SingleLineDiagramDataComponentsPasted event implementation

        /// <summary>
        /// The paste notification follows the same handler split. One notification covers the whole
        /// pasted set.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentsPastedEventArg> SingleLineDiagramDataComponentsPasted
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentsPastedHandler = (EventHandler<SingleLineDiagramDataComponentsPastedEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentsPastedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentsPastedHandler = (EventHandler<SingleLineDiagramDataComponentsPastedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentsPastedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentsPastedHandler = (EventHandler<SingleLineDiagramDataComponentsPastedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentsPastedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentsPastedHandler = (EventHandler<SingleLineDiagramDataComponentsPastedEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentsPastedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentsPastedHandler = (EventHandler<SingleLineDiagramDataComponentsPastedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentsPastedHandler, value);
            }
        }

        /// <summary>
        /// Transient handlers run first, then the persisted ones.
        /// </summary>
        protected virtual void SingleLineDiagramDataComponentsPastedOccured(SingleLineDiagramDataComponentsPastedEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentsPastedEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentsPastedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentsPastedEventArg> seh = this._serializableSingleLineDiagramDataComponentsPastedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentsPastedEventArg> _nonSerializableSingleLineDiagramDataComponentsPastedHandler;
        private EventHandler<SingleLineDiagramDataComponentsPastedEventArg> _serializableSingleLineDiagramDataComponentsPastedHandler;
        #endregion

        #region SingleLineDiagramDataComponentRemoved event implementation

        /// <summary>
        /// The removal notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentEventArg> SingleLineDiagramDataComponentRemoved
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentRemovedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentRemovedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentRemovedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentRemovedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentRemovedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentRemovedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentRemovedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentRemovedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentRemovedHandler = (EventHandler<SingleLineDiagramDataComponentEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentRemovedHandler, value);
            }
        }

        /// <summary>
        /// Transient handlers run first, then the persisted ones. An exception from a transient
        /// handler prevents the persisted handlers from being notified.
        /// </summary>
        protected virtual void SingleLineDiagramDataComponentRemovedOccured(SingleLineDiagramDataComponentEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentRemovedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentEventArg> seh = this._serializableSingleLineDiagramDataComponentRemovedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentEventArg> _nonSerializableSingleLineDiagramDataComponentRemovedHandler;
        private EventHandler<SingleLineDiagramDataComponentEventArg> _serializableSingleLineDiagramDataComponentRemovedHandler;
        #endregion

        #region SingleLineDataComponentChanged event implementation

        /// <summary>
        /// The change notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentChangedEventArg> SingleLineDataComponentChanged
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDataComponentChangedHandler = (EventHandler<SingleLineDiagramDataComponentChangedEventArg>)System.Delegate.Combine(_serializableSingleLineDataComponentChangedHandler, value);
                    else
                        _nonSerializableSingleLineDataComponentChangedHandler = (EventHandler<SingleLineDiagramDataComponentChangedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDataComponentChangedHandler, value);
                }
                else
                    _nonSerializableSingleLineDataComponentChangedHandler = (EventHandler<SingleLineDiagramDataComponentChangedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDataComponentChangedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDataComponentChangedHandler = (EventHandler<SingleLineDiagramDataComponentChangedEventArg>)System.Delegate.Remove(_serializableSingleLineDataComponentChangedHandler, value);
                else
                    _nonSerializableSingleLineDataComponentChangedHandler = (EventHandler<SingleLineDiagramDataComponentChangedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDataComponentChangedHandler, value);
            }
        }

        protected virtual void SingleLineDataComponentChangedOccured(SingleLineDiagramDataComponentChangedEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentChangedEventArg> eh = this._nonSerializableSingleLineDataComponentChangedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentChangedEventArg> seh = this._serializableSingleLineDataComponentChangedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentChangedEventArg> _nonSerializableSingleLineDataComponentChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentChangedEventArg> _serializableSingleLineDataComponentChangedHandler;
        #endregion

        #region SingleLineDiagramDataConnectionAdded event implementation

        /// <summary>
        /// The connection-added notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataConnectionEventArg> SingleLineDiagramDataConnectionAdded
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataConnectionAddedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataConnectionAddedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataConnectionAddedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataConnectionAddedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataConnectionAddedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataConnectionAddedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataConnectionAddedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataConnectionAddedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataConnectionAddedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataConnectionAddedHandler, value);
            }
        }

        protected virtual void SingleLineDiagramDataConnectionAddedOccured(SingleLineDiagramDataConnectionEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataConnectionEventArg> eh = this._nonSerializableSingleLineDiagramDataConnectionAddedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataConnectionEventArg> seh = this._serializableSingleLineDiagramDataConnectionAddedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataConnectionEventArg> _nonSerializableSingleLineDiagramDataConnectionAddedHandler;
        private EventHandler<SingleLineDiagramDataConnectionEventArg> _serializableSingleLineDiagramDataConnectionAddedHandler;
        #endregion

        #region SingleLineDiagramDataConnectionRemoved event implementation

        /// <summary>
        /// The connection-removed notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataConnectionEventArg> SingleLineDiagramDataConnectionRemoved
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataConnectionRemovedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataConnectionRemovedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataConnectionRemovedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataConnectionRemovedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataConnectionRemovedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataConnectionRemovedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataConnectionRemovedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataConnectionRemovedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataConnectionRemovedHandler = (EventHandler<SingleLineDiagramDataConnectionEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataConnectionRemovedHandler, value);
            }
        }

        protected virtual void SingleLineDiagramDataConnectionRemovedOccured(SingleLineDiagramDataConnectionEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataConnectionEventArg> eh = this._nonSerializableSingleLineDiagramDataConnectionRemovedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataConnectionEventArg> seh = this._serializableSingleLineDiagramDataConnectionRemovedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataConnectionEventArg> _nonSerializableSingleLineDiagramDataConnectionRemovedHandler;
        private EventHandler<SingleLineDiagramDataConnectionEventArg> _serializableSingleLineDiagramDataConnectionRemovedHandler;
        #endregion

        #region SingleLineDiagramDataComponentAnnotationChanged event implementation

        /// <summary>
        /// The annotation notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg> SingleLineDiagramDataComponentAnnotationChanged
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentAnnotationChangedHandler = (EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentAnnotationChangedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler = (EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler = (EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentAnnotationChangedHandler = (EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentAnnotationChangedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler = (EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler, value);
            }
        }

        protected virtual void SingleLineDiagramDataComponentAnnotationChangedOccured(SingleLineDiagramDataComponentAnnotationChangedEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg> seh = this._serializableSingleLineDiagramDataComponentAnnotationChangedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg> _nonSerializableSingleLineDiagramDataComponentAnnotationChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentAnnotationChangedEventArg> _serializableSingleLineDiagramDataComponentAnnotationChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentVisibilityChanged event implementation

        /// <summary>
        /// The visibility notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg> SingleLineDiagramDataComponentVisibilityChanged
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentVisibilityChangedHandler = (EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentVisibilityChangedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler = (EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler = (EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentVisibilityChangedHandler = (EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentVisibilityChangedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler = (EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler, value);
            }
        }

        protected virtual void SingleLineDiagramDataComponentVisibilityChangedOccured(SingleLineDiagramDataComponentVisibilityChangedEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg> seh = this._serializableSingleLineDiagramDataComponentVisibilityChangedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg> _nonSerializableSingleLineDiagramDataComponentVisibilityChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentVisibilityChangedEventArg> _serializableSingleLineDiagramDataComponentVisibilityChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentResized event implementation

        /// <summary>
        /// The resize notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponenResizedEventArg> SingleLineDiagramDataComponentResized
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentResizedHandler = (EventHandler<SingleLineDiagramDataComponenResizedEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentResizedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentResizedHandler = (EventHandler<SingleLineDiagramDataComponenResizedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentResizedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentResizedHandler = (EventHandler<SingleLineDiagramDataComponenResizedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentResizedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentResizedHandler = (EventHandler<SingleLineDiagramDataComponenResizedEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentResizedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentResizedHandler = (EventHandler<SingleLineDiagramDataComponenResizedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentResizedHandler, value);
            }
        }

        protected virtual void SingleLineDiagramDataComponentResizedOccured(SingleLineDiagramDataComponenResizedEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponenResizedEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentResizedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponenResizedEventArg> seh = this._serializableSingleLineDiagramDataComponentResizedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponenResizedEventArg> _nonSerializableSingleLineDiagramDataComponentResizedHandler;
        private EventHandler<SingleLineDiagramDataComponenResizedEventArg> _serializableSingleLineDiagramDataComponentResizedHandler;
        #endregion

        #region SingleLineDiagramDataComponentConnectionPointAdded event implementation

        /// <summary>
        /// The connection-point-added notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg> SingleLineDiagramDataComponentConnectionPointAdded
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentConnectionPointAddedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentConnectionPointAddedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentConnectionPointAddedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentConnectionPointAddedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler, value);
            }
        }

        protected virtual void SingleLineDiagramDataComponentConnectionPointAddedOccured(SingleLineDiagramDataComponentConnectionPointAddedEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg> seh = this._serializableSingleLineDiagramDataComponentConnectionPointAddedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg> _nonSerializableSingleLineDiagramDataComponentConnectionPointAddedHandler;
        private EventHandler<SingleLineDiagramDataComponentConnectionPointAddedEventArg> _serializableSingleLineDiagramDataComponentConnectionPointAddedHandler;
        #endregion

        #region SingleLineDiagramDataComponentConnectionPointRemoved event implementation

        /// <summary>
        /// The connection-point-removed notification follows the same handler split.
        /// </summary>
        public event EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg> SingleLineDiagramDataComponentConnectionPointRemoved
        {
            add
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableSingleLineDiagramDataComponentConnectionPointRemovedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg>)System.Delegate.Combine(_serializableSingleLineDiagramDataComponentConnectionPointRemovedHandler, value);
                    else
                        _nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler, value);
                }
                else
                    _nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg>)System.Delegate.Combine(_nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler, value);
            }
            remove
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(JaldeMex.CustomerSoftware.SRP.Diagram.Basics.NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableSingleLineDiagramDataComponentConnectionPointRemovedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg>)System.Delegate.Remove(_serializableSingleLineDiagramDataComponentConnectionPointRemovedHandler, value);
                else
                    _nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler = (EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg>)System.Delegate.Remove(_nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler, value);
            }
        }

        protected virtual void SingleLineDiagramDataComponentConnectionPointRemovedOccured(SingleLineDiagramDataComponentConnectionPointRemovedEventArg eventArgs)
        {
            EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg> eh = this._nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler;
            if (eh != null)
                eh(this, eventArgs);
            EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg> seh = this._serializableSingleLineDiagramDataComponentConnectionPointRemovedHandler;
            if (seh != null)
                seh(this, eventArgs);
        }

        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg> _nonSerializableSingleLineDiagramDataComponentConnectionPointRemovedHandler;
        private EventHandler<SingleLineDiagramDataComponentConnectionPointRemovedEventArg> _serializableSingleLineDiagramDataComponentConnectionPointRemovedHandler;
        #endregion

        #region SingleLineDiagramDataComponentConnectionPointMoved event implementation

        /// <summary>
        /// From here on, each event keeps two handler lists under the same rule. The list marked
        /// NonSerialized is lost on save. The other is persisted with its targets.
        /// </summary>
        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentConnectionPointMovedEventArg> _nonSerializableSingleLineDiagramDataComponentConnectionPointMovedHandler;
        private EventHandler<SingleLineDiagramDataComponentConnectionPointMovedEventArg> _serializableSingleLineDiagramDataComponentConnectionPointMovedHandler;

        #endregion

        #region SingleLineDiagramDataComponentConnectionPointChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentConnectionPointChangedEventArg> _nonSerializableSingleLineDiagramDataComponentConnectionPointChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentConnectionPointChangedEventArg> _serializableSingleLineDiagramDataComponentConnectionPointChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentVisualChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentVisualChangedEventArg> _nonSerializableSingleLineDiagramDataComponentVisualChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentVisualChangedEventArg> _serializableSingleLineDiagramDataComponentVisualChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentActionToolItemStateChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentActionToolItemStateChangedEventArg> _nonSerializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentActionToolItemStateChangedEventArg> _serializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentManualChoiceStateChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentManualChoiceStateChangedEventArg> _nonSerializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentManualChoiceStateChangedEventArg> _serializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentSelectivityStateChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentSelectivityStateChangedEventArg> _nonSerializableSingleLineDiagramDataComponentSelectivityStateChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentSelectivityStateChangedEventArg> _serializableSingleLineDiagramDataComponentSelectivityStateChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentSolutionErrorStateChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg> _nonSerializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg> _serializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler;
        #endregion

        #region SingleLineDiagramDataComponentPowerComboSymbolStateChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg> _nonSerializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler;
        private EventHandler<SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg> _serializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler;
        #endregion

        #region SingleLineDiagramDataEditModeChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataEditModeChangedEventArg> _nonSerializableSingleLineDiagramDataEditModeChangedHandler;
        private EventHandler<SingleLineDiagramDataEditModeChangedEventArg> _serializableSingleLineDiagramDataEditModeChangedHandler;
        #endregion

        #region SingleLineDiagramDataExploitationModeChanged event implementation


        [NonSerialized]
        private EventHandler<SingleLineDiagramDataExploitationModeChangedEventArg> _nonSerializableSingleLineDiagramDataExploitationModeChangedHandler;
        private EventHandler<SingleLineDiagramDataExploitationModeChangedEventArg> _serializableSingleLineDiagramDataExploitationModeChangedHandler;
        #endregion

        /// <summary>
        /// The edit mode is saved, so a reloaded diagram comes back in the mode it was saved in.
        /// </summary>
        private SingleLineDiagramDataEditModeEnumeration singleLineDiagramDataEditMode;

        /// <summary>
        /// Maps each parent identifier to the identifiers of its children. It is saved with the
        /// diagram, and its values must be non-null collections for code that enumerates them.
        /// </summary>
        private Dictionary<Guid, Collection<Guid>> parentChildrens = new Dictionary<Guid, Collection<Guid>>();

        /// <summary>
        /// oldGuid and newGuid are ordinary fields and are saved with the diagram.
        /// </summary>
        private Guid oldGuid;
        private Guid newGuid;

        /// <summary>
        /// A const is compiled into the type and is never part of the serialized state.
        /// NonSerialized has no effect on the constants below.
        /// </summary>
        [NonSerialized]
        private const double DiagramDevVersion0x1 = 0.1;
        [NonSerialized]
        private const double DiagramDevVersion0x2 = 0.2;
        [NonSerialized]
        private const double DiagramDevVersion0x3 = 0.3;

        /// <summary>
        /// The version read from the saved stream. It can be compared with the DiagramDevVersion
        /// constants to choose how older data is handled. Because it is a double, compare it
        /// against those same constants rather than against computed values.
        /// </summary>
        private double diagramLoadedVersion;
    }
}
