using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation
{
    /// <summary>
    /// List of method of installation for 1 conductor and 2 conductors for a france nfc (Europe) cable.
    /// </summary>
    [Serializable]
    public class CableMethodOfInstallation : InternationalIec.MethodOfInstallation.CableMethodOfInstallation
    {
        /// <summary>
        /// Initialize an instance of CableMethodOfInstallation.
        /// </summary>
        /// <param name="owner">Cable</param>
        public CableMethodOfInstallation(Cable owner) : base(owner)
        {
        }

        #region Properties

        private IntegerElectricalProperty numberOfLayer;
        /// <summary>
        /// Get or set a IntegerElectricalProperty.
        /// </summary>
        public IntegerElectricalProperty NumberOfLayer
        {
            set { numberOfLayer = value; }
            get { return numberOfLayer; }
        }

        private DoubleElectricalProperty f0Property;
        /// <summary>
        /// Get or set a DoubleElectricalProperty.
        /// </summary>
        public DoubleElectricalProperty F0
        {
            set { f0Property = value; }
            get { return f0Property; }
        }

        private StringElectricalProperty groupingFactors;
        /// <summary>
        /// Get or set an StringElectricalProperty.
        /// </summary>
        public StringElectricalProperty GroupingFactors
        {
            set { groupingFactors = value; }
            get { return groupingFactors; }
        }

        private IntegerElectricalProperty numberOfVerticalConduit;
        /// <summary>
        /// Get or set a IntegerElectricalProperty.
        /// </summary>
        public IntegerElectricalProperty NumberOfVerticalConduit
        {
            set { numberOfVerticalConduit = value; }
            get { return numberOfVerticalConduit; }
        }

        private IntegerElectricalProperty numberOfHorizontalConduit;
        /// <summary>
        /// Get or set a IntegerElectricalProperty.
        /// </summary>
        public IntegerElectricalProperty NumberOfHorizontalConduit
        {
            set { numberOfHorizontalConduit = value; }
            get { return numberOfHorizontalConduit; }
        }

        private StringCollectionElectricalProperty numberOfCablePerConduit;
        /// <summary>
        /// Get or set an StringCollectionElectricalProperty.
        /// </summary>
        public StringCollectionElectricalProperty NumberOfCablePerConduit
        {
            set { numberOfCablePerConduit = value; }
            get { return numberOfCablePerConduit; }
        }

        private StringCollectionElectricalProperty arrangementTouchingConduit;
        /// <summary>
        /// Get or set an StringCollectionElectricalProperty.
        /// </summary>
        public StringCollectionElectricalProperty ArrangementTouchingConduit
        {
            set { arrangementTouchingConduit = value; }
            get { return arrangementTouchingConduit; }
        }

        private IntegerElectricalProperty numberOfAdditionalConduit;
        /// <summary>
        /// Get or set a IntegerElectricalProperty.
        /// </summary>
        public IntegerElectricalProperty NumberOfAdditionalConduit
        {
            set { numberOfAdditionalConduit = value; }
            get { return numberOfAdditionalConduit; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Build all electrical properties.
        /// </summary>
        protected override void BuildProperties()
        {
            // The base properties are built first so that the inherited ones such as NumberOfTrays
            // and ConductorArrangementTrefoilOrFlat exist before this override adds or replaces
            // its own.
            base.BuildProperties();
            ElectricalResources.Neutral.Utilities.AbstractAssemblyResources resources = ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
            numberOfLayer = new IntegerElectricalProperty(resources,
                "EC.CBL.MOI.ATT.NumberOfLayer",
                GetType(),
                this,
                "NumberOfLayer");

            f0Property = new DoubleElectricalProperty(resources,
                "EC.CBL.MOI.ATT.F0",
                GetType(),
                this,
                "F0");
            // GroupingFactors is declared as a StringElectricalProperty but is given a
            // StringCollectionElectricalProperty here, so code reading it through the field only
            // sees the string side.
            groupingFactors = new StringCollectionElectricalProperty(resources,
                "EC.CBL.MOI.ATT.GroupingFactors",
                GetType(),
                this,
                "GroupingFactors");

            numberOfHorizontalConduit = new IntegerElectricalProperty(resources,
                "EC.CBL.MOI.ATT.NumberOfHorizontalConduit",
                GetType(),
                this,
                "NumberOfHorizontalConduit");
            numberOfVerticalConduit = new IntegerElectricalProperty(resources,
                "EC.CBL.MOI.ATT.NumberOfVerticalConduit",
                GetType(),
                this,
                "NumberOfVerticalConduit");
            numberOfCablePerConduit = new StringCollectionElectricalProperty(resources,
                "EC.CBL.MOI.ATT.NumberOfCablePerConduit",
                GetType(),
                this,
                "NumberOfCablePerConduit");

            arrangementTouchingConduit = new StringCollectionElectricalProperty(resources,
                "EC.CBL.MOI.ATT.ArrangementTouchingConduit",
                GetType(),
                this,
                "ArrangementTouchingConduit");

            numberOfAdditionalConduit = new IntegerElectricalProperty(resources,
                "EC.CBL.MOI.ATT.NumberOfAdditionalConduit",
                GetType(),
                this,
                "NumberOfAdditionalConduit");

            // This replaces whatever the base class put into ConductorArrangementTrefoilOrFlat, so
            // the value is held in the French property type that
            // ConvertConductorArrangementTrefoilOrFlatAsEnum parses.
            ConductorArrangementTrefoilOrFlat = new ArrangementTrefoilOrFlatElectricalProperty(resources, "EC.CBL.ATT.ConductorArrangementTrefoilOrFlat", this);
        }

        /// <summary>
        /// Convert enum value get from ConductorArrangementTrefoilOrFlat to CableConductorArrangement.
        /// </summary>
        /// <returns>CableConductorArrangement</returns>
        public override Nullable<CableConductorArrangement> ConvertConductorArrangementTrefoilOrFlatAsEnum()
        {
            // A null value gives null rather than a default arrangement. A non-null value must
            // match a CableConductorArrangement member name, or Enum.Parse throws.
            return ConductorArrangementTrefoilOrFlat.Value != null ?
                (CableConductorArrangement?)(Enum.Parse(typeof(CableConductorArrangement), ConductorArrangementTrefoilOrFlat.Value)) : null;
        }
        
        /// <summary>
        /// Initialize the CopiedProperties collection with the conduit, layer and grouping properties.
        /// </summary>
        public override void InitializeCopiedProperties()
        {
            // Removing NumberOfTrays after the base fills the collection keeps it from being
            // copied, because this cable describes conduits rather than trays.
            base.InitializeCopiedProperties();
            CopiedProperties.Remove(NumberOfTrays);
            CopiedProperties.Add(NumberOfVerticalConduit);
            CopiedProperties.Add(NumberOfHorizontalConduit);
            CopiedProperties.Add(NumberOfCablePerConduit);
            CopiedProperties.Add(ArrangementTouchingConduit);
            CopiedProperties.Add(NumberOfLayer);
            CopiedProperties.Add(F0);
            CopiedProperties.Add(GroupingFactors);
            CopiedProperties.Add(NumberOfAdditionalConduit); 
        }

        /// <summary>
        /// Subscribe on Coherence mode change to event childrenPropertyValueChanged.
        /// </summary>
        public override void SubscribeEventOnCoherenceModeChange()
        {
            base.SubscribeEventOnCoherenceModeChange();

            // The tray handler the base subscribed is detached, so changing NumberOfTrays no
            // longer runs the tray logic for this cable.
            NumberOfTrays.ValueChanged -= NumberOfTrays_ValueChanged;

            // Each conduit, layer and grouping property sends its changes to the parser, so the
            // properties that depend on it are worked out again.
            ArrangementTouchingConduit.ValueChanged += ArrangementTouchingConduit_ValueChanged;
            NumberOfCablePerConduit.ValueChanged += NumberOfCablePerConduit_ValueChanged;
            NumberOfAdditionalConduit.ValueChanged += NumberOfAdditionalConduit_ValueChanged;
            NumberOfLayer.ValueChanged += NumberOfLayer_ValueChanged;
            F0.ValueChanged += F0_ValueChanged;
            GroupingFactors.ValueChanged += GroupingFactors_ValueChanged;
            NumberOfVerticalConduit.ValueChanged += NumberOfVerticalConduit_ValueChanged;
            NumberOfHorizontalConduit.ValueChanged += NumberOfHorizontalConduit_ValueChanged;
        }

        #region Event handler

        private void ArrangementTouchingConduit_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(ArrangementTouchingConduit);
        }

        private void NumberOfAdditionalConduit_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfAdditionalConduit);
        }

        private void NumberOfCablePerConduit_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfCablePerConduit);
        }

        private void NumberOfLayer_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfLayer);
        }

        private void F0_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(F0);
        }

        private void GroupingFactors_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(GroupingFactors);
        }

        private void NumberOfVerticalConduit_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfVerticalConduit);
        }

        private void NumberOfHorizontalConduit_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfHorizontalConduit);
        }

        private void NumberOfTrays_ValueChanged(object sender, EventArgs e)
        {
            NumberOfTrays_ValueChanged();
        }

        #endregion

        /// <summary>
        /// Unsubscribe event.
        /// </summary>
        public override void UnSubscribeEvent()
        {
            // Every handler added in SubscribeEventOnCoherenceModeChange is removed here. Keep the
            // two lists in step, or a handler is left attached or is added twice.
            base.UnSubscribeEvent();

            ArrangementTouchingConduit.ValueChanged -= ArrangementTouchingConduit_ValueChanged;
            NumberOfCablePerConduit.ValueChanged -= NumberOfCablePerConduit_ValueChanged;
            NumberOfAdditionalConduit.ValueChanged -= NumberOfAdditionalConduit_ValueChanged;
            NumberOfLayer.ValueChanged -= NumberOfLayer_ValueChanged;
            F0.ValueChanged -= F0_ValueChanged;
            GroupingFactors.ValueChanged -= GroupingFactors_ValueChanged;
            NumberOfVerticalConduit.ValueChanged -= NumberOfVerticalConduit_ValueChanged;
            NumberOfHorizontalConduit.ValueChanged -= NumberOfHorizontalConduit_ValueChanged;
        }

        /// <summary>
        /// Create dependency between properties of method of installations constraints ans add a parser.
        /// </summary>
        protected override void CreatePropertyDependencyTree()
        {
            // LiveConductorType is the only root. Each later line links a parent to the properties
            // whose allowed values depend on it, from Situation down to the conduit and grouping
            // choices.
            AllowedMethodParser.AddRootProperty(new StringCollectionDependentProperty(OwnerCable.LiveConductorType));
            AllowedMethodParser.AddDependentProperty(OwnerCable.LiveConductorType, Situation);
            AllowedMethodParser.AddDependentProperty(Situation, InstallationSystem);
            AllowedMethodParser.AddDependentProperty(InstallationSystem, SubInstallationSystem);
            AllowedMethodParser.AddDependentProperty(SubInstallationSystem, InstallationMethodNumber);
            AllowedMethodParser.AddDependentProperty(SubInstallationSystem, ReferenceMethod);
            // F0 depends directly on SubInstallationSystem, not on InstallationMethodNumber, so it
            // is recomputed one level higher than the conduit counts.
            AllowedMethodParser.AddDependentProperty(SubInstallationSystem, F0);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, NumberOfHorizontalConduit);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, NumberOfVerticalConduit);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, ConductorArrangementTrefoilOrFlat);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, NumberOfCablePerConduit);
            AllowedMethodParser.AddDependentProperty(NumberOfCablePerConduit, ArrangementTouchingConduit);
            AllowedMethodParser.AddDependentProperty(ArrangementTouchingConduit, NumberOfAdditionalConduit);
            AllowedMethodParser.AddDependentProperty(ArrangementTouchingConduit, AdditionalTouchingCircuitsNumberOf);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, ArrangementTouchingCircuit);
            // ConductorArrangementTrefoilOrFlat, AdditionalTouchingCircuitsNumberOf and
            // NumberOfLayer each have two parents, so a change in either parent reaches them.
            AllowedMethodParser.AddDependentProperty(ArrangementTouchingCircuit, ConductorArrangementTrefoilOrFlat);
            AllowedMethodParser.AddDependentProperty(ArrangementTouchingCircuit, AdditionalTouchingCircuitsNumberOf);
            AllowedMethodParser.AddDependentProperty(ArrangementTouchingCircuit, NumberOfLayer);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, NumberOfLayer);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, AdditionalTouchingCircuitsNumberOf);
            // GroupingFactors is the last node and depends on five parents, so any change to
            // method, conduit count, touching arrangement or trefoil/flat layout updates it.
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, GroupingFactors);
            AllowedMethodParser.AddDependentProperty(NumberOfCablePerConduit, GroupingFactors);
            AllowedMethodParser.AddDependentProperty(ArrangementTouchingConduit, GroupingFactors);
            AllowedMethodParser.AddDependentProperty(ArrangementTouchingCircuit, GroupingFactors);
            AllowedMethodParser.AddDependentProperty(ConductorArrangementTrefoilOrFlat, GroupingFactors);
        }

        #endregion
    }
}
