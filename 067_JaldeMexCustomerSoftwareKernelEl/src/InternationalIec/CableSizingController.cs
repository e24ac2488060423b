using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using Cable = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Cable;
using CableNormativeElement = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.CableNormativeElement;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    public class CableSizingController : Neutral.CableSizingController
    {
        private readonly CableNormativeElement iecCableNormative;
        private Cable iecCableToSize;
        private double maxAllowedSection;
        private ElectricalEquipmentSizing.PhaseConductorSizingController phaseConductorSizingController;
        private ElectricalEquipmentSizing.NeutralConductorSizingController neutralActiveConductorSizingController;
        private int numberOfCores;

        protected internal CableSizingController()
            : base()
        {
            this.iecCableNormative = ElectricalResourcesFactory.Instance.CableNormativeElement as CableNormativeElement;

            this.ComponentSizingResult = new CableSizingResult();
        }

        protected Cable CableToSize
        {
            get
            {
                if (this.iecCableToSize == null)
                {
                    // The cable is read lazily from the wishes and cached. A cable that is not of
                    // this cable type yields null, and callers then fail on member access.
                    this.iecCableToSize = this.CableSizingWishes.CableToSize as Cable;
                }

                return this.iecCableToSize;
            }
        }

        protected string InstallationReferenceMethod
        {
            get
            {
                if (this.CableToSize == null || this.CableToSize.MethodOfInstallation == null)
                {
                    return null;
                }

                // Returns null when there is no cable or no installation method. Any other
                // installation method type fails here.
                return this.CableToSize.MethodOfInstallation.ReferenceMethod.Value;
            }
        }

        protected CableNormativeElement CableNormativeElement
        {
            get
            {
                return this.iecCableNormative;
            }
        }

        protected int NumberOfCores
        {
            get
            {
                return this.numberOfCores;
            }
        }

        protected virtual double MaxNormativeSection
        {
            get
            {
                // The number of cores is computed before the normative lookup, which takes it
                // together with the reference method, insulation and core material.
                Logger.Indent();

                var conductorCore = this.CableToSize.PhaseConductorCore.Value;

                // This call must come before the normative reads below, because both reads take
                // NumberOfCores.
                DetermineNumberOfCore();
                var normativeSectionReference = this.CableNormativeElement.ReadNormativeSectionReference(this.CableToSize.MethodOfInstallation.ReferenceMethod.Value, this.CableToSize.Insulation.Value, this.NumberOfCores, conductorCore);
                var maxNormativeSection = this.CableNormativeElement.ReadNormativeMaxSection(normativeSectionReference, this.InstallationReferenceMethod, this.CableToSize.PhaseConductorCore.Value, this.NumberOfCores, this.CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value, this.CableToSize.ArrangementHorizontalVertical.Value);

                Logger.Unindent();
                return maxNormativeSection;
            }
        }

        protected override void InitializeSizing(CableSizingWishes cableSizingWishes)
        {
            // The cached cable is cleared before the base initialisation, so that CableToSize
            // re-reads it from the new wishes instead of returning the previous sizing's cable.
            this.iecCableToSize = null;
            base.InitializeSizing(cableSizingWishes);
            int installationMethodId;
            // The touching-circuit maximum is set from the installation method in two cases. When
            // the table switch applies, it is set only if the number of trays is not 1. Otherwise
            // it is set whenever the value applies. In both cases the stored value is the
            // additional circuits plus one, which counts the circuit itself; for example, a
            // maximum of 3 additional circuits gives 4.
            if (Int32.TryParse(this.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value, out installationMethodId) &&
                CableSizingNormativeElement.CableNormativeElement.GetIfSwitchingOfTablesRequired(this.CableToSize.MethodOfInstallation.ReferenceMethod.Value, installationMethodId))
            {
                if (this.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.IsApplicable &&
                    this.CableToSize.MethodOfInstallation.NumberOfTrays.Value != 1)
                {
                    this.NumberTouchingCircuitsMax = this.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Maximum + 1;
                }
            }
            else if (this.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.IsApplicable)
            {
                this.NumberTouchingCircuitsMax = this.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Maximum + 1;
            }
        }

        protected bool CheckConductorResult(ConductorResult conductorResult)
        {
            Logger.Indent();
            try
            {
                if (conductorResult == null || conductorResult.NormativeConductorSection <= 0)
                {
                    return false;
                }

                if (conductorResult.OfferConductorSection <= 0)
                {
                    return false;
                }

                // A conductor is accepted only if both its normative section and its catalogue
                // offer section are positive and neither exceeds maxAllowedSection. An offer that
                // was never filled keeps its non-positive value and fails here.
                if (this.maxAllowedSection < conductorResult.NormativeConductorSection || this.maxAllowedSection < conductorResult.OfferConductorSection)
                {
                    return false;
                }
            }
            finally
            {
                Logger.Unindent();
            }

            return true;
        }

        protected bool CheckFixedConductorResult(ConductorResult conductorResult)
        {
            Logger.Indent();
            try
            {
                if (conductorResult == null || conductorResult.NormativeConductorSection <= 0)
                {
                    return false;
                }

                if (conductorResult.OfferConductorSection <= 0)
                {
                    return false;
                }

                if (this.maxAllowedSection < conductorResult.NormativeConductorSection || this.maxAllowedSection < conductorResult.OfferConductorSection)
                {
                    return false;
                }
            }
            finally
            {
                Logger.Unindent();
            }

            return true;
        }

        protected bool CheckResult()
        {
            try
            {
                Logger.Indent();
                if (!this.CheckConductorResult(this.CurrentCableSolution.PhaseConductorResult))
                {
                    return false;
                }

                // Neutral, PE and PEN are checked only when the cable asks for them to be sized.
                // The phase result is always checked.
                if (this.CableToSize.ShouldSizeNeutral && !this.CheckConductorResult(this.CurrentCableSolution.NeutralConductorResult))
                {
                    return false;
                }

                if (this.CableToSize.ShouldSizePE && !this.CheckConductorResult(this.CurrentCableSolution.PEConductorResult))
                {
                    return false;
                }

                if (this.CableToSize.ShouldSizePEN && !this.CheckConductorResult(this.CurrentCableSolution.PENConductorResult))
                {
                    return false;
                }
            }
            finally
            {
                Logger.Unindent();
            }

            return true;
        }

        protected bool CheckFixedResult()
        {
            try
            {
                Logger.Indent();
                if (!this.CheckFixedConductorResult(this.CurrentCableSolution.PhaseConductorResult))
                {
                    return false;
                }

                if (this.CableToSize.ShouldSizeNeutral && !this.CheckFixedConductorResult(this.CurrentCableSolution.NeutralConductorResult))
                {
                    return false;
                }

                if (this.CableToSize.ShouldSizePE && !this.CheckFixedConductorResult(this.CurrentCableSolution.PEConductorResult))
                {
                    return false;
                }

                if (this.CableToSize.ShouldSizePEN && !this.CheckFixedConductorResult(this.CurrentCableSolution.PENConductorResult))
                {
                    return false;
                }
            }
            finally
            {
                Logger.Unindent();
            }

            return true;
        }

        protected override bool SizeOneSolution(List<SizingMessage> sizingMessageList)
        {
            Logger.Indent();
            switch (this.ActiveConductor)
            {
                case CableActiveConductor.Phase:
                    {
                        this.CurrentCableSolution.SizingConductor = CableActiveConductor.Phase;
                        this.phaseConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreatePhaseConductorSizingController(0, 0, 0, this.CableToSize.PhaseConductorCore.Value,
                                                                                                                                              this.CableSizingWishes,
                                                                                                                                              this.NumberOfCores,
                                                                                                                                              this.NumberOfParallelCableForActiveConductor,
                                                                                                                                              this.CableNormativeElement,
                                                                                                                                              this.NumberTouchingCircuitsMax);
                        // A null phase result stops this solution before any neutral or protective
                        // conductor is sized.
                        this.CurrentCableSolution.PhaseConductorResult = this.phaseConductorSizingController.Size(sizingMessageList);

                        if (this.CurrentCableSolution.PhaseConductorResult == null)
                        {
                            Logger.Unindent();
                            return false;
                        }

                        if (this.CableToSize.ShouldSizeNeutral)
                        {
                            // The neutral is sized from the phase's normative section and
                            // conductor count, and is capped by maxAllowedSection.
                            var neutralController = ElectricalEquipmentSizingFactory.Instance.CreateNeutralConductorSizingController(this.CableSizingWishes,
                                                                                                                                    this.CurrentCableSolution.PhaseConductorResult.NormativeConductorSection,
                                                                                                                                    this.CurrentCableSolution.PhaseConductorResult.NumberOfConductor,
                                                                                                                                    this.CableToSize.PhaseConductorCore.Value,
                                                                                                                                    this.NumberOfCores,
                                                                                                                                    this.NumberOfParallelCableForActiveConductor,
                                                                                                                                    this.maxAllowedSection);

                            this.CurrentCableSolution.NeutralConductorResult = neutralController.Size(sizingMessageList);
                        }
                        break;
                    }

                case CableActiveConductor.Neutral:
                    {
                        this.CurrentCableSolution.SizingConductor = CableActiveConductor.Neutral;

                        // Only TNC stores the neutral-driven result as PEN. Every other earthing
                        // arrangement stores it as a neutral.
                        if (this.CableToSize.SystemEarthingArrangement.Value != SystemEarthingArrangementEnumeration.TNC.ToString())
                        {

                            this.neutralActiveConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreateNeutralConductorSizingController(this.CableSizingWishes,
                                                                                                                                                            0,
                                                                                                                                                            0,
                                                                                                                                                            this.CableToSize.NeutralConductorCore.Value,
                                                                                                                                                            this.NumberOfCores,
                                                                                                                                                            this.NumberOfParallelCableForActiveConductor,
                                                                                                                                                            this.maxAllowedSection);

                            this.CurrentCableSolution.NeutralConductorResult = this.neutralActiveConductorSizingController.Size(sizingMessageList);

                            if (this.CurrentCableSolution.NeutralConductorResult == null)
                            {
                                Logger.Unindent();
                                return false;
                            }

                            // When the neutral drives the sizing, the phase controller is seeded
                            // with the neutral's section, conductor count and minimal Iz, so the
                            // phase is sized from the neutral result rather than from zero. This
                            // call needs NeutralConductorResult to be non-null, which the early
                            // return above guarantees.
                            this.phaseConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreatePhaseConductorSizingController(this.CurrentCableSolution.NeutralConductorResult.NormativeConductorSection,
                                                                                                                                                this.CurrentCableSolution.NeutralConductorResult.NumberOfConductor,
                                                                                                                                                this.CurrentCableSolution.NeutralConductorResult.MinimalIz,
                                                                                                                                                this.CableToSize.PhaseConductorCore.Value,
                                                                                                                                                this.CableSizingWishes,
                                                                                                                                                this.NumberOfCores,
                                                                                                                                                this.NumberOfParallelCableForActiveConductor,
                                                                                                                                                this.CableNormativeElement,
                                                                                                                                                this.NumberTouchingCircuitsMax);
                            this.CurrentCableSolution.PhaseConductorResult = this.phaseConductorSizingController.Size(sizingMessageList);
                        }
                        else
                        {

                            this.neutralActiveConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreateNeutralConductorSizingController(this.CableSizingWishes,
                                                                                                                                                            0,
                                                                                                                                                            0,
                                                                                                                                                            this.CableToSize.NeutralConductorCore.Value,
                                                                                                                                                            this.NumberOfCores,
                                                                                                                                                            this.NumberOfParallelCableForActiveConductor,
                                                                                                                                                            this.maxAllowedSection);

                            this.CurrentCableSolution.PENConductorResult = this.neutralActiveConductorSizingController.Size(sizingMessageList);
                            this.CurrentCableSolution.SizingConductor = CableActiveConductor.PEN;

                            if (this.CurrentCableSolution.PENConductorResult == null)
                            {
                                Logger.Unindent();
                                return false;
                            }

                            // In TNC the combined PEN conductor replaces the neutral, so the phase
                            // is seeded from the PEN result instead.
                            this.phaseConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreatePhaseConductorSizingController(this.CurrentCableSolution.PENConductorResult.NormativeConductorSection,
                                                                                                                                                this.CurrentCableSolution.PENConductorResult.NumberOfConductor,
                                                                                                                                                this.CurrentCableSolution.PENConductorResult.MinimalIz,
                                                                                                                                                this.CableToSize.PhaseConductorCore.Value,
                                                                                                                                                this.CableSizingWishes,
                                                                                                                                                this.NumberOfCores,
                                                                                                                                                this.NumberOfParallelCableForActiveConductor,
                                                                                                                                                this.CableNormativeElement,
                                                                                                                                                this.NumberTouchingCircuitsMax);
                            this.CurrentCableSolution.PhaseConductorResult = this.phaseConductorSizingController.Size(sizingMessageList);

                        }
                        break;
                    }
            }


            // The PE and PEN depend on the phase result. In the neutral branches the phase result
            // is not checked for null before this call.
            if (!this.SizeProtectionConductor(sizingMessageList))
            {
                Logger.Unindent();
                return false;
            }

            // The catalogue offer is filled only after every conductor, including PE and PEN, has
            // been sized, because the catalogue lookup matches all requested sections at once.
            this.FillCableResultWithRealOffer();


            // The check runs after the catalogue offer is filled, because it tests
            // OfferConductorSection as well as the normative section.
            bool isCheckResult = this.CheckResult();

            if (isCheckResult)
            {
                // Iz values are read only for accepted solutions, since they depend on the offer
                // section.
                this.UpdateAllIzIfNecessary();
            }

            Logger.Unindent();

            return isCheckResult;
        }

        protected override bool SizeFixedOneSolution(List<SizingMessage> sizingMessageList)
        {
            Logger.Indent();
            switch (this.ActiveConductor)
            {
                case CableActiveConductor.Phase:
                    {
                        this.CurrentCableSolution.SizingConductor = CableActiveConductor.Phase;
                        this.phaseConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreatePhaseConductorSizingController(0, 0, 0, this.CableToSize.PhaseConductorCore.Value,
                                                                                                                                              this.CableSizingWishes,
                                                                                                                                              this.NumberOfCores,
                                                                                                                                              this.NumberOfParallelCableForActiveConductor,
                                                                                                                                              this.CableNormativeElement,
                                                                                                                                              this.NumberTouchingCircuitsMax);
                        this.CurrentCableSolution.PhaseConductorResult = this.phaseConductorSizingController.Size(sizingMessageList);

                        if (this.CurrentCableSolution.PhaseConductorResult == null)
                        {
                            Logger.Unindent();
                            return false;
                        }

                        if (this.CableToSize.ShouldSizeNeutral)
                        {
                            var neutralController = ElectricalEquipmentSizingFactory.Instance.CreateNeutralConductorSizingController(this.CableSizingWishes,
                                                                                                                                    this.CurrentCableSolution.PhaseConductorResult.NormativeConductorSection,
                                                                                                                                    this.CurrentCableSolution.PhaseConductorResult.NumberOfConductor,
                                                                                                                                    this.CableToSize.PhaseConductorCore.Value,
                                                                                                                                    this.NumberOfCores,
                                                                                                                                    this.NumberOfParallelCableForActiveConductor,
                                                                                                                                    this.maxAllowedSection);

                            this.CurrentCableSolution.NeutralConductorResult = neutralController.Size(sizingMessageList);
                        }
                        break;
                    }

                case CableActiveConductor.Neutral:
                    {
                        this.CurrentCableSolution.SizingConductor = CableActiveConductor.Neutral;


                        // In fixed sizing, the neutral-driven result is always stored as a
                        // neutral, with no special case for TNC.
                        this.neutralActiveConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreateNeutralConductorSizingController(this.CableSizingWishes,
                                                                                                                                                        0,
                                                                                                                                                        0,
                                                                                                                                                        this.CableToSize.NeutralConductorCore.Value,
                                                                                                                                                        this.NumberOfCores,
                                                                                                                                                        this.NumberOfParallelCableForActiveConductor,
                                                                                                                                                        this.maxAllowedSection);

                        this.CurrentCableSolution.NeutralConductorResult = this.neutralActiveConductorSizingController.Size(sizingMessageList);

                        if (this.CurrentCableSolution.NeutralConductorResult == null)
                        {
                            Logger.Unindent();
                            return false;
                        }

                        this.phaseConductorSizingController = ElectricalEquipmentSizingFactory.Instance.CreatePhaseConductorSizingController(this.CurrentCableSolution.NeutralConductorResult.NormativeConductorSection,
                                                                                                                                            this.CurrentCableSolution.NeutralConductorResult.NumberOfConductor,
                                                                                                                                            this.CurrentCableSolution.NeutralConductorResult.MinimalIz,
                                                                                                                                            this.CableToSize.PhaseConductorCore.Value,
                                                                                                                                            this.CableSizingWishes,
                                                                                                                                            this.NumberOfCores,
                                                                                                                                            this.NumberOfParallelCableForActiveConductor,
                                                                                                                                            this.CableNormativeElement,
                                                                                                                                            this.NumberTouchingCircuitsMax);
                        this.CurrentCableSolution.PhaseConductorResult = this.phaseConductorSizingController.Size(sizingMessageList);
                        break;
                    }
            }

            if (!this.SizeProtectionConductor(sizingMessageList))
            {
                Logger.Unindent();
                return false;
            }

            FillCableResultWithRealOffer();

            // Fixed solutions are accepted through CheckFixedResult, which applies the same
            // section limits.
            bool isCheckResult = this.CheckFixedResult();

            if (isCheckResult)
            {
                this.UpdateAllIzIfNecessary();
            }

            Logger.Unindent();

            return isCheckResult;
        }

        protected override bool CheckFixedCableMethodOfInstallation(int NbCableCurrent, List<SizingMessage> sizingMessageList)
        {
            try
            {
                string logMessage;
                // The result of the read is not used. The call checks only whether the fixed
                // installation method can be read for this number of current-carrying cables, and
                // any exception marks the fixed solution as incompatible.
                this.CableNormativeElement.ReadF2(this.CableToSize.MethodOfInstallation.ConvertLiveConductorTypeAsEnum(),
                                                  this.CableToSize.MethodOfInstallation.InstallationSystem.Value,
                                                  this.CableToSize.MethodOfInstallation.SubInstallationSystem.Value,
                                                  this.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value,
                                                  this.CableToSize.MethodOfInstallation.ReferenceMethod.Value,
                                                  this.CableToSize.MethodOfInstallation.ConvertConductorArrangementTrefoilOrFlatAsEnum(),
                                                  this.CableToSize.MethodOfInstallation.ConvertArrangementTouchingCircuitAsEnum(),
                                                  this.CableToSize.MethodOfInstallation.NumberOfTrays.Value,
                                                  NbCableCurrent,
                                                  out logMessage);
            }
            catch
            {
                var m_ResourcesDictionnaryLocalizer = ElectricalEquipmentSizingResources.Instance.Dictionary;
                // A failure adds an error message and returns false rather than rethrowing, so the
                // caller can report why the fixed solution was rejected.
                sizingMessageList.Add(new SizingMessage(this.CableSizingWishes.DesignElectricalNetworkComponentId, Guid.Empty, "Sizing.Cable.Error.ImcompatibleFixedSolution", m_ResourcesDictionnaryLocalizer, new INotifyingParameter[0]));
                return false;
            }

            return true;
        }

        private void UpdateAllIzIfNecessary()
        {
            this.ReadAndUpdateIz(this.CurrentCableSolution.PhaseConductorResult);

            if (this.IsNeutralSolutionDefined(this.CurrentCableSolution))
            {
                this.ReadAndUpdateIz(this.CurrentCableSolution.NeutralConductorResult);
            }
        }

        public override void UpdateAllIzForFixedSolution(CableSolution fixedSolution)
        {
            // Without a current solution there are no factors to copy, so the fixed solution is
            // left untouched.
            if (this.CurrentCableSolution == null)
            {
                return;
            }

            if (this.CurrentCableSolution.ActiveConductorResult != null)
            {
                // F and K3 are copied from the current sizing into the fixed solution before Iz is
                // recomputed, because ReadAndUpdateIz needs both values.
                fixedSolution.ActiveConductorResult.F = this.CurrentCableSolution.ActiveConductorResult.F;
                fixedSolution.ActiveConductorResult.K3 = this.CurrentCableSolution.ActiveConductorResult.K3;

                this.ReadAndUpdateIz(fixedSolution.PhaseConductorResult);

                if (this.IsNeutralSolutionDefined(fixedSolution))
                {
                    // The neutral factors are copied only when the fixed solution defines a
                    // neutral, and they are read from the current solution's neutral result, which
                    // must therefore be non-null as well.
                    fixedSolution.NeutralConductorResult.F = this.CurrentCableSolution.NeutralConductorResult.F;
                    fixedSolution.NeutralConductorResult.K3 = this.CurrentCableSolution.NeutralConductorResult.K3;
                    this.ReadAndUpdateIz(fixedSolution.NeutralConductorResult);
                }
            }
        }

        public void ReadAndUpdateIz(ConductorResult conductorResult)
        {
            conductorResult.NormativeIz = this.ReadIzFromCsa(conductorResult);
            // The real capacity scales the table value by the number of parallel conductors and by
            // F, divides by K3, then adds the tolerance as a percentage; for example, 100 A × 2 ×
            // 0.8 / 1 × (100 + 5) / 100 gives 168 A. K3 must be non-zero, and NormativeIz must
            // already be set by the line above.
            conductorResult.RealIz = conductorResult.NormativeIz * conductorResult.NumberOfConductor * conductorResult.F / conductorResult.K3 * ((100 + this.CableToSize.IzTolerance.Value) / 100);
            // This is the same product as RealIz but without F, so both figures stay comparable;
            // with the numbers above, 100 × 2 / 1 × 1.05 gives 210 A.
            conductorResult.RealIzWithoutCorrectionFactor = conductorResult.NormativeIz * conductorResult.NumberOfConductor / conductorResult.K3 * ((100 + this.CableToSize.IzTolerance.Value) / 100);
        }

        protected virtual double ReadIzFromCsa(ConductorResult conductorResult)
        {
            // The CSA reference always comes from the current solution's active conductor, even
            // when a fixed solution's conductor is passed in. The section used is the offer
            // section, so the offer must already be filled.
            return this.CableNormativeElement.ReadIzFromCsa(CurrentCableSolution.ActiveConductorResult.CSAReferenceString,
                                                              this.InstallationReferenceMethod,
                                                              this.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value,
                                                              conductorResult.ConductorCore.ToString(),
                                                              conductorResult.OfferConductorSection,
                                                              this.NumberOfCores,
                                                              this.CableToSize.LiveConductorType.Value,
                                                              this.CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value,
                                                              this.CableToSize.MethodOfInstallation.ReadHorizontalArrangementFromSubInstallationSystem().ToString()
                                                             );
        }

        private bool IsNeutralSolutionDefined(CableSolution solution)
        {
            // A neutral counts only when the cable asks for one and a result exists.
            return this.CableToSize.ShouldSizeNeutral && solution.NeutralConductorResult != null;
        }

        protected bool SizeProtectionConductor(List<SizingMessage> sizingMessageList)
        {
            Logger.Indent();
            if (this.CableToSize.ShouldSizePE)
            {
                // The PE is sized from the phase section and conductor count and is capped by
                // peMaxCSAValue, so GetMinMaxSections must have run first.
                var peSizingController = ElectricalEquipmentSizingFactory.Instance.CreatePEConductorSizingController(this.CableSizingWishes,
                                                                                                                    this.CurrentCableSolution.PhaseConductorResult.NormativeConductorSection,
                                                                                                                    this.CurrentCableSolution.PhaseConductorResult.NumberOfConductor,
                                                                                                                    this.peMaxCSAValue,
                                                                                                                    this.NumberTouchingCircuitsMax);
                this.CurrentCableSolution.PEConductorResult = peSizingController.Size(sizingMessageList);

                // A null PE result fails the whole solution, and the PEN step is skipped.
                if (this.CurrentCableSolution.PEConductorResult == null)
                {
                    Logger.Unindent();
                    return false;
                }
            }

            if (this.CableToSize.ShouldSizePEN)
            {

                // In TNC with the neutral as the active conductor, the PEN was already sized as
                // the active conductor. Sizing it again here would overwrite that result, so the
                // method returns early with success.
                if (this.CableToSize.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString() && CurrentCableSolution.PENConductorResult != null)
                {
                    Logger.Unindent();
                    return true;
                }

                var penActiveConductor = this.CableToSize.PhaseConductorCore.Value;

                // The PEN takes the core material of whichever conductor drives the sizing, so
                // that it matches the active conductor.
                if (this.ActiveConductor == CableActiveConductor.Neutral)
                {
                    penActiveConductor = this.CableToSize.NeutralConductorCore.Value;
                }

                var penSizingController = ElectricalEquipmentSizingFactory.Instance.CreatePENConductorSizingController(this.CableSizingWishes,
                                                                                                                      this.CurrentCableSolution.PhaseConductorResult.NormativeConductorSection,
                                                                                                                      this.CurrentCableSolution.PhaseConductorResult.NumberOfConductor,
                                                                                                                      this.peMaxCSAValue,
                                                                                                                      this.NumberTouchingCircuitsMax,
                                                                                                                      this.CableNormativeElement,
                                                                                                                      penActiveConductor,
                                                                                                                      this.NumberOfCores,
                                                                                                                      this.NumberOfParallelCableForActiveConductor,
                                                                                                                      this.maxAllowedSection);
                this.CurrentCableSolution.PENConductorResult = penSizingController.Size(sizingMessageList);

                if (this.CurrentCableSolution.PENConductorResult == null)
                {
                    Logger.Unindent();
                    return false;
                }
            }

            Logger.Unindent();
            return true;
        }

        protected void DetermineNumberOfCore()
        {
            Logger.Indent();
            var polarity = this.CableSizingWishes.Polarity;
            // The number of loaded conductors, as the normative tables' columns read it: single-phase
            // and DC give 2; three-phase, with or without neutral, gives 3. Any other polarity leaves
            // the previous value unchanged.
            switch (polarity)
            {
                case PolarityEnumeration.Single:
                case PolarityEnumeration.DC:
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                case PolarityEnumeration.TwoPhases:
                    this.numberOfCores = 2;
                    break;
                case PolarityEnumeration.Three:
                case PolarityEnumeration.ThreeWithNeutral:
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.ThreePhasesNeutral:
                    this.numberOfCores = 3;
                    break;
            }
            Logger.Unindent();
        }

        protected override void GetMinMaxSections()
        {
            // The requested maximum is divided by 1e-06 before the comparison; for example,
            // 0.00024 becomes 240. The smaller of this value and the normative maximum then
            // becomes the ceiling used by every conductor check.
            double pen = this.CableToSize.CsaMaxRequested.Value / 1e-06;
            // MaxNormativeSection recomputes the number of cores as a side effect, so
            // NumberOfCores is valid only after this line has run.
            this.maxAllowedSection = Math.Min(this.MaxNormativeSection, pen);
            // This must run after maxAllowedSection is set, because the PE maximum is capped by
            // it.
            this.peMaxCSAValue = this.LoadPeMaximumSection();
        }

        protected override double LoadPeMaximumSection()
        {
            Logger.Indent();
            // The PE maximum is the smaller of the database limit for this earthing arrangement,
            // insulation, polarity and PE core, and the overall allowed section. LiveConductorType
            // is always queried as Insulated here, whatever the cable's own type is.
            var minCsa = Math.Min(CableRuntimeDatabase.GetMaxPECsa(new CableSolutionWishes
                                                                {
                                                                    SystemEarthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.CableToSize.SystemEarthingArrangement.Value, true),
                                                                    Insulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), this.CableToSize.Insulation.Value, true),
                                                                    Polarity = this.CableSizingWishes.Polarity,
                                                                    LiveConductorType = CableLiveConductorType.Insulated,
                                                                    PeCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.CableToSize.PEConductorCore.Value)
                                                                }),
                                                          this.maxAllowedSection);
            Logger.Unindent();
            return minCsa;
        }

        protected void FillCableResultWithRealOffer()
        {
            Logger.Indent();
            var shouldSizePen = this.CableToSize.ShouldSizePEN;

            // For a triple live conductor type, conductors that share one cable are looked up
            // together, and a separated PE or PEN is looked up on its own. For any other type,
            // each conductor is looked up separately.
            if (this.CableToSize.LiveConductorType.Value == CableLiveConductorType.Triple.ToString())
            {
                if (shouldSizePen)
                {
                    if (this.CableToSize.PEConductorType.Value == CablePEConductorType.Separated.ToString())
                    {
                        // With a separated PE, the phase and the PEN are looked up in one query.
                        this.FillCableResultWithRealOffer(addPhase: true, addNeutral: false, addPe: false, addPen: true);
                    }
                    else
                    {
                        // Otherwise the phase and the PEN are matched in two separate queries.
                        this.FillCableResultWithRealOffer(addPhase: true, addNeutral: false, addPe: false, addPen: false);
                        this.FillCableResultWithRealOffer(addPhase: false, addNeutral: false, addPe: false, addPen: true);
                    }
                }
                else
                {
                    var computeSeparatedPE = false;
                    if (this.CableToSize.HasPE)
                    {
                        if (this.CableToSize.PEConductorType.Value == CablePEConductorType.Separated.ToString())
                        {
                            computeSeparatedPE = true;
                        }
                    }

                    // A PE that is not separated is matched on its own, before the phase query. A
                    // separated PE is included in the phase query instead.
                    if (!computeSeparatedPE && this.CableToSize.ShouldSizePE)
                    {
                        this.FillCableResultWithRealOffer(addPhase: false, addNeutral: false, addPe: true, addPen: false);

                    }
                    this.FillCableResultWithRealOffer(addPhase: true, addNeutral: this.CableToSize.ShouldSizeNeutral, addPe: computeSeparatedPE, addPen: false);
                }
            }
            else
            {
                this.FillCableResultWithRealOffer(addPhase: true, addNeutral: false, addPe: false, addPen: false);
                if (shouldSizePen)
                {
                    this.FillCableResultWithRealOffer(addPhase: false, addNeutral: false, addPe: false, addPen: true);
                }
                else
                {
                    if (this.CableToSize.ShouldSizeNeutral)
                    {
                        this.FillCableResultWithRealOffer(addPhase: false, addNeutral: true, addPe: false, addPen: false);
                    }
                    this.FillCableResultWithRealOffer(addPhase: false, addNeutral: false, addPe: true, addPen: false);
                }
            }
            Logger.Unindent();
        }

        protected void FillCableResultWithRealOffer(bool addPhase, bool addNeutral, bool addPe, bool addPen)
        {
            Logger.Indent();
            // The wishes are rebuilt on every call. Conductors that are not requested get a
            // section of -1 and the core None, so they take no part in the catalogue match.
            this.CableSolutionWishes = new CableSolutionWishes();
            this.CableSolutionWishes.PhaseCsa = -1;
            this.CableSolutionWishes.PhaseCore = DistributedConstantConductorCore.None;
            this.CableSolutionWishes.NeutralCsa = -1;
            this.CableSolutionWishes.NeutralCore = DistributedConstantConductorCore.None;
            this.CableSolutionWishes.PeCsa = -1;
            this.CableSolutionWishes.PeCore = DistributedConstantConductorCore.None;
            this.CableSolutionWishes.PenCsa = -1;
            this.CableSolutionWishes.PenCore = DistributedConstantConductorCore.None;

            if (addPhase && this.CurrentCableSolution.PhaseConductorResult != null)
            {
                this.CableSolutionWishes.PhaseCsa = this.CurrentCableSolution.PhaseConductorResult.NormativeConductorSection;
                this.CableSolutionWishes.PhaseCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.CableToSize.PhaseConductorCore.Value, true);
            }
            if (addNeutral && this.CurrentCableSolution.NeutralConductorResult != null)
            {
                this.CableSolutionWishes.NeutralCsa = this.CurrentCableSolution.NeutralConductorResult.NormativeConductorSection;
                this.CableSolutionWishes.NeutralCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.CableToSize.NeutralConductorCore.Value, true);
            }
            if (addPe && this.CurrentCableSolution.PEConductorResult != null)
            {
                // For PE sized by EN50618 with a normative section above 35, the catalogue request
                // is scaled by PECorrectionFactor. Every other case requests the normative section
                // unchanged.
                var peCorrectionFactor = (this.CurrentCableSolution.PEConductorResult.PeSizingMethod == PESizingMethodEnumeration.EN50618 && this.CurrentCableSolution.PEConductorResult.NormativeConductorSection > 35) ? PECorrectionFactor : 1;
                this.CableSolutionWishes.PeCsa = this.CurrentCableSolution.PEConductorResult.NormativeConductorSection * peCorrectionFactor;
                this.CableSolutionWishes.PeCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.CableToSize.PEConductorCore.Value, true);
                this.CableSolutionWishes.PeConductorType = (CablePEConductorType)Enum.Parse(typeof(CablePEConductorType), this.CableToSize.PEConductorType.Value, true);
            }
            if (addPen && this.CurrentCableSolution.PENConductorResult != null)
            {
                this.CableSolutionWishes.PenCsa = this.CurrentCableSolution.PENConductorResult.NormativeConductorSection;
                // The PEN core is taken from the PE core setting, not from the phase core.
                this.CableSolutionWishes.PenCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.CableToSize.PEConductorCore.Value, true);
                this.CableSolutionWishes.PeConductorType = (CablePEConductorType)Enum.Parse(typeof(CablePEConductorType), this.CableToSize.PEConductorType.Value, true);
            }
            this.CableSolutionWishes.SystemEarthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.CableToSize.SystemEarthingArrangement.Value, true);
            this.CableSolutionWishes.LiveConductorType = (CableLiveConductorType)Enum.Parse(typeof(CableLiveConductorType), this.CableToSize.LiveConductorType.Value, true);
            this.CableSolutionWishes.Insulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), this.CableToSize.Insulation.Value, true);
            this.CableSolutionWishes.Polarity = this.CableSizingWishes.Polarity;

            var cables = CableRuntimeDatabase.GetCables(this.CableSolutionWishes);
            // Only the first matching catalogue cable is used. When nothing matches, the offer
            // sections keep their previous values, and CheckResult then rejects any that are not
            // positive.
            if (cables.Count > 0)
            {
                CableConductorDBParameter cable = cables[0];

                if (addPhase)
                {
                    this.CurrentCableSolution.PhaseConductorResult.OfferConductorSection = cable.PhaseCsa;
                }
                if (addNeutral)
                {
                    this.CurrentCableSolution.NeutralConductorResult.OfferConductorSection = cable.NeutralCsa;
                }
                if (addPe)
                {
                    this.CurrentCableSolution.PEConductorResult.OfferConductorSection = cable.PeCsa;

                    // Under the NetherlandsNen regulation area with insulated live conductors, the
                    // PE mirrors the phase: it takes the phase's conductor count and cross-section
                    // instead of the catalogue PE section.
                    if( ElectricalResourcesResources.Instance.RegulationAreaSetting == "NetherlandsNen" &&
                        this.CableToSize.LiveConductorType.Value == "Insulated") {
                        this.CurrentCableSolution.PEConductorResult.NumberOfConductor = this.CurrentCableSolution.PhaseConductorResult.NumberOfConductor;
                        this.CurrentCableSolution.PEConductorResult.OfferConductorSection = this.CurrentCableSolution.PhaseConductorResult.ConductorCrossSection;
                    }
                }
                if (addPen)
                {
                    bool isTripleConductor = this.CableSolutionWishes.LiveConductorType.ToString() == CableLiveConductorType.Triple.ToString();
                    bool isPeMode = this.CableSolutionWishes.PeConductorType.ToString() == CablePEConductorType.InCore.ToString();
                    bool isSinglePointEarthed = this.CableSolutionWishes.LiveConductorType.ToString() == CableLiveConductorType.SinglePointEarthed.ToString();

                    // All three core arguments use the phase conductor core, and the selectable
                    // sections depend on the phase's normative section.
                    var penAvailables = ManualChoiceCableRuntimeDatabase.ReadManualChoiceCrossSection(this.CableSolutionWishes.Insulation, CableConductors.Penmax, isTripleConductor, isPeMode, addNeutral, addPe, addPen, this.CableSolutionWishes.IsReducedNeutral, this.CurrentCableSolution.PhaseConductorResult.ConductorCore, this.CurrentCableSolution.PhaseConductorResult.ConductorCore, this.CurrentCableSolution.PhaseConductorResult.ConductorCore, this.CurrentCableSolution.PhaseConductorResult.NormativeConductorSection, 0, isSinglePointEarthed);
                    // When the catalogue PEN section is not among the manually selectable
                    // sections, it is raised to the first listed value at or above it. This
                    // assumes the list is in ascending order. If no listed value is large enough,
                    // the catalogue value is kept.
                    if (!penAvailables.Contains(cable.PenCsa.ToString()))
                    {
                        foreach (string penAvailable in penAvailables)
                        {
                            if (Convert.ToDouble(penAvailable) >= cable.PenCsa)
                            {
                                cable.PenCsa = Convert.ToDouble(penAvailable);
                                break;
                            }
                        }
                    }
                    this.CurrentCableSolution.PENConductorResult.OfferConductorSection = cable.PenCsa;
                }
            }

            Logger.Unindent();
        }
    }
}
