using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    [Serializable]
    public class Cable : ElectricalEquipment.Cable
    {
        #region Fields

        private StringCollectionElectricalProperty arrangementHorizontalVerticalProperty;
        private BooleanElectricalProperty joinedProperty;
        private IntegerCollectionElectricalProperty traysNumberOfProperty;

        #endregion

        #region Constructor

        protected internal Cable()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            traysNumberOfProperty = new IntegerCollectionElectricalProperty(resources, "EC.CBL.ATT.TraysNumberOf", GetType(), this, "TraysNumberOf");
            arrangementHorizontalVerticalProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.ArrangementHorizontalVertical", GetType(), this, "ArrangementHorizontalVertical");
            joinedProperty = new BooleanElectricalProperty(resources, "EC.CBL.ATT.Joined", GetType(), this, "Joined");

            // Both applicability updates run at construction so the neutral flags match the
            // starting polarity and earthing arrangement before any change event fires.
            UpdateApplicableOnPolarityValueChanged();
            UpdateApplicableOnSystemEarthingArrangementValueChanged();
        }

        private void UpdateApplicableOnSystemEarthingArrangementValueChanged()
        {
            // With TNC on a three- or single-phase circuit with neutral the neutral core and requested neutral
            // CSA are made not applicable; for any other polarity under TNC the flags are left as
            // they are.
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
            {
                if (Polarity.Value == PolarityEnumeration.ThreePhasesNeutral.ToString() || Polarity.Value == PolarityEnumeration.OnePhaseNeutral.ToString())
                {
                    NeutralConductorCore.IsApplicable = false;
                    NeutralPhaseCsaRequested.IsApplicable = false;
                }
            }
            else if (Polarity.Value == PolarityEnumeration.ThreePhasesNeutral.ToString() || Polarity.Value == PolarityEnumeration.OnePhaseNeutral.ToString())
            {
                NeutralConductorCore.IsApplicable = true;
                NeutralPhaseCsaCalculated.IsApplicable = true;
                NeutralPhaseCsaRequested.IsApplicable = true;
            }
        }

        protected void UpdateApplicableOnPolarityValueChanged()
        {
            // The neutral is switched on only for a three- or single-phase polarity with neutral outside TNC;
            // under TNC the flags are left for
            // UpdateApplicableOnSystemEarthingArrangementValueChanged to set.
            if (Polarity.Value == PolarityEnumeration.ThreePhasesNeutral.ToString() || Polarity.Value == PolarityEnumeration.OnePhaseNeutral.ToString())
            {
                if (SystemEarthingArrangement.Value != SystemEarthingArrangementEnumeration.TNC.ToString())
                {
                    NeutralConductorCore.IsApplicable = true;
                    NeutralPhaseCsaCalculated.IsApplicable = true;
                    NeutralPhaseCsaRequested.IsApplicable = true;
                }
            }
            else
            {
                NeutralConductorCore.IsApplicable = false;
                NeutralPhaseCsaCalculated.IsApplicable = false;
                NeutralPhaseCsaRequested.IsApplicable = false;
            }
        }

        private void systemEarthingArrangementProperty_ValueChanged(object sender, EventArgs e)
        {
            UpdateApplicableOnSystemEarthingArrangementValueChanged();
            UpdateConductors();
        }
        private void polarityProperty_ValueChanged(object sender, EventArgs e)
        {
            UpdateApplicableOnPolarityValueChanged();
            UpdateConductors();
        }

        #endregion

        #region Properties


        public BooleanElectricalProperty Joined
        {
            get
            {
                return joinedProperty;
            }
        }

        public IntegerCollectionElectricalProperty TraysNumberOf
        {
            get { return traysNumberOfProperty; }
        }

        public StringCollectionElectricalProperty ArrangementHorizontalVertical
        {
            get { return arrangementHorizontalVerticalProperty; }
        }

        public new CableMethodOfInstallation MethodOfInstallation
        {
            // The cast returns null if the base installation is not a CableMethodOfInstallation,
            // and members such as Lambda would then throw.
            get { return base.MethodOfInstallation as CableMethodOfInstallation; }
            set { base.MethodOfInstallation = value; }
        }

        /// <summary>
        /// The reactance is looked up from the live conductor type and the trefoil or flat
        /// arrangement of the installation; it is not stored on the cable.
        /// </summary>
        public double Lambda
        {
            get
            {
                return ElectricalResourcesFactory.Instance.RetrieveCableReactivity(LiveConductorType.Value, MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The coherenceMode argument is not used; every cable gets the new-installation input
        /// modes, then its event bindings and linked properties.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            SetCoherenceModeForNewInstallation();

            SubscribeToEvents();

            // Association of linked properties
            AddLinkedProperties();
        }

        /// <summary>
        /// Seizable properties are entered by the user, Calculable ones are derived, and Sizable
        /// ones come from the sizing step; derived ratings such as Sr, Pr and Qr must stay
        /// Calculable because the handlers in SubscribeToEvents overwrite them.
        /// </summary>
        protected virtual void SetCoherenceModeForNewInstallation()
        {
            // DATA
            Polarity.InputMode = InputMode.Seizable;
            Vr.InputMode = InputMode.Seizable;
            Ir.InputMode = InputMode.Seizable;
            CosPhiRated.InputMode = InputMode.Seizable;
            Sr.InputMode = InputMode.Calculable;
            Pr.InputMode = InputMode.Calculable;
            Qr.InputMode = InputMode.Calculable;
            Thdi3.InputMode = InputMode.Seizable;
            AmbientTemperatureAir.InputMode = InputMode.Seizable;
            Z1.InputMode = InputMode.Calculable;
            R1.InputMode = InputMode.Seizable;
            X1.InputMode = InputMode.Seizable;
            R1DividedByX1.InputMode = InputMode.Calculable;
            ProtectionHTTypeOf.InputMode = InputMode.Seizable;
            ProtectionHTTime.InputMode = InputMode.Seizable;
            Length.InputMode = InputMode.Seizable;
            PhaseConductorCore.InputMode = InputMode.Seizable;
            NeutralConductorCore.InputMode = InputMode.Calculable;
            PEConductorCore.InputMode = InputMode.Seizable;
            NeutralPhaseCsaRequested.InputMode = InputMode.Seizable;
            NeutralPhaseCsaCalculated.InputMode = InputMode.Seizable;
            DeltaUMax.InputMode = InputMode.Seizable;
            MethodOfInstallation.AmbientTemperatureGround.InputMode = InputMode.Seizable;
            MethodOfInstallation.GroundThermalResistivity.InputMode = InputMode.Seizable;
            ExternalInfluenceExplosion.InputMode = InputMode.Seizable;
            Designation.InputMode = InputMode.Calculable;
            LiveConductorType.InputMode = InputMode.Seizable;
            PEConductorType.InputMode = InputMode.Seizable;
            Insulation.InputMode = InputMode.Seizable;
            HorizontalSpaceBetweenCable.InputMode = InputMode.Seizable;
            TraysNumberOf.InputMode = InputMode.Seizable;
            MethodOfInstallation.ConductorArrangementTrefoilOrFlat.InputMode = InputMode.Seizable;
            MethodOfInstallation.ArrangementTouchingCircuit.InputMode = InputMode.Seizable;
            PEInstallationCondition.InputMode = InputMode.Seizable;
            MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.InputMode = InputMode.Seizable;
            VDeRatio.InputMode = InputMode.Seizable;
            CsaMaxRequested.InputMode = InputMode.Seizable;
            CsaMaxPhaseCalculated.InputMode = InputMode.Calculable;
            CsaMaxNeutralCalculated.InputMode = InputMode.Calculable;
            CsaMaxPECalculated.InputMode = InputMode.Calculable;

            // Results
            // Thermal stress calculation
            F1.InputMode = InputMode.Calculable;
            F1Reference.InputMode = InputMode.Sizable;
            F2TouchingConductors.InputMode = InputMode.Calculable;
            F2TouchingConductorsReference.InputMode = InputMode.Sizable;
            F3SoilThermalResistivity.InputMode = InputMode.Sizable;
            F3SoilThermalResistivityReference.InputMode = InputMode.Sizable;
            F3NeutralThdi3.InputMode = InputMode.Sizable;
            F3NeutralThdi3Reference.InputMode = InputMode.Sizable;
            K3.InputMode = InputMode.Calculable;
            K3Reference.InputMode = InputMode.Sizable;
            F.InputMode = InputMode.Calculable;

            // Electrical stress calculation
            Izth.InputMode = InputMode.Calculable;
            IzthPhase.InputMode = InputMode.Calculable;
            IzthNeutral.InputMode = InputMode.Calculable;
            Iz.InputMode = InputMode.Calculable;
        }

        protected virtual void SubscribeToEvents()
        {
            // Event handlers
            Polarity.ValueChanged += polarityProperty_ValueChanged;
            SystemEarthingArrangement.ValueChanged += systemEarthingArrangementProperty_ValueChanged;
            // Both live and PE conductor type changes go through one handler because the PE core
            // input mode depends on the pair.
            LiveConductorType.ValueChanged += UpdateLiveConductorTypeApplicability;
            PEConductorType.ValueChanged += UpdateLiveConductorTypeApplicability;

            PhaseConductorCore.ValueChanged += UpdateConductorCore;
            PEConductorCore.ValueChanged += OnPeConductoreCoreChange;

            // This handler is added after polarityProperty_ValueChanged, so on a polarity change
            // the neutral flags and conductors are updated before THDI3 applicability.
            Polarity.ValueChanged += UpdateThdi3Applicability;

            // The rating chain runs on ValueChanging: a change to polarity, Vr, Ir or CosPhiRated
            // recomputes Sr, a change to Sr recomputes Pr, and a change to Pr recomputes Qr.
            Polarity.ValueChanging += CalculateSrFromVI;
            Vr.ValueChanging += CalculateSrFromVI;
            Ir.ValueChanging += CalculateSrFromVI;
            CosPhiRated.ValueChanging += CalculateSrFromVI;

            Sr.ValueChanging += CalculatePrFromVICosPhi;
            Pr.ValueChanging += CalculateQrFromVICosPhi;

            // Bind XZ calculation
            SubscribeToRXZValueChanging();
        }

        private void OnPeConductoreCoreChange(object sender, EventArgs e)
        {
            KeepPENAndPhaseSameInTNC();
        }

        private void KeepPENAndPhaseSameInTNC()
        {
            // In TNC the PE conductor is the PEN and carries neutral current, so a PE core change
            // is pushed to the phase core to keep both the same; nothing happens for other
            // earthing arrangements.
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString() &&
                            PhaseConductorCore.Value != PEConductorCore.Value)
            {
                PhaseConductorCore.Value = PEConductorCore.Value;
            }
        }

        protected void SubscribeToRXZValueChanging()
        {
            // Bind XZ calculation
            R1.ValueChanging += CalculateZ1;
            X1.ValueChanging += CalculateZ1;
            Z1.ValueChanging += CalculateR1DividedByX1;
        }

        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // Event handlers do not run while fields are restored, so the conductors are rebuilt
            // once after deserialization.
            UpdateConductors();
        }

        private void UpdateLiveConductorTypeApplicability(object sender, EventArgs e)
        {
            // Only a three-core cable can have its PE core derived from the phase core; every
            // other live conductor type leaves the PE core for the user to enter.
            if (LiveConductorType.Value == CableLiveConductorType.ThreeCoreCable.ToString())
            {
                UpdateLiveConductorTypeApplicabilityForMultiCoreCable();
            }
            else
            {
                PEConductorCore.InputMode = InputMode.Seizable;
            }
            // The core values are resynchronised right away so they match the input modes just
            // set.
            UpdateConductorCore(sender, e);
        }

        private void UpdateLiveConductorTypeApplicabilityForMultiCoreCable()
        {
            if (PEConductorType.Value == CablePEConductorType.Individual.ToString())
            {
                // A null IsCableWithDifferentMetal is treated like the same metal, so the PE core
                // stays calculable.
                if (IsCableWithDifferentMetal != null && IsCableWithDifferentMetal.Value)
                {
                    PEConductorCore.InputMode = InputMode.Seizable;
                }
                else
                {
                    PEConductorCore.InputMode = InputMode.Calculable;
                }
            }
            else
            {
                PEConductorCore.InputMode = InputMode.Seizable;
            }
        }

        private void UpdateConductorCore(object sender, EventArgs e)
        {
            if (LiveConductorType.Value == CableLiveConductorType.ThreeCoreCable.ToString())
            {
                // A three-core cable with an individual PE of the same metal has its PE core
                // copied from the phase core; when IsCableWithDifferentMetal is null the PE core
                // is left unchanged.
                if (PEConductorType.Value == CablePEConductorType.Individual.ToString() && IsCableWithDifferentMetal != null
                && IsCableWithDifferentMetal.Value == false)
                {
                    PEConductorCore.Value = PhaseConductorCore.Value;
                }
            }

            // The neutral core always follows the phase core, whatever the conductor type or
            // earthing arrangement.
            NeutralConductorCore.Value = PhaseConductorCore.Value;
            KeepPhaseAndPENSameInTNC();
        }

        private void KeepPhaseAndPENSameInTNC()
        {
            if (SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
            {
                // Events are muted while the PE core is written so OnPeConductoreCoreChange does
                // not fire and write the phase core back, which would loop between the two
                // handlers.
                PEConductorCore.IsEventEnabled = false;
                PEConductorCore.Value = PhaseConductorCore.Value;
                PEConductorCore.IsEventEnabled = true;
            }
        }

        private void UpdateThdi3Applicability(object sender, EventArgs e)
        {
            // THDI3 applicability is not updated when the component choice is Srme1WathourMeter.
            if (ComponentChangeChoice.Value != WiringSystemChoice.Srme1WathourMeter.ToString())
            {
                UpdateThdi3Applicability();
            }
        }

        private void CalculateSrFromVI(object sender, CancelValueChangeEventArgs e)
        {
            CalculateSrFromVI();
        }

        private void CalculatePrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
        {
            CalculatePrFromVICosPhi();
        }

        private void CalculateQrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
        {
            CalculateQrFromVICosPhi();
        }

        private void CalculateZ1(object sender, CancelValueChangeEventArgs e)
        {
            CalculateZ1();
        }

        private void CalculateR1DividedByX1(object sender, CancelValueChangeEventArgs e)
        {
            CalculateR1DividedByX1();
        }

        #endregion

        #region method of installation

        /// <summary>
        /// A new snapshot is built on every read, so changing the returned object does not alter
        /// the cable.
        /// </summary>
        public override Neutral.MethodOfInstallation.MethodOfInstallationWishes GetMethodOfInstallationWishesFromCable
        {
            get
            {
                return new MethodOfInstallationWishes
                            {
                                AdditionalTouchingCircuitsNumberOfProperty = MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value,
                                AmbientTemperatureAirProperty = MethodOfInstallation.AmbientTemperatureAir.Value,
                                AmbientTemperatureGroundProperty = MethodOfInstallation.AmbientTemperatureGround.Value,
                                ArrangementTouchingCircuitProperty = MethodOfInstallation.ArrangementTouchingCircuit.Value,
                                DescriptionProperty = MethodOfInstallation.Description.Value,
                                GroundThermalResistivityProperty = MethodOfInstallation.GroundThermalResistivity.Value,
                                InstallationMethodNumber = MethodOfInstallation.InstallationMethodNumber.Value,
                                InstallationProperty = MethodOfInstallation.InstallationSystem.Value,
                                NumberOfTrays = MethodOfInstallation.NumberOfTrays.Value,
                                ReferenceMethod = MethodOfInstallation.ReferenceMethod.Value,
                                SituationProperty = MethodOfInstallation.Situation.Value,
                                SubInstallationSystemProperty = MethodOfInstallation.SubInstallationSystem.Value,
                                IsApplicable = MethodOfInstallation.IsApplicable,
                                ConductorArrangementTrefoilOrFlatProperty = MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value
                            };
            }
        }

        /// <summary>
        /// Wishes of any other type are ignored. Reference-typed values are copied only when not
        /// null, so a partial wish keeps the current settings; tray count, touching circuits,
        /// temperatures, ground resistivity and applicability are always overwritten.
        /// </summary>
        public override void SetMethodOfInstallationWishesFromCable(Neutral.MethodOfInstallation.MethodOfInstallationWishes wishes)
        {
            var cableWishes = wishes as MethodOfInstallationWishes;
            if (cableWishes != null)
            {
                if (cableWishes.SituationProperty != null)
                {
                    MethodOfInstallation.Situation.Value = cableWishes.SituationProperty;
                }
                if (cableWishes.InstallationProperty != null)
                {
                    MethodOfInstallation.InstallationSystem.Value = cableWishes.InstallationProperty;
                }
                if (cableWishes.SubInstallationSystemProperty != null)
                {
                    MethodOfInstallation.SubInstallationSystem.Value = cableWishes.SubInstallationSystemProperty;
                }
                if (cableWishes.ArrangementTouchingCircuitProperty != null)
                {
                    MethodOfInstallation.ArrangementTouchingCircuit.Value = cableWishes.ArrangementTouchingCircuitProperty;
                }
                if (cableWishes.ReferenceMethod != null)
                {
                    MethodOfInstallation.ReferenceMethod.Value = cableWishes.ReferenceMethod;
                }
                if (cableWishes.InstallationMethodNumber != null)
                {
                    MethodOfInstallation.InstallationMethodNumber.Value = cableWishes.InstallationMethodNumber;
                }
                if (cableWishes.ConductorArrangementTrefoilOrFlatProperty != null)
                {
                    MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value = cableWishes.ConductorArrangementTrefoilOrFlatProperty;
                }
                MethodOfInstallation.NumberOfTrays.Value = cableWishes.NumberOfTrays;
                MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value = cableWishes.AdditionalTouchingCircuitsNumberOfProperty;
                MethodOfInstallation.AmbientTemperatureAir.Value = cableWishes.AmbientTemperatureAirProperty;
                MethodOfInstallation.AmbientTemperatureGround.Value = cableWishes.AmbientTemperatureGroundProperty;
                if (cableWishes.DescriptionProperty != null)
                {
                    MethodOfInstallation.Description.Value = cableWishes.DescriptionProperty;
                }
                MethodOfInstallation.GroundThermalResistivity.Value = cableWishes.GroundThermalResistivityProperty;
                MethodOfInstallation.IsApplicable = cableWishes.IsApplicable;
            }
        }
        #endregion
    }
}
