namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    internal partial class ConvertEnum
    {
        /// <summary>
        /// Maps a busbar trunking designation text to its export enumeration value. Matching is
        /// exact, ordinal and case-sensitive, with no trimming. For example, "KBA25" maps to KBA25,
        /// but "kba25" or "KBA25 " falls through to Item. A designation that has no case here never
        /// fails. It is written as Item, so a new product shows up only as a default value in the
        /// file. Adding one means adding both the enumeration member and a case here.
        /// </summary>
        internal static Data.BtsDesignation ConvertBtsDesignation(string designation)
        {
            // A null designation skips the switch and returns Item, the same result as an unknown
            // text.
            if (null != designation)
            {
                // The order of the cases has no effect on the result, because each label is a
                // distinct constant. A repeated label is a compile error, so each text maps to
                // exactly one value. The list is kept in ordinal text order, which is why "KNA100"
                // and "KNA160" come before "KNA40".
                switch (designation)
                {
                    case "KBA25":
                        return Data.BtsDesignation.KBA25;
                    case "KBA40":
                        return Data.BtsDesignation.KBA40;
                    case "KBB25":
                        return Data.BtsDesignation.KBB25;
                    // Texts with spaces or suffixes map to members named with the spaces and
                    // punctuation removed. For example, "KBB25 2x20A" becomes KBB252x20A.
                    case "KBB25 2x20A":
                        return Data.BtsDesignation.KBB252x20A;
                    // Variant designations are separate texts and separate values from their base
                    // designation. "KBB25 PEI" never matches the "KBB25" case.
                    case "KBB25 PEI":
                        return Data.BtsDesignation.KBB25PEI;
                    case "KBB40":
                        return Data.BtsDesignation.KBB40;
                    case "KBB40 2x32A":
                        return Data.BtsDesignation.KBB402x32A;
                    case "KBB40 PEI":
                        return Data.BtsDesignation.KBB40PEI;
                    case "KDP20":
                        return Data.BtsDesignation.KDP20;
                    case "KGF14":
                        return Data.BtsDesignation.KGF14;
                    case "KGF16":
                        return Data.BtsDesignation.KGF16;
                    case "KGF24":
                        return Data.BtsDesignation.KGF24;
                    // "1/2N" variants drop the slash in the member name. For example, "KGF24 1/2N"
                    // becomes KGF2412N. The text must contain the single space and the slash
                    // exactly as written.
                    case "KGF24 1/2N":
                        return Data.BtsDesignation.KGF2412N;
                    case "KGF26":
                        return Data.BtsDesignation.KGF26;
                    case "KGF26 1/2N":
                        return Data.BtsDesignation.KGF2612N;
                    case "KGF34":
                        return Data.BtsDesignation.KGF34;
                    case "KGF34 1/2N":
                        return Data.BtsDesignation.KGF3412N;
                    case "KGF36":
                        return Data.BtsDesignation.KGF36;
                    case "KGF36 1/2N":
                        return Data.BtsDesignation.KGF3612N;
                    case "KGF44":
                        return Data.BtsDesignation.KGF44;
                    case "KGF44 1/2N":
                        return Data.BtsDesignation.KGF4412N;
                    case "KGF46":
                        return Data.BtsDesignation.KGF46;
                    case "KGF46 1/2N":
                        return Data.BtsDesignation.KGF4612N;
                    case "KGF54":
                        return Data.BtsDesignation.KGF54;
                    case "KGF54 1/2N":
                        return Data.BtsDesignation.KGF5412N;
                    case "KGF56":
                        return Data.BtsDesignation.KGF56;
                    case "KGF56 1/2N":
                        return Data.BtsDesignation.KGF5612N;
                    case "KHF14":
                        return Data.BtsDesignation.KHF14;
                    case "KHF14 PER":
                        return Data.BtsDesignation.KHF14PER;
                    case "KHF16":
                        return Data.BtsDesignation.KHF16;
                    case "KHF16 PER":
                        return Data.BtsDesignation.KHF16PER;
                    case "KHF18":
                        return Data.BtsDesignation.KHF18;
                    case "KHF18 PER":
                        return Data.BtsDesignation.KHF18PER;
                    case "KHF26":
                        return Data.BtsDesignation.KHF26;
                    case "KHF26 1/2N":
                        return Data.BtsDesignation.KHF2612N;
                    case "KHF26 PER":
                        return Data.BtsDesignation.KHF26PER;
                    case "KHF28":
                        return Data.BtsDesignation.KHF28;
                    case "KHF28 1/2N":
                        return Data.BtsDesignation.KHF2812N;
                    case "KHF28 PER":
                        return Data.BtsDesignation.KHF28PER;
                    case "KHF36":
                        return Data.BtsDesignation.KHF36;
                    case "KHF36 1/2N":
                        return Data.BtsDesignation.KHF3612N;
                    case "KHF36 PER":
                        return Data.BtsDesignation.KHF36PER;
                    case "KHF38":
                        return Data.BtsDesignation.KHF38;
                    case "KHF38 1/2N":
                        return Data.BtsDesignation.KHF3812N;
                    case "KHF38 PER":
                        return Data.BtsDesignation.KHF38PER;
                    case "KHF46":
                        return Data.BtsDesignation.KHF46;
                    case "KHF46 1/2N":
                        return Data.BtsDesignation.KHF4612N;
                    case "KHF46 PER":
                        return Data.BtsDesignation.KHF46PER;
                    case "KHF48":
                        return Data.BtsDesignation.KHF48;
                    case "KHF48 1/2N":
                        return Data.BtsDesignation.KHF4812N;
                    case "KHF48 PER":
                        return Data.BtsDesignation.KHF48PER;
                    case "KNA04":
                        return Data.BtsDesignation.KNA04;
                    case "KNA06":
                        return Data.BtsDesignation.KNA06;
                    case "KNA10":
                        return Data.BtsDesignation.KNA10;
                    // Sizes with different digit counts are distinct texts. "KNA100" does not
                    // match "KNA10", because the switch compares whole strings and does not match
                    // prefixes.
                    case "KNA100":
                        return Data.BtsDesignation.KNA100;
                    case "KNA160":
                        return Data.BtsDesignation.KNA160;
                    case "KNA40":
                        return Data.BtsDesignation.KNA40;
                    case "KNA63":
                        return Data.BtsDesignation.KNA63;
                    case "KNT04":
                        return Data.BtsDesignation.KNT04;
                    case "KNT06":
                        return Data.BtsDesignation.KNT06;
                    case "KNT10":
                        return Data.BtsDesignation.KNT10;
                    case "KNT100":
                        return Data.BtsDesignation.KNT100;
                    case "KNT40":
                        return Data.BtsDesignation.KNT40;
                    case "KNT63":
                        return Data.BtsDesignation.KNT63;
                    case "KSA10":
                        return Data.BtsDesignation.KSA10;
                    case "KSA100":
                        return Data.BtsDesignation.KSA100;
                    case "KSA1000":
                        return Data.BtsDesignation.KSA1000;
                    case "KSA16":
                        return Data.BtsDesignation.KSA16;
                    case "KSA160":
                        return Data.BtsDesignation.KSA160;
                    case "KSA25":
                        return Data.BtsDesignation.KSA25;
                    case "KSA250":
                        return Data.BtsDesignation.KSA250;
                    case "KSA40":
                        return Data.BtsDesignation.KSA40;
                    case "KSA400":
                        return Data.BtsDesignation.KSA400;
                    case "KSA50":
                        return Data.BtsDesignation.KSA50;
                    case "KSA500":
                        return Data.BtsDesignation.KSA500;
                    case "KSA63":
                        return Data.BtsDesignation.KSA63;
                    case "KSA630":
                        return Data.BtsDesignation.KSA630;
                    case "KSA80":
                        return Data.BtsDesignation.KSA80;
                    case "KSA800":
                        return Data.BtsDesignation.KSA800;
                    // The leading zero is part of the text. "KTA800" would not match this case and
                    // would become Item.
                    case "KTA0800":
                        return Data.BtsDesignation.KTA0800;
                    case "KTA0800 PER":
                        return Data.BtsDesignation.KTA0800PER;
                    // The spaced " + " is required. For example, "KTA0800 PER + ICC" becomes
                    // KTA0800PERICC, but "KTA0800 PER+ICC" becomes Item.
                    case "KTA0800 PER + ICC":
                        return Data.BtsDesignation.KTA0800PERICC;
                    case "KTA10":
                        return Data.BtsDesignation.KTA10;
                    case "KTA1000":
                        return Data.BtsDesignation.KTA1000;
                    case "KTA1000 PER":
                        return Data.BtsDesignation.KTA1000PER;
                    case "KTA1000 PER + ICC":
                        return Data.BtsDesignation.KTA1000PERICC;
                    case "KTA12":
                        return Data.BtsDesignation.KTA12;
                    case "KTA1250":
                        return Data.BtsDesignation.KTA1250;
                    case "KTA1250 PER":
                        return Data.BtsDesignation.KTA1250PER;
                    case "KTA1250 PER + ICC":
                        return Data.BtsDesignation.KTA1250PERICC;
                    case "KTA16":
                        return Data.BtsDesignation.KTA16;
                    case "KTA1600":
                        return Data.BtsDesignation.KTA1600;
                    case "KTA1600 PER":
                        return Data.BtsDesignation.KTA1600PER;
                    case "KTA1600 PER + ICC":
                        return Data.BtsDesignation.KTA1600PERICC;
                    case "KTA2000":
                        return Data.BtsDesignation.KTA2000;
                    case "KTA2000 PER":
                        return Data.BtsDesignation.KTA2000PER;
                    case "KTA2000 PER + ICC":
                        return Data.BtsDesignation.KTA2000PERICC;
                    case "KTA25":
                        return Data.BtsDesignation.KTA25;
                    case "KTA2500":
                        return Data.BtsDesignation.KTA2500;
                    case "KTA2500 PER":
                        return Data.BtsDesignation.KTA2500PER;
                    case "KTA2500 PER + ICC":
                        return Data.BtsDesignation.KTA2500PERICC;
                    case "KTA30":
                        return Data.BtsDesignation.KTA30;
                    case "KTA3200":
                        return Data.BtsDesignation.KTA3200;
                    case "KTA3200 PER":
                        return Data.BtsDesignation.KTA3200PER;
                    case "KTA3200 PER + ICC":
                        return Data.BtsDesignation.KTA3200PERICC;
                    case "KTA40":
                        return Data.BtsDesignation.KTA40;
                    case "KTA4000":
                        return Data.BtsDesignation.KTA4000;
                    case "KTA4000 PER":
                        return Data.BtsDesignation.KTA4000PER;
                    case "KTA4000 PER + ICC":
                        return Data.BtsDesignation.KTA4000PERICC;
                    case "KTC10":
                        return Data.BtsDesignation.KTC10;
                    case "KTC1000":
                        return Data.BtsDesignation.KTC1000;
                    case "KTC1000 PER":
                        return Data.BtsDesignation.KTC1000PER;
                    case "KTC1000 PER + ICC":
                        return Data.BtsDesignation.KTC1000PERICC;
                    case "KTC13":
                        return Data.BtsDesignation.KTC13;
                    case "KTC1350":
                        return Data.BtsDesignation.KTC1350;
                    case "KTC1350 PER":
                        return Data.BtsDesignation.KTC1350PER;
                    case "KTC1350 PER + ICC":
                        return Data.BtsDesignation.KTC1350PERICC;
                    case "KTC16":
                        return Data.BtsDesignation.KTC16;
                    case "KTC1600":
                        return Data.BtsDesignation.KTC1600;
                    case "KTC1600 PER":
                        return Data.BtsDesignation.KTC1600PER;
                    case "KTC1600 PER + ICC":
                        return Data.BtsDesignation.KTC1600PERICC;
                    case "KTC20":
                        return Data.BtsDesignation.KTC20;
                    case "KTC2000":
                        return Data.BtsDesignation.KTC2000;
                    case "KTC2000 PER":
                        return Data.BtsDesignation.KTC2000PER;
                    case "KTC2000 PER + ICC":
                        return Data.BtsDesignation.KTC2000PERICC;
                    case "KTC25":
                        return Data.BtsDesignation.KTC25;
                    case "KTC2500":
                        return Data.BtsDesignation.KTC2500;
                    case "KTC2500 PER":
                        return Data.BtsDesignation.KTC2500PER;
                    case "KTC2500 PER + ICC":
                        return Data.BtsDesignation.KTC2500PERICC;
                    case "KTC30":
                        return Data.BtsDesignation.KTC30;
                    case "KTC3200":
                        return Data.BtsDesignation.KTC3200;
                    case "KTC3200 PER":
                        return Data.BtsDesignation.KTC3200PER;
                    case "KTC3200 PER + ICC":
                        return Data.BtsDesignation.KTC3200PERICC;
                    case "KTC40":
                        return Data.BtsDesignation.KTC40;
                    case "KTC4000":
                        return Data.BtsDesignation.KTC4000;
                    case "KTC4000 PER":
                        return Data.BtsDesignation.KTC4000PER;
                    case "KTC4000 PER + ICC":
                        return Data.BtsDesignation.KTC4000PERICC;
                    case "KTC50":
                        return Data.BtsDesignation.KTC50;
                    case "KTC5000":
                        return Data.BtsDesignation.KTC5000;
                    case "KTC5000 PER":
                        return Data.BtsDesignation.KTC5000PER;
                    case "KTC5000 PER + ICC":
                        return Data.BtsDesignation.KTC5000PERICC;
                    case "KVA20":
                        return Data.BtsDesignation.KVA20;
                    case "KVA20 PER":
                        return Data.BtsDesignation.KVA20PER;
                    case "KVA31":
                        return Data.BtsDesignation.KVA31;
                    case "KVA31 PER":
                        return Data.BtsDesignation.KVA31PER;
                    case "KVA40":
                        return Data.BtsDesignation.KVA40;
                    case "KVA40 PER":
                        return Data.BtsDesignation.KVA40PER;
                    case "KVA50":
                        return Data.BtsDesignation.KVA50;
                    case "KVA50 PER":
                        return Data.BtsDesignation.KVA50PER;
                    case "KVA63":
                        return Data.BtsDesignation.KVA63;
                    case "KVA63 PER":
                        return Data.BtsDesignation.KVA63PER;
                    case "KVA80":
                        return Data.BtsDesignation.KVA80;
                    case "KVA80 PER":
                        return Data.BtsDesignation.KVA80PER;
                    case "KVC20":
                        return Data.BtsDesignation.KVC20;
                    case "KVC20 PER":
                        return Data.BtsDesignation.KVC20PER;
                    case "KVC31":
                        return Data.BtsDesignation.KVC31;
                    case "KVC31 PER":
                        return Data.BtsDesignation.KVC31PER;
                    case "KVC40":
                        return Data.BtsDesignation.KVC40;
                    case "KVC40 PER":
                        return Data.BtsDesignation.KVC40PER;
                    case "KVC63":
                        return Data.BtsDesignation.KVC63;
                    case "KVC63 PER":
                        return Data.BtsDesignation.KVC63PER;
                    case "KVC80":
                        return Data.BtsDesignation.KVC80;
                    case "KVC80 PER":
                        return Data.BtsDesignation.KVC80PER;
                    // Any text without a matching case leaves the switch and reaches the default
                    // return below.
                    default:
                        break;
                }
            }
            // Item is the fallback for both null and unrecognised designations. Callers cannot
            // tell those two cases apart from the returned value.
            return Data.BtsDesignation.Item;
        }

        /// <summary>
        /// Maps a three-letter range code to its export enumeration value, with the same exact,
        /// case-sensitive matching as the designation conversion. This is independent of
        /// ConvertBtsDesignation. A designation such as "KTA1000" and the range "KTA" are converted
        /// separately, and neither call checks that the two agree.
        /// </summary>
        internal static Data.BtsRange ConvertBtsRange(string range)
        {
            // A null range skips the switch and returns Item.
            if (null != range)
            {
                // Only the bare code matches. A full designation such as "KTA1000" or a lower-case
                // "kta" passed here returns Item.
                switch (range)
                {
                    case "KBA":
                        return Data.BtsRange.KBA;
                    case "KBB":
                        return Data.BtsRange.KBB;
                    case "KDP":
                        return Data.BtsRange.KDP;
                    case "KGF":
                        return Data.BtsRange.KGF;
                    case "KHF":
                        return Data.BtsRange.KHF;
                    case "KNA":
                        return Data.BtsRange.KNA;
                    case "KNT":
                        return Data.BtsRange.KNT;
                    case "KSA":
                        return Data.BtsRange.KSA;
                    case "KTA":
                        return Data.BtsRange.KTA;
                    case "KTC":
                        return Data.BtsRange.KTC;
                    case "KVA":
                        return Data.BtsRange.KVA;
                    case "KVC":
                        return Data.BtsRange.KVC;
                    default:
                        break;
                }
            }
            // Item is the fallback for null and unknown range codes. A new range needs both an
            // enumeration member and a case above, or it is exported as Item.
            return Data.BtsRange.Item;
        }
    }
}
