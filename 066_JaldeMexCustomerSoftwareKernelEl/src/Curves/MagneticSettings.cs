using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Magnetic curve settings.
    /// </summary>
    [Serializable]
    public class MagneticSettings : CurveSettings, IDeserializationCallback
    {
        /// <summary>
        /// Instance of I2TElectricalProperty
        /// </summary>
        BooleanElectricalProperty i2TProperty;

        /// <summary>
        /// Initial I2T property value
        /// </summary>
        bool i2TPropertyInitialValue;

        /// <summary>
        /// Instance of IntensityThresholdElectricalProperty
        /// </summary>
        DoubleCollectionElectricalProperty iShortThresholdProperty;

        /// <summary>
        /// Initial IntensityThreshold property value
        /// </summary>
        ParameterValueEntry iShortThresholdPropertyInitialValue;

        /// <summary>
        /// Instance of TimeDelayElectricalProperty
        /// </summary>
        DoubleCollectionElectricalProperty tShortDelayProperty;

        /// <summary>
        /// Initial TimeDelay property value
        /// </summary>
        ParameterValueEntry tShortDelayPropertyInitialValue;

        /// <summary>
        /// Dictionnary containing for each value of the intensity threshold the associated parameter value
        /// </summary>
        Dictionary<double, ParameterValueEntry> iShortThresholdPropertyParameterValues;

        /// <summary>
        /// Dictionnary containing for each value of the time delay the associated parameter value
        /// </summary>
        Dictionary<double, ParameterValueEntry> tShortDelayPropertyParameterValues;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ownerCurve">Owner curve</param>
        public MagneticSettings(IHasCurves ownerCurve) : base(ownerCurve)
        {
            // Both lookup tables exist before BuildProperties runs, so the update and lookup
            // methods never see a null dictionary on a freshly built instance.
            this.iShortThresholdPropertyParameterValues = new Dictionary<double, ParameterValueEntry>();
            this.tShortDelayPropertyParameterValues = new Dictionary<double, ParameterValueEntry>();
            BuildProperties();
        }

        /// <summary>
        /// Building of all properties
        /// </summary>
        void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            // All three properties start not applicable; only the update methods switch them on
            // when the caller supplies a non-empty list of values.
            this.i2TProperty = new BooleanElectricalProperty(resources, "MAS.MAS.ATT.I2T", this.GetType(), this, "I2T");
            this.i2TProperty.IsApplicable = false;

            this.iShortThresholdProperty = new DoubleCollectionElectricalProperty(resources, "MAS.MAS.ATT.IShortThreshold", this.GetType(), this, "IShortThreshold");
            this.iShortThresholdProperty.IsApplicable = false;
            
            this.tShortDelayProperty = new DoubleCollectionElectricalProperty(resources, "MAS.MAS.ATT.TShortDelay", this.GetType(), this, "TShortDelay");
            this.tShortDelayProperty.IsApplicable = false;
        }

        /// <summary>
        /// Property : I2T
        /// </summary>
        public BooleanElectricalProperty I2T
        {
            get
            {
                return this.i2TProperty;
            }
        }

        /// <summary>
        /// Property : IshortThreshold
        /// </summary>
        public DoubleCollectionElectricalProperty IShortThreshold
        {
            get
            {
                return this.iShortThresholdProperty;
            }
        }

        /// <summary>
        /// Property : TShortDelay
        /// </summary>
        public DoubleCollectionElectricalProperty TShortDelay
        {
            get
            {
                return this.tShortDelayProperty;
            }
        }

        /// <summary>
        /// Physical parameter list associated with the corresponding IShortThreshold property value
        /// </summary>
        public Dictionary<double, ParameterValueEntry> IShortThresholdPropertyParameterValues
        {
            get { return this.iShortThresholdPropertyParameterValues; }  
        }

        /// <summary>
        /// Physical parameter list associated with the corresponding TShortDelay property value
        /// </summary>
        public Dictionary<double, ParameterValueEntry> TShortDelayPropertyParameterValues
        {
            get { return this.tShortDelayPropertyParameterValues; }
        }

        /// <summary>
        /// Initial IShortThreshold property value.
        /// </summary>
        public ParameterValueEntry IShortThresholdInitialValue
        {
            get { return this.iShortThresholdPropertyInitialValue; }
            set { this.iShortThresholdPropertyInitialValue = value; }
        }

        /// <summary>
        /// Initial TShortDelay property value.
        /// </summary>
        public ParameterValueEntry TShortDelayInitialValue
        {
            get { return this.tShortDelayPropertyInitialValue; }
            set { this.tShortDelayPropertyInitialValue = value; }
        }

        /// <summary>
        /// Initial I2T property value.
        /// </summary>
        public bool I2TInitialValue
        {
            get { return i2TPropertyInitialValue; }
            set { i2TPropertyInitialValue = value; }
        }

        /// <summary>
        /// Method to call when updating settings of the short time protection.
        /// </summary>
        /// <param name="shortThresholdPropertyParameterValues">Dictionnary associating a threshold value with the associated parameter value</param>
        /// <param name="currentValue">Current value of threshold before the update</param>
        internal void UpdateIShortThreshold(SortedList<double, ParameterValueEntry> shortThresholdPropertyParameterValues, double currentValue)
        {
            // The table is emptied before the null check, so a null argument leaves no stale
            // entries from a previous device behind.
            IShortThresholdPropertyParameterValues.Clear();

            // Null means the short-time threshold does not exist for this device: the property is
            // hidden and its authorized values are left as they were.
            if (shortThresholdPropertyParameterValues == null)
            {
                this.iShortThresholdProperty.IsApplicable = false;
                return;
            }
            
            // An empty list is accepted but makes the property not applicable, while the table
            // stays empty.
            this.iShortThresholdProperty.IsApplicable = shortThresholdPropertyParameterValues.Count > 0;

            // The keys arrive sorted from the SortedList, so the authorized values are passed on
            // in ascending order.
            foreach (var shortThresholdPropertyParameterValue in shortThresholdPropertyParameterValues)
            {
                IShortThresholdPropertyParameterValues.Add(shortThresholdPropertyParameterValue.Key, shortThresholdPropertyParameterValue.Value);
            }

            // The previous value is handed over so the property can decide whether to keep it
            // among the new authorized values.
            this.iShortThresholdProperty.UpdateAuthorizedValues(new List<double>(IShortThresholdPropertyParameterValues.Keys), currentValue);
        }

        /// <summary>
        /// Method to call when updating settings of the short delay protection.
        /// </summary>
        /// <param name="shortDelayPropertyParameterValues">Dictionnary associating a threshold value with the associated parameter value</param>
        /// <param name="currentValue">Current value of delay before the update</param>
        internal void UpdateTShortDelay(SortedList<double, ParameterValueEntry> shortDelayPropertyParameterValues, double currentValue)
        {
            // The same clear-then-fill rule as for the threshold: a null or empty list hides the
            // delay and empties its table.
            TShortDelayPropertyParameterValues.Clear();

            if (shortDelayPropertyParameterValues == null)
            {
                this.tShortDelayProperty.IsApplicable = false;
                return;
            }

            this.tShortDelayProperty.IsApplicable = shortDelayPropertyParameterValues.Count > 0;

            foreach (var shortDelayPropertyParameterValue in shortDelayPropertyParameterValues)
            {
                TShortDelayPropertyParameterValues.Add(shortDelayPropertyParameterValue.Key, shortDelayPropertyParameterValue.Value);
            }
            
            this.tShortDelayProperty.UpdateAuthorizedValues(new List<double>(TShortDelayPropertyParameterValues.Keys), currentValue);
        }

        /// <summary>
        /// Get the threshold current parameter value according to its current value.
        /// </summary>
        /// <returns>
        /// If threshold value is found, the parameter value otherwise null.
        /// </returns>
        internal ParameterValueEntry GetIShortThresholdParameterValueEntryFromValue()
        {
            // The lookup is an exact double match on the current value, so a value that is not a
            // key exactly, for example after rounding, yields null.
            if (IShortThresholdPropertyParameterValues != null && IShortThresholdPropertyParameterValues.ContainsKey(this.iShortThresholdProperty.Value))
            {
                return IShortThresholdPropertyParameterValues[this.iShortThresholdProperty.Value];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get the delay parameter value according to its current value.
        /// </summary>
        /// <returns>
        /// If delay value is found, the parameter value otherwise null.
        /// </returns>
        internal ParameterValueEntry GetTShortDelayParameterValueEntryFromValue()
        {
            if (TShortDelayPropertyParameterValues != null && TShortDelayPropertyParameterValues.ContainsKey(this.tShortDelayProperty.Value))
            {
                return TShortDelayPropertyParameterValues[this.tShortDelayProperty.Value];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to call when initializing I2T, IShortThreshold and TShortDelay parameters.
        /// Define the initial value of all properties, initial values correspond to current values.
        /// OverReady MagneticSettings to initialize some specific properties
        /// </summary>
        public override void InitializeInitialValues()
        {
            // Initial values are captured only once; later calls after IsDefaultValueSet is true
            // keep the first snapshot.
            if (!this.IsDefaultValueSet)
            {
                this.I2TInitialValue = this.i2TProperty.Value;

                // When the current value is not in the table, the initial entry is stored as null
                // and not as a guess.
                if (iShortThresholdPropertyParameterValues.ContainsKey(this.iShortThresholdProperty.Value))
                {
                    this.iShortThresholdPropertyInitialValue = iShortThresholdPropertyParameterValues[this.iShortThresholdProperty.Value];
                }
                else
                {
                    this.iShortThresholdPropertyInitialValue = null;
                }

                if (tShortDelayPropertyParameterValues.ContainsKey(this.tShortDelayProperty.Value))
                {
                    this.tShortDelayPropertyInitialValue = tShortDelayPropertyParameterValues[this.tShortDelayProperty.Value];
                }
                else
                {
                    this.tShortDelayPropertyInitialValue = null;
                }

                // The base call is made last, after the specific initial values are captured.
                base.InitializeInitialValues();
            }
        }

        /// <summary>
        /// Method to call when resetting electrical properties which are obsolete (which value can not be kept). 
        /// Set all electrical properties to their initial values.
        /// OverReady MagneticSettings to reinitialize some specific properties
        /// </summary>
        public override void ResetValues()
        {
            // A reset does nothing until initial values have been captured, so I2T is never
            // overwritten by the default false.
            if (this.IsDefaultValueSet)
            {
                base.ResetValues();
                // The threshold and delay entries are not restored here; only I2T gets its initial
                // value back on top of the base reset.
                this.i2TProperty.Value = this.I2TInitialValue;
            }
        }

        /// <summary>
        /// Method to call when any action has been done after deserialization.
        /// Overload MagneticSettings to call base method 
        /// and affect AssemblyResources instance to all electrical properties.
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // Resources are reassigned after deserialization, since the property needs the
            // resource instance of the running process.
            this.i2TProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
            this.iShortThresholdProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
            this.tShortDelayProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
        }

        /// <summary>
        /// Copy this instance with the important properties of the specified settings
        /// </summary>
        /// <param name="curveSettings">settings to copy</param>
        public override void CopyFrom(CurveSettings curveSettings)
        {
            CopyFrom(curveSettings, true);
        }

        /// <summary>
        /// Copy this instance with the important properties of the specified settings and manage if the update of the Parameter is required
        /// </summary>
        /// <param name="curveSettings"></param>
        /// <param name="updateParameterRequired"></param>
        public override void CopyFrom(CurveSettings curveSettings, bool updateParameterRequired)
        {
            base.CopyFrom(curveSettings, updateParameterRequired);

            // The cast yields null for a settings object of another type, and the next line then
            // throws; callers must pass a MagneticSettings.
            MagneticSettings settings = curveSettings as MagneticSettings;

            this.i2TProperty.Value = settings.i2TProperty.Value;
            this.i2TPropertyInitialValue = settings.i2TPropertyInitialValue;

            // The owner curve is refreshed after each copied value, so each step is computed
            // against the parameters of the step before.
            if(updateParameterRequired && OwnerCurve != null)
            {
                this.OwnerCurve.UpdateParameter();
            }

            // The threshold is copied after the owner update, since that update may change the
            // values the threshold can take.
            this.iShortThresholdProperty.Value = settings.iShortThresholdProperty.Value;
            this.iShortThresholdPropertyInitialValue = settings.iShortThresholdPropertyInitialValue;

            if(updateParameterRequired && OwnerCurve != null)
            {
                this.OwnerCurve.UpdateParameter();
            }

            // The delay is copied only when its value list is empty or holds the source value;
            // otherwise the current delay and its initial entry are kept.
            if (this.tShortDelayProperty.ValueList.Count == 0 || this.tShortDelayProperty.ValueList.ContainsKey(settings.tShortDelayProperty.Value))
            {
                this.tShortDelayProperty.Value = settings.tShortDelayProperty.Value;
                this.tShortDelayPropertyInitialValue = settings.tShortDelayPropertyInitialValue;
            }

            if (updateParameterRequired && OwnerCurve != null)
            {
                this.OwnerCurve.UpdateParameter();
            }
        }

        /// <summary>
        /// Irm factor (description is formatted)
        /// </summary>
        public string IsdFactor
        {
            get
            {
                // An empty string is returned when the threshold has no entry or when both factors
                // are missing (NaN).
                if (IShortThresholdPropertyParameterValues.ContainsKey(IShortThreshold.Value))
                {
                    ParameterValueEntry p = IShortThresholdPropertyParameterValues[IShortThreshold.Value];
                    double irm1 = p.GetShortParameter(ParameterSymbol.Kasv);
                    double irm2 = p.GetShortParameter(ParameterSymbol.K0);
                
                    // With both factors present, the displayed factor is their product, for
                    // example Kasv 10 and K0 0.8 give 8.
                    if (!double.IsNaN(irm1) && !double.IsNaN(irm2))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentUICulture, this.IShortThreshold.GetIrFactor(".IsdFactor"), irm1 * irm2);
                    }
                    else if (!double.IsNaN(irm1))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentUICulture, this.IShortThreshold.GetIrFactor(".IsdFactor"), irm1);
                    }
                    else if (!double.IsNaN(irm2))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentUICulture, this.IShortThreshold.GetIrFactor(".IsdFactor"), irm2);
                    }
                }
                return string.Empty;
            }
        }
    }
}
