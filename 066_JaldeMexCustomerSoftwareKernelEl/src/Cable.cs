using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using AssemblyResources = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.AbstractAssemblyResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Base class of a cable.
    /// </summary>
    [Serializable]
    public abstract class Cable : DistributedConstant, ISynchronizedElectricalComponent, IIdentifiable, IPreviewValueChanging, IWiringSystem
    {
        #region Fields and Attributes

        /// <summary>
        /// This flag is static, so every cable in the process shares it.
        /// </summary>
        private static bool methodOfInstallationPrexists;

        /// <summary>
        /// Boolean that shows whether the cable has a PE conductor.
        /// </summary>
        private bool _hasPe;

        private bool _isNoThermalProtection;

        private PolarityEnumeration _defaultConductorsPolarity;
        private StringCollectionElectricalProperty _vDeRatio;

        private FlagsEnumElectricalProperty conductorsProperty;
        private DoubleElectricalProperty csaMaxNeutralCalculatedProperty;
        private DoubleElectricalProperty csaMaxPECalculatedProperty;
        private DoubleElectricalProperty csaMaxPhaseCalculatedProperty;
        private CableCsaProperty csaMaxRequestedProperty;
        private StringElectricalProperty designationProperty;
        private BooleanElectricalProperty externalInfluenceExplosionProperty;
        private DoubleElectricalProperty f1Property;
        private StringElectricalProperty f1ReferenceProperty;
        private DoubleElectricalProperty f2TouchingConductorsProperty;
        private StringElectricalProperty f2TouchingConductorsReferenceProperty;
        private DoubleElectricalProperty f3NeutralThdi3Property;
        private StringElectricalProperty f3NeutralThdi3ReferenceProperty;
        private DoubleElectricalProperty f3SoilThermalResistivityProperty;
        private StringElectricalProperty f3SoilThermalResistivityReferenceProperty;
        private StringCollectionElectricalProperty horizontalSpaceBetweenCableProperty;
        private StringCollectionElectricalProperty insulationProperty;
        private StringCollectionElectricalProperty isSymmetricProperty;
        private DoubleElectricalProperty izProperty;
        private DoubleElectricalProperty izRealTotProperty;
        private DoubleElectricalProperty izthProperty;
        private DoubleElectricalProperty izToleranceProperty;
        private DoubleElectricalProperty izTotProperty;
        private DoubleElectricalProperty k3Property;
        private StringElectricalProperty k3ReferenceProperty;
        private StringCollectionElectricalProperty liveConductorTypeProperty;

        [NonSerialized] private CableMethodOfInstallation methodOfInstallation;
        private StringHashtableElectricalProperty peConductorTypeProperty;
        private StringCollectionElectricalProperty peConductorTypeSingleCore;
        private StringCollectionElectricalProperty peConductorTypeMultiCore;
        private StringCollectionElectricalProperty peInstallationConditionProperty;
        private DoubleElectricalProperty izthPhaseProperty;
        private DoubleElectricalProperty izthNeutralProperty;
        private BooleanElectricalProperty isCableWithDifferentMetalproperty;


        #endregion

        #region Properties

        public abstract MethodOfInstallationWishes GetMethodOfInstallationWishesFromCable { get; }
        public abstract void SetMethodOfInstallationWishesFromCable(MethodOfInstallationWishes wishes);

        #endregion
        #region Events

        private event EventHandler<CancelValueChangeEventArgs> previewValueChangingItem;

        #endregion

        #region Event Accessord

        public event EventHandler<CancelValueChangeEventArgs> PreviewValueChanging
        {
            add
            {
                previewValueChangingItem += value;
            }
            remove
            {
                previewValueChangingItem -= value;
            }
        }

        /// <summary>
        /// A null argument or no subscribers means nothing is raised, so callers must read Cancel
        /// only on arguments they created.
        /// </summary>
        protected void OnBeforeValueChanging(CancelValueChangeEventArgs e)
        {
            if (previewValueChangingItem != null && e != null)
            {
                previewValueChangingItem(this, e);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        protected Cable()
        {
            // The step order matters here. The properties must exist before insulation, links and
            // the method of installation use them. BuildSynchronizableProperties runs last because
            // it reads methodOfInstallation.AmbientTemperatureGround, which must not be null.
            ImpedanceNeeded = true;
            BuildProperties();

            // Set insulation default value
            List<string> insulationValueList = CableSearch.Insulations;
            string insulationDefaultValue = insulationProperty.Value;

            // The stored default is kept only if the search still offers it. Otherwise the first
            // offered insulation is used. An empty list leaves the default unchanged.
            if (!insulationValueList.Contains(insulationDefaultValue) && insulationValueList.Count > 0)
                insulationDefaultValue = insulationValueList[0];

            insulationProperty.UpdateAuthorizedValues(insulationValueList, insulationDefaultValue);

            // At this point methodOfInstallation is still null, so the coherence-mode subscription
            // inside is skipped during construction.
            AddLinkedProperties();

            // HasPE is set before the default polarity because the polarity setter calls
            // UpdateConductors, which reads HasPE to add the PE flag.
            HasPE = true;

            MethodOfInstallation = ElectricalComponentFactory.Instance.CreateCableMethodOfInstallation(this);

            // UpdateConductors runs only if this value differs from the field's current value.
            DefaultConductorsPolarity = PolarityEnumeration.ThreePhases;

            BuildSynchronizableProperties();
        }

        #endregion

        #region Non-Electrical Properties

        public bool IsNoThermalProtection
        {
            get
            {
                return _isNoThermalProtection;
            }
            set
            {
                _isNoThermalProtection = value;
            }
        }

        public PolarityEnumeration DefaultConductorsPolarity
        {
            get
            {
                return _defaultConductorsPolarity;
            }
            set
            {
                if (_defaultConductorsPolarity != value)
                {
                    _defaultConductorsPolarity = value;
                    UpdateConductors();
                }
            }
        }

        public CableMethodOfInstallation MethodOfInstallation
        {
            get
            {
                return methodOfInstallation;
            }
            set
            {
                // Subscribers to PreviewValueChanging may cancel the change. A cancelled change
                // leaves the current method of installation in place and raises no
                // PropertyChanged.
                CancelValueChangeEventArgs e = new CancelValueChangeEventArgs("MethodOfInstallation", methodOfInstallation, value);
                OnBeforeValueChanging(e);
                if (e.Cancel)
                    return;

                // The old method of installation drops its event subscriptions before it is
                // replaced. The new one is not subscribed here.
                if (methodOfInstallation != null)
                    methodOfInstallation.UnSubscribeEvent();

                methodOfInstallation = value;

               OnPropertyChanged("MethodOfInstallation");

            }
        }

        #region Events management

        /// <summary>
        /// Method for ending cable
        /// </summary>
        public override void CleanAllEvents()
        {
            base.CleanAllEvents();
            if (methodOfInstallation != null)
                methodOfInstallation.CleanAllEvents();
        }

        #endregion

        /// <summary>
        /// Gets airTemperature electrical property
        /// </summary>
        public DoubleElectricalProperty AmbientTemperatureAir
        {
            get
            {
                if (methodOfInstallation != null)
                    return methodOfInstallation.AmbientTemperatureAir;
                return null;
            }
        }

        #endregion

        #region Electrical Properties

        #region Simple Properties

       
        public BooleanElectricalProperty ExternalInfluenceExplosion
        {
            get
            {
                return externalInfluenceExplosionProperty;
            }
        }

        public StringElectricalProperty Designation
        {
            get
            {
                return designationProperty;
            }
        }

        #endregion

        #region Property Lists

        [PastedProperty]
        public StringCollectionElectricalProperty LiveConductorType
        {
            get
            {
                return liveConductorTypeProperty;
            }
        }

        [PastedProperty]
        public StringHashtableElectricalProperty PEConductorType
        {
            get
            {
                return peConductorTypeProperty;
            }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty PEConductorTypeSingleCore
        {
            get
            {
                return peConductorTypeSingleCore;
            }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty PEConductorTypeMultiCore
        {
            get
            {
                return peConductorTypeMultiCore;
            }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty Insulation
        {
            get
            {
                return insulationProperty;
            }
        }

        public StringCollectionElectricalProperty IsSymmetric
        {
            get
            {
                return isSymmetricProperty;
            }
        }

        public StringCollectionElectricalProperty HorizontalSpaceBetweenCable
        {
            get
            {
                return horizontalSpaceBetweenCableProperty;
            }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty PEInstallationCondition
        {
            get
            {
                return peInstallationConditionProperty;
            }
        }

        [PastedProperty]
        public DoubleCollectionElectricalProperty CsaMaxRequested
        {
            get
            {
                return csaMaxRequestedProperty;
            }
        }

        public DoubleElectricalProperty CsaMaxPhaseCalculated
        {
            get
            {
                return csaMaxPhaseCalculatedProperty;
            }
        }

        public DoubleElectricalProperty CsaMaxNeutralCalculated
        {
            get
            {
                return csaMaxNeutralCalculatedProperty;
            }
        }

        public DoubleElectricalProperty CsaMaxPECalculated
        {
            get
            {
                return csaMaxPECalculatedProperty;
            }
        }


        public DoubleElectricalProperty F1
        {
            get
            {
                return f1Property;
            }
        }

        [PastedProperty]
        public StringElectricalProperty F1Reference
        {
            get
            {
                return f1ReferenceProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty F2TouchingConductors
        {
            get
            {
                return f2TouchingConductorsProperty;
            }
        }

        [PastedProperty]
        public StringElectricalProperty F2TouchingConductorsReference
        {
            get
            {
                return f2TouchingConductorsReferenceProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty F3SoilThermalResistivity
        {
            get
            {
                return f3SoilThermalResistivityProperty;
            }
        }

        [PastedProperty]
        public StringElectricalProperty F3SoilThermalResistivityReference
        {
            get
            {
                return f3SoilThermalResistivityReferenceProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty F3NeutralThdi3
        {
            get
            {
                return f3NeutralThdi3Property;
            }
        }

        [PastedProperty]
        public StringElectricalProperty F3NeutralThdi3Reference
        {
            get
            {
                return f3NeutralThdi3ReferenceProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty K3
        {
            get
            {
                return k3Property;
            }
        }

        [PastedProperty]
        public StringElectricalProperty K3Reference
        {
            get
            {
                return k3ReferenceProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty IzthPhase
        {
            get
            {
                return izthPhaseProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty IzthNeutral
        {
            get
            {
                return izthNeutralProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty Izth
        {
            get
            {
                return izthProperty;
            }
        }

        [PastedProperty]
        public DoubleElectricalProperty Iz
        {
            get
            {
                return izProperty;
            }
        }


        [PastedProperty]
        public DoubleElectricalProperty IzTolerance
        {
            get
            {
                return izToleranceProperty;
            }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty VDeRatio
        {
            get
            {
                return _vDeRatio;
            }
        }
        #endregion

        [PastedProperty]
        public FlagsEnumElectricalProperty Conductors
        {
            get
            {
                return conductorsProperty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Cable has PE.
        /// </summary>
        /// <value><c>true</c> if [has pe]; otherwise, <c>false</c>.</value>
        public bool HasPE
        {
            get
            {
                return _hasPe;
            }
            private set
            {
                _hasPe = value;
            }
        }

        public BooleanElectricalProperty IsCableWithDifferentMetal
        {
            get
            {
                return isCableWithDifferentMetalproperty;
            }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Builds the cable properties.
        /// </summary>
        private void BuildProperties()
        {
            AssemblyResources resources = ElectricalEquipmentResources.Instance;

            externalInfluenceExplosionProperty = new BooleanElectricalProperty(resources, "EC.CBL.ATT.ExternalInfluenceExplosion", GetType(), this, "ExternalInfluenceExplosion");

            designationProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.Designation", GetType(), this, "Designation");

            liveConductorTypeProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.LiveConductorType", GetType(), this, "LiveConductorType");

            peConductorTypeProperty = new StringHashtableElectricalProperty(resources, "EC.CBL.ATT.PEConductorType", GetType(), this, "PEConductorType");

            peConductorTypeMultiCore = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.PEConductorType_MultiCore", GetType(), this, "PEConductorType_MultiCore");

            peConductorTypeSingleCore = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.PEConductorType_SingleCore_Insulated", GetType(), this, "PEConductorTypeSingleCore");

            insulationProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.Insulation", GetType(), this, "Insulation");

            isSymmetricProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.IsSymmetric", GetType(), this, "IsSymmetric");

            horizontalSpaceBetweenCableProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.HorizontalSpaceBetweenCable", GetType(), this, "HorizontalSpaceBetweenCable");

            peInstallationConditionProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.PEInstallationCondition", GetType(), this, "PEInstallationCondition");

            csaMaxRequestedProperty = new CableCsaProperty(resources, "EC.CBL.ATT.CSAMaxRequested", GetType(), this, "CsaMaxRequested");

            csaMaxPhaseCalculatedProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.CSAMaxPhaseCalculated", GetType(), this, "CsaMaxPhaseCalculated");

            csaMaxNeutralCalculatedProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.CSAMaxNeutralCalculated", GetType(), this, "CsaMaxNeutralCalculated");

            csaMaxPECalculatedProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.CSAMaxPECalculated", GetType(), this, "CsaMaxPECalculated");

            f1Property = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F1", GetType(), this, "F1");

            f1ReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F1Reference", GetType(), this, "F1Reference");

            f2TouchingConductorsProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F2TouchingConductors", GetType(), this, "F2TouchingConductors");

            f2TouchingConductorsReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F2TouchingConductorsReference", GetType(), this, "F2TouchingConductorsReference");

            f3SoilThermalResistivityProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F3SoilThermalResistivity", GetType(), this, "F3SoilThermalResistivity");

            f3SoilThermalResistivityReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F3SoilThermalResistivityReference", GetType(), this, "F3SoilThermalResistivityReference");

            f3NeutralThdi3Property = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F3NeutralTHDi3", GetType(), this, "F3NeutralThdi3");

            f3NeutralThdi3ReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F3NeutralTHDi3Reference", GetType(), this, "F3NeutralThdi3Reference");

            k3Property = new DoubleElectricalProperty(resources, "EC.CBL.ATT.K3", GetType(), this, "K3");

            k3ReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.K3Reference", GetType(), this, "K3Reference");

            izthProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.Izth", GetType(), this, "Izth");

            izthPhaseProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.IzthPhase", GetType(), this, "IzthPhase");

            izthNeutralProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.IzthNeutral", GetType(), this, "IzthNeutral");

            izProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.Iz", GetType(), this, "Iz");

            izToleranceProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.IzTolerance", GetType(), this, "IzTolerance");

            izTotProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.IzTot", GetType(), this, "IzTota");

            izRealTotProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.IzRealTotal", GetType(), this, "IzRealTotal");

            _vDeRatio = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.VDeRatio", GetType(), this, "VDeRatio");

            conductorsProperty = new FlagsEnumElectricalProperty(resources, "EC.CBL.ATT.Conductors", GetType(), this, "Conductors");

            isCableWithDifferentMetalproperty = new BooleanElectricalProperty(resources, "EC.CBL.ATT.IsCableWithDifferentMetal", GetType(), this, "IsCableWithDifferentMetal");

        }


        private ISynchronizedElectricalComponentManager parentManager;
        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;
        private Collection<string> synchronizedNonElectricalProperties;

        /// <summary>
        /// Multiply a section in square millimetres by this value to get square metres. Example: 16
        /// mm² × 1E-6 = 1.6E-5 m².
        /// </summary>
        public const double SectionRatioFromSquareMilliMeterstoSquareMeters = 1E-6;
        private const double MIN_PHASE_CURRENT_FOR_REDUCED_NEUTRAL = 20.0;

        public void BuildSynchronizableProperties()
        {
            this.synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
            this.synchronizedNonElectricalProperties = new Collection<string>();

            // Dictionary.Add throws if a key appears twice, so every property listed here must
            // have a distinct Key.
            this.synchronizedElectricalProperties.Add(this.Length.Key, this.Length);
            this.synchronizedElectricalProperties.Add(this.PhaseConductorCore.Key, this.PhaseConductorCore);
            this.synchronizedElectricalProperties.Add(this.NeutralConductorCore.Key, this.NeutralConductorCore);
            this.synchronizedElectricalProperties.Add(this.PEConductorCore.Key, this.PEConductorCore);
            this.synchronizedElectricalProperties.Add(this.Insulation.Key, this.Insulation);
            this.synchronizedElectricalProperties.Add(this.LiveConductorType.Key, this.LiveConductorType);
            this.synchronizedElectricalProperties.Add(this.PEConductorType.Key, this.PEConductorType);
            this.synchronizedElectricalProperties.Add(this.PEConductorTypeSingleCore.Key, this.PEConductorTypeSingleCore);
            this.synchronizedElectricalProperties.Add(this.PEConductorTypeMultiCore.Key, this.PEConductorTypeMultiCore);
            // The method of installation is synchronized by name, because it is an object and not
            // an electrical property.
            this.synchronizedNonElectricalProperties.Add("MethodOfInstallation");
            this.synchronizedElectricalProperties.Add(this.AmbientTemperatureAir.Key, this.AmbientTemperatureAir);
            this.synchronizedElectricalProperties.Add(this.methodOfInstallation.AmbientTemperatureGround.Key, this.methodOfInstallation.AmbientTemperatureGround);
            this.synchronizedElectricalProperties.Add(this.CsaMaxRequested.Key, this.CsaMaxRequested);
            this.synchronizedElectricalProperties.Add(this.DeltaUMax.Key, this.DeltaUMax);
            this.synchronizedElectricalProperties.Add(this.Ir.Key, this.Ir);
            this.synchronizedElectricalProperties.Add(this.KUser.Key, this.KUser);
            this.synchronizedElectricalProperties.Add(this.SizingCurrentChoice.Key, this.SizingCurrentChoice);

        }

        /// <summary>
        /// Adds the linked properties.
        /// </summary>
        protected void AddLinkedProperties()
        {
            // Linked properties
            peConductorTypeProperty.LinkedElectricalProperty = LiveConductorType;

            if (methodOfInstallation != null)
                methodOfInstallation.SubscribeEventOnCoherenceModeChange();
        }

        #region XML Serialization

        public override void OnDeserialization(object sender)
        {
            AssemblyResources resources = ElectricalEquipmentResources.Instance;

            // Needed as OwnerObjectPropertyName is not serialized
            LiveConductorType.OwnerObjectPropertyName = LiveConductorType.Key.Substring(LiveConductorType.Key.LastIndexOf(".",System.StringComparison.Ordinal) + 1);

            // methodOfInstallation is not serialized, so it is null after loading. It is recreated
            // and subscribed, except for a cable whose change choice is SourceEvalSecondCable,
            // which keeps none.
            if (ComponentChangeChoice != null)
            {
                if (methodOfInstallation == null)
                {
                    if (ComponentChangeChoice.Value != WiringSystemChoice.SourceEvalSecondCable.ToString())
                    {
                        methodOfInstallation = ElectricalComponentFactory.Instance.CreateCableMethodOfInstallation(this);
                        methodOfInstallation.SubscribeEventOnCoherenceModeChange();
                    }
                }
            }
            else
            {
                if (methodOfInstallation == null)
                {
                    methodOfInstallation = ElectricalComponentFactory.Instance.CreateCableMethodOfInstallation(this);
                    methodOfInstallation.SubscribeEventOnCoherenceModeChange();
                }
            }
            // Deserialize electrical properties
            foreach (ElectricalProperty electricalProperty in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                electricalProperty.AssemblyResources = ElectricalEquipmentResources.Instance;
                electricalProperty.OnDeserialization(this);

                if (electricalProperty.LinkedElectricalProperty != null)
                    electricalProperty.LinkedElectricalProperty = electricalProperty.LinkedElectricalProperty;
            }

            // Files saved before these two properties existed load them as null, so they are
            // recreated with defaults.
            if (izTotProperty == null)
            {
                izTotProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.IzTot", GetType(), this, "IzTotal");
            }
            if (izRealTotProperty == null)
            {
                izRealTotProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.IzRealTotal", GetType(), this, "IzRealTotal");
            }

            // The ValueChanging handler is attached before the current coherence mode is assigned
            // back to itself.
            CoherenceModeProperty.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(this.CoherenceModeProperty_ValueChanging);
            CoherenceMode.Value = CoherenceMode.Value;
            SubscribeToElectricalPropertyValueChangedEvent();
        }

        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Updates the conductors according to polarity.
        /// </summary>
        protected void UpdateConductors()
        {
            // Polarity is stored as text and parsed back to the enum. Enum.Parse throws if the
            // stored text is not a member name, so Polarity.Value must always hold a valid
            // PolarityEnumeration name.
            PolarityEnumeration polarityvalue = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), Polarity.Value);
            // An undetermined polarity falls back first to DefaultConductorsPolarity and then to
            // three phases, so the switch below always gets a concrete polarity.
            if (polarityvalue == PolarityEnumeration.Undefined)
                polarityvalue = DefaultConductorsPolarity;
            if (polarityvalue == PolarityEnumeration.Undefined)
                polarityvalue = PolarityEnumeration.ThreePhases;

            // Only the polarities that carry a neutral set HasNeutral. The flags below read
            // HasNeutral, so it must be set before them.
            HasNeutral = polarityvalue == PolarityEnumeration.ThreePhasesPlusNeutral || polarityvalue == PolarityEnumeration.SinglePhaseAndNeutral || polarityvalue == PolarityEnumeration.ThreePhasesNeutral || polarityvalue == PolarityEnumeration.OnePhaseNeutral;

            CableConductors conductors = 0;

            // An undetermined earthing arrangement is handled as TN. This only affects the TN-C test
            // below, since TN and Undetermined lead to the same conductors.
            SystemEarthingArrangementEnumeration sea = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.SystemEarthingArrangement.Value);
            if (sea == SystemEarthingArrangementEnumeration.Undetermined)
                sea = SystemEarthingArrangementEnumeration.TN;

            // Worked example: ThreePhasesPlusNeutral in TN with a PE gives Phase1 | Phase2 |
            // Phase3 | Neutral | PE. A polarity not listed here adds no phase flag.
            switch (polarityvalue)
            {
                case PolarityEnumeration.SinglePhaseAndNeutral:
                case PolarityEnumeration.OnePhaseNeutral:
                case PolarityEnumeration.OnePhase:
                    conductors |= CableConductors.Phase1;
                    break;
                case PolarityEnumeration.TwoPhases:
                    conductors |= CableConductors.Phase1;
                    conductors |= CableConductors.Phase2;
                    break;
                case PolarityEnumeration.ThreePhasesPlusNeutral:
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    conductors |= CableConductors.Phase1;
                    conductors |= CableConductors.Phase2;
                    conductors |= CableConductors.Phase3;
                    break;
            }

            // In TN-C, a cable with both neutral and PE gets the combined Both flag (PEN) instead of
            // separate Neutral and PE flags. Example: ThreePhasesNeutral in TN-C with a PE gives
            // Phase1 | Phase2 | Phase3 | Both.
            if (sea == SystemEarthingArrangementEnumeration.TNC && this.HasNeutral && this.HasPE)
                conductors |= CableConductors.Both;
            else
            {
                if (this.HasNeutral)
                    conductors |= CableConductors.Neutral;

                if (this.HasPE)
                    conductors |= CableConductors.PE;
            }

            // The three sizing flags are derived from the same bit mask that is stored in
            // Conductors, so they stay consistent with it.
            ShouldSizeNeutral = (conductors & CableConductors.Neutral) == CableConductors.Neutral;
            ShouldSizePEN = (conductors & CableConductors.Both) == CableConductors.Both;
            ShouldSizePE = (conductors & CableConductors.PE) == CableConductors.PE;

            // The flags are stored as their integer value in the flags property.
            Conductors.Value = (int)conductors;
        }

        /// <summary>
        /// Adds the PE.
        /// </summary>
        public void AddPE()
        {
            HasPE = true;
            UpdateConductors();
        }

        /// <summary>
        /// Removes the PE.
        /// </summary>
        public void RemovePE()
        {
            HasPE = false;
            UpdateConductors();
        }

        public double VoltageDrop { get; set; }

        internal override void SubscribeToElectricalPropertyValueChangedEvent()
        {
            base.SubscribeToElectricalPropertyValueChangedEvent();
            // The method of installation is subscribed only for cables that are not the
            // SourceEvalSecondCable choice, the same condition under which OnDeserialization
            // creates one.
            if (ComponentChangeChoice != null)
            {
                if (ComponentChangeChoice.Value != WiringSystemChoice.SourceEvalSecondCable.ToString())
                {
                    methodOfInstallation.SubscribeEventOnCoherenceModeChange();
                }
            }
        }

        #endregion

        #region ISynchronizedElectricalComponent Members
        public bool IsSynchronized
        {
            get
            {
                return true;
            }
        }
        public bool HasNeutral { get; protected set; }
        public bool ShouldSizeNeutral { get; protected set; }
        public bool ShouldSizePE { get; protected set; }
        public bool ShouldSizePEN { get; protected set; }
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get
            {
                return parentManager;
            }
            set
            {
                parentManager = value;
            }
        }
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get
            {
                return this.synchronizedElectricalProperties;
            }
        }
        public Collection<string> SynchronizedNonElectricalProperties
        {
            get
            {
                return this.synchronizedNonElectricalProperties;
            }
        }
        public Guid ExploitationModeIdentifier
        {
            get
            {
                return Guid.Empty;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the neutral phase ratio.
        /// </summary>
        /// <param name="sizingConductor">The sizing conductor.</param>
        /// <param name="sizePhase">The size phase.</param>
        /// <param name="sizeNeutral">The size neutral.</param>
        /// <returns></returns>
        public NeutralPhaseRatioEnum GetNeutralPhaseRatio(CableActiveConductor sizingConductor, double sizePhase, double sizeNeutral)
        {
            // If the phase is the sizing conductor and the live conductors are not PhaseNeutral,
            // the neutral is full size.
            if (sizingConductor == CableActiveConductor.Phase)
            {
                if (LiveConductorType.Value != CableLiveConductorType.PhaseNeutral.ToString())
                    return NeutralPhaseRatioEnum.Full;
            }

            // A reduced neutral needs three things at once: the user asked for Reduced, the
            // neutral size is below one tenth of the phase size, and the phase value is above 20.
            // Example: phase 25 and neutral 2 give Reduced, because 2 < 2.5 and 25 > 20. Phase 16
            // gives Half.
            if (sizingConductor == CableActiveConductor.Neutral)
            {
                if (NeutralPhaseCsaRequested.Value == NeutralPhaseRatioEnum.Reduced.ToString()
                    && sizeNeutral < (0.1 * sizePhase)
                    && sizePhase > MIN_PHASE_CURRENT_FOR_REDUCED_NEUTRAL)
                {
                    return NeutralPhaseRatioEnum.Reduced;
                }
            }

            // Every case not returned above, including a Neutral request that fails any reduced
            // condition, is reported as Half.
            return NeutralPhaseRatioEnum.Half;
        }

        public override void ModifyForKernelProjectDevVersion0X24Compatibity()
        {
            // The tolerance is reset to its default only for the two listed regulation areas.
            // Other areas keep the loaded value.
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc" || ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
            {
                DoubleElectricalProperty newIzTolerancePropertyDefaultValue = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CBL.ATT.IzTolerance", GetType(), this, "IzTolerance");
                IzTolerance.UpdateValueWithDefaultValue(newIzTolerancePropertyDefaultValue);
            }
        }

        
        public void ModifyForKernelProjectDevVersion0X30Compatibity()
        {
            base.ModifyForKernelProjectDevVersion0X30Compatibity();
            // Dictionary.Add throws if SizingCurrentChoice is already a key, so this step must run
            // only on data that lacks it.
            synchronizedElectricalProperties.Add(this.SizingCurrentChoice.Key, this.SizingCurrentChoice);
        }

        public static bool MethodOfInstallationPrexists
        {
            get
            {
                return methodOfInstallationPrexists;
            }
            set
            {
                methodOfInstallationPrexists = value;
            }
        }

        public override void ModifyForKernelProjectDevVersion0X48Compatibity()
        {
            base.ModifyForKernelProjectDevVersion0X24Compatibity();
            base.ModifyForKernelProjectDevVersion0X48Compatibity();
            AssemblyResources resources = ElectricalEquipmentResources.Instance;
            // Projects older than this property load it as null, so it is created here.
            if (isCableWithDifferentMetalproperty == null)
                isCableWithDifferentMetalproperty = new BooleanElectricalProperty(resources, "EC.CBL.ATT.IsCableWithDifferentMetal", GetType(), this, "IsCableWithDifferentMetal");
            // The requested section is rebuilt so it gets the current list of values. The saved
            // value is kept only if that list still contains it, otherwise it becomes 0.0003.
            double csaMaxRequestedSavedValue = csaMaxRequestedProperty.Value;
            csaMaxRequestedProperty = new CableCsaProperty(resources, "EC.CBL.ATT.CSAMaxRequested", GetType(), this, "CsaMaxRequested");
            if (!csaMaxRequestedProperty.ValueList.ContainsKey(csaMaxRequestedSavedValue))
                csaMaxRequestedProperty.Value = 0.0003;
            else
                csaMaxRequestedProperty.Value = csaMaxRequestedSavedValue;
            // The PE conductor type properties are rebuilt last so the default type is picked from
            // the new lists.
            UpdatePEConductorTypeForMultiCore(resources);
        }

        public void ModifyForKernelProjectDevVersion0X49Compatibity() 
        {
            AssemblyResources resources = ElectricalEquipmentResources.Instance;

            // This repeats the rebuild and fallback of the requested section, then reloads its
            // range so the value list is refreshed.
            double csaMaxRequestedSavedValue = csaMaxRequestedProperty.Value;
            csaMaxRequestedProperty = new CableCsaProperty(resources, "EC.CBL.ATT.CSAMaxRequested", GetType(), this, "CsaMaxRequested");
            if (!csaMaxRequestedProperty.ValueList.ContainsKey(csaMaxRequestedSavedValue))
                csaMaxRequestedProperty.Value = 0.0003;
            else
                csaMaxRequestedProperty.Value = csaMaxRequestedSavedValue;
            csaMaxRequestedProperty.ReLoadRangeValues();
        }

        public virtual void ModifyForKernelProjectDevVersion0X487Compatibity() 
        {
            // Each key is added only if missing, so running this step again does not throw.
            if (!synchronizedElectricalProperties.ContainsKey(PEConductorTypeSingleCore.Key))
                synchronizedElectricalProperties.Add(PEConductorTypeSingleCore.Key, PEConductorTypeSingleCore);

            if (!synchronizedElectricalProperties.ContainsKey(PEConductorTypeMultiCore.Key)) 
                synchronizedElectricalProperties.Add(PEConductorTypeMultiCore.Key, PEConductorTypeMultiCore);
        }

        private void UpdatePEConductorTypeForMultiCore(AssemblyResources resources)
        {
            // Both PE lists are recreated before SetDefaultPeConductorType, which reads their
            // values.
            peConductorTypeMultiCore = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.PEConductorType_MultiCore", GetType(), this, "PEConductorType_MultiCore");
            peConductorTypeSingleCore = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.PEConductorType_SingleCore_Insulated", GetType(), this, "PEConductorTypeSingleCore");
            SetDefaultPeConductorType();
        }
        public void SetDefaultPeConductorType()
        {
            // The range is reloaded first so the loops below match against current keys.
            PEConductorType.ReLoadRangeValues();
            if (LiveConductorType != null)
            {
                // PhaseNeutral cables (multi-core, as the list gives them) take the multi-core PE type.
                // PhaseNeutralPE and SinglePhase cables (single-core) take the single-core type. Any
                // other live type leaves PEConductorType unchanged.
                if (LiveConductorType.Value == CableLiveConductorType.PhaseNeutral.ToString() || LiveConductorType.Value == CableLiveConductorType.Multi_core.ToString())
                {
                    // If several keys match, the last one wins. If none match, the value stays as
                    // it was.
                    foreach (string key in PEConductorType.ValueList.Keys)
                    {
                        if (key.ToString() == PEConductorTypeMultiCore.Value.ToString())
                        {
                            PEConductorType.Value = key;
                        }
                    }
                }
                else if (LiveConductorType.Value == CableLiveConductorType.PhaseNeutralPE.ToString()
                || LiveConductorType.Value == CableLiveConductorType.SinglePhase.ToString() || LiveConductorType.Value == CableLiveConductorType.Single_core.ToString())
                {
                    foreach (string key in PEConductorType.ValueList.Keys)
                    {
                        if (key.ToString() == PEConductorTypeSingleCore.Value.ToString())
                        {
                            PEConductorType.Value = key;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
