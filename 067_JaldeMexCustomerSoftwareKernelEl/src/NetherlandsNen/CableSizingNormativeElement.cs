using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen
{
    /// <summary>
    ///   This class contains calculation methods required to CABLES(Netherlands Nen) sizing
    /// </summary>
    public class CableSizingNormativeElement : InternationalIec.CableSizingNormativeElement
    {
        /// <summary>
        /// Hides the base accessor so the F3 lookups below reach the Netherlands table methods; the
        /// cast fails if the factory holds a different normative element type.
        /// </summary>
        public static CableNormativeElement CableNormativeElement
        {
            get { return ((CableNormativeElement)ElectricalResourcesFactory.Instance.CableNormativeElement); } // We use the Internal Ressources.
        }

        /// <summary>
        /// Implements the F3 computation specific to the Netherlands Nen rule.
        /// </summary>
        public override void ReadF3CorrectionFactor(ConductorResult conductorResult, CableSizingWishes cableSizingWishes)
        {
            Logger.Indent();

            // The polarity is compared by enum name, so only a cable whose polarity value is
            // exactly "Neutral" gets the neutral harmonic factor.
            bool isNeutralConductor = cableSizingWishes.CableToSize.Polarity.Value == ElectricalResources.PolarityEnumeration.Neutral.ToString();
            conductorResult.F3NeutralThdi3Reference = "C-52-1";
            conductorResult.F3NeutralThdi3 = CableNormativeElement.ReadF3NeutralThdi(isNeutralConductor, cableSizingWishes.CableToSize.Thdi3.Value);

            conductorResult.F3SoilThermalResistivityReference = "B-52-17";
            // The third argument is always 0 here; only reference method, installation number and
            // ground resistivity vary.
            conductorResult.F3SoilThermalResistivity = CableNormativeElement.ReadF3RthSoil(cableSizingWishes.CableToSize.MethodOfInstallation.ReferenceMethod.Value,
                cableSizingWishes.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value, 0, cableSizingWishes.CableToSize.MethodOfInstallation.GroundThermalResistivity.Value);

            Logger.Unindent();
        }
    }
}
