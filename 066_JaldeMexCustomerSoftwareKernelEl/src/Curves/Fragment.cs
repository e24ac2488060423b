using System;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Defines a Fragment.
    /// A fragment is defined by a FragmentModule, which describes the geometrical representation of the fragment.
    /// A fragment is controlled by parameters, such as I or T. The parameters are owned by the fragment then they are passed
    /// to the fragment modules in order to define the equation plotting the fragment.
    /// </summary>
    [Serializable]
    public abstract class Fragment : IFragment
    {
        #region Internal Enumerations
        /// <summary>
        /// Names the Temporization property so it can be referred to without a string literal.
        /// </summary>
        internal enum TemporizationReference
        {
            Temporization,
        }
        /// <summary>
        /// Names the threshold-like properties a parameter can drive.
        /// </summary>
        internal enum ThresholdReference
        {
            Threshold,
            VerticalAsymptote,
            LowVerticalAsymptote,
        }
        #endregion Internal Enumerations

        // the change event is never raised in serialized mode
        // since this event can never be serializable we put it in the non serializable event part
        [NonSerialized]
        private EventHandler<EventArgs> _nonSerializableChangedHandler;

        // In unserialized mode this event is just deferred to the other
        private EventHandler<EventArgs> _serializableChangedHandler;

        private bool canBeInhibitedValue;
        private bool isInhibitedValue;
        private string labelValue;
        private ParameterCollection parameterCollectionItem;
        private double temporizationValue;
        private string thresholdLabelValue;
        private double thresholdValue;
        private FragmentTypeEnum typeItem;
        private bool warnOnChangedValue;

        /// <summary>
        /// Occurs when this instance is changed.
        /// </summary>
        public event EventHandler<EventArgs> Changed
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Handlers on serializable types, or static handlers, go into the serialized field
                // unless they carry NotSerializedHandler. All others go into the field marked
                // NonSerialized, so serialization does not fail on a non-serializable target.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    // check if there is the NotSerializedHandler attribute on the metod
                    object[] attributes = value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false);
                    if (attributes.Length == 0)
                    {
                        _serializableChangedHandler += value;
                    }
                    else
                    {
                        _nonSerializableChangedHandler += value;
                    }
                }
                else
                {
                    _nonSerializableChangedHandler += value;
                }
            }
            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Removal applies the same rule as add, so the handler is looked for in the field
                // it was stored in.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableChangedHandler -= value;
                }
                else
                {
                    _nonSerializableChangedHandler -= value;
                }
            }
        }

        /// <summary>
        /// Called when a equipment is changed.
        /// </summary>
        /// <param name="eventArgs">event args info.</param>
        protected virtual void ChangedOccured(EventArgs eventArgs)
        {
            // Each handler is copied to a local first, so a concurrent unsubscribe cannot null it
            // between the check and the call. Serialized handlers always run before the others.
            EventHandler<EventArgs> serializableHandler = _serializableChangedHandler;
            if (serializableHandler != null)
            {
                serializableHandler(this, eventArgs);
            }
            EventHandler<EventArgs> nonSerializableChangedHandler = _nonSerializableChangedHandler;
            if (nonSerializableChangedHandler != null)
            {
                nonSerializableChangedHandler(this, eventArgs);
            }
        }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Fragment"/> class.
        /// </summary>
        protected Fragment()
        {
            // The collection always exists, so ParameterCollection never returns null.
            this.parameterCollectionItem = new ParameterCollection();

            // Events are on by default; callers turn them off to batch several changes.
            this.warnOnChangedValue = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fragment"/> class.
        /// </summary>
        /// <param name="label">The fragment label.</param>
        protected Fragment(string label)
            : this()
        {
            this.labelValue = label;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get
            {
                return this.labelValue;
            }
            set
            {
                this.labelValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the threshold label.
        /// </summary>
        /// <value>The threshold label.</value>
        public string ThresholdLabel
        {
            get
            {
                return this.thresholdLabelValue;
            }
            set
            {
                this.thresholdLabelValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can be inhibited.
        /// </summary>
        public bool CanBeInhibited
        {
            get
            {
                return this.canBeInhibitedValue;
            }
            set
            {
                this.canBeInhibitedValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inhibited.
        /// </summary>
        public bool IsInhibited
        {
            get
            {
                return this.isInhibitedValue;
            }
            set
            {
                if (this.isInhibitedValue != value)
                {
                    this.isInhibitedValue = value;
                    // Only inhibiting, not releasing, resets K to its last value, and only when
                    // the fragment has a K parameter. OnChanged fires in both directions.
                    if (this.isInhibitedValue)
                    {
                        Parameter param = ParameterCollection[ParameterSymbol.K];
                        if (param != null)
                        {
                            param.Value = param.LastValue;
                        }
                    }
                    this.OnChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the temporization.
        /// </summary>
        /// <value>The temporization.</value>
        public double Temporization
        {
            get
            {
                return this.temporizationValue;
            }
            set
            {
                this.temporizationValue = value;
                // Every assignment raises Changed, even if the value is the same. Callers rely on
                // this to force a refresh.
                this.OnChanged();
            }
        }

        /// <summary>
        /// Gets or sets the threshold.
        /// </summary>
        /// <value>The threshold.</value>
        public double Threshold
        {
            get
            {
                return this.thresholdValue;
            }
            set
            {
                this.thresholdValue = value;
                this.OnChanged();
            }
        }

        /// <summary>
        /// Gets the parameter collection.
        /// </summary>
        /// <value>The parameter collection.</value>
        public ParameterCollection ParameterCollection
        {
            get
            {
                return this.parameterCollectionItem;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to warn on changed.
        /// </summary>
        /// <value><c>true</c> if [warn on changed]; otherwise, <c>false</c>.</value>
        public bool WarnOnChanged
        {
            get
            {
                return this.warnOnChangedValue;
            }
            set
            {
                this.warnOnChangedValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public FragmentTypeEnum Type
        {
            get
            {
                return this.typeItem;
            }
            set
            {
                this.typeItem = value;
            }
        }

        public abstract double VerticalAsymptote
        {
            get;
            set;
        }

        public abstract double LowVerticalAsymptote
        {
            get;
            set;
        }

        public abstract double HighVerticalAsymptote
        {
            get;
            set;
        }

        public abstract double LowHorizontalAsymptote
        {
            get;
            set;
        }

        public abstract double HighHorizontalAsymptote
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// Calculates X of most vertical part.
        /// </summary>
        /// <returns>a double.</returns>
        public abstract double CalculateXOfMostVerticalPart();

        #region Protected Methods

        /// <summary>
        /// Called when [changed].
        /// </summary>
        protected void OnChanged()
        {
            // With WarnOnChanged false, changes are dropped, not queued; the caller has to trigger
            // a change afterwards itself.
            if (this.warnOnChangedValue)
            {
                this.ChangedOccured(EventArgs.Empty);
            }
        }
        #endregion Protected Methods

        #region Internal Methods
        /// <summary>
        /// Gets the time delay from x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns>a double.</returns>
        internal abstract double GetTimeDelay(double x);

        /// <summary>
        /// Gets the low time delay from x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns>a double.</returns>
        internal abstract double GetLowTimeDelay(double x);

        /// <summary>
        /// Gets the high time delay from x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns>a double.</returns>
        internal abstract double GetHighTimeDelay(double x);
        #endregion Internal Methods
    }
}
