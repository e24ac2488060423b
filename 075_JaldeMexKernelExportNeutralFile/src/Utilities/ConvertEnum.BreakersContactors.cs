using System;
using JaldeMex.Kernel.ExportNeutralFile;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    partial class ConvertEnum
    {
        /// <summary>
        /// Maps the range text of a circuit breaker to the export enum. Matching is exact and case
        /// sensitive, because C# compares string cases with ordinal equality, so "compact nsx" or
        /// "Compact NSX " will not match "Compact NSX". Unlike the other converters in this class,
        /// this one has no fallback value and throws for unknown input.
        /// </summary>
        internal static JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange ConvertCircuitBreakerRange(string p)
        {
            // Each case label must be a distinct literal, or the file will not compile. When a
            // range is added to the export enum, its text has to be added here as well, or
            // breakers of that range will make the export throw.
            switch (p)
            {
                 
                case "Acti9 iC60":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Acti9iC60;
                    
                case "Acti9 iK60":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Acti9iK60;
                    
                case "Acti9 Reflex iC60":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Acti9ReflexiC60;
                    
                case "Compact C":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactC;
                    
                case "Compact CM":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactCM;
                    
                case "Compact NB":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNB;
                    
                case "Compact NR":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNR;
                    
                case "Compact NG160":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNG160;
                    
                // The ranges ending in "BCH" are separate entries with their own enum members, so
                // the suffix has to be kept in the text. Without it the text matches the plain
                // range above instead.
                case "Compact NS100-630":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNS100630;
                    
                case "Compact NS100-630 BCH":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNS100630BCH;
                    
                case "Compact NS125":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNS125;
                    
                // The lower case "b" inside the number is part of the text, so input with an upper
                // case letter at that place goes to the default case.
                case "Compact NS630b-3200":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNS630b3200;
                    
                case "Compact NS630b-3200 BCH":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNS630b3200BCH;
                    
                case "Compact NS80":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNS80;
                    
                case "Compact NSA":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNSA;
                    
                case "Compact NSX":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNSX;
                    
                case "GV":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.GV;
                    
                case "Integral":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Integral;
                    
                case "Easypact":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Easypact;
                    
                case "Masterpact M":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.MasterpactM;
                    
                case "Masterpact NT":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.MasterpactNT;
                    
                case "Masterpact NW":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.MasterpactNW;
                    
                case "Model U":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.ModelU;
                    
                // The entries ending in "a" are distinct from the plain ones above them. "Multi 9
                // C40a" never matches the "Multi 9 C40" case, and each needs its own line.
                case "Multi 9 C120":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9C120;
                    
                case "Multi 9 C40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9C40;
                    
                case "Multi 9 C40a":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9C40a;
                    
                case "Multi 9 C60":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9C60;
                    
                case "Multi 9 C60a":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9C60a;
                    
                case "Multi 9 DPN":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9DPN;
                    
                case "Multi 9 DPNa":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9DPNa;
                    
                case "Multi 9 DT40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9DT40;
                    
                case "Multi 9 DT60":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9DT60;
                    
                case "Multi 9 NG125":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9NG125;
                    
                case "Multi 9 NG125a":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9NG125a;
                    
                case "Multi 9 P25M":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9P25M;
                    
                case "Multi 9 Reflex XC40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Multi9ReflexXC40;
                    
                case "Masterpact MTZ1":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.MasterpactMTZ1;
                    
                case "Masterpact MTZ2":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.MasterpactMTZ2;
                    
                case "Masterpact MTZ3":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.MasterpactMTZ3;
                    
                // "Compact NSXm" and "Compact NSX" are matched as whole strings, so neither one is
                // taken as a prefix of the other and the order of the cases does not matter.
                case "Compact NSXm":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.CompactNSXm;
                    
                case "Acti9 iC40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Acti9iC40;
                    
                case "Acti9 iCV40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Acti9iCV40;
                    
                case "Acti9 P25M":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.CircuitBreakerRange.Acti9P25M;
                    
                default:
                    // Any text that matches no case lands here, including null, an empty string,
                    // different letter case or stray spaces, so an unlisted range stops the export
                    // with an exception instead of writing a wrong code. Callers that must keep
                    // going have to catch ApplicationException or check the text before calling.
                    throw new ApplicationException("CB Range not found");
            }
        }

        /// <summary>
        /// Maps the designation text of a contactor to the export enum by exact, case sensitive
        /// comparison. Each label is the same as the name of the enum member it returns, so the set
        /// of accepted strings is the set of members listed here, not every member of the enum.
        /// </summary>
        internal static JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation ConvertContactorDesignation(string p)
        {
            switch (p)
            {
                case "LC1BL":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1BL;
                case "LC1BM":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1BM;
                case "LC1BP":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1BP;
                case "LC1BR":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1BR;
                case "LC1D09":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D09;
                case "LC1D115":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D115;
                case "LC1D12":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D12;
                case "LC1D150":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D150;
                case "LC1D18":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D18;
                case "LC1D25":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D25;
                case "LC1D32":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D32;
                case "LC1D38":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D38;
                case "LC1D40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D40;
                // Designations with an "A" suffix, such as LC1D40A, have their own enum members
                // and are never merged with the plain ones.
                case "LC1D40A":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D40A;
                case "LC1D50":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D50;
                case "LC1D50A":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D50A;
                case "LC1D65":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D65;
                case "LC1D65A":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D65A;
                case "LC1D80":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D80;
                case "LC1D95":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1D95;
                case "LC1F115":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F115;
                case "LC1F150":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F150;
                case "LC1F185":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F185;
                case "LC1F225":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F225;
                case "LC1F265":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F265;
                case "LC1F330":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F330;
                case "LC1F400":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F400;
                case "LC1F500":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F500;
                case "LC1F630":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F630;
                case "LC1F780":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F780;
                case "LC1F800":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1F800;
                case "LC1K06":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1K06;
                case "LC1K09":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1K09;
                case "LC1K12":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1K12;
                case "LC1K16":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC1K16;
                case "LC2BL":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2BL;
                case "LC2BM":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2BM;
                case "LC2BP":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2BP;
                case "LC2BR":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2BR;
                case "LC2D09":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D09;
                case "LC2D115":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D115;
                case "LC2D12":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D12;
                case "LC2D150":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D150;
                case "LC2D18":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D18;
                case "LC2D25":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D25;
                case "LC2D32":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D32;
                case "LC2D38":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D38;
                case "LC2D40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D40;
                case "LC2D40A":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D40A;
                case "LC2D50":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D50;
                case "LC2D50A":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D50A;
                case "LC2D65":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D65;
                case "LC2D65A":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D65A;
                case "LC2D80":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D80;
                case "LC2D95":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2D95;
                case "LC2F115":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F115;
                case "LC2F150":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F150;
                case "LC2F185":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F185;
                case "LC2F225":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F225;
                case "LC2F265":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F265;
                case "LC2F330":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F330;
                case "LC2F400":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F400;
                case "LC2F500":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F500;
                case "LC2F630":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F630;
                case "LC2F780":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F780;
                case "LC2F800":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2F800;
                case "LC2K06":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2K06;
                case "LC2K09":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2K09;
                case "LC2K12":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2K12;
                case "LC2K16":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC2K16;
                // The third family lists fewer sizes than the first two, so a size that exists in
                // those families but is absent here, such as LC3D25, falls through to Item.
                case "LC3D09":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D09;
                case "LC3D115":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D115;
                case "LC3D12":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D12;
                case "LC3D150":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D150;
                case "LC3D18":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D18;
                case "LC3D32":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D32;
                case "LC3D40":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D40;
                case "LC3D50":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D50;
                case "LC3D80":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3D80;
                case "LC3F115":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F115;
                case "LC3F150":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F150;
                case "LC3F185":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F185;
                case "LC3F225":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F225;
                case "LC3F265":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F265;
                case "LC3F330":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F330;
                case "LC3F400":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F400;
                case "LC3F500":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.LC3F500;
                default:
                    // Unlisted designations, null and empty text all fall back to Item rather than
                    // failing, so the export carries on and an unknown contactor is written with
                    // that generic value. A misspelt designation in the design data is therefore
                    // not reported here.
                    return JaldeMex.Kernel.ExportNeutralFile.Data.ContactorDesignation.Item;
            }
        }

        /// <summary>
        /// Translates the category enum of the design tool into the category enum of the export
        /// file. The two enums are separate types, so the mapping is done name by name and never by
        /// casting the numeric value, which keeps it correct even if the members are declared in a
        /// different order.
        /// </summary>
        internal static JaldeMex.Kernel.ExportNeutralFile.Data.UtilizationCategory ConvertContactorCategory(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.ContactorCategory contactorCategory)
        {
            // Only the four categories listed below are carried across unchanged.
            switch (contactorCategory)
            {
                case JaldeMex.CustomerSoftware.Kernel.ElectricalResources.ContactorCategory.AC1:
                    return JaldeMex.Kernel.ExportNeutralFile.Data.UtilizationCategory.AC1;
                    
                case JaldeMex.CustomerSoftware.Kernel.ElectricalResources.ContactorCategory.AC2:
                    return JaldeMex.Kernel.ExportNeutralFile.Data.UtilizationCategory.AC2;
                    
                case JaldeMex.CustomerSoftware.Kernel.ElectricalResources.ContactorCategory.AC3:
                    return JaldeMex.Kernel.ExportNeutralFile.Data.UtilizationCategory.AC3;
                    
                case JaldeMex.CustomerSoftware.Kernel.ElectricalResources.ContactorCategory.AC4:
                    return JaldeMex.Kernel.ExportNeutralFile.Data.UtilizationCategory.AC4;
                    
                default:
                    // Any other category value, including one added to ContactorCategory later or
                    // an undefined value cast from an integer, is written as AC1 without any
                    // warning. A newly added category needs its own case here to be exported
                    // faithfully.
                    return JaldeMex.Kernel.ExportNeutralFile.Data.UtilizationCategory.AC1;
                    
            }
        }

        /// <summary>
        /// Maps the designation text of a soft starter to the export enum by exact, case sensitive
        /// comparison. An unknown designation does not throw and returns a generic value instead.
        /// </summary>
        internal static JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation ConvertSoftStarterDesignation(string designation)
        {
            switch (designation)
            {
                case "ATS01N230LY":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS01N230LY;
                case "ATS01N244LY":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS01N244LY;
                case "ATS01N272LY":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS01N272LY;
                case "ATS01N285LY":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS01N285LY;
                // The trailing underscore is part of the expected text, so input has to end with
                // it to match. Designations of this family that have a real letter in that
                // position will not match and fall back to Item.
                case "ATS22C11_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22C11_;
                case "ATS22C14_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22C14_;
                case "ATS22C17_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22C17_;
                case "ATS22C21_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22C21_;
                case "ATS22C25_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22C25_;
                case "ATS22C48_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22C48_;
                case "ATS22D17_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22D17_;
                case "ATS22D32_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22D32_;
                case "ATS22D47_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22D47_;
                case "ATS22D62_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22D62_;
                case "ATS22D75_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22D75_;
                case "ATS22D88_":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS22D88_;
                // This family comes in pairs that end in "Q" and "Y", and each one maps to its own
                // member. The last letter must match exactly.
                case "ATS48C11Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C11Q;
                case "ATS48C11Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C11Y;
                case "ATS48C14Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C14Q;
                case "ATS48C14Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C14Y;
                case "ATS48C17Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C17Q;
                case "ATS48C17Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C17Y;
                case "ATS48C21Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C21Q;
                case "ATS48C21Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C21Y;
                case "ATS48C25Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C25Q;
                case "ATS48C25Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C25Y;
                case "ATS48C32Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C32Q;
                case "ATS48C32Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C32Y;
                case "ATS48C41Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C41Q;
                case "ATS48C41Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C41Y;
                case "ATS48C48Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C48Q;
                case "ATS48C48Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C48Y;
                case "ATS48C59Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C59Q;
                case "ATS48C59Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C59Y;
                case "ATS48C66Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C66Q;
                case "ATS48C66Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C66Y;
                case "ATS48C79Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C79Q;
                case "ATS48C79Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48C79Y;
                case "ATS48D17Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D17Q;
                case "ATS48D17Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D17Y;
                case "ATS48D22Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D22Q;
                case "ATS48D22Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D22Y;
                case "ATS48D32Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D32Q;
                case "ATS48D32Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D32Y;
                case "ATS48D38Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D38Q;
                case "ATS48D38Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D38Y;
                case "ATS48D47Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D47Q;
                case "ATS48D47Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D47Y;
                case "ATS48D62Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D62Q;
                case "ATS48D62Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D62Y;
                case "ATS48D75Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D75Q;
                case "ATS48D75Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D75Y;
                case "ATS48D88Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D88Q;
                case "ATS48D88Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48D88Y;
                // The "M" sizes follow the "D" sizes here, but since every case is a whole string
                // comparison, the order of the cases has no effect on the result.
                case "ATS48M10Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48M10Q;
                case "ATS48M10Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48M10Y;
                case "ATS48M12Q":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48M12Q;
                case "ATS48M12Y":
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.ATS48M12Y;
                default:
                    // As with contactors, an unlisted, null or empty designation falls back to
                    // Item instead of throwing, so the export never stops on an unknown soft
                    // starter. The value is written as is, so a typo in the source data is not
                    // reported.
                    return JaldeMex.Kernel.ExportNeutralFile.Data.SoftStarterDesignation.Item;

            }
        }
    }
}
