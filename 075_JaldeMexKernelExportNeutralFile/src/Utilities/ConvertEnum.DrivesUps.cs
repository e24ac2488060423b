using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.Kernel.ExportNeutralFile.Data;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    partial class ConvertEnum
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Trailing underscores and the underscore in place
        /// of a letter are part of the label, so the label must be spelled exactly as written in
        /// its case.
        /// </summary>
        public static VariableSpeedDriveDesignation ConvertVariableSpeedDriveDesignation(string designation)
        {
            // Each label maps to the enum member of the same spelling. A new model must be added
            // both to the enum and here, otherwise it silently exports as Item.
            switch (designation)
            {
                case "ATV21HD18M3X":
                    return VariableSpeedDriveDesignation.ATV21HD18M3X;
                case "ATV21HD22M3X":
                    return VariableSpeedDriveDesignation.ATV21HD22M3X;
                case "ATV21HD30M3X":
                    return VariableSpeedDriveDesignation.ATV21HD30M3X;
                case "ATV21HD30N4_":
                    return VariableSpeedDriveDesignation.ATV21HD30N4_;
                case "ATV21HD45N4":
                    return VariableSpeedDriveDesignation.ATV21HD45N4;
                case "ATV21HD55N4":
                    return VariableSpeedDriveDesignation.ATV21HD55N4;
                case "ATV21HD75N4":
                    return VariableSpeedDriveDesignation.ATV21HD75N4;
                case "ATV21WD30N4_":
                    return VariableSpeedDriveDesignation.ATV21WD30N4_;
                case "ATV21WD55N4":
                    return VariableSpeedDriveDesignation.ATV21WD55N4;
                case "ATV21WD75N4":
                    return VariableSpeedDriveDesignation.ATV21WD75N4;
                case "ATV312HD11N4":
                    return VariableSpeedDriveDesignation.ATV312HD11N4;
                case "ATV312HD15N4":
                    return VariableSpeedDriveDesignation.ATV312HD15N4;
                case "ATV312HU11M2":
                    return VariableSpeedDriveDesignation.ATV312HU11M2;
                case "ATV312HU55M3":
                    return VariableSpeedDriveDesignation.ATV312HU55M3;
                case "ATV312HU75M3":
                    return VariableSpeedDriveDesignation.ATV312HU75M3;
                case "ATV31HD15S6X":
                    return VariableSpeedDriveDesignation.ATV31HD15S6X;
                case "ATV61HC11N4":
                    return VariableSpeedDriveDesignation.ATV61HC11N4;
                case "ATV61HC31N4_":
                    return VariableSpeedDriveDesignation.ATV61HC31N4_;
                case "ATV61HC40N4_":
                    return VariableSpeedDriveDesignation.ATV61HC40N4_;
                case "ATV61HC50N4_":
                    return VariableSpeedDriveDesignation.ATV61HC50N4_;
                case "ATV61HC63N4_":
                    return VariableSpeedDriveDesignation.ATV61HC63N4_;
                case "ATV61HD11M3X_":
                    return VariableSpeedDriveDesignation.ATV61HD11M3X_;
                case "ATV61HD11N4_":
                    return VariableSpeedDriveDesignation.ATV61HD11N4_;
                case "ATV61HD15M3X_":
                    return VariableSpeedDriveDesignation.ATV61HD15M3X_;
                case "ATV61HD15N4_":
                    return VariableSpeedDriveDesignation.ATV61HD15N4_;
                case "ATV61HD18M3X_":
                    return VariableSpeedDriveDesignation.ATV61HD18M3X_;
                case "ATV61HD18N4_":
                    return VariableSpeedDriveDesignation.ATV61HD18N4_;
                case "ATV61HD22M3X":
                    return VariableSpeedDriveDesignation.ATV61HD22M3X;
                case "ATV61HD22N4_":
                    return VariableSpeedDriveDesignation.ATV61HD22N4_;
                case "ATV61HD30M3X":
                    return VariableSpeedDriveDesignation.ATV61HD30M3X;
                case "ATV61HD30N4_":
                    return VariableSpeedDriveDesignation.ATV61HD30N4_;
                case "ATV61HD37M3X":
                    return VariableSpeedDriveDesignation.ATV61HD37M3X;
                case "ATV61HD37N4_":
                    return VariableSpeedDriveDesignation.ATV61HD37N4_;
                case "ATV61HD45M3X":
                    return VariableSpeedDriveDesignation.ATV61HD45M3X;
                case "ATV61HD45N4":
                    return VariableSpeedDriveDesignation.ATV61HD45N4;
                case "ATV61HD55M3X":
                    return VariableSpeedDriveDesignation.ATV61HD55M3X;
                case "ATV61HD55N4":
                    return VariableSpeedDriveDesignation.ATV61HD55N4;
                case "ATV61HD75N4":
                    return VariableSpeedDriveDesignation.ATV61HD75N4;
                case "ATV61HD90N4":
                    return VariableSpeedDriveDesignation.ATV61HD90N4;
                case "ATV61HU55M3_":
                    return VariableSpeedDriveDesignation.ATV61HU55M3_;
                case "ATV61HU75M3_":
                    return VariableSpeedDriveDesignation.ATV61HU75M3_;
                case "ATV61WD18N4_":
                    return VariableSpeedDriveDesignation.ATV61WD18N4_;
                case "ATV61WD22N4_":
                    return VariableSpeedDriveDesignation.ATV61WD22N4_;
                case "ATV61WD30N4_":
                    return VariableSpeedDriveDesignation.ATV61WD30N4_;
                case "ATV61WD37N4_":
                    return VariableSpeedDriveDesignation.ATV61WD37N4_;
                case "ATV61WD45N4_":
                    return VariableSpeedDriveDesignation.ATV61WD45N4_;
                case "ATV61WD55N4":
                    return VariableSpeedDriveDesignation.ATV61WD55N4;
                case "ATV61WD75N4":
                    return VariableSpeedDriveDesignation.ATV61WD75N4;
                case "ATV61WD90N4":
                    return VariableSpeedDriveDesignation.ATV61WD90N4;
                case "ATV68_C53N4":
                    return VariableSpeedDriveDesignation.ATV68_C53N4;
                case "ATV68_C63N4":
                    return VariableSpeedDriveDesignation.ATV68_C63N4;
                case "ATV71_C40N4_":
                    return VariableSpeedDriveDesignation.ATV71_C40N4_;
                case "ATV71_C50N4_":
                    return VariableSpeedDriveDesignation.ATV71_C50N4_;
                case "ATV71_D11N4_":
                    return VariableSpeedDriveDesignation.ATV71_D11N4_;
                case "ATV71_D15N4_":
                    return VariableSpeedDriveDesignation.ATV71_D15N4_;
                case "ATV71_U55N4_":
                    return VariableSpeedDriveDesignation.ATV71_U55N4_;
                case "ATV71_U75N4_":
                    return VariableSpeedDriveDesignation.ATV71_U75N4_;
                case "ATV71HC11N4":
                    return VariableSpeedDriveDesignation.ATV71HC11N4;
                case "ATV71HC31N4_":
                    return VariableSpeedDriveDesignation.ATV71HC31N4_;
                case "ATV71HC40N4_":
                    return VariableSpeedDriveDesignation.ATV71HC40N4_;
                case "ATV71HC50N4_":
                    return VariableSpeedDriveDesignation.ATV71HC50N4_;
                case "ATV71HD11M3X_":
                    return VariableSpeedDriveDesignation.ATV71HD11M3X_;
                case "ATV71HD15M3X_":
                    return VariableSpeedDriveDesignation.ATV71HD15M3X_;
                case "ATV71HD18M3X_":
                    return VariableSpeedDriveDesignation.ATV71HD18M3X_;
                case "ATV71HD22M3X":
                    return VariableSpeedDriveDesignation.ATV71HD22M3X;
                case "ATV71HD30M3X":
                    return VariableSpeedDriveDesignation.ATV71HD30M3X;
                case "ATV71HD30N4_":
                    return VariableSpeedDriveDesignation.ATV71HD30N4_;
                case "ATV71HD37M3X":
                    return VariableSpeedDriveDesignation.ATV71HD37M3X;
                case "ATV71HD37N4_":
                    return VariableSpeedDriveDesignation.ATV71HD37N4_;
                case "ATV71HD45M3X":
                    return VariableSpeedDriveDesignation.ATV71HD45M3X;
                case "ATV71HD45N4":
                    return VariableSpeedDriveDesignation.ATV71HD45N4;
                case "ATV71HD55M3X":
                    return VariableSpeedDriveDesignation.ATV71HD55M3X;
                case "ATV71HD55N4":
                    return VariableSpeedDriveDesignation.ATV71HD55N4;
                case "ATV71HD75N4":
                    return VariableSpeedDriveDesignation.ATV71HD75N4;
                case "ATV71HD90N4":
                    return VariableSpeedDriveDesignation.ATV71HD90N4;
                case "ATV71HU55M3_":
                    return VariableSpeedDriveDesignation.ATV71HU55M3_;
                case "ATV71HU75M3_":
                    return VariableSpeedDriveDesignation.ATV71HU75M3_;
                case "ATV71WD30N4_":
                    return VariableSpeedDriveDesignation.ATV71WD30N4_;
                case "ATV71WD37N4_":
                    return VariableSpeedDriveDesignation.ATV71WD37N4_;
                case "ATV71WD45N4":
                    return VariableSpeedDriveDesignation.ATV71WD45N4;
                case "ATV71WD55N4":
                    return VariableSpeedDriveDesignation.ATV71WD55N4;
                case "ATV71WD75N4":
                    return VariableSpeedDriveDesignation.ATV71WD75N4;
                case "ATV78_C11Y":
                    return VariableSpeedDriveDesignation.ATV78_C11Y;
                case "ATV78_C13Y":
                    return VariableSpeedDriveDesignation.ATV78_C13Y;
                case "ATV78_C16Y":
                    return VariableSpeedDriveDesignation.ATV78_C16Y;
                case "ATV78_D11Y":
                    return VariableSpeedDriveDesignation.ATV78_D11Y;
                case "ATV78_D15Y":
                    return VariableSpeedDriveDesignation.ATV78_D15Y;
                case "ATV78_D18Y":
                    return VariableSpeedDriveDesignation.ATV78_D18Y;
                case "ATV78_D22Y":
                    return VariableSpeedDriveDesignation.ATV78_D22Y;
                case "ATV78_D30Y":
                    return VariableSpeedDriveDesignation.ATV78_D30Y;
                case "ATV78_D37Y":
                    return VariableSpeedDriveDesignation.ATV78_D37Y;
                case "ATV78_D45Y":
                    return VariableSpeedDriveDesignation.ATV78_D45Y;
                case "ATV78_D55Y":
                    return VariableSpeedDriveDesignation.ATV78_D55Y;
                case "ATV78_D75Y":
                    return VariableSpeedDriveDesignation.ATV78_D75Y;
                case "ATV78_D90Y":
                    return VariableSpeedDriveDesignation.ATV78_D90Y;
                case "ATV78_U22Y":
                    return VariableSpeedDriveDesignation.ATV78_U22Y;
                case "ATV78_U30Y":
                    return VariableSpeedDriveDesignation.ATV78_U30Y;
                case "ATV78_U40Y":
                    return VariableSpeedDriveDesignation.ATV78_U40Y;
                case "ATV78_U55Y":
                    return VariableSpeedDriveDesignation.ATV78_U55Y;
                case "ATV78_U75Y":
                    return VariableSpeedDriveDesignation.ATV78_U75Y;
                case "ATV780C56Y":
                    return VariableSpeedDriveDesignation.ATV780C56Y;
                case "ATV780C63Y":
                    return VariableSpeedDriveDesignation.ATV780C63Y;
                case "ATV780C71Y":
                    return VariableSpeedDriveDesignation.ATV780C71Y;
                case "ATV780C80Y":
                    return VariableSpeedDriveDesignation.ATV780C80Y;
                case "ATV780C90Y":
                    return VariableSpeedDriveDesignation.ATV780C90Y;
                case "ATV780M10Y":
                    return VariableSpeedDriveDesignation.ATV780M10Y;
                case "ATV780M13Y":
                    return VariableSpeedDriveDesignation.ATV780M13Y;
                // Unknown models and null are not rejected but exported as Item, the enum's
                // fallback member.
                default:
                    return VariableSpeedDriveDesignation.Item;
            }
        }

        /// <summary>
        /// Unknown text, including null and the empty string, is not rejected but read as
        /// ThreePhasesNeutral. An unrecognised label therefore silently turns into a
        /// three-phase-with-neutral circuit in the exported file.
        /// </summary>
        public static Polarity ConvertPolarity(string value)
        {
            switch (value)
            {
                case "ThreePhasesNeutral":
                    return Polarity.ThreePhasesNeutral;
                case "ThreePhases":
                    return Polarity.ThreePhases;
                case "TwoPhases":
                    return Polarity.TwoPhases;
                case "OnePhase":
                    return Polarity.OnePhase;
            }
            // Reached for every value not matched above, including null. A switch on a null string
            // matches no case and does not throw.
            return Polarity.ThreePhasesNeutral;
        }

        /// <summary>
        /// Returns Item for any label not listed, and for null. The two older range labels below
        /// share one target value, so converting back cannot tell which label was read.
        /// </summary>
        public static UpsRange ConvertUPSRange(string range)
        {
            switch (range)
            {
                case "Galaxy 3500":
                    return UpsRange.Galaxy3500;
                // Both labels deliberately fall through to the same value. Removing either case
                // sends that label to Item instead.
                case "Galaxy 5000":
                case "Galaxy 5500":
                    return UpsRange.Galaxy5500;
                case "Galaxy 7000":
                    return UpsRange.Galaxy7000;
                default:
                    return UpsRange.Item;
            }
        }

        /// <summary>
        /// As with the range, each paired label from the two families maps to one designation
        /// value. Any other text, or null, gives Item.
        /// </summary>
        public static UpsDesignation ConvertUPSDesignation(string designation)
        {
            switch (designation)
            {
                case "Galaxy 3000 15 kVA":
                    return UpsDesignation.Galaxy300015kVA;
                case "Galaxy 3500 10 kVA":
                    return UpsDesignation.Galaxy350010kVA;
                case "Galaxy 3500 20 kVA":
                    return UpsDesignation.Galaxy350020kVA;
                case "Galaxy 3500 30 kVA":
                    return UpsDesignation.Galaxy350030kVA;
                case "Galaxy 3500 40 kVA":
                    return UpsDesignation.Galaxy350040kVA;
                // Paired case labels share one return; keep both when adding sizes so the older
                // label is still recognised.
                case "Galaxy 5000 100 kVA":
                case "Galaxy 5500 100 kVA":
                    return UpsDesignation.Galaxy5500100kVA;
                case "Galaxy 5000 120 kVA":
                case "Galaxy 5500 120 kVA":
                    return UpsDesignation.Galaxy5500120kVA;
                case "Galaxy 5000 20 kVA":
                case "Galaxy 5500 20 kVA":
                    return UpsDesignation.Galaxy550020kVA;
                case "Galaxy 5000 30 kVA":
                case "Galaxy 5500 30 kVA":
                    return UpsDesignation.Galaxy550030kVA;
                case "Galaxy 5000 40 kVA":
                case "Galaxy 5500 40 kVA":
                    return UpsDesignation.Galaxy550040kVA;
                case "Galaxy 5000 60 kVA":
                case "Galaxy 5500 60 kVA":
                    return UpsDesignation.Galaxy550060kVA;
                case "Galaxy 5000 80 kVA":
                case "Galaxy 5500 80 kVA":
                    return UpsDesignation.Galaxy550080kVA;
                case "Galaxy 7000 160 kVA":
                    return UpsDesignation.Galaxy7000160kVA;
                case "Galaxy 7000 200 kVA":
                    return UpsDesignation.Galaxy7000200kVA;
                case "Galaxy 7000 250 kVA":
                    return UpsDesignation.Galaxy7000250kVA;
                case "Galaxy 7000 300 kVA":
                    return UpsDesignation.Galaxy7000300kVA;
                case "Galaxy 7000 400 kVA":
                    return UpsDesignation.Galaxy7000400kVA;
                case "Galaxy 7000 500 kVA":
                    return UpsDesignation.Galaxy7000500kVA;
                default:
                    return UpsDesignation.Item;
            }
        }

        /// <summary>
        /// The check is only against the zero value of the drive's overtorque enum. Any non-zero
        /// member, including ones added later, gives Standard, and only the zero value gives
        /// Strong, so reordering or renumbering that enum changes the result.
        /// </summary>
        public static PermissibleTransientOvertorque ConvertPermissibleTransientOvertorque(VariableSpeedDrivePermissibleTransient0vertorque permissibleTransient0vertorque)
        {
            // default(...) is the enum's zero value, not necessarily its first declared member.
            if (permissibleTransient0vertorque != default(VariableSpeedDrivePermissibleTransient0vertorque))
            {
                return Data.PermissibleTransientOvertorque.Standard;
            }
            else
            {
                return Data.PermissibleTransientOvertorque.Strong;
            }
        }

        /// <summary>
        /// Only the two exact, case-sensitive spellings are accepted. Anything else, including null
        /// or "copper", throws ApplicationException with no message, so the failing value must be
        /// logged by the caller if needed.
        /// </summary>
        public static ConductorCore_Elec ConvertConductorCore(String conductorCoreValue)
        {
            switch (conductorCoreValue)
            {
                case "Copper":
                    return ConductorCore_Elec.Copper;
                case "Aluminium":
                    return ConductorCore_Elec.Aluminium;
                default:
                    throw new ApplicationException();
            }
        }

        /// <summary>
        /// Unlike the model converters there is no fallback value here. Unknown text and null
        /// throw, so the caller must supply one of these exact labels.
        /// </summary>
        public static ConductorType ConvertConductorType(String conductorType)
        {
            switch (conductorType)
            {
                case "Multi_core":
                    return ConductorType.MultiConductor;
                case "Single_core":
                    return ConductorType.SingleConductor;
                // "Insulated" has no dedicated target and is exported as Unknown rather than
                // rejected.
                case "Insulated":
                    return ConductorType.Unknown;
                case "SeparatedPE":
                    return ConductorType.SeparatedPE;
                case "IncludedPE":
                    return ConductorType.IncludedPE;
                default:
                    throw new ApplicationException();
            }
        }

        /// <summary>
        /// Takes the pole suffix including its leading '+'. The label without the sign is not
        /// matched and throws.
        /// </summary>
        internal static ProtectedNeutralSpecific ConvertSwitchPoleSpecificNeutral(string pole)
        {
            switch (pole)
            {
                case "+Nr":
                    return ProtectedNeutralSpecific.Nr;
                case "+Ns":
                    // The "+Ns" label maps to the OSN member, not to a member named after the
                    // label.
                    return ProtectedNeutralSpecific.OSN;
                default:
                    // Any other pole text, and null, throws NotSupportedException rather than
                    // returning a default. Callers must only pass labels that carry a specific
                    // neutral.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Empty text, null and unknown ranges all give Item, so the caller cannot tell a missing
        /// range from an unrecognised one.
        /// </summary>
        internal static SurgeArresterRange ConvertSurgeArresterRange(string range)
        {
            switch (range)
            {
                // Listed separately only to make the empty case explicit. It returns the same
                // value as default, so removing it changes nothing.
                case "":
                    return SurgeArresterRange.Item;
                case "iPRD":
                    return SurgeArresterRange.iPRD;
                case "iPF":
                    return SurgeArresterRange.iPF;
                case "iPRF1":
                    return SurgeArresterRange.iPRF1;
                // Labels containing a space map to members without it. The match is exact, so a
                // double space or different case falls to Item.
                case "iCombi PRF":
                    return SurgeArresterRange.iCombiPRF;
                case "iQuick PRD":
                    return SurgeArresterRange.iQuickPRD;
                case "iQuick PF":
                    return SurgeArresterRange.iQuickPF;
                case "PRD1":
                    return SurgeArresterRange.PRD1;
                case "PRF1":
                    return SurgeArresterRange.PRF1;
                default:
                    return SurgeArresterRange.Item;
            }
        }
    }
}
