using System;
using SEServiceKernelCE = JaldeMex.CustomerSoftware.Kernel;
using ExportNeutralFileData = JaldeMex.Kernel.ExportNeutralFile.Data;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    internal partial class ConvertEnum
    {
        /// <summary>
        /// Maps the eight cable flags to a single cable-makeup code. A code is returned only when
        /// all eight flags match one of the listed combinations exactly. Any other combination
        /// gives Unknown instead of throwing, so callers must check for Unknown themselves.
        /// </summary>
        internal static ExportNeutralFileData.CableConstitution ConvertCableConstitution(int numberOfPhases, bool hasNeutral, bool hasPE, bool hasPEN, bool hasReducedNeutral, bool isMultiConductor, bool isInsulatedConductor, bool separatedPE)
        {
            // Every test compares all eight arguments and the first matching test wins. A new
            // combination can go anywhere, but it must not repeat the flags of an existing test,
            // or the earlier test would take it. A numberOfPhases outside 1 to 3 never matches and
            // falls through to Unknown.
            if (numberOfPhases == 1 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item1P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_TrueSepPE;

            if (numberOfPhases == 1 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item1P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 1 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item1P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 1 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item1P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_TrueSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_TrueSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_TrueeSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == true && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_TruePE_FalsePEN_TrueNr_FalseMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == true && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_FalsePE_FalsePEN_TrueNr_FalseMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == true && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_FalsePE_FalsePEN_TrueNr_FalseMulti_TrueInsulated_TrueSepPE;

            // From here the multi-core combinations begin. In the shown tests they all have
            // isInsulatedConductor false, so a multi-core cable marked as insulated gets Unknown.
            if (numberOfPhases == 1 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item1P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 1 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item1P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 1 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item1P_TrueN_FalsePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            // PEN combinations always have hasNeutral and hasPE false in the shown tests. A PEN
            // cable that also reports a separate neutral or PE therefore ends as Unknown.
            if (numberOfPhases == 1 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item1P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 1 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item1P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_FalsePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_FalsePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_FalsePE_TruePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == false && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE;

            // The reduced-neutral flag is accepted here together with PEN even though hasNeutral
            // is false. The export code keeps both flags, so the flags must not be normalised
            // before this call.
            if (numberOfPhases == 3 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == true && isMultiConductor == false && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_FalsePE_TruePEN_TrueNr_FalseMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == true && isMultiConductor == false && isInsulatedConductor == true && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_TruePE_FalsePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == true && isMultiConductor == false && isInsulatedConductor == true && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_FalsePE_TruePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE;

            if (numberOfPhases == 1 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item1P_FalseN_FalsePE_TruePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == true && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_FalsePE_TruePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == false && hasPEN == true && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == false)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE;

            if (numberOfPhases == 3 && hasNeutral == true && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == true && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_TrueSepPE;

            if (numberOfPhases == 3 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item3P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_TrueSepPE;

            if (numberOfPhases == 2 && hasNeutral == false && hasPE == true && hasPEN == false && hasReducedNeutral == false && isMultiConductor == false && isInsulatedConductor == false && separatedPE == true)
                return ExportNeutralFileData.CableConstitution.Item2P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_TrueSepPE;

            // Reached for any combination not listed above, including a phase count of zero or a
            // negative one.
            return ExportNeutralFileData.CableConstitution.Unknown;
        }

        /// <summary>
        /// Maps an insulation name to the CableInsulation export code. The comparison is the
        /// ordinal, case-sensitive string equality, so "pvc" or "PVC" does not match "Pvc". A null
        /// or unlisted name matches no test and reaches the throw.
        /// </summary>
        internal static ExportNeutralFileData.CableInsulation ConvertCableInsulation(string cableInsulation)
        {
            if (cableInsulation == "PR")
                return ExportNeutralFileData.CableInsulation.PR;

            if (cableInsulation == "Pvc")
                return ExportNeutralFileData.CableInsulation.Pvc;

            if (cableInsulation == "Rubber70")
                return ExportNeutralFileData.CableInsulation.Rubber70;

            if (cableInsulation == "Rubber85")
                return ExportNeutralFileData.CableInsulation.Rubber85;

            // The input names "Halogenfree70" and "Halogenfree90" map to the shorter export
            // members hal70 and hal90. The input name and the export member name differ here, so
            // they cannot be matched by name.
            if (cableInsulation == "Halogenfree70")
                return ExportNeutralFileData.CableInsulation.hal70;

            if (cableInsulation == "Halogenfree90")
                return ExportNeutralFileData.CableInsulation.hal90;


            // Unlike the other converters here, an unknown insulation name is an error rather than
            // a default. The plain Exception type means callers cannot catch this case apart from
            // others.
            throw new Exception("Could not find Cable Insulation");
        }

        /// <summary>
        /// Uses the same name table as ConvertCableInsulation but returns the separate
        /// CableInsulation1 type. A name added to one method must be added to the other, or the two
        /// export fields will disagree.
        /// </summary>
        internal static ExportNeutralFileData.CableInsulation1 ConvertCableInsulation1(string cableInsulation)
        {
            if (cableInsulation == "PR")
                return ExportNeutralFileData.CableInsulation1.PR;

            if (cableInsulation == "Pvc")
                return ExportNeutralFileData.CableInsulation1.Pvc;

            if (cableInsulation == "Rubber70")
                return ExportNeutralFileData.CableInsulation1.Rubber70;

            if (cableInsulation == "Rubber85")
                return ExportNeutralFileData.CableInsulation1.Rubber85;

            if (cableInsulation == "Halogenfree70")
                return ExportNeutralFileData.CableInsulation1.hal70;

            if (cableInsulation == "Halogenfree90")
                return ExportNeutralFileData.CableInsulation1.hal90;


            // Fails in the same way as ConvertCableInsulation for null, unlisted or differently
            // cased names.
            throw new Exception("Could not find Cable Insulation");
        }



        /// <summary>
        /// Converts the kernel conductor metal to the export conductor core.
        /// </summary>
        internal static ExportNeutralFileData.ConductorCore ConvertConductorCore(SEServiceKernelCE.ElectricalResources.DistributedConstantConductorCore distributedConstantConductorCore)
        {
            switch (distributedConstantConductorCore)
            {
                case SEServiceKernelCE.ElectricalResources.DistributedConstantConductorCore.Copper:
                    return ExportNeutralFileData.ConductorCore.Copper;

                case SEServiceKernelCE.ElectricalResources.DistributedConstantConductorCore.Aluminium:
                    return ExportNeutralFileData.ConductorCore.Aluminium;

                // Any metal other than copper or aluminium, including a value added later to the
                // kernel enum, is exported as Copper without notice.
                default:
                    return ExportNeutralFileData.ConductorCore.Copper;
            }
        }

        /// <summary>
        /// Converts the kernel capacitor kind to the export kind. Automatic is the starting value,
        /// so every kernel value other than Fixed yields Automatic.
        /// </summary>
        internal static ExportNeutralFileData.CapacitorNature ConvertCapacitorNature(SEServiceKernelCE.ElectricalResources.CapacitorNature capacitorNature)
        {
            ExportNeutralFileData.CapacitorNature nature = ExportNeutralFileData.CapacitorNature.Automatic;

            // The two tests are exclusive because capacitorNature holds one value, so their order
            // does not change the result.
            if (capacitorNature == SEServiceKernelCE.ElectricalResources.CapacitorNature.Fixed)
                nature = ExportNeutralFileData.CapacitorNature.Fixed;

            if (capacitorNature == SEServiceKernelCE.ElectricalResources.CapacitorNature.Automatic)
                nature = ExportNeutralFileData.CapacitorNature.Automatic;

            return nature;
        }

        /// <summary>
        /// Maps a product range name to its export code. The switch on a string is exact and
        /// case-sensitive, so a name that differs only in case falls through to the default.
        /// </summary>
        internal static ExportNeutralFileData.CapacitorRange ConvertCapacitorRange(string capacitorRange)
        {
            switch (capacitorRange)
            {
                case "Rectimat2":
                    return ExportNeutralFileData.CapacitorRange.Rectimat2;

                case "Varpact":
                    return ExportNeutralFileData.CapacitorRange.Varpact;

                case "Varset":
                    return ExportNeutralFileData.CapacitorRange.Varset;

                // Unlisted names and a null string both land here. A C# string switch sends null
                // to default instead of throwing. The result is the generic Item code rather than
                // an error.
                default:
                    return ExportNeutralFileData.CapacitorRange.Item;
            }
        }
    }
}
