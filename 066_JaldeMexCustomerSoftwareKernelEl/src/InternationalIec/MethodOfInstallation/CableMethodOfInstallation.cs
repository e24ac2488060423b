using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation

{
    /// <summary>
    /// IEC installation method for a cable; adds the trefoil-or-flat conductor arrangement and
    /// hooks it into the dependency chain between the touching-circuit arrangement and the number
    /// of trays.
    /// </summary>
    [global::System.Serializable]
    public class CableMethodOfInstallation : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.CableMethodOfInstallation
    {
        public CableMethodOfInstallation(Cable owner)
            : base(owner)
        { }

        private StringCollectionElectricalProperty conductorArrangementTrefoilOrFlatProperty;
        public StringCollectionElectricalProperty ConductorArrangementTrefoilOrFlat
        {
            get { return this.conductorArrangementTrefoilOrFlatProperty; }
            protected set { this.conductorArrangementTrefoilOrFlatProperty = value; }
        }

        /// <summary>
        /// Returns null when no arrangement is chosen. A non-null value that is not a member name
        /// of CableConductorArrangement makes Enum.Parse throw.
        /// </summary>
        public virtual CableConductorArrangement? ConvertConductorArrangementTrefoilOrFlatAsEnum()
        {
            return this.ConductorArrangementTrefoilOrFlat.Value != null ? (CableConductorArrangement?)(System.Enum.Parse(typeof(CableConductorArrangement), this.ConductorArrangementTrefoilOrFlat.Value)) : null;
        }

        /// <summary>
        /// The circuit count passed to ReadF2 counts this cable itself, so it is 1 plus the
        /// additional touching circuits; with 3 additional circuits the lookup uses 4.
        /// </summary>
        protected override double ReadF2TouchingConductorsForOneCable()
        {
            string f2touchingConductorsReference;
            double f2touchingConductors = ElectricalResourcesFactory.Instance.CableNormativeElement.ReadF2(this.ConvertLiveConductorTypeAsEnum(), this.InstallationSystem.Value, this.SubInstallationSystem.Value, this.InstallationMethodNumber.Value, this.ReferenceMethod.Value, this.ConvertConductorArrangementTrefoilOrFlatAsEnum(), this.ConvertArrangementTouchingCircuitAsEnum(), this.NumberOfTrays.Value, 1 + this.AdditionalTouchingCircuitsNumberOf.Value, out f2touchingConductorsReference);
            // The reference text chosen by the lookup is stored on the owner cable so it stays
            // consistent with the returned factor.
            this.OwnerCable.F2TouchingConductorsReference.UpdateValuesAfterSizing(f2touchingConductorsReference);

            return f2touchingConductors;
        }


        /// <summary>
        /// Base properties are built first, so the arrangement property can be created with this
        /// installation method as its owner.
        /// </summary>
        protected override void BuildProperties()
        {
            base.BuildProperties();
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.ConductorArrangementTrefoilOrFlat = new ArrangementTrefoilOrFlatElectricalProperty(resources, "EC.CBL.ATT.ConductorArrangementTrefoilOrFlat", this);
        }

        /// <summary>
        /// Adds the arrangement and the number of trays to the properties carried over when the
        /// installation method is copied.
        /// </summary>
        public override void InitializeCopiedProperties()
        {
            base.InitializeCopiedProperties();
            this.CopiedProperties.Add(this.ConductorArrangementTrefoilOrFlat);
            this.CopiedProperties.Add(this.NumberOfTrays);
        }

        /// <summary>
        /// The chain fixes the order in which choices narrow each other: live conductor type,
        /// situation, system, sub-system, then touching arrangement, trefoil or flat, number of
        /// trays and additional circuits. Reference method and method number hang from the
        /// sub-system alongside the touching arrangement.
        /// </summary>
        protected override void CreatePropertyDependencyTree()
        {
            this.AllowedMethodParser.AddRootProperty(new StringCollectionDependentProperty(this.OwnerCable.LiveConductorType));
            this.AllowedMethodParser.AddDependentProperty(this.OwnerCable.LiveConductorType, this.Situation);
            this.AllowedMethodParser.AddDependentProperty(this.Situation, this.InstallationSystem);
            this.AllowedMethodParser.AddDependentProperty(this.InstallationSystem, this.SubInstallationSystem);
            this.AllowedMethodParser.AddDependentProperty(this.SubInstallationSystem, this.ArrangementTouchingCircuit);
            this.AllowedMethodParser.AddDependentProperty(this.SubInstallationSystem, this.ReferenceMethod);
            this.AllowedMethodParser.AddDependentProperty(this.SubInstallationSystem, this.InstallationMethodNumber);
            this.AllowedMethodParser.AddDependentProperty(this.ArrangementTouchingCircuit, this.ConductorArrangementTrefoilOrFlat);
            this.AllowedMethodParser.AddDependentProperty(this.ConductorArrangementTrefoilOrFlat, this.NumberOfTrays);
            this.AllowedMethodParser.AddDependentProperty(this.NumberOfTrays, this.AdditionalTouchingCircuitsNumberOf);
        }

        private void ConductorArrangementTrefoilOrFlat_ValueChanged(object sender, System.EventArgs e)
        {
            this.AllowedMethodParser.HandlePropertyChange(this.ConductorArrangementTrefoilOrFlat);
        }

        /// <summary>
        /// Public entry so the tray-count change can be pushed through the parser without a raised
        /// event.
        /// </summary>
        public void NumberOfTrays_ValueChanged()
        {
            this.AllowedMethodParser.HandlePropertyChange(this.NumberOfTrays);
        }
        private void NumberOfTrays_ValueChanged(object sender, System.EventArgs e)
        {
            this.NumberOfTrays_ValueChanged();
        }


        /// <summary>
        /// The polarity handler is added here and removed again in UnSubscribeEvent.
        /// </summary>
        public override void SubscribeEventOnCoherenceModeChange()
        {
            base.SubscribeEventOnCoherenceModeChange();
            this.ConductorArrangementTrefoilOrFlat.ValueChanged += this.ConductorArrangementTrefoilOrFlat_ValueChanged;
            this.NumberOfTrays.ValueChanged += this.NumberOfTrays_ValueChanged;
            this.OwnerCable.Polarity.ValueChanged += this.Polarity_ValueChanged;
        }

        /// <summary>
        /// The cast holds only while the property is built as
        /// ArrangementTrefoilOrFlatElectricalProperty in BuildProperties.
        /// </summary>
        private void Polarity_ValueChanged(object sender, System.EventArgs e)
        {
            ((ArrangementTrefoilOrFlatElectricalProperty)(this.ConductorArrangementTrefoilOrFlat)).UpdateValueOnPolarityChange();
        }

        public override void UnSubscribeEvent()
        {
            base.UnSubscribeEvent();
            this.ConductorArrangementTrefoilOrFlat.ValueChanged -= this.ConductorArrangementTrefoilOrFlat_ValueChanged;
            this.NumberOfTrays.ValueChanged -= this.NumberOfTrays_ValueChanged;
            this.OwnerCable.Polarity.ValueChanged -= this.Polarity_ValueChanged;
        }

        public string MethodOfInstallationText
        {
            get
            {
                // A null ReferenceMethod leaves the text ending in the slash;
                // InstallationMethodNumber is not null-checked.
                return this.InstallationMethodNumber.ToString() + "/" + this.ReferenceMethod?.ToString();
            }
        }

    }
}
