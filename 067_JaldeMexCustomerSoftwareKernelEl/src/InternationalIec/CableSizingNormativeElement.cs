using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// IEC variant of the cable correction factors: F1 ambient temperature, F2 grouping of touching
    /// conductors, F3 harmonics and soil resistivity, K3 protection current limiting.
    /// </summary>
    public class CableSizingNormativeElement : ElectricalEquipmentSizing.CableSizingNormativeElement
    {

        /// <summary>
        /// The shared factory instance is cast to the IEC table reader; it throws if the factory
        /// holds another kind.
        /// </summary>
        public static CableNormativeElement CableNormativeElement
        {
            get
            {
                return (CableNormativeElement)ElectricalResourcesFactory.Instance.CableNormativeElement;
            }
        }

        public override void CalculateActiveConductorF(ConductorResult conductorResult, CableSizingWishes cableSizingWishes, double iSize, int numberOfTotalConductorInParallel)
        {
            // All factors are re-read into conductorResult before the product, so F never mixes
            // values left from an earlier sizing pass.
            ReadCorrectionFactors(conductorResult, cableSizingWishes, iSize, numberOfTotalConductorInParallel);

            Logger.Indent();

            // The product includes the neutral-harmonic factor F3NeutralThdi3, which CalculateF
            // leaves out; K3 is read but never enters F.
            conductorResult.F = conductorResult.F1
                                * conductorResult.F2TouchingConductors
                                * conductorResult.F3NeutralThdi3
                                * conductorResult.F3SoilThermalResistivity
                                * cableSizingWishes.CableToSize.KUser.Value;
            Logger.Unindent();
        }

        public override void CalculateF(ConductorResult conductorResult, CableSizingWishes cableSizingWishes, double iSize, int numberOfTotalConductorInParallel)
        {
            ReadCorrectionFactors(conductorResult, cableSizingWishes, iSize, numberOfTotalConductorInParallel);

            Logger.Indent();

            // Same product as CalculateActiveConductorF without F3NeutralThdi3, so third-harmonic
            // derating is never applied here. Example: F1 0.94, F2 0.8, soil 1.0, KUser 1.0 give F
            // = 0.752.
            conductorResult.F = conductorResult.F1 
                * conductorResult.F2TouchingConductors 
                * conductorResult.F3SoilThermalResistivity
                * cableSizingWishes.CableToSize.KUser.Value;
            Logger.Unindent();
        }

        public override void ReadF1CorrectionFactor(ConductorResult conductorResult, Cable cableToSize)
        {
            Logger.Indent();

            // The reference method selects which F1 table applies; the table name is kept for
            // reporting.
            conductorResult.F1Reference = CableNormativeElement.ReadF1Reference(cableToSize.MethodOfInstallation.ReferenceMethod.Value);

            conductorResult.F1 = CableNormativeElement.ReadF1(conductorResult.F1Reference, cableToSize.AmbientTemperatureAir.Value,
                cableToSize.MethodOfInstallation.AmbientTemperatureGround.Value, cableToSize.Insulation.Value);

            Logger.Unindent();
        }

        public override void ReadF2CorrectionFactor(ConductorResult conductorResult, Cable cableToSize,
            int NumberOfTotalConductorInParallel)
        {
            Logger.Indent();
            double correctionFactor = GetF2CorrectionFactor(cableToSize, NumberOfTotalConductorInParallel);
            conductorResult.F2TouchingConductors = correctionFactor;
            Logger.Unindent();
        }

        protected override double GetF2CorrectionFactor(Cable cableToSize, int NumberOfTotalConductorInParallel)
        {
            var methodOfInstallation = (CableMethodOfInstallation) cableToSize.MethodOfInstallation;
            string updatedCorrectionFactorReference;
            double f2TouchingConductors = CableNormativeElement.ReadF2(
                (methodOfInstallation).ConvertLiveConductorTypeAsEnum(),
                methodOfInstallation.InstallationSystem.Value,
                methodOfInstallation.SubInstallationSystem.Value,
                methodOfInstallation.InstallationMethodNumber.Value,
                methodOfInstallation.ReferenceMethod.Value,
                methodOfInstallation.ConvertConductorArrangementTrefoilOrFlatAsEnum(),
                methodOfInstallation.ConvertArrangementTouchingCircuitAsEnum(),
                methodOfInstallation.NumberOfTrays.Value,
                NumberOfTotalConductorInParallel,
                out updatedCorrectionFactorReference);
            // ReadF2 may return a different table reference than the one stored; writing it back
            // keeps the cable's recorded reference consistent with the factor actually used.
            cableToSize.F2TouchingConductorsReference.UpdateValuesAfterSizing(updatedCorrectionFactorReference);
            return f2TouchingConductors;
        }

        public override void ReadF3CorrectionFactor(ConductorResult conductorResult, CableSizingWishes cableSizingWishes)
        {
            Logger.Indent();

            // The harmonic factor is asked for the neutral case only for a three-phase cable with
            // neutral, whose neutral carries the phases' third harmonics; any other polarity passes false.
            bool neutralCurrentMayBeThreeRd = cableSizingWishes.CableToSize.Polarity.Value == PolarityEnumeration.ThreePhasesNeutral.ToString();

            conductorResult.F3NeutralThdi3Reference = @"E-52-1";
            conductorResult.F3NeutralThdi3 = CableNormativeElement.ReadF3NeutralThdi(neutralCurrentMayBeThreeRd, cableSizingWishes.CableToSize.Thdi3.Value);

            conductorResult.F3SoilThermalResistivityReference = @"B-52-16";
            // The third argument is passed as a constant 0 to the soil lookup.
            conductorResult.F3SoilThermalResistivity = CableNormativeElement.ReadF3RthSoil(cableSizingWishes.CableToSize.MethodOfInstallation.ReferenceMethod.Value, cableSizingWishes.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value,
                0, cableSizingWishes.CableToSize.MethodOfInstallation.GroundThermalResistivity.Value);

            Logger.Unindent();
        }

        /// <summary>
        /// ReadK3CorrectionFactor reads the current limiting coefficient K3,
        /// taking into account whether the protection is of type 2.
        /// </summary>
        public override void ReadK3CorrectionFactor(ConductorResult conductorResult, Cable cableToSize, IBreakProtectionTypeOf protectionTypeOf, double iSize)
        {
            Logger.Indent();
            // With iSize zero the lookup is skipped and conductorResult.K3 keeps whatever value it
            // already held.
            if(iSize!=0)
            {
                // The fuse's K3 applies if either the cable's stored ProtectionHTTypeOf string or the
                // requested protection type says so (069 writes a fuse protection other than aM as Fuse).
                bool typeOf2 = cableToSize.ProtectionHTTypeOf.Value == IBreakProtectionTypeOf.TypeOf2.ToString()
                    || protectionTypeOf == IBreakProtectionTypeOf.TypeOf2 || protectionTypeOf == IBreakProtectionTypeOf.Fuse;
                conductorResult.K3 = CableNormativeElement.ReadK3(iSize, typeOf2);
            }
            Logger.Unindent();
        }

        public override void ReadCorrectionFactors(ConductorResult conductorResult, CableSizingWishes cableSizingWishes, double iSize, int numberOfTotalConductorInParallel)
        {
            // Order matters only for logging layout: each reader indents its own output one level
            // below this one.
            Logger.Indent();
            ReadF1CorrectionFactor(conductorResult, cableSizingWishes.CableToSize);
            ReadF2CorrectionFactor(conductorResult, cableSizingWishes.CableToSize, numberOfTotalConductorInParallel);
            ReadF3CorrectionFactor(conductorResult, cableSizingWishes);
            ReadK3CorrectionFactor(conductorResult, cableSizingWishes.CableToSize, cableSizingWishes.ProtectionType, iSize);
            Logger.Unindent();
        }
    }
}
