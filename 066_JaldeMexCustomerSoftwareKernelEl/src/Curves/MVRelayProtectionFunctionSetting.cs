using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Holds the rating and lock flags for one relay function plus the settings of its four
    /// segments.
    /// </summary>
    [Serializable]
    public class MVRelayProtectionFunctionSetting : IHasElectricalProperty, IDeserializationCallback
    {
        #region Properties

        private DoubleCollectionElectricalProperty ratingCurrentValueProperty;

        private IMVRelayCurveSettings firstFragmentSettings;
        private IMVRelayCurveSettings secondFragmentSettings;
        private IMVRelayCurveSettings thirdFragmentSettings;
        private IMVRelayCurveSettings fourthFragmentSettings;

        private double initialRatingCurrentValueProperty;

        private IHasCurves ownerCurve;
        /// <summary>
        /// Not serialized, so after deserialization it is false until set again.
        /// </summary>
        [NonSerialized]
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;
        #endregion Properties

        #region Constructors

        public MVRelayProtectionFunctionSetting(IHasCurves ownerCurve, IMVRelayCurveSettings firstFragmentSettings, IMVRelayCurveSettings secondFragmentSettings,
        IMVRelayCurveSettings thirdFragmentSettings, IMVRelayCurveSettings fourthFragmentSettings)
        {
            this.ownerCurve = ownerCurve;
            this.firstFragmentSettings = firstFragmentSettings;
            this.secondFragmentSettings = secondFragmentSettings;
            this.thirdFragmentSettings = thirdFragmentSettings;
            this.fourthFragmentSettings = fourthFragmentSettings;
            // The resource keys and property names tie these properties to their localized labels
            // and bindings.
            isLockedItem = new BooleanElectricalProperty(ElectricalEquipmentResources.Instance, "CRV.MVRCFS.ATT.IsLocked", GetType(), this, "IsLocked");
            ratingCurrentValueProperty = new DoubleCollectionElectricalProperty(ElectricalEquipmentResources.Instance, "CRV.MVRCFS.ATT.RatingCurrentValue", GetType(), this, "RatingCurrentValue");
        }

        #endregion Constructors

        #region Methodes

        public virtual CurveSettings FirstFragmentSettings
        {
            get
            {
                return this.firstFragmentSettings as CurveSettings;
            }
        }

        public virtual CurveSettings SecondFragmentSettings
        {
            get
            {
                return this.secondFragmentSettings as CurveSettings;
            }
        }

        public virtual CurveSettings ThirdFragmentSettings
        {
            get
            {
                return this.thirdFragmentSettings as CurveSettings;
            }
        }

        public virtual CurveSettings FourthFragmentSettings
        {
            get
            {
                return this.fourthFragmentSettings as CurveSettings;
            }
        }
        private BooleanElectricalProperty isLockedItem;

        public virtual BooleanElectricalProperty IsLocked
        {
            get { return isLockedItem; }
        }

        public double InitialRatingCurrentValueProperty
        {
            get { return initialRatingCurrentValueProperty; }
            set { initialRatingCurrentValueProperty = value; }
        }

        public void SetInitialSettingValues()
        {
            FirstFragmentSettings.InitializeInitialValues();
            SecondFragmentSettings.InitializeInitialValues();
            ThirdFragmentSettings.InitializeInitialValues();
            FourthFragmentSettings.InitializeInitialValues();
            // The rating is captured after the segments so all four snapshots and the rating
            // describe the same state.
            InitialRatingCurrentValueProperty = RatingCurrentValue.Value;
        }
        /// <summary>
        /// Copy values from another <see cref="MVRelayProtectionFunctionSetting"/>
        /// </summary>
        /// <param name="protectionFunctionSettingToCopyFrom">The <see cref="MVRelayProtectionFunctionSetting"/> to copy from.</param>
        public void CopyFrom(MVRelayProtectionFunctionSetting protectionFunctionSettingToCopyFrom)
        {
            // The rating is copied before the segments, since a rating change may update segment
            // settings through UpdateRating.
            ratingCurrentValueProperty.Value = protectionFunctionSettingToCopyFrom.RatingCurrentValue.Value;
            this.FirstFragmentSettings.CopyFrom(protectionFunctionSettingToCopyFrom.FirstFragmentSettings);
            this.SecondFragmentSettings.CopyFrom(protectionFunctionSettingToCopyFrom.SecondFragmentSettings);
            this.ThirdFragmentSettings.CopyFrom(protectionFunctionSettingToCopyFrom.ThirdFragmentSettings);
            this.FourthFragmentSettings.CopyFrom(protectionFunctionSettingToCopyFrom.FourthFragmentSettings);
            // Lock is copied last so it does not block the segment copies above.
            IsLocked.Value = protectionFunctionSettingToCopyFrom.IsLocked.Value;
        }

        /// <summary>
        /// Reset the values of the properties to the component ones.
        /// </summary>
        public void ResetValues()
        {
            FirstFragmentSettings.ResetValues();
            SecondFragmentSettings.ResetValues();
            ThirdFragmentSettings.ResetValues();
            FourthFragmentSettings.ResetValues();
        }

        public bool HasElectricalProperty
        {
            get { return true; }
        }

        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
            set { isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
        }

        public DoubleCollectionElectricalProperty RatingCurrentValue
        {
            get { return ratingCurrentValueProperty; }
        }

        public IHasCurves OwnerCurve
        {
            get { return ownerCurve; }
        }

        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        public void OnDeserialization(object sender)
        {
            // Resources are not restored by deserialization, so both properties get them back here.
            isLockedItem.AssemblyResources = ElectricalEquipmentResources.Instance;
            ratingCurrentValueProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
        }

        internal void UpdateRating(double newRating)
        {
            // Every segment receives the same rating so the four segments stay on a common base.
            firstFragmentSettings.UpdateRating(newRating);
            secondFragmentSettings.UpdateRating(newRating);
            thirdFragmentSettings.UpdateRating(newRating);
            fourthFragmentSettings.UpdateRating(newRating);
        }
        #endregion Methodes
    }

    [Serializable]
    public abstract class MVRelayCurveFragmentSettings : CurveSettings, IMVRelayCurveSettings
    {
        #region Constructors

        protected MVRelayCurveFragmentSettings(IHasCurves ownerCurve) : base(ownerCurve)
        {
            BuildProperties();
        }
        #endregion Constructors

        #region Methods

        private void BuildProperties()

        {
            AbstractAssemblyResources assemblyResources = ElectricalEquipmentResources.Instance;
            iLongThresholdProperty = new DoubleCollectionElectricalProperty(assemblyResources, "MAS.MVRCFS.ATT.ILongThreshold", this.GetType(), this, "ILongThreshold");
            // Both properties start not applicable until a module with a threshold and a delay is
            // chosen.
            iLongThresholdProperty.IsApplicable = false;
            tLongDelayProperty = new DoubleCollectionElectricalProperty(assemblyResources, "MAS.MVRCFS.ATT.TLongDelay", this.GetType(), this, "TLongDelay");
            tLongDelayProperty.IsApplicable = false;
        }

        /// <summary>
        /// Update the rating
        /// </summary>
        /// <param name="newRating"></param>
        public abstract void UpdateRating(double newRating);

        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);

            iLongThresholdProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
            tLongDelayProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
        }
        #endregion Methods

        #region IMVRelayCurveSettings Members


        public double NewRating
        {
            get;
            set;
        }


        public DoubleCollectionElectricalProperty ILongThreshold
        {
            get
            {
                return iLongThresholdProperty;
            }
        }

        public DoubleCollectionElectricalProperty TLongDelay
        {
            get
            {
                return tLongDelayProperty;
            }
        }


        public ObservableCollection<IFragmentModuleLabel> MVRelayFragmentModuleCollection
        {
            get;
            set;
        }

        public IFragmentModuleLabel MVRelaySelectedModule
        {
            get
            {
                // The range check returns null for an out-of-range index, including an empty or
                // not yet filled collection.
                if (SelectedModuleIndex.Value >= 0 && SelectedModuleIndex.Value < MVRelayFragmentModuleCollection.Count)
                {
                    return MVRelayFragmentModuleCollection[SelectedModuleIndex.Value];
                }
                return null;
            }
        }


        public double ILongThresholdInitialValue
        {
            get { return iLongThresholdPropertyInitialValue; }
            set { iLongThresholdPropertyInitialValue = value; }
        }

        public double TLongDelayInitialValue
        {
            get { return tLongDelayPropertyInitialValue; }
            set { tLongDelayPropertyInitialValue = value; }
        }
        /// <summary>
        /// Update the tempo
        /// </summary>
        public abstract void UpdateTempo();

        #endregion

        #region Fields

        private DoubleCollectionElectricalProperty iLongThresholdProperty;
        double iLongThresholdPropertyInitialValue;

        private DoubleCollectionElectricalProperty tLongDelayProperty;
        double tLongDelayPropertyInitialValue;
        #endregion Fields

        protected double InitialRating { get; set; }

        public abstract void RestoreInitialRating();

        public abstract void SetInitialRating();
    }
}
