namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    
    public partial class SingleLineDiagramData
    {
        public event EventHandler<SingleLineDiagramDataComponentVisualChangedEventArg> SingleLineDiagramDataComponentVisualChanged
        {
            add
            {
                // A null handler throws ArgumentNullException, both on add and on remove.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                // A handler goes into the serializable list only when its declaring type is marked
                // serializable or its method is static, and the method does not carry
                // NotSerializedHandlerAttribute. All other handlers go into the non-serializable
                // list.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    // The attribute lets a handler on a serializable type opt out of the
                    // serializable list. Inherited attributes are not considered, because the
                    // lookup passes false.
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentVisualChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentVisualChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                // The same test as in add picks the list the handler was placed in.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentVisualChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentVisualChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component changed occurred.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentVisualChangedOccured(SingleLineDiagramDataComponentVisualChangedEventArg eventArgs)
        { 
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot leave a null to invoke. Non-serializable handlers always run
            // before serializable ones.
            EventHandler<SingleLineDiagramDataComponentVisualChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentVisualChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentVisualChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentVisualChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataComponentConnectionPointMovedEventArg> SingleLineDiagramDataComponentConnectionPointMoved
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentConnectionPointMovedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentConnectionPointMovedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentConnectionPointMovedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentConnectionPointMovedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component connection point moved occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentConnectionPointMovedOccured(SingleLineDiagramDataComponentConnectionPointMovedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataComponentConnectionPointMovedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentConnectionPointMovedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentConnectionPointMovedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentConnectionPointMovedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataComponentConnectionPointChangedEventArg> SingleLineDiagramDataComponentConnectionPointChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentConnectionPointChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentConnectionPointChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentConnectionPointChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentConnectionPointChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component connection point changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentConnectionPointChangedOccured(SingleLineDiagramDataComponentConnectionPointChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataComponentConnectionPointChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentConnectionPointChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentConnectionPointChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentConnectionPointChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataComponentActionToolItemStateChangedEventArg> SingleLineDiagramDataComponentActionToolItemStateChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component action tool item state changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentActionToolItemStateChangedOccured(SingleLineDiagramDataComponentActionToolItemStateChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataComponentActionToolItemStateChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentActionToolItemStateChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentActionToolItemStateChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataComponentManualChoiceStateChangedEventArg> SingleLineDiagramDataComponentManualChoiceStateChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component manual choice state changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentManualChoiceStateChangedOccured(SingleLineDiagramDataComponentManualChoiceStateChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataComponentManualChoiceStateChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentManualChoiceStateChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentManualChoiceStateChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataComponentSelectivityStateChangedEventArg> SingleLineDiagramDataComponentSelectivityStateChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentSelectivityStateChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentSelectivityStateChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentSelectivityStateChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentSelectivityStateChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component selectivity state changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentSelectivityStateChangedOccured(SingleLineDiagramDataComponentSelectivityStateChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataComponentSelectivityStateChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentSelectivityStateChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentSelectivityStateChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentSelectivityStateChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg> SingleLineDiagramDataComponentSolutionErrorStateChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component solution error state changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentSolutionErrorStateChangedOccured(SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentSolutionErrorStateChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg> SingleLineDiagramDataComponentPowerComboSymbolStateChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data component power combo symbol state changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataComponentPowerComboSymbolStateChangedOccured(SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataComponentPowerComboSymbolStateChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataEditModeChangedEventArg> SingleLineDiagramDataEditModeChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataEditModeChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataEditModeChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataEditModeChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataEditModeChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data edit mode changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataEditModeChangedOccured(SingleLineDiagramDataEditModeChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataEditModeChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataEditModeChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataEditModeChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataEditModeChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }

        public event EventHandler<SingleLineDiagramDataExploitationModeChangedEventArg> SingleLineDiagramDataExploitationModeChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableSingleLineDiagramDataExploitationModeChangedHandler += value;
                        return;
                    }
                }

                _nonSerializableSingleLineDiagramDataExploitationModeChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableSingleLineDiagramDataExploitationModeChangedHandler -= value;
                    return;
                }

                _nonSerializableSingleLineDiagramDataExploitationModeChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Occurs when single line diagram data exploitation mode changed occured.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        protected virtual void SingleLineDiagramDataExploitationModeChangedOccured(SingleLineDiagramDataExploitationModeChangedEventArg eventArgs)
        { 
            EventHandler<SingleLineDiagramDataExploitationModeChangedEventArg> tmpNonSerializableEvent = _nonSerializableSingleLineDiagramDataExploitationModeChangedHandler; 
            if (tmpNonSerializableEvent != null) 
            { 
                tmpNonSerializableEvent(this, eventArgs); 
            } 
 
            EventHandler<SingleLineDiagramDataExploitationModeChangedEventArg> tmpSerializableEvent = _serializableSingleLineDiagramDataExploitationModeChangedHandler; 
            if (tmpSerializableEvent != null) 
            { 
                tmpSerializableEvent(this, eventArgs); 
            }
        }
        
        /// <summary>
        /// The display mode.
        /// </summary> 
        private BusinessAnnotationDisplayMode displayMode = BusinessAnnotationDisplayMode.Design;
        
        /// <summary>
        /// Initializes a new instance of the SingleLineDiagramData class.
        /// </summary>
        public SingleLineDiagramData()
        {
            // A new diagram starts at the current format version, so data created in memory is
            // treated as the latest layout.
            this.diagramLoadedVersion = SingleLineDiagramData.DiagramDevVersion0x3;
            
            // Due to .net specificity (standard dictionary is not serializable, Dictionary is in mscorlib, which is part of the .net framework...), 
            // we must manually instanciate the dictionaries composed of Business object
            this.businessComplexeComponents = new GuidDictionary<BusinessComponent>();
            // Every business dictionary starts empty and never null, so loops over their Values
            // run zero times on a new diagram.
            this.businessComponents = new GuidDictionary<BusinessComponent>();
            this.businessSwitchBoards = new GuidDictionary<BusinessComponent>();
            this.businessConnections = new GuidDictionary<BusinessConnection>();
            this.businessLinks = new GuidDictionary<BusinessLink>();
            // The model center and origin start at (0, 0). The default size is 600 wide by 800
            // high.
            this.modelCenter = new Point(0, 0);
            this.origin = new Point(0, 0);
            this.size = new Size(600, 800);
        }

        /// <summary>
        /// Gets and sets the ValueVisiblilityConverter.
        /// </summary>
        public ValueVisiblilityConverter VisiblilityConverter
        {
            get
            {
                return this.visiblilityConverter;
            }

            set
            {
                this.visiblilityConverter = value;
            }
        }
        
        /// <summary>
        /// Gets and sets the IsApplicableVisiblilityConverter.
        /// </summary>
        public ValueVisiblilityConverter IsApplicableVisiblilityConverter
        {
            get
            {
                return this.isApplicableVisiblilityConverter;
            }

            set
            {
                this.isApplicableVisiblilityConverter = value;
            }
        }
        
        /// <summary>
        /// Gets and sets the displayMode.
        /// </summary> 
        public BusinessAnnotationDisplayMode DisplayMode
        {
            get
            {
                return this.displayMode;
            }

            set
            {
                // The annotations are refreshed only when the mode really changes, so setting the
                // same value costs nothing.
                if (this.displayMode != value)
                {
                    this.displayMode = value;
                    // The field is assigned before UpdateDisplayMode runs, because that method
                    // copies this.displayMode into each annotation.
                    this.UpdateDisplayMode();
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the single line diagram data edit mode.
        /// </summary>                                    
        public SingleLineDiagramDataEditModeEnumeration SingleLineDiagramDataEditMode
        {
            get { return this.singleLineDiagramDataEditMode; }

            set 
            {
                // Setting the same edit mode again raises no event.
                if (this.singleLineDiagramDataEditMode != value)
                {
                    // The old value is kept so the event carries both the new mode and the
                    // previous one.
                    SingleLineDiagramDataEditModeEnumeration oldValue = this.singleLineDiagramDataEditMode;
                    this.singleLineDiagramDataEditMode = value;
                    this.SingleLineDiagramDataEditModeChangedOccured(new SingleLineDiagramDataEditModeChangedEventArg(this.singleLineDiagramDataEditMode, oldValue)); 
                }
            }
        }

        /// <summary>
        /// Gets or sets AutomaticGeneration.
        /// </summary>
        public static bool AutomaticGeneration
        {
            get
            {
                // These flags are static, so every diagram instance in the process reads and
                // writes the same value.
                return SingleLineDiagramData.automaticGeneration;
            }

            set
            {
                SingleLineDiagramData.automaticGeneration = value;
            }
        }
        
        /// <summary>
        /// Gets or sets SwitchingComponentState.
        /// </summary>
        public static bool SwitchingComponentState
        {
            get
            {
                return SingleLineDiagramData.switchingComponentState;
            }

            set
            {
                SingleLineDiagramData.switchingComponentState = value;
            }
        }

        /// <summary>
        /// Gets or sets SwitchingFunctionalBlockState.
        /// </summary>
        public static bool SwitchingFunctionalBlockState
        {
            get
            {
                return SingleLineDiagramData.switchingFunctionalBlockState;
            }

            set
            {
                SingleLineDiagramData.switchingFunctionalBlockState = value;
            }
        }

        /// <summary>
        /// Gets or sets PastingComponentState.
        /// </summary>
        public static bool PastingComponentState
        {
            get
            {
                return SingleLineDiagramData.pastingComponentState;
            }

            set
            {
                SingleLineDiagramData.pastingComponentState = value;
            }
        }

        /// <summary>
        /// Gets or sets the current exploitation mode.
        /// </summary>
        /// <value>The current exploitation mode.</value>
        public Guid CurrentExploitationMode
        {
            get
            {
                return this.currentExploitationModeIdentifier;
            }
            
            set 
            {
                if (value != this.currentExploitationModeIdentifier)
                {
                    // The setter calls the update only when the identifier really differs. Calling
                    // UpdateCurrentExploitationMode directly always refreshes every component and
                    // raises the event, even when the same identifier is passed again.
                    this.UpdateCurrentExploitationMode(value); 
                }
            }
        }

        /// <summary>
        /// Updates the current exploitation mode.
        /// </summary>
        /// <param name="exploitationModeIdentifier">The exploitation mode identifier.</param>
        public void UpdateCurrentExploitationMode(Guid exploitationModeIdentifier)
        {
            // The event argument is built before the field is overwritten, because this is the
            // only point where the previous identifier can still be read as the old value.
            SingleLineDiagramDataExploitationModeChangedEventArg eventArg = new SingleLineDiagramDataExploitationModeChangedEventArg(exploitationModeIdentifier, this.currentExploitationModeIdentifier);
            this.currentExploitationModeIdentifier = exploitationModeIdentifier;
            // Components are refreshed before the exploitation mode event is raised, so handlers
            // of that event already see every component's power, switch, selectivity and
            // annotation state for the new mode.
            this.updateComponentAfterCurrentExploitationModeChanged(); 
            this.SingleLineDiagramDataExploitationModeChangedOccured(eventArg);
        }
        
        /// <summary>
        /// Updates all component after current exploitation mode changed.
        /// </summary>
        private void updateComponentAfterCurrentExploitationModeChanged()
        {
            // Only the components in businessComponents are visited. Clones are reached through
            // their linked component inside updateSingleComponentVisualAspects.
            foreach (BusinessComponent businessComponent in this.businessComponents.Values)
            {
                updateSingleComponentVisualAspects(businessComponent);
            }
        }

        /// <summary>
        /// Updates all component related to the functional block.
        /// </summary>
        /// <param name="functionalBlock">the functional block
        /// .</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "No breaking changes")]
        public void UpdateFunctionalBlockVisualAspects(FunctionalBlock functionalBlock)
        {
            foreach (ElectricalNetworkComponent electricalComponent in functionalBlock.ElectricalComponents.Values)
            {
                // Electrical components with no business component in this diagram are skipped, so
                // a block drawn only in part updates what is drawn.
                if (this.businessComponents.ContainsKey(electricalComponent.ElectricalComponent.Id))
                {
                    this.updateSingleComponentVisualAspects(this.businessComponents[electricalComponent.ElectricalComponent.Id]);
                }
            }
        }
        
        /// <summary>
        /// Update visual aspects of a single componnet.
        /// </summary>
        /// <param name="bc">The Business Component</param>
        private void updateSingleComponentVisualAspects(BusinessComponent bc)
        {
            // Update dependencies
            ElectricalNetworkComponent ennc  = ElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(bc.BusinessIdentifier);
            // A business component with no matching electrical network component is left
            // untouched, and no notice is raised for it.
            if (ennc != null)
            {
                // The lookup uses the current exploitation mode identifier, so the field must
                // already hold the new value before this method runs.
                ExploitationElectricalNetworkComponent een = ennc.ExploitationElectricalComponentDictionary[this.currentExploitationModeIdentifier];

                // Update ComponentVisual PowerDemand dependency
                bc.AddOrReplaceVisualDependency(een.IsPowerDemand);
                // The notice is raised right after the dependency is replaced, so listeners read
                // the updated power demand flag.
                this.signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(bc, een.IsPowerDemand));

                // A component linked to a fake has a clone, and the clone gets the same power
                // demand dependency and its own notice so both drawings stay in step. The clone is
                // looked up by the linked identifier.
                if (bc.IsLinkedToFake)
                {
                    BusinessComponent clonedBc = this.ClonedBusinessComponents[bc.LinkedBusinessComponentIdentifier];
                    clonedBc.AddOrReplaceVisualDependency(een.IsPowerDemand);
                    this.signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(clonedBc, een.IsPowerDemand));
                }

                // Update Bc action tool item state only for switch 
                // Update solution error sign only for switch 
                if (een is IExploitationModeSwitch)
                {
                    IExploitationModeSwitch switchElectricalData = (IExploitationModeSwitch)een;

                    // The action tool item follows the switch's closed state in the current
                    // exploitation mode.
                    bc.AddOrReplaceVisualActionToolItemStateDependency(switchElectricalData.IsClosed);
                    this.signalComponentActionToolItemStateChanged(this, new ComponentActionToolItemStateChangedEventArg(bc, switchElectricalData.IsClosed));

                    // With no displayed result there is no selectivity to show, and the
                    // notification item state keeps its last value.
                    if (ennc.DisplayedResult != null)
                    {
                        IIsSelective exploitationDisplayResult = ennc.DisplayedResult.GetExploitationModeDisplayResult(this.currentExploitationModeIdentifier) as IIsSelective;

                        // A display result for this mode that is not IIsSelective leaves the
                        // notification item unchanged.
                        if (exploitationDisplayResult != null)
                        {
                            // The notification item state follows the selectivity result for the
                            // current exploitation mode.
                            bc.AddOrReplaceVisualNotificationItemStateDependency(exploitationDisplayResult.IsSelectif);
                            this.signalComponentNotificationItemStateChanged(this, new ComponentNotificationItemStateChangedEventArg(bc, exploitationDisplayResult.IsSelectif));
                        }
                    }
                }
                
                foreach (Annotation annotation in bc.ComponentAnnotation.ExploitationModeLinkedAnnotation)
                {
                    // Null entries in the linked annotation list are skipped without raising any
                    // notice.
                    if (annotation != null)
                    {
                        // First, we retrieve all the properties of the exploitation components
                        PropertyInfo[] properties = ennc.ExploitationElectricalComponentDictionary[this.currentExploitationModeIdentifier].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

                        // Then, we create a dictionnary of those properties to acces them faster (with the value of their KeyName as the key of the dictionnary)
                        Dictionary<string, ElectricalProperty> propertiesName = new Dictionary<string, ElectricalProperty>();
                        foreach (PropertyInfo property in properties)
                        {
                            // Public instance properties that are not ElectricalProperty values,
                            // or that hold null, come back as null from the cast and are left out
                            // of the lookup.
                            ElectricalProperty electricalProperty = property.GetValue(ennc.ExploitationElectricalComponentDictionary[this.currentExploitationModeIdentifier], null) as ElectricalProperty;
                            
                            if (electricalProperty != null)
                            {
                                // Add throws ArgumentException if two public properties return
                                // electrical properties with the same Key, so each exploitation
                                // component type must expose unique keys.
                                propertiesName.Add(electricalProperty.Key, electricalProperty);
                            }
                        }

                        // Then, we retrieve the exploitation properties from the previously built dictionnary of properties of the exploitation components
                        ElectricalProperty[] newProperties = new ElectricalProperty[annotation.ElectricalProperties.Count];
                        int i = 0;
                        foreach (ElectricalProperty property in annotation.ElectricalProperties)
                        {
                            // The indexer throws KeyNotFoundException when an annotation holds a
                            // property whose Key the current exploitation component does not
                            // expose. The array keeps the annotation's own order, so position i of
                            // the new array matches position i of the old list.
                            newProperties[i++] = propertiesName[property.Key];
                        }

                        // Finally, we use the properties to update the annotation
                        annotation.ReplaceElectricalProperties(newProperties);

                        // The value notice is raised once per annotation, after its properties
                        // have been replaced, so handlers read the values for the new mode.
                        this.SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(annotation, ComponentAnnotationChangedType.ValueChanged));

                        // A visibility notice is raised only when the annotation has a converter.
                        // Without one there is nothing whose result could change with the new
                        // values.
                        if (annotation.VisiblilityConverter != null)
                        {
                            this.SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(annotation, ComponentAnnotationChangedType.VisibilityChanged));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the display mode of all cloned BusinessComplexeComponents and of their BusinessComponents.
        /// </summary>
        public void UpdateDisplayMode()
        {
            // Only cloned complex components are visited. Inside each one, the cloned business
            // components are updated before the complex component's own annotation.
            foreach (BusinessComplexeComponent businessComplexeComponent in this.ClonedBusinessComplexeComponents.Values)
            {
                foreach (BusinessComponent businessComponent in businessComplexeComponent.ClonedBusinessComponents.Values)
                {
                    // Components without an annotation are skipped, because they have nothing to
                    // display.
                    if (businessComponent.ComponentAnnotation != null)
                    {
                        businessComponent.ComponentAnnotation.DisplayMode = this.displayMode;
                    }
                }

                if (businessComplexeComponent.ComponentAnnotation != null)
                {
                    businessComplexeComponent.ComponentAnnotation.DisplayMode = this.displayMode;
                }
            }
        }
    }
}
