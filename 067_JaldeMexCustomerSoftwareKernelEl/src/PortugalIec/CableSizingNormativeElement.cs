using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.PortugalIec;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec
{
    /// <summary>
    /// This class handles normative elements that are regulation area specific It will
    /// implement simple behaviors to be override in the regulation area classes.
    /// </summary>
    public class CableSizingNormativeElement : ElectricalEquipmentSizing.InternationalIec.CableSizingNormativeElement
    {
        /// <summary>
        /// Gets a new instance of a CableNormativeElement for
        /// PortugalIec
        /// </summary>
        public static JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.CableNormativeElement CableNormativeElement
        {
            get
            {
                // The shared resources factory is typed to the neutral element, so this cast
                // assumes the active regulation area has installed the PortugalIec one; any other
                // area throws InvalidCastException here.
                return (JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.CableNormativeElement)
                            JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesFactory.Instance.CableNormativeElement;
            }
        }
        #region Methods

        #region Sizing Methods

        /// <summary>
        /// Read the F1 correction factor
        /// </summary>
        /// <param name="conductorResult"></param>
        /// <param name="cableToSize"></param>
        public override void ReadF1CorrectionFactor(ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult, JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable cableToSize)
        {
            Logger.Indent();
            // Enum.Parse is case-sensitive here and throws if the stored insulation text names no
            // CableInsulation member.
            CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), cableToSize.Insulation.Value);
            // Buried cables take the ground temperature from table 52-D2; every other installation
            // takes the air temperature from table 52-D1.
            if (cableToSize.MethodOfInstallation.IsCableBuried())
            {
                conductorResult.F1Reference = "52-D2";
                conductorResult.F1 = CableNormativeElement.ReadF1Temperature(PortugalIecNormativeTableEnum.Table52D2Ground, cableToSize.MethodOfInstallation.AmbientTemperatureGround.Value, cableInsulation);
            }
            else
            {
                conductorResult.F1Reference = "52-D1";
                conductorResult.F1 = CableNormativeElement.ReadF1Temperature(PortugalIecNormativeTableEnum.Table52D1Air, cableToSize.AmbientTemperatureAir.Value, cableInsulation);
            }
            Logger.Unindent();
        }

        /// <summary>
        /// Read the F2 correction factor
        /// </summary>
        /// <param name="conductorResult"></param>
        /// <param name="cableToSize"></param>
        /// <param name="NumberOfTotalConductorInParallel"></param>
        public override void ReadF2CorrectionFactor(
            ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult,
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable cableToSize,
            int NumberOfTotalConductorInParallel)
        {
            //The F2 is computed to know N, the conductor number of the A table. N is the sum of all the other conductors.

            Logger.Indent();

            try
            {
                string f2Reference1 = string.Empty;
                double f2TouchingConductor1 = 1;

                string f2Reference2 = string.Empty;
                double f2TouchingConductor2 = 1;

                string f2Reference3 = string.Empty;
                double f2TouchingConductor3 = 1;

                //N is the sum of all the other conductor in circulation that are part of the table 24 (52-El) AND the table 25 (52-E2) AND the table 23 (52-E3)
                //we compute the part of N that is not the part of the cableToSize
                int N3_notTouching = NumberOfTotalConductorInParallel - cableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;

                var castedMethodOfInstallation = cableToSize.MethodOfInstallation as CableMethodOfInstallation;
                // An empty value or "NA" leaves all three partial factors at 1, so the product
                // computed below is 1.
                if (castedMethodOfInstallation.GroupingFactors.IsApplicable
                    && !string.IsNullOrEmpty(castedMethodOfInstallation.GroupingFactors.Value)
                    && castedMethodOfInstallation.GroupingFactors.Value != "NA")
                {
                    conductorResult.F2TouchingConductorsReference = castedMethodOfInstallation.GroupingFactors.Value; // For PortugalIec, the F2 calculation uses not only circuits proximity but also number of circuit layer (table 52-El) and duct (table 52-E3)
                    // The grouping value is a comma list of table references. Each reference
                    // multiplies into one of three partial factors: grouping (52-E1), layers
                    // (52-E1 note and 52-E2) or ducts (52-E3).
                    foreach (string sreference in conductorResult.F2TouchingConductorsReference.Split(",".ToCharArray()))
                    {
                        string reference = sreference.Trim();
                        if (!string.IsNullOrEmpty(reference))
                        {
                            // These are matched before the general "52-E1" prefix test, because
                            // "52-E1nota" also starts with "52-E1".
                            if (reference == "52-E1nota" || reference == "couche")
                            {
                                f2TouchingConductor2 *= CableNormativeElement.ReadF2LayerFrom52E1nota(
                                                    castedMethodOfInstallation.NumberOfLayer.Value);
                                // A layer factor of 1 leaves the reference out, so it is not shown
                                // as having been applied.
                                if (f2TouchingConductor2 != 1)
                                    f2Reference2 += " " + reference;
                            }
                            else if (reference.StartsWith("52-E1", StringComparison.OrdinalIgnoreCase))
                            {
                                // This assumes a form like "52-E1 2", where the character at index
                                // 6 is the table row. A shorter reference throws here, and a
                                // non-digit throws a FormatException.
                                int table52E1Line = int.Parse(reference.Substring(6, 1), System.Globalization.CultureInfo.InvariantCulture);
                                f2TouchingConductor1 *= CableNormativeElement.ReadF2GroupFrom52E(
                                                        reference.Substring(0, 5),
                                                        castedMethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value + N3_notTouching,
                                                        table52E1Line);
                                f2Reference1 += " " + reference;
                            }
                            else if (reference.StartsWith("52-E2", StringComparison.OrdinalIgnoreCase))
                            {
                                f2TouchingConductor2 *= CableNormativeElement.ReadF2LayerFrom52E2(
                                    castedMethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value + N3_notTouching);
                                f2Reference2 += " " + reference;
                            }
                            else if (reference.StartsWith("52-E3", StringComparison.OrdinalIgnoreCase))
                            {
                                f2TouchingConductor3 *= CableNormativeElement.ReadF2DuctFrom52E3(
                                    reference,
                                    castedMethodOfInstallation.NumberOfVerticalConduit.Value,
                                    castedMethodOfInstallation.NumberOfHorizontalConduit.Value);
                                f2Reference3 += " " + reference;
                            }
                            else
                            {
                                // An unrecognised reference ends the calculation with this
                                // error, which reaches the caller.
                                throw new InvalidOperationException(ElectricalEquipmentSizing.Exceptions.ElectricalEquipmentSizingExceptionResources.GetString("Sizing.All.Cable.Error.NoTableFound", cableToSize.ToString()));
                            }
                        }
                    }
                    conductorResult.F2TouchingConductorsReference = f2Reference1.Trim();
                }

                // These sub-results are written only when their table contributed, so an untouched
                // group keeps its previous values.
                if (!string.IsNullOrEmpty(f2Reference1))
                {
                    conductorResult.F2TouchingConductorsReference = f2Reference1.Trim();
                    conductorResult.F2TouchingConductors = f2TouchingConductor1;
                }
                if (!string.IsNullOrEmpty(f2Reference2))
                {
                    ((ElectricalSolution.Solutions.PortugalIec.ConductorResult)conductorResult).F2LayersNumberOfReference = f2Reference2.Trim();
                    ((ElectricalSolution.Solutions.PortugalIec.ConductorResult)conductorResult).F2LayersNumberOf = f2TouchingConductor2;
                }
                if (!string.IsNullOrEmpty(f2Reference3))
                {
                    ((ElectricalSolution.Solutions.PortugalIec.ConductorResult)conductorResult).F2DuctReference = f2Reference3.Trim();
                    ((ElectricalSolution.Solutions.PortugalIec.ConductorResult)conductorResult).F2Duct = f2TouchingConductor3;
                }
                // The overall F2 is the product of the three groups and overwrites the group-1
                // value set just above. Example: 0.8 * 0.9 * 1 = 0.72.
                conductorResult.F2TouchingConductors = f2TouchingConductor1 * f2TouchingConductor2 * f2TouchingConductor3;

                //Specific case for (table 52-C, method 61) -> We need to apply the limitation factor f0=0.8
                if (castedMethodOfInstallation.InstallationMethodNumber.Value == "61")
                {
                    //The table only contains results for F2=1.0. Here we need to apply the limitation factor f0
                    conductorResult.F2TouchingConductors *= 0.8;
                }
            }
            finally
            {
                Logger.Unindent();
            }

            //We can update effective reference since the calculation has already taken place
            var castedConductorResult = conductorResult as ElectricalSolution.Solutions.PortugalIec.ConductorResult;
            // The "as" cast yields null for a non-PortugalIec result, which fails on this line.
            if (!string.IsNullOrEmpty(castedConductorResult.F2LayersNumberOfReference))
                conductorResult.F2TouchingConductorsReference = string.IsNullOrEmpty(conductorResult.F2TouchingConductorsReference) ? castedConductorResult.F2LayersNumberOfReference.Trim() : conductorResult.F2TouchingConductorsReference + ", " + castedConductorResult.F2LayersNumberOfReference.Trim();
            if (!string.IsNullOrEmpty(castedConductorResult.F2DuctReference))
                conductorResult.F2TouchingConductorsReference = string.IsNullOrEmpty(conductorResult.F2TouchingConductorsReference) ? castedConductorResult.F2DuctReference.Trim() : conductorResult.F2TouchingConductorsReference + ", " + castedConductorResult.F2DuctReference.Trim();
        }

        /// <summary>
        /// Get the F2 Correction factor
        /// </summary>
        /// <param name="cableToSize"></param>
        /// <param name="NumberOfTotalConductorInParallel"></param>
        /// <returns></returns>
        protected override double GetF2CorrectionFactor(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable cableToSize,
                                                        int NumberOfTotalConductorInParallel)
        {
            string branchTableUsed;
            CableMethodOfInstallation cableMOI = ((CableMethodOfInstallation)cableToSize.MethodOfInstallation);
            double retValue =
                CableNormativeElement.ReadF2(
                    cableMOI.ConvertLiveConductorTypeAsEnum(),
                    cableMOI.InstallationSystem.Value,
                    cableMOI.SubInstallationSystem.Value,
                    cableMOI.InstallationMethodNumber.Value,
                    cableMOI.ReferenceMethod.Value,
                    cableMOI.ConvertConductorArrangementTrefoilOrFlatAsEnum(),
                    cableMOI.ConvertArrangementTouchingCircuitAsEnum(),
                    cableMOI.NumberOfTrays.Value,
                    NumberOfTotalConductorInParallel,
                    out branchTableUsed);
            // The branch table actually chosen by ReadF2 is recorded on the cable as its effective
            // F2 reference.
            cableToSize.F2TouchingConductorsReference.UpdateValuesAfterSizing(branchTableUsed);
            return retValue;
        }

        /// <summary>
        /// Read the F3 correction factor
        /// </summary>
        /// <param name="conductorResult"></param>
        /// <param name="cableSizingWishes"></param>
        public override void ReadF3CorrectionFactor(ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult, CableSizingWishes cableSizingWishes)
        {
            Logger.Indent();

            // The load counts as monophased only when polarity is exactly phase plus neutral,
            // compared as the enum's string name.
            bool isMonophasedLoad = cableSizingWishes.CableToSize.Polarity.Value == PolarityEnumeration.MonophasedPhaseAndNeutral.ToString();
            conductorResult.F3NeutralThdi3Reference = "D-52-1";
            conductorResult.F3NeutralThdi3 = CableNormativeElement.ReadF3NeutralThdi(isMonophasedLoad, cableSizingWishes.CableToSize.Thdi3.Value);

            if (cableSizingWishes.CableToSize.MethodOfInstallation.IsCableBuried())
            {
                conductorResult.F3SoilThermalResistivityReference = "52-E6";
                conductorResult.F3SoilThermalResistivity = CableNormativeElement.ReadF3RthSoilFrom52E6(cableSizingWishes.CableToSize.MethodOfInstallation.GroundThermalResistivity.Value);
            }
            else
            {
                // Soil resistivity only matters for buried cables, so other cables get a neutral
                // factor of 1.
                conductorResult.F3SoilThermalResistivity = 1;
            }

            Logger.Unindent();
        }
        #endregion

        #endregion
    }
}
