using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

    /// <summary>
    /// Represents a Rcd curve, which is a sensitivity function of time plus other parameters
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Because of serialization.")]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Scope = "type", Target = "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves.RcdCurve", Justification = "Whatever the parameters passed to the constructor, resourceDictionary is always used and rcdFunctionSetting always throws an exception.")]
    public class RcdCurve
    {
        #region Attributes
        /// <summary>
        /// Handlers on types that cannot be serialized are kept out of serialization and are lost
        /// after a round trip.
        /// </summary>
        [NonSerialized]
        private EventHandler<EventArgs> _nonSerializableChangedHandler;

        private EventHandler<EventArgs> _serializableChangedHandler;

        /// <summary>
        /// Attribute handling the rcd function to display
        /// </summary>
        private RcdFunctionSetting rcdFunctionSetting;
        /// <summary>
        /// Attribute handling the function sensitivity
        /// </summary>
        private Double sensitivity;
        
        /// <summary>
        /// Current break time settings.
        /// </summary>
        private Double breakTime;
        
        /// <summary>
        /// Attribute handling the function tempo
        /// </summary>
        private Double tempo;
        
        #endregion

        #region Events

        /// <summary>
        /// Called when the curve has been changed.
        /// </summary>
        public event EventHandler<EventArgs> Changed
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Serializable or static handlers are serialized, unless they carry
                // NotSerializedHandlerAttribute.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        this._serializableChangedHandler += value;
                        return;
                    }
                }

                this._nonSerializableChangedHandler += value;
            }

            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Removal follows the same rule as addition, so each handler is removed
                // from the list it was added to.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    this._serializableChangedHandler -= value;
                }
                else
                {
                    this._nonSerializableChangedHandler -= value;
                }
            }
        }

        #endregion


        #region Constructors
        /// <summary>
        /// Constructor of an RcdCurve object.
        /// </summary>
        /// <param name="owner">Curve owner.</param>
        public RcdCurve(IHasRcdCurves owner)
        {
            rcdFunctionSetting = new RcdFunctionSetting(owner);
            sensitivity = 0.0;
            breakTime = 0.0;
            tempo = 0.0;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Rcd function of the curve.
        /// </summary>
        public RcdFunctionSetting RcdFunctionSetting
        {
            get
            {
                return this.rcdFunctionSetting;
            }
        }

        /// <summary>
        /// Returns / sets the sensitivity of the curve
        /// </summary>
        public Double Sensitivity
        {
            get
            {
                return this.sensitivity;
            }
            set
            {
                // Exact comparison; setting an equal value raises no event.
                if (this.sensitivity != value)
                {
                    this.sensitivity = value;
                    // Non-serialized handlers run before serialized ones.
                    if (this._nonSerializableChangedHandler != null)
                    {
                        this._nonSerializableChangedHandler(this, new EventArgs());
                    }
                    if (this._serializableChangedHandler != null)
                    {
                        this._serializableChangedHandler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the break time of the Rcd curve.
        /// </summary>
        public Double BreakTime
        {
            get
            {
                return this.breakTime;
            }
            set
            {
                if (this.breakTime != value)
                {
                    this.breakTime = value;
                    if (this._nonSerializableChangedHandler != null)
                    {
                        this._nonSerializableChangedHandler(this, new EventArgs());
                    }

                    if (this._serializableChangedHandler != null)
                    {
                        this._serializableChangedHandler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Returns/sets the tempo of the curve
        /// </summary>
        public Double Tempo
        {
            get
            {
                return this.tempo;
            }
            set
            {
                if (this.tempo != value)
                {
                    this.tempo = value;
                    if (this._nonSerializableChangedHandler != null)
                    {
                        this._nonSerializableChangedHandler(this, new EventArgs());
                    }
                    if (this._serializableChangedHandler != null)
                    {
                        this._serializableChangedHandler(this, new EventArgs());
                    }
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Reset parameters values from their initial values
        /// </summary>
        public void ResetParameters()
        {
            // Runs in the order sensitivity, tempo, break time; each change may raise Changed
            // separately.
            this.UpdateSensitivityParameter(this.RcdFunctionSetting.SensitivitySettings.SensitivityInitialValue);
            this.UpdateTempoParameter(this.RcdFunctionSetting.TempoSettings.TempoInitialValue);
            this.UpdateBreakTimeParameter(this.RcdFunctionSetting.TempoSettings.BreakTimeInitialValue);
        }

        /// <summary>
        /// Update the sensitivity parameter
        /// </summary>
        /// <param name="sensitivity">Sensitivity value</param>
        public void UpdateSensitivityParameter(double sensitivity)
        {
            // NaN means "no setting" and leaves the current value in place.
            if (!Double.IsNaN(sensitivity))
                this.Sensitivity = sensitivity;
        }

        /// <summary>
        /// Update the tempo parameter
        /// </summary>
        /// <param name="tempo">Tempo value</param>
        public void UpdateTempoParameter(double tempo)
        {
            if (!Double.IsNaN(tempo))
                this.Tempo = tempo;
        }

        /// <summary>
        /// Update the break time parameter
        /// </summary>
        /// <param name="breakTime">Break time value</param>
        public void UpdateBreakTimeParameter(double breakTime)
        {
            if (!Double.IsNaN(breakTime))
                this.BreakTime = breakTime;
        }
        #endregion
    }
}
