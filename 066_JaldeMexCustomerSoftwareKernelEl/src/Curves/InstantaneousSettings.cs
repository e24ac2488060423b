using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Instantaneous curve settings
    /// </summary>
    [Serializable]
    public class InstantaneousSettings : CurveSettings, IDeserializationCallback
    {
        /// <summary>
        /// Instance of cther setting instantaneous threshold
        /// </summary>
        DoubleCollectionElectricalProperty iInstantaneousThresholdProperty;

        /// <summary>
        /// Property IInstantaneousThreshold physical parameters
        /// </summary>
        Dictionary<double, ParameterValueEntry> iInstantaneousThresholdPropertyParameterValues;

        /// <summary>
        /// Inistial value IInstantaneousThreshold property
        /// </summary>
        ParameterValueEntry iInstantaneousThresholdPropertyInitialValue;

        /// <summary>
        /// Instance of cther setting temporization delay
        /// </summary>
        DoubleCollectionElectricalProperty tInstantaneousDelayProperty;

        /// <summary>
        /// Property TInstantaneousDelayProperty physical parameters values
        /// </summary>
        Dictionary<double, ParameterValueEntry> tInstantaneousDelayPropertyParameterValues;

        /// <summary>
        /// Inistial value TTInstantaneousDelayProperty property
        /// </summary>
        ParameterValueEntry tInstantaneousDelayPropertyInitialValue;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ownerCurve">Curve owner</param>
        public InstantaneousSettings(IHasCurves ownerCurve) : base(ownerCurve) 
        {
            // Both tables exist before BuildProperties runs, so the lookups never see a null
            // dictionary on a new instance.
            this.iInstantaneousThresholdPropertyParameterValues = new Dictionary<double, ParameterValueEntry>();
            this.tInstantaneousDelayPropertyParameterValues = new Dictionary<double, ParameterValueEntry>();
            BuildProperties();
        }

        /// <summary>
        /// Build electrical properties
        /// </summary>
        protected void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.iInstantaneousThresholdProperty = new DoubleCollectionElectricalProperty(resources, 
                                                                                          "MAS.MAS.ATT.IInstantaneousThreshold",
                                                                                          this.GetType(), 
                                                                                          this,
                                                                                          "IInstantaneousThreshold");
            // Both properties start not applicable until an update call supplies a non-empty list
            // of values.
            this.iInstantaneousThresholdProperty.IsApplicable = false;

            this.tInstantaneousDelayProperty = new DoubleCollectionElectricalProperty(resources,
                                                                                      "MAS.MAS.ATT.TInstantaneousDelay",
                                                                                      this.GetType(),
                                                                                      this,
                                                                                      "TInstantaneousDelay");
            this.tInstantaneousDelayProperty.IsApplicable = false;
        }

        #region Specific properties

        /// <summary>
        /// IInstantaneousThreshold property
        /// </summary>
        public DoubleCollectionElectricalProperty IInstantaneousThreshold
        {
            get { return iInstantaneousThresholdProperty; }
        }

        /// <summary>
        /// TInstantaneousDelay Property
        /// </summary>
        public DoubleCollectionElectricalProperty TInstantaneousDelay
        {
            get { return tInstantaneousDelayProperty; }
        }

        /// <summary>
        /// Physical parameter values associate with IInstantaneousThreshold values
        /// </summary>
        public Dictionary<double, ParameterValueEntry> IInstantaneousThresholdPropertyParameterValues
        {
            get { return this.iInstantaneousThresholdPropertyParameterValues; }
        }

        /// <summary>
        /// Physical parameter values associate with TInstantaneousDelay values
        /// </summary>
        public Dictionary<double, ParameterValueEntry> TInstantaneousDelayPropertyParameterValues
        {
            get { return this.tInstantaneousDelayPropertyParameterValues; }
        }

        /// <summary>
        /// IInstantaneousThreshold property initial value
        /// </summary>
        public ParameterValueEntry IInstantaneousThresholdInitialValue
        {
            get { return this.iInstantaneousThresholdPropertyInitialValue; }
            set { this.iInstantaneousThresholdPropertyInitialValue = value; }
        }

        /// <summary>
        /// TInstantaneousDelay setting initial value
        /// </summary>
        public ParameterValueEntry TInstantaneousDelayInitialValue
        {
            get { return this.tInstantaneousDelayPropertyInitialValue; }
            set { this.tInstantaneousDelayPropertyInitialValue = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Update setting of IInstaneousThreshold parameter
        /// </summary>
        /// <param name="lInstananeousThresholdValues">values of threshows</param>
        /// <param name="currentValue">current value</param>
        internal void UpdateIInstantaneousThreshold(SortedList<double, ParameterValueEntry> lInstananeousThresholdValues, double currentValue)
        {
            // The table is cleared first, so a null argument also drops entries left by an earlier
            // update.
            this.IInstantaneousThresholdPropertyParameterValues.Clear();

            // Null hides the instantaneous threshold and leaves its authorized values untouched.
            if (lInstananeousThresholdValues == null)
            {
                this.iInstantaneousThresholdProperty.IsApplicable = false;
                return;
            }

            // An empty list makes the property not applicable and leaves the table empty.
            this.iInstantaneousThresholdProperty.IsApplicable = lInstananeousThresholdValues.Count > 0;

            foreach (var instananeousPair in lInstananeousThresholdValues)
            {
                this.IInstantaneousThresholdPropertyParameterValues.Add(instananeousPair.Key, instananeousPair.Value);
            }

            // The keys are passed in ascending order, as they come from the SortedList, together
            // with the previous value so the property can try to keep it.
            this.iInstantaneousThresholdProperty.UpdateAuthorizedValues(new List<double>(this.IInstantaneousThresholdPropertyParameterValues.Keys), currentValue);
        }

        /// <summary>
        /// Update de setting of TInstantaneousDelay parameter
        /// </summary>
        /// <param name="lInstantaneousTemporization">delay values</param>
        /// <param name="currentValue">current value</param>
        internal void UpdateTInstantaneousDelay(SortedList<double, ParameterValueEntry> lInstantaneousTemporization, double currentValue)
        {
            // Same rule as for the threshold: the table is cleared, then null or empty input hides
            // the delay.
            this.TInstantaneousDelayPropertyParameterValues.Clear();

            if (lInstantaneousTemporization == null)
            {
                this.tInstantaneousDelayProperty.IsApplicable = false;
                return;
            }

            this.tInstantaneousDelayProperty.IsApplicable = lInstantaneousTemporization.Count > 0;

            foreach (var longDelayPair in lInstantaneousTemporization)
            {
                this.TInstantaneousDelayPropertyParameterValues.Add(longDelayPair.Key, longDelayPair.Value);
            }

            this.tInstantaneousDelayProperty.UpdateAuthorizedValues(new List<double>(this.TInstantaneousDelayPropertyParameterValues.Keys), currentValue);
        }

        /// <summary>
        /// Get parameter physical value associate with IInstantaneousThreshold current value
        /// </summary>
        /// <returns>a ParameterValueEntry or null if it isn't found</returns>
        internal ParameterValueEntry GetIInstaneousThresholdParameterValueEntryFromValue()
        {
            // An exact double key match is required; any other current value yields null.
            if (this.IInstantaneousThresholdPropertyParameterValues != null && this.IInstantaneousThresholdPropertyParameterValues.ContainsKey(this.iInstantaneousThresholdProperty.Value))
            {
                return this.IInstantaneousThresholdPropertyParameterValues[this.iInstantaneousThresholdProperty.Value];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get parameter physical value associate with TInstantaneousDelay current value
        /// </summary>
        /// <returns>a ParameterValueEntry or null if it isn't found</returns>
        internal ParameterValueEntry GetTInstaneousDelayParameterValueEntryFromValue()
        {
            if (this.TInstantaneousDelayPropertyParameterValues != null && this.TInstantaneousDelayPropertyParameterValues.ContainsKey(this.tInstantaneousDelayProperty.Value))
            {
                return this.TInstantaneousDelayPropertyParameterValues[this.tInstantaneousDelayProperty.Value];
            }
            else
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Irm factor (description is formatted)
        /// </summary>
        public string IiFactor
        {
            get
            {
                
                // The factor is shown only when the current threshold has an entry with parameter
                // K; otherwise an empty string is returned.
                if (this.iInstantaneousThresholdPropertyParameterValues.ContainsKey(IInstantaneousThreshold.Value))
                {
                    double irm1 = this.iInstantaneousThresholdPropertyParameterValues[IInstantaneousThreshold.Value].GetInstantaneousParameter(ParameterSymbol.K);
                    if (!double.IsNaN(irm1))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentUICulture, this.IInstantaneousThreshold.GetIrFactor(".IiFactor"), irm1);
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Method called when initializing parameters values of the different properties of the setting.
        /// Define the initial value for the different electrical physical properties. The initial value correspond to the current values.
        /// </summary>
        public override void InitializeInitialValues()
        {
            // Snapshot taken once; while IsDefaultValueSet is true the stored entries are not
            // replaced.
            if (!this.IsDefaultValueSet)
            {
                //Store the different initial values for the electrical phisical properties
                if (this.iInstantaneousThresholdPropertyParameterValues.ContainsKey(this.iInstantaneousThresholdProperty.Value))
                {
                    this.iInstantaneousThresholdPropertyInitialValue = iInstantaneousThresholdPropertyParameterValues[this.iInstantaneousThresholdProperty.Value];
                }
                else
                {
                    this.iInstantaneousThresholdPropertyInitialValue = null;
                }

                if (this.tInstantaneousDelayPropertyParameterValues.ContainsKey(this.tInstantaneousDelayProperty.Value))
                {
                    this.tInstantaneousDelayPropertyInitialValue = tInstantaneousDelayPropertyParameterValues[this.tInstantaneousDelayProperty.Value];
                }
                else
                {
                    this.tInstantaneousDelayPropertyInitialValue = null;
                }

                base.InitializeInitialValues();
            }
        }

        /// <summary>
        /// Method called when resetting the obsolete electrical physical properties (which value can not be kept).
        /// Set all electrical phisical properties to their initial values
        /// </summary>
        public override void ResetValues()
        {
            // No specific property is restored here; only the base reset runs, and only after
            // initial values exist.
            if (this.IsDefaultValueSet)
            {
                base.ResetValues();
            }
        }

        /// <summary>
        /// Method called when any action has been done after backup deserialization.
        /// Bind electrical properties to the correct ressource. 
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // After deserialization the properties are bound to the resource instance of the
            // running process.
            this.iInstantaneousThresholdProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
            this.tInstantaneousDelayProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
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
        /// <param name="curveSettings">Curve settings</param>
        /// <param name="updateParameterRequired">True if the parameter is update otherwise false</param>
        public override void CopyFrom(CurveSettings curveSettings, bool updateParameterRequired)
        {
            base.CopyFrom(curveSettings, updateParameterRequired);

            // A source of another type gives null here and the next line throws; the caller must
            // pass an InstantaneousSettings.
            InstantaneousSettings settings = curveSettings as InstantaneousSettings;
            // The initial entry is copied before the value, the reverse of the delay order below;
            // both are copied unconditionally.
            this.iInstantaneousThresholdPropertyInitialValue = settings.iInstantaneousThresholdPropertyInitialValue;

            this.iInstantaneousThresholdProperty.Value = settings.iInstantaneousThresholdProperty.Value;

            // The owner curve is refreshed between the threshold and the delay, so the delay is
            // set against updated parameters.
            if(updateParameterRequired && OwnerCurve != null)
            {
                this.OwnerCurve.UpdateParameter();
            }

            // Unlike the magnetic delay, this value is copied without checking that it is in the
            // current value list.
            this.tInstantaneousDelayProperty.Value = settings.tInstantaneousDelayProperty.Value;
            this.tInstantaneousDelayPropertyInitialValue = settings.tInstantaneousDelayPropertyInitialValue;

            if (updateParameterRequired && OwnerCurve != null)
            {
                this.OwnerCurve.UpdateParameter();
            }
        }
    }
}
