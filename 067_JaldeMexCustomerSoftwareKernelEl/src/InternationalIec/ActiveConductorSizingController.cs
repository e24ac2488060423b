using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using System.Resources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    ///  This class should be subclassed to manage the iec logic.
    /// </summary>
    public class ActiveConductorSizingController : ElectricalEquipmentSizing.ActiveConductorSizingController
    {

        private CableSizingWishes _cableSizingWishes;

        /// INVARIANT INITIAL VALUES
        private string _activeConductorCoreValue;
        private double _iSizeValue;
        private int _numberOfCoreValue;
        private int _numberOfTotalConductorInParallelValue;

        //CALCULATORS
        private VoltageDropCheckerForSizing _voltageDropChecker;

        #region Step Input Value

        /// <summary>
        /// Return the ISize for calculating the size of the conductor.
        /// </summary>
        protected double ISize
        {
            get { return _iSizeValue; }
        }

        /// <summary>
        /// Return Number of Total Conductor In Parallel in Secondary Conductor.
        /// </summary>
        protected int NumberOfTotalConductorInParallel
        {
            get { return _numberOfTotalConductorInParallelValue; }
        }


        protected string ActiveConductorCore
        {
            get { return _activeConductorCoreValue; }
        }

        /// <summary>
        /// Return the ModeInstallation of Conductor in order to Size at each step.
        /// <para>
        /// This value is calculated from Cable To Size.
        /// </para>
        /// </summary>
        protected string InstallationReferenceMethod
        {
            get { return ((CableToSize == null || CableToSize.MethodOfInstallation == null) ? null : CableToSize.MethodOfInstallation.ReferenceMethod.Value); }
        }

        /// <summary>
        /// Return the Cable To Size.
        /// </summary>
        protected ElectricalEquipment.InternationalIec.Cable CableToSize
        {
            get { return (ElectricalEquipment.InternationalIec.Cable)CableSizingWishes.CableToSize; }
        }

        protected int NumberOfCore
        {
            get { return _numberOfCoreValue; }
        }

        /// <summary>
        /// Returns the global NormativeElement for Cables
        /// </summary>
        protected static ElectricalResources.InternationalIec.CableNormativeElement CableNormativeElement
        {
            get { return ((ElectricalResources.InternationalIec.CableNormativeElement)ElectricalResourcesFactory.Instance.CableNormativeElement); } // We use the Internal Ressources.
        }

        /// <summary>
        /// Gets or sets the cable sizing wishes.
        /// </summary>
        /// <value>The cable sizing wishes.</value>
        public CableSizingWishes CableSizingWishes
        {
            get { return _cableSizingWishes; }
            set { _cableSizingWishes = value; }
        }

        #endregion

        #region Constructor


        protected internal ActiveConductorSizingController() { }

        /// <summary>
        /// Must run before Size, since the sizing steps read these fields and the voltage drop
        /// checker built here.
        /// </summary>
        public void InitializeSizingParameters(ConductorResult conductorToSize, CableSizingWishes cableSizingWishes, double iSize,
                        string activeConductorCore, int numberOfTotalConductorInParallel, int numberOfCore)
        {
            CableSizingWishes = cableSizingWishes;
            _iSizeValue = iSize;
            _activeConductorCoreValue = activeConductorCore;
            _numberOfTotalConductorInParallelValue = numberOfTotalConductorInParallel;
            _numberOfCoreValue = numberOfCore;

            // ConductorResult is assigned before the impedance update because that update and the
            // checker both work on it.
            ConductorResult = conductorToSize;

            // ---------CALC NORMATIVE OUT STEP 1 --------

            ConductorResult.UpdateDataForImpedanceAndReactance(CableSizingWishes.FrequencyRatio, ActiveConductorCore, CableToSize);
            _voltageDropChecker = new VoltageDropCheckerForSizing(CableSizingWishes, ConductorResult);
        }

        #endregion

        #region Sizing method

        /// <summary>
        /// Sizes the specified conductor.
        /// </summary>
        /// <returns>the sized conductor, or null if sizing failed</returns>
        public override ConductorResult Size(List<SizingMessage> sizingMessageList)
        {
            SizeActiveConductor();
            // A zero section means no table row carried the current, and -1 conductors means the
            // voltage drop could not be met; both return null.
            return ((ConductorResult.NormativeConductorSection <= 0) || (ConductorResult.NumberOfConductor <= -1)) ? null : ConductorResult;

        }

        /// <summary>
        /// Sizing of 
        /// - active conductor for Cable
        /// </summary>
        protected virtual void SizeActiveConductor()
        {

            Logger.Indent();
            // Touching circuits added for grouping are subtracted so only real parallel conductors
            // are counted; for example 4 total with 1 additional gives 3.
            ConductorResult.NumberOfConductor = NumberOfTotalConductorInParallel - CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;

            //CALC FOR ACTIVE CONDUCTOR
            CalculateMinimalIz();

            // Must precede ReadNormativeSection, which looks up the table by this reference.
            ConductorResult.CSAReferenceString = ReadCSAReference();

            ConductorResult.NormativeConductorSection = ReadNormativeSection();

            // The voltage drop is only checked when a section was found and the cable is not fixed
            if (ConductorResult.NormativeConductorSection != 0 && !CableSizingWishes.IsFixed)
                IncreaseSectionForVoltageDrop();


            Logger.Unindent();
        }

        private void IncreaseSectionForVoltageDrop()
        {
            //UPGRADE UPON VOLTAGE DROP
            double maxCsaFromNormative = ReadMaxNormativeSection();

            //Limited by csa_max_requested
            var csaMaxInSqMmConstraint = CableToSize.CsaMaxRequested.Value / 1e-06;
            // CsaMaxRequested is in square metres, so dividing by 1e-06 gives mm²; for example
            // 0.00024 becomes 240. The loop stops at the smaller of this and the table maximum.
            double maxCsaLimited = Math.Min(maxCsaFromNormative, csaMaxInSqMmConstraint);

            // A zero MaxCurrentDemand means no separate demand was given, so the design current is
            // checked instead.
            var currentDemand = (CableSizingWishes.MaxCurrentDemand == 0 ? ISize : CableSizingWishes.MaxCurrentDemand);
            bool hasDropCorrected = _voltageDropChecker.CheckVoltageDrop(currentDemand);
            VoltageDropIncreaseInfo voltageDropInfo = new VoltageDropIncreaseInfo { FromSection = ConductorResult.NormativeConductorSection };

            bool hasSectionIncreased = false;
            // If ReadNextNormativeSection returns NaN no larger section exists, so the loop stops
            // with the check still failing.
            while (!hasDropCorrected && (ConductorResult.NormativeConductorSection < maxCsaLimited))
            {
                hasSectionIncreased = true;
                //criteria not met, we increment the Section.
                CableIzAndSectionNormative izStructNext = ReadNextNormativeSection();

                if (!double.IsNaN(izStructNext.NormativeSection))
                {
                    ConductorResult.NormativeIz = izStructNext.IzNormativeRms;
                    ConductorResult.NormativeConductorSection = izStructNext.NormativeSection;
                }
                else
                {
                    break;
                }
                hasDropCorrected = _voltageDropChecker.CheckVoltageDrop(currentDemand);
            }
            // Reaching the limit without passing the check flags failure by setting the conductor
            // count to -1, which Size turns into null.
            if (!hasDropCorrected)
            {
                //we found no normative section fitting the criteria voltage drop / point at which increment stop.
                ConductorResult.NumberOfConductor = -1;
            }
            else
            {
                // Increase details are recorded only when the section actually grew.
                if (hasSectionIncreased)
                {
                    voltageDropInfo.ToSection = ConductorResult.NormativeConductorSection;
                    voltageDropInfo.NumberOfConductor = ConductorResult.NumberOfConductor;

                    ConductorResult.VoltageDropInfo = voltageDropInfo;
                }
            }

        }

        protected virtual CableIzAndSectionNormative ReadNextNormativeSection()
        {
            return CableNormativeElement.ReadNextNormativeIzAndSectionTable(ConductorResult.NormativeIz,
                ConductorResult.CSAReferenceString, InstallationReferenceMethod, ActiveConductorCore, NumberOfCore,
                CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value,
                CableToSize.ArrangementHorizontalVertical.Value);
        }

        protected virtual double ReadMaxNormativeSection()
        {
            // The final true asks the table for its largest section, used only as the upper bound
            // for the voltage drop loop.
            var maxIzTableNormative = CableNormativeElement.ReadNormativeIzAndSectionTable(ConductorResult.CSAReferenceString, InstallationReferenceMethod,
                                                              ActiveConductorCore, ConductorResult.MinimalIz,
                                                              NumberOfCore, CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value,
                                                              CableToSize.IzTolerance.Value,
                                                              CableToSize.MethodOfInstallation.ReadHorizontalArrangementFromSubInstallationSystem().ToString(), true);
            return maxIzTableNormative.NormativeSection;
        }

        /// <summary>
        /// Calculate "F" : reduction factor.
        /// </summary>
        protected virtual void CalculateF()
        {
            // KUser is a user multiplier applied on top of the normative factors; any factor of 0
            // makes F zero and MinimalIz infinite.
            Logger.Indent();
            //Some corrections are done out of a correction table (but we need to calculate F anyway)
            ConductorResult.F = ConductorResult.F1 * ConductorResult.F2TouchingConductors
                                   * ConductorResult.F3NeutralThdi3 * ConductorResult.F3SoilThermalResistivity * CableToSize.KUser.Value;
            Logger.Unindent();
        }

        /// <summary>
        /// Calculate min required Iz.
        /// <para>
        /// Method:
        /// It calculates  the value of minIz asked according ISize and F and Number of Total Conductors In Parallel -
        /// Number of Additional touching circuits.
        /// The formulas depend on the Loading Method coefficient (K3)
        /// </para>
        /// </summary>

        protected void CalculateMinimalIz()
        {
            Logger.Indent();
            var numberOfActiveConductorInParallel = NumberOfTotalConductorInParallel - CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;

            // Example: K3 1, ISize 300 A, F 0.8 and 3 active conductors gives 125 A per conductor.
            // Zero active conductors divides by zero.
            ConductorResult.MinimalIz = ConductorResult.K3 * ISize / (ConductorResult.F * numberOfActiveConductorInParallel);
            Logger.Unindent();
        }

        /// <summary>
        /// Method readCSA: private method of the command. It is runned on SIZE to define
        /// the csaNormative value.
        /// <para>
        /// rule: get the normative value the immediately superior to the MinIz.
        /// </para>
        /// </summary>
        protected virtual double ReadNormativeSection()
        {
            Logger.Indent();
            var izStruct = CableNormativeElement.ReadNormativeIzAndSectionTable(
                ConductorResult.CSAReferenceString,
                InstallationReferenceMethod,
                ActiveConductorCore,
                ConductorResult.MinimalIz, NumberOfCore,
                CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value,
                CableToSize.IzTolerance.Value, CableToSize.MethodOfInstallation.ReadHorizontalArrangementFromSubInstallationSystem().ToString(), false);


            // The current each active conductor carries without correction factors, used as a
            // floor for the table value.
            var currentDemand = ISize / (NumberOfTotalConductorInParallel - CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value);

            // When tolerance lets the chosen Iz fall below the bare per-conductor current, or no
            // row was found, look up again with zero tolerance and at least that current.
            if (double.IsNaN(izStruct.IzNormativeRms) || (((izStruct.IzNormativeRms < currentDemand) && (CableToSize.IzTolerance.Value != 0))))
            {
                izStruct = CableNormativeElement.ReadNormativeIzAndSectionTable(
                    ConductorResult.CSAReferenceString,
                    InstallationReferenceMethod,
                    ActiveConductorCore,
                    Math.Max(currentDemand, ConductorResult.MinimalIz), NumberOfCore,
                    CableToSize.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value, 0,
                    CableToSize.ArrangementHorizontalVertical.Value, false);
            }

            double normativeSection;
            // No row was found even on retry; a zero section makes the caller skip the voltage
            // drop check and Size return null.
            if (double.IsNaN(izStruct.IzNormativeRms))
            {
                ConductorResult.NormativeIz = 0;
                normativeSection = 0;
            }
            else
            {
                ConductorResult.NormativeIz = izStruct.IzNormativeRms;
                normativeSection = izStruct.NormativeSection;
            }
            Logger.Unindent();
            return normativeSection;

        }

        /// <summary>
        /// Read the CSAReference in the table from references.
        /// Use  NumberOfCore for Cable to size.
        /// </summary>
        /// <returns>The CSA Reference</returns>
        public override string ReadCSAReference()
        {
            ConductorResult.CSAReferenceString = CableNormativeElement
                .ReadNormativeSectionReference(InstallationReferenceMethod, CableToSize.Insulation.Value,
                                               NumberOfCore, ActiveConductorCore);
            return ConductorResult.CSAReferenceString;
        }
        #endregion
    }
}
