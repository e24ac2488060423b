using JaldeMex.Kernel.ExportNeutralFile.Data;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    /// <summary>
    ///  This class will get the Enumeration name value.
    /// <para>DateCreated:- 12.06.2019</para>
    /// <para>DateModified:- 12.06.2019</para>
    /// </summary>
    internal partial class ConvertEnum
    {

        #region range BTS

        /// <summary>
        ///  This method will get the Enumeration range value based on the range string.
        /// <para>DateCreated:- 12.06.2019</para>
        /// <para>DateModified:- 12.06.2019</para>
        /// </summary>
        /// <param name="range">The range value</param>
        /// <returns>Enumeration range</returns>
        internal static EquipmentRange ConvertRangeBTS(string range)
        {
            // The match is ordinal and case-sensitive, with no trimming, so "blokset" or "Blokset
            // " falls through to the default. A null range matches no case and also reaches the
            // default instead of throwing.
            switch (range)
            {
                case "Blokset":
                    return EquipmentRange.Blokset;
                case "Okken":
                    return EquipmentRange.Okken;
                case "Kaedra":
                    return EquipmentRange.Kaedra;
                case "Pragma":
                    return EquipmentRange.Pragma;
                case "Opale":
                    return EquipmentRange.Opale;
                case "PrismaPlusG":
                    return EquipmentRange.PrismaPlusG;
                case "PrismaPlusGIP55":
                    return EquipmentRange.PrismaPlusGIP55;
                case "PrismaPlusP":
                    return EquipmentRange.PrismaPlusP;
                case "PrismaPlusPH":
                    return EquipmentRange.PrismaPlusPH;
                // The catalogue text is "SpacialSFP" but the enum member is SpacialSPF. Renaming
                // either one must keep this exact text as the key, or Spacial boards will export
                // as the generic Item.
                case "SpacialSFP":
                    return EquipmentRange.SpacialSPF;
                case "PrismaPlusPPlugIn":
                    return EquipmentRange.PrismaPlusPPlugIn;
                case "PrismaPlusPack160":
                    return EquipmentRange.PrismaPlusPack160;
                case "PrismaPlusPack250":
                    return EquipmentRange.PrismaPlusPack250;

                // Item is the fallback for unknown, empty and null text. Callers cannot tell a
                // missing range from an unrecognised one, so the exported file then carries the
                // generic value.
                default: return EquipmentRange.Item;
            }
        }
        #endregion

        #region FuseRange

        /// <summary>
        ///  This method will get the Enumeration range value based on the range string.
        /// <para>DateCreated:- 12.06.2019</para>
        /// <para>DateModified:- 12.06.2019</para>
        /// </summary>
        /// <param name="p">Fuse Carrier Range</param>
        /// <returns>Enumeration Fuse range</returns>
        internal static FuseRange ConvertFuseCarrierRange(string p)
        {
            // The keys are the catalogue display names, spaces included, compared exactly.
            // "Compact NSX" matches, while "CompactNSX" or "compact NSX" give FuseRange.Item.
            switch (p)
            {
                // Spaces, hyphens and the letter case of the text are removed or changed in the
                // member names. "Acti 9 iID" becomes Acti9iID, so keys and members cannot be
                // derived from each other by a simple rule.
                case "Acti 9 iID":
                    return FuseRange.Acti9iID;
                case "Compact C":
                    return FuseRange.CompactC;
                case "Compact CM":
                    return FuseRange.CompactCM;
                case "Compact NR":
                    return FuseRange.CompactNR;
                case "Compact NS100-630":
                    return FuseRange.CompactNS100630;
                case "Compact NS630b-3200":
                    return FuseRange.CompactNS630b3200;
                case "Compact NSA":
                    return FuseRange.CompactNSA;
                case "Compact NSX":
                    return FuseRange.CompactNSX;
                case "Interpact IN1000-2500":
                    return FuseRange.InterpactIN10002500;
                // Here the underscore is kept in the member name, while the hyphen is dropped.
                // "INS250_100-630" becomes InterpactINS250_100630.
                case "Interpact INS250_100-630":
                    return FuseRange.InterpactINS250_100630;
                case "Interpact INS40-160":
                    return FuseRange.InterpactINS40160;
                case "Interpact INS630b-2500":
                    return FuseRange.InterpactINS630b2500;
                case "Interpact INV100-630":
                    return FuseRange.InterpactINV100630;
                case "Interpact INV630b-2500":
                    return FuseRange.InterpactINV630b2500;
                case "Masterpact M":
                    return FuseRange.MasterpactM;
                case "Masterpact NT":
                    return FuseRange.MasterpactNT;
                case "Masterpact NW":
                    return FuseRange.MasterpactNW;
                case "Multi 9 I":
                    return FuseRange.Multi9I;
                case "Multi 9 IC40":
                    return FuseRange.Multi9IC40;
                case "Multi 9 ID":
                    return FuseRange.Multi9ID;
                case "Multi 9 IDc":
                    return FuseRange.Multi9IDc;
                // The hyphen in "I-NA" is dropped because it cannot appear in an identifier,
                // giving Multi9INA.
                case "Multi 9 I-NA":
                    return FuseRange.Multi9INA;
                case "Multi 9 ITG40":
                    return FuseRange.Multi9ITG40;
                case "Multi 9 NG125":
                    return FuseRange.Multi9NG125;
                case "Multi 9 RED":
                    return FuseRange.Multi9RED;

                // Null, empty and unlisted fuse-carrier ranges all map to Item, and no exception
                // is raised.
                default: return FuseRange.Item;
            }
        }
        #endregion

        #region FuseDesignation

        /// <summary>
        ///  This method will get the Enumeration Designation value based on the Designation string.
        /// <para>DateCreated:- 12.06.2019</para>
        /// <para>DateModified:- 12.06.2019</para>
        /// </summary>
        /// <param name="p">Fuse Carrier Range</param>
        /// <returns>Enumeration FuseDesignation</returns>
        internal static FuseDesignation ConvertFuseCarrierDesignation(string p)
        {
            // Although the parameter is documented as a range, the keys below are fuse-carrier
            // designations. The same ordinal, case-sensitive matching applies, and null lands on
            // the default.
            switch (p)
            {
                case "C1251NI":
                    return FuseDesignation.C1251NI;
                case "C801NI":
                    return FuseDesignation.C801NI;
                case "CM1600NI":
                    return FuseDesignation.CM1600NI;
                case "CM2000NI":
                    return FuseDesignation.CM2000NI;
                case "CM2500NI":
                    return FuseDesignation.CM2500NI;
                case "CM3200NI":
                    return FuseDesignation.CM3200NI;

                // "I", "ID", "IDc" and "iID" differ only by letters and case. Each is its own key,
                // so case folding would merge distinct designations.
                case "I": return FuseDesignation.I;
                case "IC40":
                    return FuseDesignation.IC40;
                case "ID":
                    return FuseDesignation.ID;
                case "IDc":
                    return FuseDesignation.IDc;
                // The lowercase leading "i" is significant. "IID" does not match and gives Item.
                case "iID":
                    return FuseDesignation.iID;

                case "IN1000":
                    return FuseDesignation.IN1000;
                case "IN1600":
                    return FuseDesignation.IN1600;
                case "IN2500":
                    return FuseDesignation.IN2500;
                // The hyphen is removed in the member name, so "I-NA" maps to INA.
                case "I-NA": return FuseDesignation.INA;

                // Case order does not affect the result because every key is distinct. A
                // duplicated key would not compile, so adding an entry that already exists fails
                // at build time, not at run time.
                case "INS100":
                    return FuseDesignation.INS100;

                case "INS1000":
                    return FuseDesignation.INS1000;
                case "INS125":
                    return FuseDesignation.INS125;
                case "INS1250":
                    return FuseDesignation.INS1250;
                case "INS160":
                    return FuseDesignation.INS160;
                case "INS1600":
                    return FuseDesignation.INS1600;
                case "INS2000":
                    return FuseDesignation.INS2000;
                case "INS250":
                    return FuseDesignation.INS250;
                case "INS2500":
                    return FuseDesignation.INS2500;
                // "INS250-100", "INS250-160" and "INS250-200" keep the current after the hyphen.
                // Plain "INS250" is a separate key with its own member.
                case "INS250-100": return FuseDesignation.INS250100;

                case "INS250-160": return FuseDesignation.INS250160;

                case "INS250-200": return FuseDesignation.INS250200;

                case "INS320":
                    return FuseDesignation.INS320;
                case "INS40":
                    return FuseDesignation.INS40;
                case "INS400":
                    return FuseDesignation.INS400;
                case "INS500":
                    return FuseDesignation.INS500;
                case "INS63":
                    return FuseDesignation.INS63;
                case "INS630":
                    return FuseDesignation.INS630;
                // A trailing "b" marks a separate designation. "INS630" and "INS630b" map to
                // different members, and the same holds for "INV630"/"INV630b",
                // "NS1600NA"/"NS1600bNA" and "NW40HA"/"NW40bHA".
                case "INS630b":
                    return FuseDesignation.INS630b;
                case "INS80":
                    return FuseDesignation.INS80;
                case "INS800":
                    return FuseDesignation.INS800;
                case "INV100":
                    return FuseDesignation.INV100;

                case "INV1000":
                    return FuseDesignation.INV1000;
                case "INV1250":
                    return FuseDesignation.INV1250;
                case "INV160":
                    return FuseDesignation.INV160;
                case "INV1600":
                    return FuseDesignation.INV1600;
                case "INV200":
                    return FuseDesignation.INV200;
                case "INV2000":
                    return FuseDesignation.INV2000;
                case "INV250":
                    return FuseDesignation.INV250;
                case "INV2500":
                    return FuseDesignation.INV2500;
                case "INV320":
                    return FuseDesignation.INV320;
                case "INV400":
                    return FuseDesignation.INV400;
                case "INV500":
                    return FuseDesignation.INV500;
                case "INV630":
                    return FuseDesignation.INV630;
                case "INV630b":
                    return FuseDesignation.INV630b;
                case "INV800":
                    return FuseDesignation.INV800;

                case "ITG40":
                    return FuseDesignation.ITG40;

                // The M entries list only the suffix combinations given here. "M32NI", for
                // example, has no key and returns Item.
                case "M08HF":
                    return FuseDesignation.M08HF;
                case "M08HI":
                    return FuseDesignation.M08HI;
                case "M08NI":
                    return FuseDesignation.M08NI;
                case "M10HF":
                    return FuseDesignation.M10HF;
                case "M10HI":
                    return FuseDesignation.M10HI;
                case "M10NI":
                    return FuseDesignation.M10NI;
                case "M12HF":
                    return FuseDesignation.M12HF;
                case "M12HI":
                    return FuseDesignation.M12HI;
                case "M12NI":
                    return FuseDesignation.M12NI;
                case "M16HF":
                    return FuseDesignation.M16HF;
                case "M16HI":
                    return FuseDesignation.M16HI;
                case "M16NI":
                    return FuseDesignation.M16NI;
                case "M20HF":
                    return FuseDesignation.M20HF;
                case "M20HI":
                    return FuseDesignation.M20HI;
                case "M20NI":
                    return FuseDesignation.M20NI;
                case "M25HF":
                    return FuseDesignation.M25HF;
                case "M25HI":
                    return FuseDesignation.M25HI;
                case "M25NI":
                    return FuseDesignation.M25NI;
                case "M32HF":
                    return FuseDesignation.M32HF;
                case "M32HI":
                    return FuseDesignation.M32HI;
                case "M40HF":
                    return FuseDesignation.M40HF;
                case "M40HI":
                    return FuseDesignation.M40HI;
                case "M50HF":
                    return FuseDesignation.M50HF;
                case "M50HI":
                    return FuseDesignation.M50HI;
                case "M63HF":
                    return FuseDesignation.M63HF;
                case "M63HI":
                    return FuseDesignation.M63HI;

                case "NG125NA":
                    return FuseDesignation.NG125NA;

                case "NR100NA":
                    return FuseDesignation.NR100NA;
                case "NR160NA":
                    return FuseDesignation.NR160NA;
                case "NR250NA":
                    return FuseDesignation.NR250NA;

                case "NS1000NA":
                    return FuseDesignation.NS1000NA;
                case "NS100NA":
                    return FuseDesignation.NS100NA;
                case "NS1250NA":
                    return FuseDesignation.NS1250NA;
                case "NS1600bNA":
                    return FuseDesignation.NS1600bNA;
                case "NS1600NA":
                    return FuseDesignation.NS1600NA;
                case "NS160NA":
                    return FuseDesignation.NS160NA;
                case "NS2000NA":
                    return FuseDesignation.NS2000NA;
                case "NS2500NA":
                    return FuseDesignation.NS2500NA;
                case "NS250NA":
                    return FuseDesignation.NS250NA;
                case "NS3200NA":
                    return FuseDesignation.NS3200NA;
                case "NS400NA":
                    return FuseDesignation.NS400NA;
                case "NS630bNA":
                    return FuseDesignation.NS630bNA;
                case "NS630NA":
                    return FuseDesignation.NS630NA;
                case "NS800NA":
                    return FuseDesignation.NS800NA;

                case "NSA125NA":
                    return FuseDesignation.NSA125NA;
                case "NSA160NA":
                    return FuseDesignation.NSA160NA;

                case "NSX100NA":
                    return FuseDesignation.NSX100NA;
                case "NSX160NA":
                    return FuseDesignation.NSX160NA;
                case "NSX250NA":
                    return FuseDesignation.NSX250NA;
                case "NSX400NA":
                    return FuseDesignation.NSX400NA;
                case "NSX630NA":
                    return FuseDesignation.NSX630NA;
                // NT entries exist only with the "HA" suffix. An NT designation with any other
                // suffix falls to the default.
                case "NT06HA":
                    return FuseDesignation.NT06HA;
                case "NT08HA":
                    return FuseDesignation.NT08HA;
                case "NT10HA":
                    return FuseDesignation.NT10HA;
                case "NT12HA":
                    return FuseDesignation.NT12HA;
                case "NT16HA":
                    return FuseDesignation.NT16HA;

                // The NW entries do not have all three suffixes for every size. From size 20 on
                // there is no "NA" key, so "NW20NA" returns Item.
                case "NW08HA":
                    return FuseDesignation.NW08HA;
                case "NW08HF":
                    return FuseDesignation.NW08HF;
                case "NW08NA":
                    return FuseDesignation.NW08NA;
                case "NW10HA":
                    return FuseDesignation.NW10HA;
                case "NW10HF":
                    return FuseDesignation.NW10HF;
                case "NW10NA":
                    return FuseDesignation.NW10NA;
                case "NW12HA":
                    return FuseDesignation.NW12HA;
                case "NW12HF":
                    return FuseDesignation.NW12HF;
                case "NW12NA":
                    return FuseDesignation.NW12NA;
                case "NW16HA":
                    return FuseDesignation.NW16HA;
                case "NW16HF":
                    return FuseDesignation.NW16HF;
                case "NW16NA":
                    return FuseDesignation.NW16NA;
                case "NW20HA":
                    return FuseDesignation.NW20HA;
                case "NW20HF":
                    return FuseDesignation.NW20HF;
                case "NW25HA":
                    return FuseDesignation.NW25HA;
                case "NW25HF":
                    return FuseDesignation.NW25HF;
                case "NW32HA":
                    return FuseDesignation.NW32HA;
                case "NW32HF":
                    return FuseDesignation.NW32HF;
                case "NW40bHA":
                    return FuseDesignation.NW40bHA;
                case "NW40HA":
                    return FuseDesignation.NW40HA;
                case "NW40HF":
                    return FuseDesignation.NW40HF;
                case "NW50HA":
                    return FuseDesignation.NW50HA;
                case "NW63HA":
                    return FuseDesignation.NW63HA;

                // "RED", "REDs" and "REDtest" must stay exact. A prefix match would send the
                // longer names to RED.
                case "RED":
                    return FuseDesignation.RED;
                case "REDs":
                    return FuseDesignation.REDs;
                case "REDtest":
                    return FuseDesignation.REDtest;
                // Any designation not listed, including null and empty text, exports as the
                // generic Item.
                default: return FuseDesignation.Item;
            }
        }
        #endregion
    }
}
