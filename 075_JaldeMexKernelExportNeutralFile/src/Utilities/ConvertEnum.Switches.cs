using System;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    internal partial class ConvertEnum
    {
        /// <summary>
        /// Maps catalogue designation text for a switch or breaker model to its SwitchDesignation
        /// value. Every accepted text has its own case and result; there is no partial or prefix
        /// matching, so a new catalogue model needs a new case and a matching enum member.
        /// </summary>
        internal static Data.SwitchDesignation ConvertSwitchDesignation(string designation)
        {
            // Only leading and trailing whitespace is removed; matching is ordinal and
            // case-sensitive, so "iID" and "ID" or "IDc" and "ID" stay distinct and "ins100" is
            // not found. A null designation throws NullReferenceException here, before any lookup.
            switch (designation.Trim())
            {
                case "C1251NI":
                    return Data.SwitchDesignation.C1251NI;
                case "C801NI":
                    return Data.SwitchDesignation.C801NI;
                case "CM1600NI":
                    return Data.SwitchDesignation.CM1600NI;
                case "CM2000NI":
                    return Data.SwitchDesignation.CM2000NI;
                case "CM2500NI":
                    return Data.SwitchDesignation.CM2500NI;
                case "CM3200NI":
                    return Data.SwitchDesignation.CM3200NI;
                case "I":
                    return Data.SwitchDesignation.I;
                case "IC40":
                    return Data.SwitchDesignation.IC40;
                case "ID":
                    return Data.SwitchDesignation.ID;
                case "IDc":
                    return Data.SwitchDesignation.IDc;
                case "iID":
                    return Data.SwitchDesignation.iID;
                case "IN1000":
                    return Data.SwitchDesignation.IN1000;
                case "IN1600": 
                    return Data.SwitchDesignation.IN1600;
                case "IN2500":
                    return Data.SwitchDesignation.IN2500;
                // The hyphen in the catalogue text is dropped in the member name, since C#
                // identifiers cannot contain it; "I-NA" gives INA.
                case "I-NA":
                    return Data.SwitchDesignation.INA;
                case "iSW":
                    return Data.SwitchDesignation.iSW;
                // Same rule as above: "iSW-NA" gives iSWNA, kept apart from the plain "iSW" case.
                case "iSW-NA":
                    return Data.SwitchDesignation.iSWNA;
                case "INS100":
                    return Data.SwitchDesignation.INS100;
                case "INS1000":
                    return Data.SwitchDesignation.INS1000;
                case "INS125":
                    return Data.SwitchDesignation.INS125;
                case "INS1250":
                    return Data.SwitchDesignation.INS1250;
                case "INS160":
                    return Data.SwitchDesignation.INS160;
                case "INS1600":
                    return Data.SwitchDesignation.INS1600;
                case "INS2000":
                    return Data.SwitchDesignation.INS2000;
                case "INS250":
                    return Data.SwitchDesignation.INS250;
                case "INS2500":
                    return Data.SwitchDesignation.INS2500;
                // Hyphenated ratings are joined without the separator: "INS250-100" gives
                // INS250100. These three cases differ from the plain "INS250" case, which is
                // matched on its own.
                case "INS250-100":
                    return Data.SwitchDesignation.INS250100;
                case "INS250-160":
                    return Data.SwitchDesignation.INS250160;
                case "INS250-200":
                    return Data.SwitchDesignation.INS250200;
                case "INS320":
                    return Data.SwitchDesignation.INS320;
                case "INS40":
                    return Data.SwitchDesignation.INS40;
                case "INS400":
                    return Data.SwitchDesignation.INS400;
                case "INS500":
                    return Data.SwitchDesignation.INS500;
                case "INS63":
                    return Data.SwitchDesignation.INS63;
                case "INS630":
                    return Data.SwitchDesignation.INS630;
                // The lower-case "b" suffix is part of the text and the member name; "INS630b" and
                // "INS630" are separate cases and give different results.
                case "INS630b":
                    return Data.SwitchDesignation.INS630b;
                case "INS80":
                    return Data.SwitchDesignation.INS80;
                case "INS800":
                    return Data.SwitchDesignation.INS800;
                case "INV100":
                    return Data.SwitchDesignation.INV100;
                case "INV1000":
                    return Data.SwitchDesignation.INV1000;
                case "INV1250":
                    return Data.SwitchDesignation.INV1250;
                case "INV160":
                    return Data.SwitchDesignation.INV160;
                case "INV1600":
                    return Data.SwitchDesignation.INV1600;
                case "INV200":
                    return Data.SwitchDesignation.INV200;
                case "INV2000":
                    return Data.SwitchDesignation.INV2000;
                case "INV250":
                    return Data.SwitchDesignation.INV250;
                case "INV2500":
                    return Data.SwitchDesignation.INV2500;
                case "INV320":
                    return Data.SwitchDesignation.INV320;
                case "INV400":
                    return Data.SwitchDesignation.INV400;
                case "INV500":
                    return Data.SwitchDesignation.INV500;
                case "INV630":
                    return Data.SwitchDesignation.INV630;
                case "INV630b":
                    return Data.SwitchDesignation.INV630b;
                case "INV800":
                    return Data.SwitchDesignation.INV800;
                case "ITG40":
                    return Data.SwitchDesignation.ITG40;
                case "M08HF":
                    return Data.SwitchDesignation.M08HF;
                case "M08HI":
                    return Data.SwitchDesignation.M08HI;
                case "M08NI":
                    return Data.SwitchDesignation.M08NI;
                case "M10HF":
                    return Data.SwitchDesignation.M10HF;
                case "M10HI":
                    return Data.SwitchDesignation.M10HI;
                case "M10NI":
                    return Data.SwitchDesignation.M10NI;
                case "M12HF":
                    return Data.SwitchDesignation.M12HF;
                case "M12HI":
                    return Data.SwitchDesignation.M12HI;
                case "M12NI":
                    return Data.SwitchDesignation.M12NI;
                case "M16HF":
                    return Data.SwitchDesignation.M16HF;
                case "M16HI":
                    return Data.SwitchDesignation.M16HI;
                case "M16NI":
                    return Data.SwitchDesignation.M16NI;
                case "M20HF":
                    return Data.SwitchDesignation.M20HF;
                case "M20HI":
                    return Data.SwitchDesignation.M20HI;
                case "M20NI":
                    return Data.SwitchDesignation.M20NI;
                case "M25HF":
                    return Data.SwitchDesignation.M25HF;
                case "M25HI":
                    return Data.SwitchDesignation.M25HI;
                case "M25NI":
                    return Data.SwitchDesignation.M25NI;
                case "M32HF":
                    return Data.SwitchDesignation.M32HF;
                case "M32HI":
                    return Data.SwitchDesignation.M32HI;
                case "M40HF":
                    return Data.SwitchDesignation.M40HF;
                case "M40HI":
                    return Data.SwitchDesignation.M40HI;
                case "M50HF":
                    return Data.SwitchDesignation.M50HF;
                case "M50HI":
                    return Data.SwitchDesignation.M50HI;
                case "M63HF":
                    return Data.SwitchDesignation.M63HF;
                case "M63HI":
                    return Data.SwitchDesignation.M63HI;
                case "NG125NA":
                    return Data.SwitchDesignation.NG125NA;
                case "NG160NA":
                    return Data.SwitchDesignation.NG160NA;
                case "NR100NA":
                    return Data.SwitchDesignation.NR100NA;
                case "NR160NA":
                    return Data.SwitchDesignation.NR160NA;
                case "NR250NA":
                    return Data.SwitchDesignation.NR250NA;
                case "NS1000NA":
                    return Data.SwitchDesignation.NS1000NA;
                case "NS100NA":
                    return Data.SwitchDesignation.NS100NA;
                case "NS1250NA":
                    return Data.SwitchDesignation.NS1250NA;
                // The "b" sits before the "NA" suffix here, so "NS1600bNA" and "NS1600NA" are two
                // distinct matches.
                case "NS1600bNA":
                    return Data.SwitchDesignation.NS1600bNA;
                case "NS1600NA":
                    return Data.SwitchDesignation.NS1600NA;
                case "NS160NA":
                    return Data.SwitchDesignation.NS160NA;
                case "NS2000NA":
                    return Data.SwitchDesignation.NS2000NA;
                case "NS2500NA":
                    return Data.SwitchDesignation.NS2500NA;
                case "NS250NA":
                    return Data.SwitchDesignation.NS250NA;
                case "NS3200NA":
                    return Data.SwitchDesignation.NS3200NA;
                case "NS400NA":
                    return Data.SwitchDesignation.NS400NA;
                case "NS630bNA":
                    return Data.SwitchDesignation.NS630bNA;
                case "NS630NA":
                    return Data.SwitchDesignation.NS630NA;
                case "NS800NA":
                    return Data.SwitchDesignation.NS800NA;
                case "NSA125NA":
                    return Data.SwitchDesignation.NSA125NA;
                case "NSA160NA":
                    return Data.SwitchDesignation.NSA160NA;
                case "NSX100NA":
                    return Data.SwitchDesignation.NSX100NA;
                case "NSX160NA":
                    return Data.SwitchDesignation.NSX160NA;
                case "NSX250NA":
                    return Data.SwitchDesignation.NSX250NA;
                case "NSX400NA":
                    return Data.SwitchDesignation.NSX400NA;
                case "NSX630NA":
                    return Data.SwitchDesignation.NSX630NA;
                case "NT06HA":
                    return Data.SwitchDesignation.NT06HA;
                case "NT08HA":
                    return Data.SwitchDesignation.NT08HA;
                case "NT10HA":
                    return Data.SwitchDesignation.NT10HA;
                case "NT12HA":
                    return Data.SwitchDesignation.NT12HA;
                case "NT16HA":
                    return Data.SwitchDesignation.NT16HA;
                case "NW08HA":
                    return Data.SwitchDesignation.NW08HA;
                case "NW08HF":
                    return Data.SwitchDesignation.NW08HF;
                case "NW08NA":
                    return Data.SwitchDesignation.NW08NA;
                case "NW10HA":
                    return Data.SwitchDesignation.NW10HA;
                case "NW10HF":
                    return Data.SwitchDesignation.NW10HF;
                case "NW10NA":
                    return Data.SwitchDesignation.NW10NA;
                case "NW12HA":
                    return Data.SwitchDesignation.NW12HA;
                case "NW12HF":
                    return Data.SwitchDesignation.NW12HF;
                case "NW12NA":
                    return Data.SwitchDesignation.NW12NA;
                case "NW16HA":
                    return Data.SwitchDesignation.NW16HA;
                case "NW16HF":
                    return Data.SwitchDesignation.NW16HF;
                case "NW16NA":
                    return Data.SwitchDesignation.NW16NA;
                case "NW20HA":
                    return Data.SwitchDesignation.NW20HA;
                case "NW20HF":
                    return Data.SwitchDesignation.NW20HF;
                case "NW25HA":
                    return Data.SwitchDesignation.NW25HA;
                case "NW25HF":
                    return Data.SwitchDesignation.NW25HF;
                case "NW32HA":
                    return Data.SwitchDesignation.NW32HA;
                case "NW32HF":
                    return Data.SwitchDesignation.NW32HF;
                // "NW40bHA" and "NW40HA" are separate entries; the "b" must be present in the text
                // to select this value.
                case "NW40bHA":
                    return Data.SwitchDesignation.NW40bHA;
                case "NW40HA":
                    return Data.SwitchDesignation.NW40HA;
                case "NW40HF":
                    return Data.SwitchDesignation.NW40HF;
                case "NW50HA":
                    return Data.SwitchDesignation.NW50HA;
                case "NW63HA":
                    return Data.SwitchDesignation.NW63HA;
                case "RED":
                    return Data.SwitchDesignation.RED;
                case "REDs":
                    return Data.SwitchDesignation.REDs;
                case "REDtest":
                    return Data.SwitchDesignation.REDtest;
                default:
                    // Any text not listed, including an empty or all-blank string, ends the export
                    // with this exception rather than falling back to a default designation.
                    throw new ApplicationException("Switch Designation not found");
            }
        }

        /// <summary>
        /// Maps catalogue product-range text to its SwitchRange value, following the same rules as
        /// the designation lookup: trimmed ends, exact case-sensitive match, and an exception for
        /// anything else.
        /// </summary>
        internal static Data.SwitchRange ConvertSwitchRange(string range)
        {
            // Only the ends are trimmed. Inner spaces must match exactly, so "Acti 9 iID" is found
            // but "Acti9 iID" or a doubled inner space is not. A null range throws here before
            // matching.
            switch(range.Trim())
            {
                // Member names drop the spaces and hyphens from the text: "Acti 9 iID" gives
                // Acti9iID.
                case "Acti 9 iID":
                    return Data.SwitchRange.Acti9iID;
                case "Acti 9 iSW":
                    return Data.SwitchRange.Acti9iSW;
                case "Compact C":
                    return Data.SwitchRange.CompactC;
                case "Compact CM":
                    return Data.SwitchRange.CompactCM;
                case "Compact NG160":
                    return Data.SwitchRange.CompactNG160;
                case "Compact NR":
                    return Data.SwitchRange.CompactNR;
                // The hyphen between the ratings is removed: "Compact NS100-630" gives
                // CompactNS100630.
                case "Compact NS100-630":
                    return Data.SwitchRange.CompactNS100630;
                case "Compact NS630b-3200":
                    return Data.SwitchRange.CompactNS630b3200;
                case "Compact NSA":
                    return Data.SwitchRange.CompactNSA;
                case "Compact NSX":
                    return Data.SwitchRange.CompactNSX;
                case "Interpact IN1000-2500":
                    return Data.SwitchRange.InterpactIN10002500;
                // The underscore is kept in the member name because it is valid in an identifier,
                // while the hyphen is dropped: "Interpact INS250_100-630" gives
                // InterpactINS250_100630.
                case "Interpact INS250_100-630":
                    return Data.SwitchRange.InterpactINS250_100630;
                case "Interpact INS40-160":
                    return Data.SwitchRange.InterpactINS40160;
                case "Interpact INS630b-2500":
                    return Data.SwitchRange.InterpactINS630b2500;
                case "Interpact INV100-630":
                    return Data.SwitchRange.InterpactINV100630;
                case "Interpact INV630b-2500":
                    return Data.SwitchRange.InterpactINV630b2500;
                case "Masterpact M":
                    return Data.SwitchRange.MasterpactM;
                case "Masterpact NT":
                    return Data.SwitchRange.MasterpactNT;
                case "Masterpact NW":
                    return Data.SwitchRange.MasterpactNW;
                case "Multi 9 I":
                    return Data.SwitchRange.Multi9I;
                case "Multi 9 IC40":
                    return Data.SwitchRange.Multi9IC40;
                case "Multi 9 ID":
                    return Data.SwitchRange.Multi9ID;
                case "Multi 9 IDc":
                    return Data.SwitchRange.Multi9IDc;
                case "Multi 9 I-NA":
                    return Data.SwitchRange.Multi9INA;
                case "Multi 9 ITG40":
                    return Data.SwitchRange.Multi9ITG40;
                case "Multi 9 NG125":
                    return Data.SwitchRange.Multi9NG125;
                case "Multi 9 RED":
                    return Data.SwitchRange.Multi9RED;
                // Uses the same INS250_100-630 rating as the Interpact case above, but with the
                // "Compact" prefix, so it maps to its own separate value. The two texts are never
                // treated as the same range.
                case "Compact INS250_100-630":
                    return Data.SwitchRange.CompactINS250_100630;
                default:
                    // Range text that is unknown, empty or all blank stops the export here; no
                    // default range is assigned.
                    throw new ApplicationException("Switch Range not found");
            }
        }
    }
}
