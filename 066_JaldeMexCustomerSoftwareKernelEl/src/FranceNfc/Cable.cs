using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc
{
    /// <summary>
    /// French cable: adds phase, neutral and PE conductor designations and the F2 and F3 correction
    /// factors with their reference texts.
    /// </summary>
    [global::System.Serializable]
    public class Cable : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Cable
    {
        private DoubleElectricalProperty f2DuctProperty;

        private StringElectricalProperty f2DuctReferenceProperty;

        private DoubleElectricalProperty f2LayersNumberOfProperty;

        private StringElectricalProperty f2LayersNumberOfReferenceProperty;

        private DoubleElectricalProperty f3ExplosionProperty;

        private DoubleElectricalProperty f3InstallationMethodProperty;

        private StringElectricalProperty f3InstallationMethodReferenceProperty;

        private DoubleElectricalProperty f3SymmetryProperty;

        private StringElectricalProperty f3SymmetryReferenceProperty;

        private StringCollectionElectricalProperty neutralConductorDesignationProperty;

        private StringCollectionElectricalProperty peConductorDesignationProperty;

        private StringCollectionElectricalProperty phaseConductorDesignationProperty;

        /// <summary>
        /// Properties are created in the constructor so they exist before any coherence mode or
        /// event wiring uses them.
        /// </summary>
        protected internal Cable()
        {
            this.BuildProperties();
        }

        /// <summary>
        /// Narrows the base installation method to the French type; the cast throws if the base
        /// holds another type.
        /// </summary>
        public MethodOfInstallation.CableMethodOfInstallation MethodOfInstallation
        {
            get { return (MethodOfInstallation.CableMethodOfInstallation)base.MethodOfInstallation; }
        }

        /// <summary>
        /// Returns null while no installation method is set, so callers must check before reading
        /// Value.
        /// </summary>
        public DoubleElectricalProperty F0
        {
            get { return this.MethodOfInstallation == null ? null : this.MethodOfInstallation.F0; }
        }

        public StringCollectionElectricalProperty PhaseConductorDesignation
        {
            get { return this.phaseConductorDesignationProperty; }
        }

        public StringCollectionElectricalProperty NeutralConductorDesignation
        {
            get { return this.neutralConductorDesignationProperty; }
        }

        public StringCollectionElectricalProperty PEConductorDesignation
        {
            get { return this.peConductorDesignationProperty; }
        }

        /// <summary>
        /// Same null rule as F0: nothing to return until an installation method exists.
        /// </summary>
        public IntegerElectricalProperty NumberOfAdditionalConduit
        {
            get
            {
                return this.MethodOfInstallation == null ? null : this.MethodOfInstallation.NumberOfAdditionalConduit;
            }
        }

        public DoubleElectricalProperty F2LayersNumberOf
        {
            get
            {
                return this.f2LayersNumberOfProperty;
            }
        }

        public StringElectricalProperty F2LayersNumberOfReference
        {
            get
            {
                return this.f2LayersNumberOfReferenceProperty;
            }
        }


        public DoubleElectricalProperty F3InstallationMethod
        {
            get
            {
                return this.f3InstallationMethodProperty;
            }

        }

        public StringElectricalProperty F3InstallationMethodReference
        {
            get
            {
                return this.f3InstallationMethodReferenceProperty;
            }
        }

        public DoubleElectricalProperty F3Symmetry
        {
            get
            {
                return this.f3SymmetryProperty;
            }

        }

        public StringElectricalProperty F3SymmetryReference
        {
            get
            {
                return this.f3SymmetryReferenceProperty;
            }
        }

        public StringElectricalProperty F2DuctReference
        {
            get
            {
                return this.f2DuctReferenceProperty;
            }
        }

        public DoubleElectricalProperty F2Duct
        {
            get
            {
                return this.f2DuctProperty;
            }

        }


        public DoubleElectricalProperty F3Explosion
        {
            get
            {
                return this.f3ExplosionProperty;
            }
        }


        /// <summary>
        /// Each property is registered with its resource key and the name of the exposing member,
        /// so the key and name pairs must stay matched.
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.phaseConductorDesignationProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.PhaseConductorDesignation", this.GetType(), this, "PhaseConductorDesignation");
            this.neutralConductorDesignationProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.NeutralConductorDesignation", this.GetType(), this, "NeutralConductorDesignation");
            this.peConductorDesignationProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.PEConductorDesignation", this.GetType(), this, "PEConductorDesignation");

            this.f2LayersNumberOfProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F2LayersNumberOf", this.GetType(), this, "F2LayersNumberOf");
            this.f2LayersNumberOfReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F2LayersNumberOfReference", this.GetType(), this, "F2LayersNumberOfReference");

            this.f2DuctProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F2Duct", this.GetType(), this, "F2Duct");
            this.f2DuctReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F2DuctReference", this.GetType(), this, "F2DuctReference");

            this.f3InstallationMethodProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F3InstallationMethod", this.GetType(), this, "F3InstallationMethod");
            this.f3InstallationMethodReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F3InstallationMethodReference", this.GetType(), this, "F3InstallationMethodReference");

            this.f3SymmetryProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F3Symmetry", this.GetType(), this, "F3Symmetry");
            this.f3SymmetryReferenceProperty = new StringElectricalProperty(resources, "EC.CBL.ATT.F3SymmetryReference", this.GetType(), this, "F3SymmetryReference");

            this.f3ExplosionProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.F3Explosion", this.GetType(), this, "F3Explosion");
        }


        /// <summary>
        /// For a new installation the voltage-drop ratio is switched off and the correction factors
        /// and their references become calculated rather than entered. F3InstallationMethod and its
        /// reference keep the mode the base gives them.
        /// </summary>
        protected override void SetCoherenceModeForNewInstallation()
        {
            base.SetCoherenceModeForNewInstallation();
            VDeRatio.IsApplicable = false;
            F2Duct.InputMode = InputMode.Calculable;
            F2DuctReference.InputMode = InputMode.Calculable;
            F2LayersNumberOf.InputMode = InputMode.Calculable;
            F2LayersNumberOfReference.InputMode = InputMode.Calculable;
            F3Explosion.InputMode = InputMode.Calculable;
            F3Symmetry.InputMode = InputMode.Calculable;
            F3SymmetryReference.InputMode = InputMode.Calculable;
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
        }

        /// <summary>
        /// Snapshots the installation method into a French wishes object; it dereferences
        /// MethodOfInstallation, so the cable must already have one.
        /// </summary>
        public override MethodOfInstallationWishes GetMethodOfInstallationWishesFromCable
        {
            get
            {
                var wishes = new MethodOfInstallation.MethodOfInstallationWishes
                {
                    ArrangementTouchingConduit = this.MethodOfInstallation.ArrangementTouchingConduit.Value,
                    AdditionalTouchingCircuitsNumberOfProperty = this.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value,
                    AmbientTemperatureAirProperty = this.MethodOfInstallation.AmbientTemperatureAir.Value,
                    AmbientTemperatureGroundProperty = this.MethodOfInstallation.AmbientTemperatureGround.Value,
                    ArrangementTouchingCircuitProperty = this.MethodOfInstallation.ArrangementTouchingCircuit.Value,
                    DescriptionProperty = this.MethodOfInstallation.Description.Value,
                    GroundThermalResistivityProperty = this.MethodOfInstallation.GroundThermalResistivity.Value,
                    InstallationMethodNumber = this.MethodOfInstallation.InstallationMethodNumber.Value,
                    InstallationProperty = this.MethodOfInstallation.InstallationSystem.Value,
                    NumberOfTrays = this.MethodOfInstallation.NumberOfTrays.Value,
                    ReferenceMethod = this.MethodOfInstallation.ReferenceMethod.Value,
                    SituationProperty = this.MethodOfInstallation.Situation.Value,
                    SubInstallationSystemProperty = this.MethodOfInstallation.SubInstallationSystem.Value,
                    IsApplicable = this.MethodOfInstallation.IsApplicable,

                    F0Property = this.MethodOfInstallation.F0.Value,

                    GroupingFactors = this.MethodOfInstallation.GroupingFactors.Value,
                    NumberOfAdditionalConduit = this.MethodOfInstallation.NumberOfAdditionalConduit.Value,
                    NumberOfCablePerConduit = this.MethodOfInstallation.NumberOfCablePerConduit.Value,
                    NumberOfHorizontalConduit = this.MethodOfInstallation.NumberOfHorizontalConduit.Value,
                    NumberOfLayer = this.MethodOfInstallation.NumberOfLayer.Value,
                    NumberOfVerticalConduit = this.MethodOfInstallation.NumberOfVerticalConduit.Value,
                    ConductorArrangementTrefoilOrFlatProperty = this.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value
                    
                };
                return wishes;
            }
        }

        /// <summary>
        /// Wishes of any other type are ignored without error.
        /// </summary>
        public override void SetMethodOfInstallationWishesFromCable(Neutral.MethodOfInstallation.MethodOfInstallationWishes wishes)
        {
            // Reference values such as situation, system and method number are copied only when
            // present, so a missing entry keeps the current choice. Numeric values such as F0,
            // conduit counts, layers, trays and temperatures are always overwritten.
            var myImported = wishes as FranceNfc.MethodOfInstallation.MethodOfInstallationWishes;
            if (myImported == null)
                return;
            // Assignments follow the dependency order, situation before system before sub-system,
            // so each value is set after the property it depends on.
            if (myImported.SituationProperty != null)
                this.MethodOfInstallation.Situation.Value = myImported.SituationProperty;
            if (myImported.InstallationProperty != null)
                this.MethodOfInstallation.InstallationSystem.Value = myImported.InstallationProperty;
            if (myImported.SubInstallationSystemProperty != null)
                this.MethodOfInstallation.SubInstallationSystem.Value = myImported.SubInstallationSystemProperty;
            if (myImported.InstallationMethodNumber != null)
                this.MethodOfInstallation.InstallationMethodNumber.Value = myImported.InstallationMethodNumber;

            this.MethodOfInstallation.F0.Value = myImported.F0Property;

            if (myImported.ReferenceMethod != null)
                this.MethodOfInstallation.ReferenceMethod.Value = myImported.ReferenceMethod;
            this.MethodOfInstallation.NumberOfHorizontalConduit.Value = myImported.NumberOfHorizontalConduit;

            this.MethodOfInstallation.NumberOfVerticalConduit.Value = myImported.NumberOfVerticalConduit;
            if (myImported.ConductorArrangementTrefoilOrFlatProperty != null)
                this.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value = myImported.ConductorArrangementTrefoilOrFlatProperty;
            if (myImported.ArrangementTouchingCircuitProperty != null)
                this.MethodOfInstallation.ArrangementTouchingCircuit.Value = myImported.ArrangementTouchingCircuitProperty;
            if (myImported.NumberOfCablePerConduit != null)
                this.MethodOfInstallation.NumberOfCablePerConduit.Value = myImported.NumberOfCablePerConduit;
            if (myImported.ArrangementTouchingConduit != null)
                this.MethodOfInstallation.ArrangementTouchingConduit.Value = myImported.ArrangementTouchingConduit;
            this.MethodOfInstallation.NumberOfAdditionalConduit.Value = myImported.NumberOfAdditionalConduit;
            this.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value = myImported.AdditionalTouchingCircuitsNumberOfProperty;
            this.MethodOfInstallation.NumberOfLayer.Value = myImported.NumberOfLayer;
            this.MethodOfInstallation.NumberOfTrays.Value = myImported.NumberOfTrays;
            if (myImported.GroupingFactors != null)
                this.MethodOfInstallation.GroupingFactors.Value = myImported.GroupingFactors;
            this.MethodOfInstallation.AmbientTemperatureAir.Value = myImported.AmbientTemperatureAirProperty;
            this.MethodOfInstallation.AmbientTemperatureGround.Value = myImported.AmbientTemperatureGroundProperty;
            if (myImported.DescriptionProperty != null)
                this.MethodOfInstallation.Description.Value = myImported.DescriptionProperty;
            this.MethodOfInstallation.GroundThermalResistivity.Value = myImported.GroundThermalResistivityProperty;
            // Applicability is copied last, after all values are in place.
            this.MethodOfInstallation.IsApplicable = myImported.IsApplicable;
        }
    }
}
