using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using Neutral = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BrazilCenelec
{
    /// <summary>
    /// Brazil-specific correction factor readings layered on the IEC normative element.
    /// </summary>
    public class CableSizingNormativeElement : InternationalIec.CableSizingNormativeElement
    {
        #region Public Methods

        /// <summary>
        /// Fills only the F3 neutral THDI factor and the soil thermal resistivity factor, each with
        /// its reference label.
        /// </summary>
        public void ReadF3CorrectionFactorEx(ConductorResult conductorResult, CableSizingWishes cableSizingWishes)
        {
            Logger.Indent();

            // Compares against the enum name string, so the Polarity value must hold exactly
            // "UnipolarCable" to be treated as unipolar.
            var isUnipolarCable = cableSizingWishes.CableToSize.Polarity.Value == ElectricalResources.PolarityEnumeration.UnipolarCable.ToString();
            conductorResult.F3NeutralThdi3Reference = "D-52-1";
            conductorResult.F3NeutralThdi3 = CableNormativeElement.ReadF3NeutralThdi(isUnipolarCable, cableSizingWishes.CableToSize.Thdi3.Value);

            conductorResult.F3SoilThermalResistivityReference = "A-52-16";
            // The third argument is passed as a fixed 0.
            conductorResult.F3SoilThermalResistivity = CableNormativeElement.ReadF3RthSoil(cableSizingWishes.CableToSize.MethodOfInstallation.ReferenceMethod.Value, 
                      cableSizingWishes.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value, 0, 
                      cableSizingWishes.CableToSize.MethodOfInstallation.GroundThermalResistivity.Value);

            Logger.Unindent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps a correction factor table reference to another reference label. "42" and "43" map
        /// to themselves. Any reference not listed, including null, is returned unchanged.
        /// </summary>
        private static string GetCorrectionFactorReference(string correctionFactorReference)
        {
            switch (correctionFactorReference)
            {
                case "A-52-2":
                    return "36";
                case "A-52-3":
                    return "37";
                case "A-52-4":
                    return "36";
                case "A-52-5":
                    return "37";
                case "A-52-10":
                case "A-52-11":
                    return "38";
                case "A-52-12":
                case "A-52-13":
                    return "39";
                case "A-52-14":
                case "A-52-15":
                    return "40";
                case "A-52-16":
                    return "41";
                case "A-52-17":
                case "42":
                    return "42";
                case "A-52-18":
                    return "44";
                case "A-52-19":
                    return "45";
                case "A-52-20":
                case "A-52-21":
                case "43":
                    return "43";
                default:
                    return correctionFactorReference;
            }
        }

        #endregion
    }
}
