namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc
{
    using System;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using NeutralCableNormativeElement = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.CableNormativeElement;
    using NfcCable = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Cable;
    using NfcConductorResult = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc.ConductorResult;

    public class CableSizingNormativeElement : InternationalIec.CableSizingNormativeElement
    {
        private int numberOfTotalConductorInParallel;

        public static new CableNormativeElement CableNormativeElement
        {
            get
            {
                return (CableNormativeElement)ElectricalResourcesFactory.Instance.CableNormativeElement;
            }
        }

        /// <summary>
        /// Calculate the F value
        /// </summary>
        public override void CalculateActiveConductorF(ConductorResult conductorResult, CableSizingWishes cableSizingWishes, double iSize, int numberOfTotalConductorInParallel)
        {
            NfcConductorResult result = conductorResult as NfcConductorResult;

            // All factors are read first because F is rebuilt from F0 on every call instead of
            // being accumulated across calls.
            ReadCorrectionFactors(result, cableSizingWishes, iSize, numberOfTotalConductorInParallel);
            result.F = result.F0;
            // A factor whose reference is the N1 table is left out of the product; symmetry and
            // explosion factors have no reference check and are always applied.
            if (result.F1Reference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F1;
            }

            if (result.F2TouchingConductorsReference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F2TouchingConductors;
            }

            if (result.F3NeutralThdi3Reference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F3NeutralThdi3;
            }

            if (result.F3SoilThermalResistivityReference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F3SoilThermalResistivity;
            }

            result.F *= result.F3Symmetry;
            result.F *= result.F3Explosion;
            if (result.K3Reference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.K3;
            }

            // The user factor is applied last, so with F0 = 1, F1 = 0.94, F2 = 0.8 and KUser = 0.9
            // the result is 1 * 0.94 * 0.8 * 0.9 = 0.6768.
            result.F *= cableSizingWishes.CableToSize.KUser.Value;

            conductorResult = result;
            // This closes an indent level opened elsewhere, as this method opens none itself.
            Logger.Unindent();
        }

        /// <summary>
        /// Calculate the F value
        /// </summary>
        public override void CalculateF(ConductorResult conductorResult, CableSizingWishes cableSizingWishes, double iSize, int numberOfTotalConductorInParallel)
        {
            NfcConductorResult result = conductorResult as NfcConductorResult;

            ReadCorrectionFactors(result, cableSizingWishes, iSize, numberOfTotalConductorInParallel);
            // Same product as CalculateActiveConductorF: F0 times each factor whose reference is
            // not N1, then symmetry, explosion and the user factor.
            result.F = result.F0;
            if (result.F1Reference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F1;
            }

            if (result.F2TouchingConductorsReference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F2TouchingConductors;
            }

            if (result.F3NeutralThdi3Reference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F3NeutralThdi3;
            }

            if (result.F3SoilThermalResistivityReference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.F3SoilThermalResistivity;
            }

            result.F *= result.F3Symmetry;
            result.F *= result.F3Explosion;
            if (result.K3Reference != NFCNormativeTableEnum.N1.ToString())
            {
                result.F *= result.K3;
            }

            result.F *= cableSizingWishes.CableToSize.KUser.Value;

            conductorResult = result;
            Logger.Unindent();
        }

        /// <summary>
        /// Read F1 correction Factors
        /// </summary>
        public override void ReadF1CorrectionFactor(ConductorResult conductorResult, Cable cableToSize)
        {
            Logger.Indent();

            // The stored insulation text must match a CableInsulation name exactly, otherwise
            // Enum.Parse throws.
            CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), cableToSize.Insulation.Value);

            // Buried cables read their temperature factor from table 52L, the others from 52K;
            // both ground and air temperatures are passed either way.
            if (cableToSize.MethodOfInstallation.IsCableBuried())
            {
                conductorResult.F1Reference = "52L";
                conductorResult.F1 = CableNormativeElement.ReadF1Temperature(NFCNormativeTableEnum.N3, cableToSize.AmbientTemperatureAir.Value, cableToSize.MethodOfInstallation.AmbientTemperatureGround.Value, cableInsulation);
            }
            else
            {
                conductorResult.F1Reference = "52K";
                conductorResult.F1 = CableNormativeElement.ReadF1Temperature(NFCNormativeTableEnum.N2, cableToSize.AmbientTemperatureAir.Value, cableToSize.MethodOfInstallation.AmbientTemperatureGround.Value, cableInsulation);
            }

            Logger.Unindent();
        }

        /// <summary>
        /// The table used to obtain the F2CorrectionFactor
        /// </summary>
        public override void ReadF2CorrectionFactor(ConductorResult conductorResult, Cable cableToSize, int NumberOfTotalConductorInParallel)
        {
            NfcConductorResult result = conductorResult as NfcConductorResult;
            NfcCable nfcCableToSize = cableToSize as NfcCable;

            // by default each factor is 1
            result.F2TouchingConductorsReference = NFCNormativeTableEnum.N1.ToString();
            result.F2TouchingConductors = 1.0;
            result.F2LayersNumberOfReference = NFCNormativeTableEnum.N1.ToString();
            result.F2LayersNumberOf = 1.0;
            result.F2DuctReference = NFCNormativeTableEnum.N1.ToString();
            result.F2Duct = 1.0;

            try 
            {
                F2FactorsNFC f2 = GetF2CorrectionFactor(nfcCableToSize, NumberOfTotalConductorInParallel);
                result.F2TouchingConductorsReference = f2.F2TouchingConductorsReference;
                if (!string.IsNullOrEmpty(f2.F2GroupReference))
                {
                    // F2GroupReference is built by prefixing a space to each table, so it is
                    // trimmed before being shown as the reference.
                    result.F2TouchingConductorsReference = f2.F2GroupReference.Trim();
                    result.F2TouchingConductors = f2.F2Group;
                }

                if (!string.IsNullOrEmpty(f2.F2LayersNumberOfReference))
                {
                    result.F2LayersNumberOfReference = f2.F2LayersNumberOfReference.Trim();
                    result.F2LayersNumberOf = f2.F2Layer;
                }

                if (!string.IsNullOrEmpty(f2.F2DuctReference))
                {
                    result.F2DuctReference = f2.F2DuctReference.Trim();
                    result.F2Duct = f2.F2Duct;
                }

                // F2TouchingConductors ends up as the product of group, layer and duct factors,
                // e.g. 0.8 * 0.9 * 1.0 = 0.72, overwriting the group-only value set above; only
                // its reference keeps the group tables.
                result.F2TouchingConductors = f2.F2Group * f2.F2Layer * f2.F2Duct;
            }
            finally
            {
                Logger.Unindent();
            }
        }

        /// <summary>
        /// Get F2 correction factor
        /// </summary>
        public static F2FactorsNFC GetF2CorrectionFactor(Cable CableToSize, int NumberOfTotalConductorInParallel)
        {
            Logger.Indent();
            F2FactorsNFC f2Factors = new F2FactorsNFC();

            // Default value
            f2Factors.F2GroupReference = string.Empty;
            f2Factors.F2Group = 1.0;
            f2Factors.F2LayersNumberOfReference = string.Empty;
            f2Factors.F2Layer = 1.0;
            f2Factors.F2DuctReference = string.Empty;
            f2Factors.F2Duct = 1.0;
            f2Factors.F2TouchingConductorsReference = string.Empty;

            CableMethodOfInstallation methodOfInstallation = (CableMethodOfInstallation)CableToSize.MethodOfInstallation;
            // "NA" and an empty value mean no grouping tables apply, so all F2 factors stay at 1.0
            // and every reference stays empty.
            if (methodOfInstallation.GroupingFactors.IsApplicable && !string.IsNullOrEmpty(methodOfInstallation.GroupingFactors.Value) && methodOfInstallation.GroupingFactors.Value != "NA")
            {
                f2Factors.F2TouchingConductorsReference = methodOfInstallation.GroupingFactors.Value;

                // The value may list several comma-separated tables; factors read from tables of
                // the same kind multiply together, and blank entries are skipped.
                string[] references = f2Factors.F2TouchingConductorsReference.Split(",".ToCharArray());
                foreach (string reference in references)
                {
                    string table = reference.Trim();
                    if (!string.IsNullOrEmpty(table))
                    {
                        if (table.StartsWith("52N", StringComparison.OrdinalIgnoreCase))
                        {
                            // The digit right after "52N" gives the number of touching cables, so
                            // "52N3" reads 3; a reference shorter than four characters or with a
                            // non-digit there throws.
                            int numberOfCableTouching = int.Parse(table.Substring(3, 1), CultureInfo.InvariantCulture);
                            f2Factors.F2Group = f2Factors.F2Group * CableNormativeElement.ReadF2GroupFrom52N(numberOfCableTouching, NumberOfTotalConductorInParallel);
                            f2Factors.F2GroupReference = f2Factors.F2GroupReference + " " + table;
                        }
                        else if (table == "52O")
                        {
                            f2Factors.F2Layer = f2Factors.F2Layer * CableNormativeElement.ReadF2LayerFrom52O(methodOfInstallation.NumberOfLayer.Value);
                            f2Factors.F2LayersNumberOfReference = f2Factors.F2LayersNumberOfReference + " " + table;
                        }
                        else if (table == "52P")
                        {
                            f2Factors.F2Duct = f2Factors.F2Duct * CableNormativeElement.ReadF2DuctFrom52Por52Q(NFCNormativeTableEnum.N7, methodOfInstallation.NumberOfVerticalConduit.Value, methodOfInstallation.NumberOfHorizontalConduit.Value);
                            f2Factors.F2DuctReference = f2Factors.F2DuctReference + " " + table;
                        }
                        else if (table == "52Q")
                        {
                            f2Factors.F2Duct = f2Factors.F2Duct * CableNormativeElement.ReadF2DuctFrom52Por52Q(NFCNormativeTableEnum.N8, methodOfInstallation.NumberOfVerticalConduit.Value, methodOfInstallation.NumberOfHorizontalConduit.Value);
                            f2Factors.F2DuctReference = f2Factors.F2DuctReference + " " + table;
                        }
                        else if (table == "52R")
                        {
                            int totalCableInGroup = ((NfcCable)CableToSize).NumberOfAdditionalConduit.Value + NumberOfTotalConductorInParallel;
                            string arrangement = methodOfInstallation.ArrangementTouchingCircuit.Value;
                            // A circuit marked as alone is read as touching once other cables
                            // share the group, so the table is never read with an arrangement that
                            // hides the extra cables.
                            if (arrangement == "alone" && totalCableInGroup > 1)
                            {
                                arrangement = "cables_touching";
                            }

                            f2Factors.F2Group = f2Factors.F2Group * CableNormativeElement.ReadF2GroupFrom52R(NumberOfTotalConductorInParallel, arrangement);
                            f2Factors.F2GroupReference = f2Factors.F2GroupReference + " " + table;
                        }
                        else if (table == "52S")
                        {
                            int totalCableInGroup = ((NfcCable)CableToSize).NumberOfAdditionalConduit.Value + NumberOfTotalConductorInParallel;
                            string arrangement = methodOfInstallation.ArrangementTouchingConduit.Value;
                            // Same rule as for 52R, applied to conduits: a lone conduit
                            // arrangement becomes touching when the group holds more than one
                            // cable.
                            if (arrangement == "alone" && totalCableInGroup > 1)
                            {
                                arrangement = "touching";
                            }

                            f2Factors.F2Duct = f2Factors.F2Duct * CableNormativeElement.ReadF2DuctFrom52S(totalCableInGroup, arrangement);
                            f2Factors.F2DuctReference = f2Factors.F2DuctReference + " " + table;
                        }
                        else if (table == "52T")
                        {
                            f2Factors.F2Group = f2Factors.F2Group * CableNormativeElement.ReadF2GroupFrom52T(NumberOfTotalConductorInParallel);
                            f2Factors.F2GroupReference = f2Factors.F2GroupReference + " " + table;
                        }
                        else
                        {
                            // Any table name outside 52N, 52O, 52P, 52Q, 52R, 52S and 52T stops
                            // the sizing rather than silently leaving its factor at 1.
                            throw new InvalidOperationException(ElectricalEquipmentSizingExceptionResources.GetString("Sizing.All.Cable.Error.NoTableFound", new[] { CableToSize.ToString() }));
                        }
                    }
                }
            }

            // The cable is updated with the raw comma-separated list even when tables were parsed,
            // or with an empty string when grouping does not apply.
            CableToSize.F2TouchingConductorsReference.UpdateValuesAfterSizing(f2Factors.F2TouchingConductorsReference);
            return f2Factors;
        }

        /// <summary>
        /// Read F3 correction Factors
        /// </summary>
        public override void ReadF3CorrectionFactor(ConductorResult conductorResult, CableSizingWishes cableSizingWishes)
        {
            Logger.Indent();
            NfcConductorResult result = conductorResult as NfcConductorResult;
            NfcCable nfcCableToSize = cableSizingWishes.CableToSize as NfcCable;

            bool isNentralCarredTwiceCurrentPhase = cableSizingWishes.Polarity == PolarityEnumeration.n_with_double_neutral;

            result.F3NeutralThdi3Reference = "D-52-1";
            // Harmonic factor read for the neutral; a neutral sized for twice the phase current is
            // read differently.
            result.F3NeutralThdi3 = CableNormativeElement.ReadF3NeutralThdi(isNentralCarredTwiceCurrentPhase, nfcCableToSize.Thdi3.Value);
            result.F3SoilThermalResistivityReference = "52M";
            
            if (nfcCableToSize.MethodOfInstallation.IsCableBuried())
            {
                result.F3SoilThermalResistivity = CableNormativeElement.ReadF3RthSoilFrom52M(nfcCableToSize.MethodOfInstallation.GroundThermalResistivity.Value);
            }
            else
            {
                // Soil resistivity only affects buried cables; 1 leaves F unchanged.
                result.F3SoilThermalResistivity = 1;
            }

            result.F3Explosion = CableNormativeElement.ReadF3Explosion(nfcCableToSize.ExternalInfluenceExplosion.Value);

            CableIsSymmetric isCableSymmetric;
            // Single-core cables never take a symmetry factor.
            if (nfcCableToSize.LiveConductorType.Value == CableLiveConductorType.SingleCables.ToString())
            {
                isCableSymmetric = CableIsSymmetric.NA;
            }
            else
            {
                // The field was set from the argument in ReadCorrectionFactors before the base
                // call, so this count reflects the current sizing pass; subtracting the additional
                // touching circuits leaves this circuit's own parallel conductors, e.g. 5 in
                // parallel with 2 additional circuits gives 3.
                switch (numberOfTotalConductorInParallel - nfcCableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value)
                {
                    case 1:
                        // there is no additional conductor, then that is like a single cable 
                        isCableSymmetric = CableIsSymmetric.NA;
                        break;
                    // Two or four parallel conductors count as symmetric unless the cable is
                    // explicitly marked NA.
                    case 2:
                    case 4:
                        if (nfcCableToSize.IsSymmetric.Value == CableIsSymmetric.NA.ToString())
                        {
                            isCableSymmetric = CableIsSymmetric.NA;
                        }
                        else
                        {
                            isCableSymmetric = CableIsSymmetric.Symmetric;
                        }

                        break;
                    case 3:
                        // Three parallel conductors count as symmetric except under the Belgian
                        // regulation setting.
                        if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc")
                        {
                            isCableSymmetric = CableIsSymmetric.NA;
                        }
                        else
                        {
                            isCableSymmetric = CableIsSymmetric.Symmetric;
                        }
                       
                        break;
                    default:
                        isCableSymmetric = CableIsSymmetric.NA;
                        break;
                }
            }

            double F3Symmetry = CableNormativeElement.ReadF3Symmetry(isCableSymmetric);

            result.F3Symmetry = F3Symmetry;
            Logger.Unindent();
        }

        /// <summary>
        /// Read other correction factors
        /// </summary>
        public override void ReadCorrectionFactors(ConductorResult conductorResult, CableSizingWishes cableSizingWishes, double iSize, int numberOfTotalConductorInParallel)
        {
            // Attribute used to calculate the F3
            this.numberOfTotalConductorInParallel = numberOfTotalConductorInParallel;
            base.ReadCorrectionFactors(conductorResult, cableSizingWishes, iSize, numberOfTotalConductorInParallel);

            Logger.Indent();

            ReadF0CorrectionFactor(conductorResult as NfcConductorResult, cableSizingWishes.CableToSize as NfcCable);

            Logger.Unindent();
        }

        /// <summary>
        /// Read F0 correction Factor:
        /// F0 is calculated according to Installation method
        /// </summary>
        private static void ReadF0CorrectionFactor(NfcConductorResult conductorResult, NfcCable cableToSize)
        {
            Logger.Indent();

            conductorResult.F0 = cableToSize.MethodOfInstallation.F0.Value;

            Logger.Unindent();
        }
    }
}
