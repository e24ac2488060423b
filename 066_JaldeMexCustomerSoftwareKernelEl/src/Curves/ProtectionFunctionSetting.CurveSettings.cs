using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System.Runtime.Serialization;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// A base class that encapsulates all required setting to display 1 or all curve functions of any devices in the software...
    /// </summary>
    [Serializable]
    public abstract class CurveSettings : IHasElectricalProperty, IDeserializationCallback
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurveSettings"/> class.
        /// </summary>
        /// <param name="ownerCurve">The owner curve.</param>
        protected CurveSettings(IHasCurves ownerCurve)
        {
            this.ownerCurve = ownerCurve;
            // Only the base properties are built here. Derived classes build their own in their
            // constructor, after this one has run.
            BuildProperties();
        }

        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            isInhibitedProperty = new BooleanElectricalProperty(resources, "MAS.MAS.ATT.IsInhibited", GetType(), this, "IsInhibited");
            isInhibitedProperty.IsApplicable = false;

            selectedModuleIndexProperty = new IntegerElectricalProperty(resources, "MAS.MAS.ATT.SelectedModuleIndex", GetType(), this, "SelectedFragmentIndex");
        }

        public ObservableCollection< FragmentModule > FragmentModuleCollection
        {
            get;
            set;
        }

        public FragmentModule SelectedModule
        {
            // This throws if FragmentModuleCollection is null or the stored index is outside the
            // collection's range.
            get { return FragmentModuleCollection[selectedModuleIndexProperty.Value]; }
        }

        /// <summary>
        /// Gets the owner curve.
        /// </summary>
        /// <value>The owner curve.</value>
        public IHasCurves OwnerCurve
        {
            get { return ownerCurve; }
        }

        [NonSerialized]
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;

        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
            set { isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
        }

        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        /// <summary>
        /// Gets the electrical property storing if the curve function is inhibited or not.
        /// </summary>
        /// <value>The is inhibited electrical property.</value>
        public BooleanElectricalProperty IsInhibited
        {
            get { return isInhibitedProperty; }
        }

        public bool HasElectricalProperty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Selected module index...
        /// </summary>
        public IntegerElectricalProperty SelectedModuleIndex
        {
            get { return selectedModuleIndexProperty; }
        }

        /// <summary>
        /// Default value set indicator...
        /// </summary>
        public bool IsDefaultValueSet
        {
            get { return isDefaultValueSet; }
        }

        /// <summary>
        /// Values are snapshotted only once. Later calls do nothing until a CopyFrom brings in a
        /// false IsDefaultValueSet.
        /// </summary>
        public virtual void InitializeInitialValues()
        {
            if (!isDefaultValueSet)
            {
                isInhibitedPropertyInitialState = isInhibitedProperty.Value;
                selectedModuleIndexPropertyInitialState = selectedModuleIndexProperty.Value;

                isDefaultValueSet = true;
            }
        }

        /// <summary>
        /// This does nothing until InitializeInitialValues has run, so values are not reset to
        /// defaulted fields.
        /// </summary>
        public virtual void ResetValues()
        {
            if (isDefaultValueSet)
            {
                isInhibitedProperty.Value = isInhibitedPropertyInitialState;
                selectedModuleIndexProperty.Value = selectedModuleIndexPropertyInitialState;
            }
        }

        /// <summary>
        /// Implements System.Runtime.Serialization.IDeserializationCallback.OnDeserialization
        /// </summary>
        public virtual void OnDeserialization(object sender)
        {
            isInhibitedProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
            selectedModuleIndexProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
        }

        #region ICurveSettings Members

        public virtual void CopyFrom(CurveSettings curveSettings)
        {
            CopyFrom(curveSettings, true);
        }

        /// <summary>
        /// Copies the from.
        /// </summary>
        /// <param name="curveSettings">The curve settings.</param>
        /// <param name="updateParameterRequired">If true, the parameters will be updated.
        /// The parameter refreshing is heavy and the parameters might have been already calculated magnifying performance loss</param>
        public virtual void CopyFrom(CurveSettings curveSettings, bool updateParameterRequired)
        {
            // The initial-state flag and snapshots are copied along with the values, so a later
            // ResetValues restores the source's initial values.
            isDefaultValueSet = curveSettings.isDefaultValueSet;

            isInhibitedProperty.Value = curveSettings.isInhibitedProperty.Value;
            isInhibitedPropertyInitialState = curveSettings.isInhibitedPropertyInitialState;
            if (updateParameterRequired && OwnerCurve != null) OwnerCurve.UpdateParameter();

            selectedModuleIndexProperty.Value = curveSettings.selectedModuleIndexProperty.Value;
            selectedModuleIndexPropertyInitialState = curveSettings.selectedModuleIndexPropertyInitialState;
            if (updateParameterRequired && OwnerCurve != null) OwnerCurve.UpdateParameter();
        }
        #endregion

        private bool isDefaultValueSet;
        private BooleanElectricalProperty isInhibitedProperty;
        private bool isInhibitedPropertyInitialState;
        private IntegerElectricalProperty selectedModuleIndexProperty;
        private int selectedModuleIndexPropertyInitialState;
        private IHasCurves ownerCurve;
    }

    /// <summary>
    /// A class that encapsulates the default settings to apply to any protection function requiring thermal settings
    /// </summary>
    [Serializable]
    public class ThermalSettings : CurveSettings, IDeserializationCallback
    {
        public ThermalSettings(IHasCurves ownerCurve)
            : base(ownerCurve)
        {
            iLongThresholdPropertyParameterValues = new Dictionary<double, ParameterValueEntry>();
            tLongDelayPropertyParameterValues = new Dictionary<double, ParameterValueEntry>();

            // This calls ThermalSettings' own private BuildProperties, not the base one. The base
            // properties were already built by the base constructor.
            BuildProperties();
        }

        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            iLongThresholdProperty = new DoubleCollectionElectricalProperty(resources, "MAS.MAS.ATT.ILongThreshold", GetType(), this, "ILongThreshold");
            iLongThresholdProperty.IsApplicable = false;

            tLongDelayProperty = new DoubleCollectionElectricalProperty(resources, "MAS.MAS.ATT.TLongDelay", GetType(), this, "TLongDelay");
            tLongDelayProperty.IsApplicable = false;
        }

        /// <summary>
        /// Current ILongThreshold electrical property...
        /// </summary>
        public DoubleCollectionElectricalProperty ILongThreshold
        {
            get { return iLongThresholdProperty; }
        }
        
        /// <summary>
        /// Current TLongDelay electrical property...
        /// </summary>
        public DoubleCollectionElectricalProperty TLongDelay
        {
            get { return tLongDelayProperty; }
        }
        
        /// <summary>
        /// All TLongDelay related parameter values...
        /// </summary>
        public Dictionary<double,ParameterValueEntry> TLongDelayPropertyParameterValues
        {
            get { return tLongDelayPropertyParameterValues; }
        }

        /// <summary>
        /// Gets all the essential parameters of the ILongThreshold.
        /// </summary>
        /// <value>A dictionary of the essential parameters</value>
        public Dictionary<double,ParameterValueEntry> ILongThresholdPropertyParameterValues
        {
            get { return iLongThresholdPropertyParameterValues; }
        }

        /// <summary>
        /// Gets or sets the initial  Long current setting parameter value entry.
        /// </summary>
        /// <value>The il intial value.</value>
        public ParameterValueEntry ILongThresholdInitialValue
        {
            get { return iLongThresholdPropertyInitialValue; }
            set { iLongThresholdPropertyInitialValue = value; }
        }

        /// <summary>
        /// Gets or sets the initial Long delay setting parameter value entry.
        /// </summary>
        /// <value>The t long intial value.</value>
        public ParameterValueEntry TLongDelayInitialValue
        {
            get { return tLongDelayPropertyInitialValue; }
            set { tLongDelayPropertyInitialValue = value; }
        }

        /// <summary>
        /// The dictionary is cleared before the null check, so null input leaves the threshold with
        /// no entries and not applicable.
        /// </summary>
        internal void UpdateILongThreshold(SortedList<double, ParameterValueEntry> longThresholdPropertyParameterValues, double currentValue)
        {
            iLongThresholdPropertyParameterValues.Clear();
            if (longThresholdPropertyParameterValues == null)
            {
                iLongThresholdProperty.IsApplicable = false;
                return;
            }

            // The property is applicable only when at least one entry exists. The dictionary keys
            // become its authorized values in the SortedList's ascending order.
            iLongThresholdProperty.IsApplicable = longThresholdPropertyParameterValues.Count > 0;
            foreach (var keyAndEntry in longThresholdPropertyParameterValues)
            {
                iLongThresholdPropertyParameterValues.Add(keyAndEntry.Key, keyAndEntry.Value);
            }

            iLongThresholdProperty.UpdateAuthorizedValues(new List<double>(iLongThresholdPropertyParameterValues.Keys), currentValue);
        }

        internal void UpdateTLongDelay(SortedList<double, ParameterValueEntry> longDelayPropertyParameterValues, double currentValue)
        {
            TLongDelayPropertyParameterValues.Clear();
            if (longDelayPropertyParameterValues == null)
            {
                tLongDelayProperty.IsApplicable = false;
                return;
            }

            tLongDelayProperty.IsApplicable = longDelayPropertyParameterValues.Count > 0;
            foreach (var keyAndEntry in longDelayPropertyParameterValues)
            {
                TLongDelayPropertyParameterValues.Add(keyAndEntry.Key, keyAndEntry.Value);
            }

            tLongDelayProperty.UpdateAuthorizedValues(new List<double>(TLongDelayPropertyParameterValues.Keys), currentValue);
        }

        /// <summary>
        /// This returns null when the current value has no matching entry. Keys are compared as
        /// exact doubles.
        /// </summary>
        internal ParameterValueEntry GetILongThresholdParameterValueEntryFromValue()
        {
            if (iLongThresholdPropertyParameterValues != null && iLongThresholdPropertyParameterValues.ContainsKey(iLongThresholdProperty.Value))
                return iLongThresholdPropertyParameterValues[iLongThresholdProperty.Value];
            return null;
        }

        internal ParameterValueEntry GetTLongDelayParameterValueEntryFromValue()
        {
            if (TLongDelayPropertyParameterValues != null && TLongDelayPropertyParameterValues.ContainsKey(tLongDelayProperty.Value))
                return TLongDelayPropertyParameterValues[tLongDelayProperty.Value];
            return null;
        }

        /// <summary>
        /// Entries are looked up before base.InitializeInitialValues sets IsDefaultValueSet. A
        /// current value with no matching entry gives a null initial entry.
        /// </summary>
        public override void InitializeInitialValues()
        {
            if (!IsDefaultValueSet)
            {
                if (iLongThresholdPropertyParameterValues.ContainsKey(iLongThresholdProperty.Value))
                {
                    iLongThresholdPropertyInitialValue = iLongThresholdPropertyParameterValues[iLongThresholdProperty.Value];
                }
                else
                {
                    iLongThresholdPropertyInitialValue = null;
                }

                if (tLongDelayPropertyParameterValues.ContainsKey(tLongDelayProperty.Value))
                {
                    tLongDelayPropertyInitialValue = tLongDelayPropertyParameterValues[tLongDelayProperty.Value];
                }
                else
                {
                    tLongDelayPropertyInitialValue = null;
                }
                base.InitializeInitialValues();
            }
        }

        /// <summary>
        /// Only the base properties are restored. The threshold and delay values are not reset
        /// here.
        /// </summary>
        public override void ResetValues()
        {
            if (IsDefaultValueSet)
            {
                base.ResetValues();
            }
        }
        
        /// <summary>
        /// Implements System.Runtime.Serialization.IDeserializationCallback.OnDeserialization
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);

            iLongThresholdProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
            tLongDelayProperty.AssemblyResources = ElectricalEquipmentResources.Instance;;
        }

        #region ICurveSettings Members

        public override void CopyFrom(CurveSettings curveSettings)
        {
            CopyFrom(curveSettings, true);
        }

        public override void CopyFrom(CurveSettings curveSettings, bool updateParameterRequired)
        {
            base.CopyFrom(curveSettings, updateParameterRequired);
            // The as cast gives null for a non-thermal source, so the next line then throws
            // NullReferenceException.
            ThermalSettings thermalSettings = curveSettings as ThermalSettings;

            iLongThresholdProperty.Value = thermalSettings.iLongThresholdProperty.Value;
            iLongThresholdPropertyInitialValue = thermalSettings.iLongThresholdPropertyInitialValue;
            if (updateParameterRequired && OwnerCurve != null) OwnerCurve.UpdateParameter();

            tLongDelayProperty.Value = thermalSettings.tLongDelayProperty.Value;
            tLongDelayPropertyInitialValue = thermalSettings.tLongDelayPropertyInitialValue;
            if (updateParameterRequired && OwnerCurve != null) OwnerCurve.UpdateParameter();

        }

        /// <summary>
        /// The delay property is replaced by a new, non-applicable property. Previously authorized
        /// values and any event subscriptions on the old property are dropped, while the parameter
        /// dictionary is kept.
        /// </summary>
        public void UpdateTLongDelayToTripClass()
        {

            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            tLongDelayProperty = new DoubleCollectionElectricalProperty(resources, "MAS.MAS.ATT.TripClass", GetType(), this, "TripClass");
            tLongDelayProperty.IsApplicable = false;
        }
        #endregion

        #region Not serialized by xml...
        /// <summary>
        /// Irfactor string to be display in the curve settings of thermal functions...
        /// </summary>
        public string IrFactor
        {
            get
            {

                // The ratio shown is K times K0 when both are defined, otherwise whichever one is
                // defined, for example K 0.8 and K0 1.0 give 0.8. It is empty when neither is
                // defined or the current value has no entry.
                if (ILongThresholdPropertyParameterValues.ContainsKey(ILongThreshold.Value))
                {
                    ParameterValueEntry parameterValueEntry = ILongThresholdPropertyParameterValues[ILongThreshold.Value];
                    double uKFactor = parameterValueEntry.GetLongParameter(ParameterSymbol.K);
                    double characteristicFactor = parameterValueEntry.GetLongParameter(ParameterSymbol.K0);

                    if (!double.IsNaN(uKFactor) && !double.IsNaN( characteristicFactor))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentUICulture, ILongThreshold.GetIrFactor(".IrFactor"), uKFactor * characteristicFactor);
                    }
                    else if (!double.IsNaN(uKFactor))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentUICulture, ILongThreshold.GetIrFactor(".IrFactor"), uKFactor);
                    }
                    else if (!double.IsNaN(characteristicFactor))
                    {
                        return string.Format(System.Globalization.CultureInfo.CurrentUICulture, ILongThreshold.GetIrFactor(".IrFactor"), characteristicFactor);
                    }
                }

                return string.Empty;
            }
        }
        #endregion

        private Dictionary<double, ParameterValueEntry> iLongThresholdPropertyParameterValues;
        private Dictionary<double, ParameterValueEntry> tLongDelayPropertyParameterValues;

        private DoubleCollectionElectricalProperty iLongThresholdProperty;
        
        private ParameterValueEntry iLongThresholdPropertyInitialValue;

        private DoubleCollectionElectricalProperty tLongDelayProperty;
        
        private ParameterValueEntry tLongDelayPropertyInitialValue;
    }
}
