using System;
using System.Collections.Generic;

using System.Runtime.Serialization;
using System.Xml.Linq;


using RuntimeDatabase = JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    /// <summary>
    /// This class is the base class for each type of distribution
    /// </summary>
    [SerializableAttribute]
    public abstract class ElectricalDistribution : IHasElectricalProperty, IDeserializationCallback
    {
        #region FIELDS

        private DoubleElectricalProperty passiveLoadsMaxDeltaU;
        private DoubleElectricalProperty sockectsMaxDeltaU;
        private DoubleElectricalProperty lightingsMaxDeltaU;
        private DoubleElectricalProperty motorsMaxDeltaU;
        private DoubleElectricalProperty motorsMaxDeltaUStart;
        private CableCsaProperty cablesMaxCsaRequestedProperty;
        private StringCollectionElectricalProperty cablesNeutralPhaseCsaRequestedProperty;
        private IntegerCollectionElectricalProperty frequencyProperty;
        /// <summary>
        /// This is not serialised, so it is false again after loading a project.
        /// </summary>
        [NonSerializedAttribute]
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;
        private BooleanElectricalProperty switchgearIsCascadingAllowedProperty;
        private StringCollectionElectricalProperty systemEarthingArrangementProperty;
        private VoltageElectricalProperty vrHvProperty;
        private VoltageElectricalProperty vrProperty;
        private StringCollectionElectricalProperty fuseTechnology;
        private BooleanElectricalProperty isFuseSizedAlone;
        private BooleanElectricalProperty isSwitchCombinationEnabled;
        private BooleanElectricalProperty areFusesEnabled;
        private BooleanElectricalProperty isKsAutomatic;
        private DoubleElectricalProperty targetCosPhi;
        private DoubleElectricalProperty reactivePowerForCompensationThreshold;
        private StringCollectionElectricalProperty sizingCurrentChoiceProperty;
        private BooleanElectricalProperty surgeProtectionIsEnabled;
        private StringCollectionElectricalProperty overVoltageRiskCategory;
        private BooleanElectricalProperty lightingProtectionIsEnabled;
        private DoubleElectricalProperty levelOfProtection;
        private DoubleElectricalProperty levelOfProtectionForLowRisk;
        private DoubleElectricalProperty levelOfProtectionForMediumRisk;
        private DoubleElectricalProperty levelOfProtectionForHighRisk;
        private DoubleElectricalProperty levelOfProtectionForMaximumRisk;

        #endregion

        #region CONSTRUCTORS
        protected ElectricalDistribution()
        {
        }

        #endregion

        /// <summary>
        /// The main frequency
        /// </summary>
        public IntegerCollectionElectricalProperty Frequency
        {
            get
            {
                return this.frequencyProperty;
            }
        }

        /// <summary>
        /// Possible secondary transformer voltage
        /// </summary>
        public VoltageElectricalProperty Vr
        {
            get { return this.vrProperty; }
        }

        /// <summary>
        /// Transformer primary voltage
        /// </summary>
        public VoltageElectricalProperty VrHv
        {
            get { return this.vrHvProperty; }
        }

        /// <summary>
        /// Earthing system
        /// </summary>
        public StringCollectionElectricalProperty SystemEarthingArrangement
        {
            get { return this.systemEarthingArrangementProperty; }
        }

        /// <summary>
        /// this variable represent the max csa requested by customer for cables calculation
        /// </summary>
        public DoubleCollectionElectricalProperty CablesMaxCsaRequested
        {
            get { return this.cablesMaxCsaRequestedProperty; }
        }

        /// <summary>
        /// this variable represent the max csa requested by customer for neutral csa of cables calculation
        /// </summary>
        public StringCollectionElectricalProperty CablesNeutralPhaseCsaRequested
        {
            get { return this.cablesNeutralPhaseCsaRequestedProperty; }
        }

        #region ELECTRICAL HAZARD PROPERTIES

        public BooleanElectricalProperty SwitchgearIsCascadingAllowed
        {
            get { return this.switchgearIsCascadingAllowedProperty; }
        }

        public DoubleElectricalProperty MotorsMaxDeltaU
        {
            get { return this.motorsMaxDeltaU; }
        }

        public DoubleElectricalProperty MotorsMaxDeltaUStart
        {
            get { return this.motorsMaxDeltaUStart; }
        }

        public DoubleElectricalProperty LightingsMaxDeltaU
        {
            get { return this.lightingsMaxDeltaU; }
        }

        public DoubleElectricalProperty SockectsMaxDeltaU
        {
            get { return this.sockectsMaxDeltaU; }
        }

        public DoubleElectricalProperty PassiveLoadsMaxDeltaU
        {
            get { return this.passiveLoadsMaxDeltaU; }
        }

        public DoubleElectricalProperty CablesMaxDeltaU { get; protected set; }

        public DoubleElectricalProperty CablesAirAmbientTemperature { get; protected set; }

        public DoubleElectricalProperty CablesGroundAmbientTemperature { get; private set; }
        
        public DoubleElectricalProperty BtsAirAmbientTemperature { get; protected set; }

        public DoubleElectricalProperty BtsMaxDeltaU { get; protected set; }

        #endregion

        /// <summary>
        /// This properties defines if fuse is used in circuit breaker and which technology.
        /// </summary>
        public StringCollectionElectricalProperty FuseTechnology
        {
            get { return this.fuseTechnology; }
        }

        /// <summary>
        /// This properties defines if fuse is selected and sized automatically, or sized only with user inputs.
        /// </summary>
        public BooleanElectricalProperty IsFuseSizedAlone
        {
            get { return this.isFuseSizedAlone; }
        }

        /// <summary>
        /// Return if SWitches combinations are allowed
        /// </summary>
        public BooleanElectricalProperty IsSwitchCombinationEnabled
        {
            get { return this.isSwitchCombinationEnabled; }
        }

        /// <summary>
        /// Target Cos phi
        /// </summary>
        public DoubleElectricalProperty TargetCosPhi
        {
            get
            {
                return this.targetCosPhi;
            }
        }

        /// <summary>
        /// Return true if fuses aer enabled on a distribution system
        /// </summary>
        public BooleanElectricalProperty AreFusesEnabled
        {
            get
            {
                return this.areFusesEnabled;
            }
        }

        /// <summary>
        /// Threshold of reactive power (kVAr) to choose between Computation and Manual settings for the capacitor bank size.
        /// </summary>
        public DoubleElectricalProperty ReactivePowerForCompensationThreshold
        {
            get { return this.reactivePowerForCompensationThreshold; }
        }

        /// <summary>
        /// get/set the caching flag in order to use or note the solutions and
        /// database data caches
        /// </summary>
        public BooleanElectricalProperty IsCachingEnabled { get; set; }

        /// <summary>
        /// Return if Size at max, min, fixed current is used 
        /// </summary>
        public StringCollectionElectricalProperty SizingCurrentChoiceProperty
        {
            get
            {
                return this.sizingCurrentChoiceProperty;
            }
        }

        #region IHasElectricalProperty Members

        public bool HasElectricalProperty
        {
            // Always true: a distribution always exposes electrical properties.
            get { return true; }
        }
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
            set { isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
        } 
        #endregion

        /// <summary>
        /// Return if the surge protection is enabled
        /// </summary>
        public BooleanElectricalProperty SurgeProtectionIsEnabled
        {
            get { return this.surgeProtectionIsEnabled; }
        }

        /// <summary>
        /// this variable represent the over voltage risk category
        /// </summary>
        public StringCollectionElectricalProperty OverVoltageRiskCategory
        {
            get { return this.overVoltageRiskCategory; }
        }

        /// <summary>
        /// Return if is enabled the lightningProtection
        /// </summary>
        public BooleanElectricalProperty LightingProtectionIsEnabled
        {
            get { return this.lightingProtectionIsEnabled; }
        }
        
        /// <summary>
        /// this variable represent the level of protection
        /// </summary>
        public DoubleElectricalProperty LevelOfProtection
        {
            get { return this.levelOfProtection; }
        }

        /// <summary>
        /// this variable represent the level of protection for a low risk category
        /// </summary>
        public DoubleElectricalProperty LevelOfProtectionForLowRisk
        {
            get { return this.levelOfProtectionForLowRisk; }
        }
        /// <summary>
        /// this variable represent the level of protection for a medium risk category
        /// </summary>
        public DoubleElectricalProperty LevelOfProtectionForMediumRisk
        {
            get { return this.levelOfProtectionForMediumRisk; }
        }
        /// <summary>
        /// this variable represent the level of protection for a high risk category
        /// </summary>
        public DoubleElectricalProperty LevelOfProtectionForHighRisk
        {
            get { return this.levelOfProtectionForHighRisk; }
        }
        /// <summary>
        /// this variable represent the level of protection for a maximum risk category
        /// </summary>
        public DoubleElectricalProperty LevelOfProtectionForMaximumRisk
        {
            get { return this.levelOfProtectionForMaximumRisk; }
        }
        /// <summary>
        /// this variable represent the return over voltage risk category as enum
        /// </summary>
        public RiskCategoryEnumeration RiskCategoryAsEnum
        {
            get
            {
                // Enum.Parse throws when the value is null or not a name in
                // RiskCategoryEnumeration. The match is case-sensitive.
                return (RiskCategoryEnumeration)Enum.Parse(typeof(RiskCategoryEnumeration), this.OverVoltageRiskCategory.Value);
            }
        }
        public BooleanElectricalProperty IsKsAutomatic { get {return this.isKsAutomatic; } }

        /// <summary>
        /// The list copies the keys of the authorised voltages at call time, so later changes to
        /// the authorised values do not affect it.
        /// </summary>
        public List<double> ReadVrList()
        {
            return new List<double>(this.Vr.ValueList.Keys);
        }
        #region CREATION OF PROPERTIES

        /// <summary>
        /// Builds every property with default values from the resources. Derived types call this on
        /// creation. Deserialised objects skip it and rely on OnDeserialization and the version
        /// upgrades.
        /// </summary>
        protected void CreateProperties()
        {
            var resources = ElectricalEquipmentResources.Instance;
            var myType = GetType();

            this.targetCosPhi = new DoubleElectricalProperty(resources, "EC.NET.ATT.TargetCosPhi", myType, this, "TargetCosPhi");
            this.frequencyProperty = new IntegerCollectionElectricalProperty(resources, "EC.NET.ATT.Frequency", myType, this, "Frequency");
            this.vrHvProperty = new VoltageElectricalProperty(resources, "EC.NET.ATT.VrHV", myType, this, "VrHv");
            this.vrProperty = new VoltageElectricalProperty(resources, "EC.NET.ATT.VR", myType, this, "Vr");
            // The authorised secondary voltages depend on the frequency, so frequencyProperty must
            // be created before this line. The current Vr is passed so it can be kept when still
            // authorised.
            this.vrProperty.UpdateAuthorizedValues(TransformerSearch.ReadListAuthorizedVrOfTransformer(false, this.Frequency.Value), this.vrProperty.Value);
            this.isSwitchCombinationEnabled = new BooleanElectricalProperty(resources, "EC.NET.ATT.IsSwitchCombinationEnabled", myType, this,
                "IsSwitchCombinationEnabled");

            this.systemEarthingArrangementProperty = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.SystemEarthingArrangement", myType, this, "SystemEarthingArrangement");
            this.cablesMaxCsaRequestedProperty = new CableCsaProperty(resources, "EC.NET.ATT.CablesMaxCSARequested", myType, this, "CablesMaxCsaRequested");
            this.cablesNeutralPhaseCsaRequestedProperty = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.CablesNeutralPhaseCSARequested", myType, this, "CablesNeutralPhaseCsaRequested");
            this.switchgearIsCascadingAllowedProperty = new BooleanElectricalProperty(resources, "EC.ED.ATT.SwitchgearIsCascadingAllowed", myType, this, "SwitchgearIsCascadingAllowed");
            this.CablesAirAmbientTemperature = new DoubleElectricalProperty(resources, "EC.NET.ATT.CablesAirAmbientTemperature", myType, this, "CablesAirAmbientTemperature");
            this.CablesGroundAmbientTemperature = new DoubleElectricalProperty(resources, "EC.NET.ATT.CablesGroundAmbientTemperature", myType, this, "CablesGroundAmbientTemperature");
            this.CablesMaxDeltaU = new DoubleElectricalProperty(resources, "EC.NET.ATT.CablesMaxDeltaU", myType, this, "CablesMaxDeltaU");
            this.BtsAirAmbientTemperature = new DoubleElectricalProperty(resources, "EC.NET.ATT.BtsAirAmbientTemperature", myType, this, "BtsAirAmbientTemperature");
            this.BtsMaxDeltaU = new DoubleElectricalProperty(resources, "EC.NET.ATT.BtsMaxDeltaU", myType, this, "BtsMaxDeltaU");
            this.passiveLoadsMaxDeltaU = new DoubleElectricalProperty(resources, "EC.NET.ATT.PassiveLoadsMaxDeltaU", myType, this, "PassiveLoadsMaxDeltaU");
            this.lightingsMaxDeltaU = new DoubleElectricalProperty(resources, "EC.NET.ATT.LightingsMaxDeltaU", myType, this, "LightingsMaxDeltaU");
            this.sockectsMaxDeltaU = new DoubleElectricalProperty(resources, "EC.NET.ATT.SockectsMaxDeltaU", myType, this, "SockectsMaxDeltaU");
            this.motorsMaxDeltaU = new DoubleElectricalProperty(resources, "EC.NET.ATT.MotorsMaxDeltaU", myType, this, "MotorsMaxDeltaU");
            this.motorsMaxDeltaUStart = new DoubleElectricalProperty(resources, "EC.NET.ATT.MotorsMaxDeltaUStart", myType, this, "MotorsMaxDeltaUStart");
            this.InitializeFuseProperties(resources, myType);
            this.IsCachingEnabled = new BooleanElectricalProperty(resources, "EC.NET.ATT.IsCachingEnabled", myType, this, "IsCachingEnabled");
            this.reactivePowerForCompensationThreshold = new DoubleElectricalProperty(resources, "EC.NET.ATT.ReactivePowerForCompensationThreshold",
                myType, this, "ReactivePowerForCompensationThreshold");
            // The handler is attached after the property is built, so the default value set at
            // creation does not push into the runtime caches. Only later changes do.
            this.IsCachingEnabled.ValueChanged += IsCachingEnabled_ValueChanged;
            this.areFusesEnabled = new BooleanElectricalProperty(resources, "EC.NET.ATT.AreFusesEnabled", myType, this, "AreFusesEnabled");
            this.isKsAutomatic = new BooleanElectricalProperty(resources, "EC.NET.ATT.IsKsAutomatic", myType, this, "IsKsAutomatic");


            this.sizingCurrentChoiceProperty = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.SizingCurrentChoice", myType, this, "SizingCurrentChoiceProperty");

            this.surgeProtectionIsEnabled = new BooleanElectricalProperty(resources, "EC.NET.ATT.SurgeProtectionIsEnabled", myType, this, "SurgeProtectionIsEnabled");
            this.lightingProtectionIsEnabled = new BooleanElectricalProperty(resources, "EC.NET.ATT.LightingProtectionIsEnabled", myType, this, "LightingProtectionIsEnabled");
            this.levelOfProtection = new DoubleElectricalProperty(resources, "EC.NET.ATT.LevelOfProtection", myType, this, "LevelOfProtection");
            this.overVoltageRiskCategory = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.OverVoltageRiskCategory", myType, this, "OverVoltageRiskCategory");

            // Must run after levelOfProtection and overVoltageRiskCategory are created, because
            // the refreshes read their current values.
            this.InitializeRiskLevelOfProtection();

            // These stay not applicable until surge protection is enabled. The v0.X.40 upgrade
            // sets them from the surge switch.
            this.lightingProtectionIsEnabled.IsApplicable = false;
            this.levelOfProtection.IsApplicable = false;
            this.overVoltageRiskCategory.IsApplicable = false;
        }

        private void InitializeFuseProperties(AbstractAssemblyResources resources, Type myType)
        {
            this.fuseTechnology = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.FuseTechnology", myType, this, "fuseTechnology");

            this.isFuseSizedAlone = new BooleanElectricalProperty(resources, "EC.NET.ATT.IsFuseSizedAlone", myType, this, "IsFuseSizedAlone");
        }

        private void IsCachingEnabled_ValueChanged(object sender, EventArgs e)
        {
            // Both the database data cache and the solution cache are global, so toggling this on
            // any distribution switches caching for all of them.
            RuntimeDatabase.DatabaseDataCatchManager.CacheEnabled = ((BooleanElectricalProperty)sender).Value;
            RuntimeDatabase.SolutionCachingManager.CacheEnabled = ((BooleanElectricalProperty)sender).Value;
        }

        private void InitializeRiskLevelOfProtection()
        {
            var resources = ElectricalEquipmentResources.Instance;
            var myType = GetType();
            // The level of protection is rebuilt before the per-risk levels are created, so its
            // authorised values come from the current resources while the stored value is kept.
            this.RefreshLevelOfProtection();

            

            this.levelOfProtectionForLowRisk = new DoubleElectricalProperty(resources, "EC.NET.ATT.LevelOfProtectionForLowRisk", myType, this, "LevelOfProtectionForLowRisk");
            this.levelOfProtectionForLowRisk.IsApplicable = false;
            this.levelOfProtectionForMediumRisk = new DoubleElectricalProperty(resources, "EC.NET.ATT.LevelOfProtectionForMediumRisk", myType, this, "LevelOfProtectionForMediumRisk");
            this.levelOfProtectionForMediumRisk.IsApplicable = false;
            this.levelOfProtectionForHighRisk = new DoubleElectricalProperty(resources, "EC.NET.ATT.LevelOfProtectionForHighRisk", myType, this, "LevelOfProtectionForHighRisk");
            this.levelOfProtectionForHighRisk.IsApplicable = false;
            this.levelOfProtectionForMaximumRisk = new DoubleElectricalProperty(resources, "EC.NET.ATT.LevelOfProtectionForMaximumRisk", myType, this, "LevelOfProtectionForMaximumRisk");
            this.levelOfProtectionForMaximumRisk.IsApplicable = false;

            // These two refreshes run after the per-risk properties exist. A risk category list
            // without the Maximum entry is rebuilt, and the max CSA property gets the current
            // value list.
            this.RefreshOverVoltageRiskCatagory();
            this.RefreshMaxCSARequestedProperty();
        }

        private void RefreshOverVoltageRiskCatagory()
        {
            var resources = ElectricalEquipmentResources.Instance;
            var myType = GetType();
            // Only a category list saved without the Maximum entry is rebuilt. A list that already
            // has it keeps its state, including IsApplicable, because the same instance stays in
            // place.
            if (!this.overVoltageRiskCategory.ValueList.ContainsKey(RiskCategoryEnumeration.Maximum.ToString()))
            {
                // The old selection is carried over to the rebuilt property. Without this,
                // upgrading would reset the user's risk category to the resource default.
                string oldValue = this.overVoltageRiskCategory.Value;
                this.overVoltageRiskCategory = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.OverVoltageRiskCategory", myType, this, "OverVoltageRiskCategory");
                this.overVoltageRiskCategory.Value = oldValue;
            }
        }

        private void RefreshLevelOfProtection()
        {
            var resources = ElectricalEquipmentResources.Instance;
            var myType = GetType();
            // The value is read before replacement because the new instance starts from resource
            // defaults. This needs levelOfProtection to be non-null already, which
            // CreateProperties and the v0.X.40 upgrade ensure before calling.
            double currentLevelOfProctionValue = this.levelOfProtection.Value;
            this.levelOfProtection = new DoubleElectricalProperty(resources, "EC.NET.ATT.LevelOfProtection", myType, this, "LevelOfProtection");
            this.levelOfProtection.Value = currentLevelOfProctionValue;
        }

        private void RefreshMaxCSARequestedProperty()
        {
            var resources = ElectricalEquipmentResources.Instance;
            var myType = GetType();
            // If the saved CSA is no longer in the rebuilt value list, it falls back to 0.0003
            // instead of keeping a value the list cannot select.
            double currentMaxCsaRequestedValue = this.cablesMaxCsaRequestedProperty.Value;
            this.cablesMaxCsaRequestedProperty = new CableCsaProperty(resources, "EC.NET.ATT.CablesMaxCSARequested", myType, this, "CablesMaxCsaRequested");
            if(!this.cablesMaxCsaRequestedProperty.ValueList.ContainsKey(currentMaxCsaRequestedValue))
            {
                this.cablesMaxCsaRequestedProperty.Value = 0.0003;
            }
            else
            {
                this.cablesMaxCsaRequestedProperty.Value = currentMaxCsaRequestedValue;
            }
        }

        #endregion

        #region IDeserializationCallback Members

        /// <summary>
        /// When an object of this type is deserilized, It's created without constructor. We must force association between electrical properties
        /// and there associated resources.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            // Indentation is paired with Unindent below. An exception in the loop would leave the
            // logger indented.
            Logger.Indent();
            //re associate all ResourcesAssembly to ElectricalVariables
            foreach (ElectricalProperty electricalVariable in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                electricalVariable.AssemblyResources = ElectricalEquipmentResources.Instance;
            }
            Logger.Unindent();
        }

        #endregion

        /// <summary>
        /// Detaches the event subscribers of every electrical property, including the caching
        /// handler attached in CreateProperties.
        /// </summary>
        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.21 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X21Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            Type myType = GetType();
            // Recreates both fuse properties, so any fuse values already present are replaced by
            // defaults.
            this.InitializeFuseProperties(resources, myType);
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.24.1 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X241Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            Type myType = GetType();
            this.areFusesEnabled = new BooleanElectricalProperty(resources, "EC.NET.ATT.AreFusesEnabled", myType, this, "AreFusesEnabled");
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.24 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X24Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            Type myType = GetType();
            this.targetCosPhi = new DoubleElectricalProperty(resources, "EC.NET.ATT.TargetCosPhi",
                                   myType, this, "TargetCosPhi");
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.25 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X25Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            Type myType = GetType();
            this.reactivePowerForCompensationThreshold =
                new DoubleElectricalProperty(resources, "EC.NET.ATT.ReactivePowerForCompensationThreshold", myType, this,
                                             "ReactivePowerForCompensationThreshold");
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.28 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X28Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            Type myType = GetType();
            this.motorsMaxDeltaUStart = new DoubleElectricalProperty(resources, "EC.NET.ATT.MotorsMaxDeltaUStart",
                                           myType, this, "MotorsMaxDeltaUStart");
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.30 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X30Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            this.sizingCurrentChoiceProperty = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.SizingCurrentChoice",
						GetType(),this,"SizingCurrentChoiceProperty");
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.35 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X35Compatibity()
        {
            // This upgrade may run on a project that already has the property. It is created only
            // when missing, then always reloaded.
            if (this.isKsAutomatic == null)
            {
                var resources = ElectricalEquipmentResources.Instance;
                var myType = GetType();
                this.isKsAutomatic = new BooleanElectricalProperty(resources, "EC.NET.ATT.IsKsAutomatic", myType, this, "IsKsAutomatic");
            }
            this.IsKsAutomatic.Reload();
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.49 project dev version.
        /// New max csa collection is put in electrical properties.
        /// The property needs to be redeclared to take into account value updates.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X49Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;

            // Same pattern as RefreshMaxCSARequestedProperty: keep the saved CSA if the new list
            // has it, otherwise use 0.0003. The range values are then reloaded so the limits match
            // the new list.
            double currentCsaRequestedValue = this.CablesMaxCsaRequested.Value;
            this.cablesMaxCsaRequestedProperty = new CableCsaProperty(resources, "EC.NET.ATT.CablesMaxCSARequested", this.GetType(), this, "CsaMaxRequested");
            if(!this.cablesMaxCsaRequestedProperty.ValueList.ContainsKey(currentCsaRequestedValue))
            {
                this.cablesMaxCsaRequestedProperty.Value = 0.0003;
            }
            else
            {
                this.cablesMaxCsaRequestedProperty.Value = currentCsaRequestedValue;
            }
            this.cablesMaxCsaRequestedProperty.ReLoadRangeValues();
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.40 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X40Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            var myType = GetType();

            // Each property is created only when the older project lacks it, so values already
            // saved are kept. InitializeRiskLevelOfProtection below reads levelOfProtection and
            // overVoltageRiskCategory, so both must be non-null before it runs.
            this.surgeProtectionIsEnabled =  this.surgeProtectionIsEnabled ?? new BooleanElectricalProperty(resources, "EC.NET.ATT.SurgeProtectionIsEnabled", myType, this, "SurgeProtectionIsEnabled");
            this.overVoltageRiskCategory = this.overVoltageRiskCategory?? new StringCollectionElectricalProperty(resources, "EC.NET.ATT.OverVoltageRiskCategory", myType, this, "OverVoltageRiskCategory");
            this.lightingProtectionIsEnabled =this.lightingProtectionIsEnabled?? new BooleanElectricalProperty(resources, "EC.NET.ATT.LightingProtectionIsEnabled", myType, this, "LightingProtectionIsEnabled");
            this.levelOfProtection = this.levelOfProtection?? new DoubleElectricalProperty(resources, "EC.NET.ATT.LevelOfProtection", myType, this, "LevelOfProtection");
            
            this.InitializeRiskLevelOfProtection();

            // Applicability of the three surge-dependent properties follows the surge protection
            // switch. CreateProperties leaves them all not applicable.
            if (!this.surgeProtectionIsEnabled.Value)
            {
                this.overVoltageRiskCategory.IsApplicable =  false;
                this.levelOfProtection.IsApplicable = false;
                this.lightingProtectionIsEnabled.IsApplicable = false;
            }
            else
            {
                this.overVoltageRiskCategory.IsApplicable = true;
                this.levelOfProtection.IsApplicable = true;
                this.lightingProtectionIsEnabled.IsApplicable = true;
            }
        }

        /// <summary>
        /// Define new properties needed to be compatible with v0.X.48 project dev version.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X48Compatibity()
        {
            var resources = ElectricalEquipmentResources.Instance;
            // The per-risk properties must exist before EnableDisable runs.
            // DisableAllLavelOfProtection only guards the low-risk one for null.
            this.InitializeRiskLevelOfProtection();
            this.EnableDisableLeveOfProtectionForOverVoltageRiskCategory();
            this.UpdateProjectParameter();
        }

        private void UpdateProjectParameter()
        {
            var resources = ElectricalEquipmentResources.Instance;
            // Only projects in the "FranceNfc" regulation area get these three properties
            // recreated with resource defaults, which discards their saved values. Other areas
            // keep their values.
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
            {
                this.switchgearIsCascadingAllowedProperty = new BooleanElectricalProperty(resources, "EC.ED.ATT.SwitchgearIsCascadingAllowed", this.GetType(), this, "SwitchgearIsCascadingAllowed");
                this.CablesMaxDeltaU = new DoubleElectricalProperty(resources, "EC.NET.ATT.CablesMaxDeltaU", this.GetType(), this, "CablesMaxDeltaU");
                this.sizingCurrentChoiceProperty = new StringCollectionElectricalProperty(resources, "EC.NET.ATT.SizingCurrentChoice", this.GetType(), this, "SizingCurrentChoiceProperty");
            }
        }

        /// <summary>
        /// Recreates the switch combination property with defaults, dropping its saved value.
        /// </summary>
        public void ModifyIsSwitchEnabledData()
        {
            var resources = ElectricalEquipmentResources.Instance;
            Type myType = GetType();
            this.isSwitchCombinationEnabled = new BooleanElectricalProperty(resources, "EC.NET.ATT.IsSwitchCombinationEnabled", myType, this,
                "IsSwitchCombinationEnabled");
        }

       /// <summary>
       /// Call this after the risk category or lighting protection changes, so the applicable
       /// per-risk level matches them.
       /// </summary>
       public void EnableDisableLeveOfProtectionForOverVoltageRiskCategory()
        {
            // All per-risk levels are cleared first, so at most one is applicable after this
            // method.
            DisableAllLavelOfProtection();
            // A per-risk level applies only when lighting protection is off and a risk category
            // applies. With lighting protection on, DisableAllLavelOfProtection makes the general
            // level of protection applicable instead.
            if ((!this.lightingProtectionIsEnabled.Value) && (this.OverVoltageRiskCategory.IsApplicable))
            {
                // RiskCategoryAsEnum throws if the stored category text is not an enum name. A
                // category outside the four cases leaves every per-risk level disabled.
                switch (this.RiskCategoryAsEnum)
                {
                    case RiskCategoryEnumeration.Low: this.LevelOfProtectionForLowRisk.IsApplicable = true;
                        break;
                    case RiskCategoryEnumeration.Medium: this.LevelOfProtectionForMediumRisk.IsApplicable = true;
                        break;
                    case RiskCategoryEnumeration.High: this.LevelOfProtectionForHighRisk.IsApplicable = true;
                        break;
                    case RiskCategoryEnumeration.Maximum: this.LevelOfProtectionForMaximumRisk.IsApplicable = true;
                        break;
                }
            }
        }        

       /// <summary>
       /// Disable all level of protection
       /// </summary>
       private void DisableAllLavelOfProtection()
       {
           // Only the low-risk one is checked for null. The four per-risk properties are always
           // created together in InitializeRiskLevelOfProtection, so the others are assumed to
           // exist too.
           if (this.LevelOfProtectionForLowRisk != null)
           {
               this.LevelOfProtectionForLowRisk.IsApplicable = false;
               this.LevelOfProtectionForMediumRisk.IsApplicable = false;
               this.LevelOfProtectionForHighRisk.IsApplicable = false;
               this.LevelOfProtectionForMaximumRisk.IsApplicable = false;
           }
           // The general level of protection is applicable exactly when lighting protection is
           // enabled, the opposite of the per-risk levels.
           this.levelOfProtection.IsApplicable = this.lightingProtectionIsEnabled.Value;
       }
    }
}
