using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec
{
    public class ActiveConductorSizingController : EuropeCenelec.ActiveConductorSizingController
    {
        protected internal ActiveConductorSizingController()
        {
        }

        /// <summary>
        /// Provides access to the <see cref="Kernel.ElectricalResources.PortugalIec.CableNormativeElement"/>
        /// associated to this <see cref="ActiveConductorSizingController"/>.
        /// </summary>
        public static Kernel.ElectricalResources.PortugalIec.CableNormativeElement CableNormativeElement
        {
            // Null when the shared element is not the Portugal type.
            get { return InternationalIec.ActiveConductorSizingController.CableNormativeElement as JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.CableNormativeElement; }
        }

        protected Kernel.ElectricalEquipment.PortugalIec.Cable CableToSize
        {
            get { return (Kernel.ElectricalEquipment.PortugalIec.Cable)CableSizingWishes.CableToSize; }
        }

        /// <summary>
        /// Every return path calls Logger.Unindent once to balance the Indent above.
        /// </summary>
        protected override double ReadNormativeSection()
        {
            Logger.Indent();
            CableIzAndSectionNormative cableIzAndSectionNormative = CableNormativeElement.
                ReadNormativeIzAndSectionTable(ConductorResult.CSAReferenceString, InstallationReferenceMethod, ActiveConductorCore,
                    ConductorResult.MinimalIz, CableToSize.IzTolerance.Value, false);
            // Current each conductor must carry: the sizing current shared over the parallel
            // conductors, less the additional touching circuits. For example, 120 over 4 parallel
            // conductors with 1 touching circuit gives 40. If the two counts are equal the divisor
            // is zero and Iz becomes infinite or NaN.
            double Iz = ISize/
                        (NumberOfTotalConductorInParallel - CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value);
            // Read the table again with no tolerance when the first read found no row, or when a
            // tolerance was used and the row it gave carries less than the required current. The
            // lookup uses the larger of Iz and the minimal Iz.
            if (double.IsNaN(cableIzAndSectionNormative.IzNormativeRms) || (cableIzAndSectionNormative.IzNormativeRms < Iz && CableToSize.IzTolerance.Value != 0))
            {
                cableIzAndSectionNormative = CableNormativeElement.
                    ReadNormativeIzAndSectionTable(ConductorResult.CSAReferenceString, InstallationReferenceMethod, ActiveConductorCore,
                        Math.Max(Iz, ConductorResult.MinimalIz), 0, false);
            }
            // NaN here means no row matched even without a tolerance, so the normative Iz is set
            // to 0 and a section of 0 is returned.
            if (double.IsNaN(cableIzAndSectionNormative.IzNormativeRms))
            {
                ConductorResult.NormativeIz = 0;
                Logger.Unindent();
                return 0;
            }
            else
            {
                ConductorResult.NormativeIz = cableIzAndSectionNormative.IzNormativeRms;
            }
            Logger.Unindent();
            return cableIzAndSectionNormative.NormativeSection;
        }

        /// <summary>
        /// Moves on from the normative Iz found last, so ReadNormativeSection or another step must
        /// have set it first.
        /// </summary>
        protected override CableIzAndSectionNormative ReadNextNormativeSection()
        {
            return CableNormativeElement.ReadNextNormativeIzAndSectionTable(ConductorResult.CSAReferenceString,
                InstallationReferenceMethod, ActiveConductorCore, ConductorResult.NormativeIz);
        }

        /// <summary>
        /// Stores the reference in ConductorResult, where the section and Iz lookups later read it.
        /// </summary>
        public override string ReadCSAReference()
        {
            ConductorResult.CSAReferenceString = CableNormativeElement.ReadNormativeSectionReference(
                InstallationReferenceMethod, CableToSize.Insulation.Value, NumberOfCore, ActiveConductorCore);
            return ConductorResult.CSAReferenceString;
        }

        /// <summary>
        /// Same lookup as ReadNormativeSection but with the last argument true, and its Iz is
        /// neither checked nor stored.
        /// </summary>
        protected override double ReadMaxNormativeSection()
        {
            return CableNormativeElement.ReadNormativeIzAndSectionTable(ConductorResult.CSAReferenceString, InstallationReferenceMethod, ActiveConductorCore, ConductorResult.MinimalIz, CableToSize.IzTolerance.Value, true).NormativeSection;
        }
    }
}
