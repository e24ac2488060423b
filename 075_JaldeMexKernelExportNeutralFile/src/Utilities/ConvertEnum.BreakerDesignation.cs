namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    using System;
    using JaldeMex.Kernel.ExportNeutralFile.Data;

    internal partial class ConvertEnum
    {
        /// <summary>
        /// Maps a catalogue designation string to its CircuitBreakerDesignation value for the
        /// neutral export file. The match is exact and ordinal: case, spaces and dots all count. No
        /// trimming or normalising is done, so "ic60n", " iC60N" or "iC60N " all miss and reach the
        /// throw at the end. Callers must pass the designation exactly as the catalogue spells it.
        /// </summary>
        internal static CircuitBreakerDesignation ConvertCircuitBreakerDesignation(string p)
        {
            // The order of the case labels has no effect on matching, since each label is a
            // distinct constant. The C# compiler rejects two identical labels, so adding a
            // designation that is already present fails the build rather than shadowing the
            // existing entry. Labels that differ only in case, such as a lowercase and an
            // uppercase suffix letter, are separate entries and may both appear.
            switch (p)
            {
                // Likewise "C1001H" and "C101H" are unrelated entries. Only an exact full-string
                // match selects a value.
                case "C1001H":
                    return CircuitBreakerDesignation.C1001H;
                case "C1001L":
                    return CircuitBreakerDesignation.C1001L;
                case "C1001N":
                    return CircuitBreakerDesignation.C1001N;
                case "C101H":
                    return CircuitBreakerDesignation.C101H;
                case "C101L":
                    return CircuitBreakerDesignation.C101L;
                case "C101N":
                    return CircuitBreakerDesignation.C101N;
                case "C120H":
                    return CircuitBreakerDesignation.C120H;
                case "C120N":
                    return CircuitBreakerDesignation.C120N;
                case "C1251H":
                    return CircuitBreakerDesignation.C1251H;
                case "C1251N":
                    return CircuitBreakerDesignation.C1251N;
                case "C161H":
                    return CircuitBreakerDesignation.C161H;
                case "C161L":
                    return CircuitBreakerDesignation.C161L;
                case "C161N":
                    return CircuitBreakerDesignation.C161N;
                case "C250H":
                    return CircuitBreakerDesignation.C250H;
                case "C250L":
                    return CircuitBreakerDesignation.C250L;
                case "C250N":
                    return CircuitBreakerDesignation.C250N;
                case "C400H":
                    return CircuitBreakerDesignation.C400H;
                case "C400L":
                    return CircuitBreakerDesignation.C400L;
                case "C400N":
                    return CircuitBreakerDesignation.C400N;
                case "C401H":
                    return CircuitBreakerDesignation.C401H;
                case "C401L":
                    return CircuitBreakerDesignation.C401L;
                case "C401N":
                    return CircuitBreakerDesignation.C401N;
                // Case distinguishes entries in the same family. "C40a" has a lowercase suffix
                // while "C40N" has an uppercase one, and input must match the letter case exactly.
                case "C40a":
                    return CircuitBreakerDesignation.C40a;
                // Enum member names cannot contain spaces, so the space is dropped: "C40a Vigi"
                // maps to C40aVigi. The same rule applies to every "Vigi" variant below. The
                // string keeps the space because that is how the designation arrives.
                case "C40a Vigi":
                    return CircuitBreakerDesignation.C40aVigi;
                case "C40N":
                    return CircuitBreakerDesignation.C40N;
                case "C40N Vigi":
                    return CircuitBreakerDesignation.C40NVigi;
                case "C60a":
                    return CircuitBreakerDesignation.C60a;
                case "C60H":
                    return CircuitBreakerDesignation.C60H;
                case "C60L":
                    return CircuitBreakerDesignation.C60L;
                // The multi-letter suffix "LMA" is matched whole. "C60LMA" and "C60L" are separate
                // entries, and a prefix match never happens.
                case "C60LMA":
                    return CircuitBreakerDesignation.C60LMA;
                case "C60N":
                    return CircuitBreakerDesignation.C60N;
                case "C630H":
                    return CircuitBreakerDesignation.C630H;
                case "C630L":
                    return CircuitBreakerDesignation.C630L;
                case "C630N":
                    return CircuitBreakerDesignation.C630N;
                case "C801H":
                    return CircuitBreakerDesignation.C801H;
                case "C801L":
                    return CircuitBreakerDesignation.C801L;
                case "C801N":
                    return CircuitBreakerDesignation.C801N;
                // The CM entries map one to one with unchanged spelling: "CM1250H" maps to
                // CM1250H.
                case "CM1250H":
                    return CircuitBreakerDesignation.CM1250H;
                case "CM1250N":
                    return CircuitBreakerDesignation.CM1250N;
                case "CM1600H":
                    return CircuitBreakerDesignation.CM1600H;
                case "CM1600N":
                    return CircuitBreakerDesignation.CM1600N;
                case "CM2000H":
                    return CircuitBreakerDesignation.CM2000H;
                case "CM2000N":
                    return CircuitBreakerDesignation.CM2000N;
                case "CM2500H":
                    return CircuitBreakerDesignation.CM2500H;
                case "CM2500N":
                    return CircuitBreakerDesignation.CM2500N;
                case "CM3200H":
                    return CircuitBreakerDesignation.CM3200H;
                case "CM3200N":
                    return CircuitBreakerDesignation.CM3200N;
                case "DPN":
                    return CircuitBreakerDesignation.DPN;
                case "DPN Vigi":
                    return CircuitBreakerDesignation.DPNVigi;
                // The trailing lowercase "c" is part of the designation: "DPN Vigi c" maps to
                // DPNVigic. It is a separate entry from "DPN Vigi".
                case "DPN Vigi c":
                    return CircuitBreakerDesignation.DPNVigic;
                // Dots are also invalid in identifiers and are dropped: "DPN.N" maps to DPNN.
                // Because of this, "DPN.N" and a plain "DPNN", if one were ever added, would need
                // the same enum member. Check that the enum can tell them apart before adding such
                // a case.
                case "DPN.N":
                    return CircuitBreakerDesignation.DPNN;
                case "DPN.N Vigi":
                    return CircuitBreakerDesignation.DPNNVigi;
                case "DPNa":
                    return CircuitBreakerDesignation.DPNa;
                case "DPNa Vigi":
                    return CircuitBreakerDesignation.DPNaVigi;
                case "DT40":
                    return CircuitBreakerDesignation.DT40;
                case "DT40 Vigi":
                    return CircuitBreakerDesignation.DT40Vigi;
                case "DT40N":
                    return CircuitBreakerDesignation.DT40N;
                case "DT60H":
                    return CircuitBreakerDesignation.DT60H;
                case "DT60N":
                    return CircuitBreakerDesignation.DT60N;
                case "EZC100B":
                    return CircuitBreakerDesignation.EZC100B;
                case "EZC100F":
                    return CircuitBreakerDesignation.EZC100F;
                case "EZC100H":
                    return CircuitBreakerDesignation.EZC100H;
                case "EZC100N":
                    return CircuitBreakerDesignation.EZC100N;
                case "EZC250F":
                    return CircuitBreakerDesignation.EZC250F;
                case "EZC250H":
                    return CircuitBreakerDesignation.EZC250H;
                case "EZC250N":
                    return CircuitBreakerDesignation.EZC250N;
                case "EZC400H":
                    return CircuitBreakerDesignation.EZC400H;
                case "EZC400N":
                    return CircuitBreakerDesignation.EZC400N;
                // "EZCV" is a different prefix from "EZC", so "EZCV250H" is not a variant of
                // "EZC250H".
                case "EZCV250H":
                    return CircuitBreakerDesignation.EZCV250H;
                case "EZCV250N":
                    return CircuitBreakerDesignation.EZCV250N;
                case "GK3EF":
                    return CircuitBreakerDesignation.GK3EF;
                case "GV2L":
                    return CircuitBreakerDesignation.GV2L;
                case "GV2LE":
                    return CircuitBreakerDesignation.GV2LE;
                case "GV2ME":
                    return CircuitBreakerDesignation.GV2ME;
                case "GV2P":
                    return CircuitBreakerDesignation.GV2P;
                case "GV2RT":
                    return CircuitBreakerDesignation.GV2RT;
                case "GV3L":
                    return CircuitBreakerDesignation.GV3L;
                case "GV3ME":
                    return CircuitBreakerDesignation.GV3ME;
                case "GV3P":
                    return CircuitBreakerDesignation.GV3P;
                case "GV7RE":
                    return CircuitBreakerDesignation.GV7RE;
                case "GV7RS":
                    return CircuitBreakerDesignation.GV7RS;
                // The lowercase leading "i" is significant. "iC60H" and "C60H" are different
                // entries, and "IC60H" matches neither.
                case "iC60H":
                    return CircuitBreakerDesignation.iC60H;
                case "iC60L":
                    return CircuitBreakerDesignation.iC60L;
                case "iC60LMA":
                    return CircuitBreakerDesignation.iC60LMA;
                case "iC60N":
                    return CircuitBreakerDesignation.iC60N;
                case "iDPN":
                    return CircuitBreakerDesignation.iDPN;
                case "iDPN Vigi":
                    return CircuitBreakerDesignation.iDPNVigi;
                // Same dot-dropping rule as "DPN.N": "iDPN.N" maps to iDPNN.
                case "iDPN.N":
                    return CircuitBreakerDesignation.iDPNN;
                case "iK60N":
                    return CircuitBreakerDesignation.iK60N;
                // "Integral 63" maps to Integral63. Only the space is removed.
                case "Integral 63":
                    return CircuitBreakerDesignation.Integral63;
                case "LUB12":
                    return CircuitBreakerDesignation.LUB12;
                case "LUB32":
                    return CircuitBreakerDesignation.LUB32;
                // The M series also uses two-digit ratings with a leading zero: "M08H1" maps to
                // M08H1.
                case "M08H1":
                    return CircuitBreakerDesignation.M08H1;
                case "M08H2":
                    return CircuitBreakerDesignation.M08H2;
                case "M08L1":
                    return CircuitBreakerDesignation.M08L1;
                case "M08N1":
                    return CircuitBreakerDesignation.M08N1;
                case "M10H1":
                    return CircuitBreakerDesignation.M10H1;
                case "M10H2":
                    return CircuitBreakerDesignation.M10H2;
                case "M10L1":
                    return CircuitBreakerDesignation.M10L1;
                case "M10N1":
                    return CircuitBreakerDesignation.M10N1;
                case "M12H1":
                    return CircuitBreakerDesignation.M12H1;
                case "M12H2":
                    return CircuitBreakerDesignation.M12H2;
                case "M12L1":
                    return CircuitBreakerDesignation.M12L1;
                case "M12N1":
                    return CircuitBreakerDesignation.M12N1;
                case "M16H1":
                    return CircuitBreakerDesignation.M16H1;
                case "M16H2":
                    return CircuitBreakerDesignation.M16H2;
                case "M16L1":
                    return CircuitBreakerDesignation.M16L1;
                case "M16N1":
                    return CircuitBreakerDesignation.M16N1;
                case "M20H1":
                    return CircuitBreakerDesignation.M20H1;
                case "M20H2":
                    return CircuitBreakerDesignation.M20H2;
                case "M20L1":
                    return CircuitBreakerDesignation.M20L1;
                case "M20N1":
                    return CircuitBreakerDesignation.M20N1;
                case "M25H1":
                    return CircuitBreakerDesignation.M25H1;
                case "M25H2":
                    return CircuitBreakerDesignation.M25H2;
                case "M25L1":
                    return CircuitBreakerDesignation.M25L1;
                case "M25N1":
                    return CircuitBreakerDesignation.M25N1;
                case "M32H1":
                    return CircuitBreakerDesignation.M32H1;
                case "M32H2":
                    return CircuitBreakerDesignation.M32H2;
                case "M40H1":
                    return CircuitBreakerDesignation.M40H1;
                case "M40H2":
                    return CircuitBreakerDesignation.M40H2;
                case "M50H1":
                    return CircuitBreakerDesignation.M50H1;
                case "M50H2":
                    return CircuitBreakerDesignation.M50H2;
                case "M63H1":
                    return CircuitBreakerDesignation.M63H1;
                case "M63H2":
                    return CircuitBreakerDesignation.M63H2;
                case "NB250N":
                    return CircuitBreakerDesignation.NB250N;
                case "NB400N":
                    return CircuitBreakerDesignation.NB400N;
                case "NB600N":
                    return CircuitBreakerDesignation.NB600N;
                // The lowercase "a" suffix is exact here as well: "NG125a" differs from "NG125H"
                // and from "NG125L".
                case "NG125a":
                    return CircuitBreakerDesignation.NG125a;
                case "NG125H":
                    return CircuitBreakerDesignation.NG125H;
                case "NG125L":
                    return CircuitBreakerDesignation.NG125L;
                case "NG125LMA":
                    return CircuitBreakerDesignation.NG125LMA;
                case "NG125N":
                    return CircuitBreakerDesignation.NG125N;
                case "NG160E":
                    return CircuitBreakerDesignation.NG160E;
                case "NG160H":
                    return CircuitBreakerDesignation.NG160H;
                case "NG160N":
                    return CircuitBreakerDesignation.NG160N;
                case "NR100F":
                    return CircuitBreakerDesignation.NR100F;
                case "NR160F":
                    return CircuitBreakerDesignation.NR160F;
                case "NR250F":
                    return CircuitBreakerDesignation.NR250F;
                // Ratings of different lengths are independent strings. "NS1000H" and "NS100H" do
                // not overlap because the match is on the full string, never on a prefix.
                case "NS1000H":
                    return CircuitBreakerDesignation.NS1000H;
                case "NS1000L":
                    return CircuitBreakerDesignation.NS1000L;
                case "NS1000N":
                    return CircuitBreakerDesignation.NS1000N;
                case "NS100H":
                    return CircuitBreakerDesignation.NS100H;
                case "NS100L":
                    return CircuitBreakerDesignation.NS100L;
                case "NS100N":
                    return CircuitBreakerDesignation.NS100N;
                // The two-letter suffix "SX" is matched whole. "NS100SX" is a separate entry from
                // "NS100H" and the other single-letter variants.
                case "NS100SX":
                    return CircuitBreakerDesignation.NS100SX;
                case "NS1250H":
                    return CircuitBreakerDesignation.NS1250H;
                case "NS1250N":
                    return CircuitBreakerDesignation.NS1250N;
                case "NS125E":
                    return CircuitBreakerDesignation.NS125E;
                // The lowercase "b" is part of the designation. "NS1600bH" and "NS1600H" are
                // separate entries, and "NS1600BH" matches neither.
                case "NS1600bH":
                    return CircuitBreakerDesignation.NS1600bH;
                case "NS1600bN":
                    return CircuitBreakerDesignation.NS1600bN;
                case "NS1600H":
                    return CircuitBreakerDesignation.NS1600H;
                case "NS1600N":
                    return CircuitBreakerDesignation.NS1600N;
                case "NS160H":
                    return CircuitBreakerDesignation.NS160H;
                case "NS160L":
                    return CircuitBreakerDesignation.NS160L;
                case "NS160N":
                    return CircuitBreakerDesignation.NS160N;
                case "NS160SX":
                    return CircuitBreakerDesignation.NS160SX;
                case "NS2000H":
                    return CircuitBreakerDesignation.NS2000H;
                case "NS2000N":
                    return CircuitBreakerDesignation.NS2000N;
                case "NS2500H":
                    return CircuitBreakerDesignation.NS2500H;
                case "NS2500N":
                    return CircuitBreakerDesignation.NS2500N;
                case "NS250H":
                    return CircuitBreakerDesignation.NS250H;
                case "NS250L":
                    return CircuitBreakerDesignation.NS250L;
                case "NS250N":
                    return CircuitBreakerDesignation.NS250N;
                case "NS250SX":
                    return CircuitBreakerDesignation.NS250SX;
                case "NS3200H":
                    return CircuitBreakerDesignation.NS3200H;
                case "NS3200N":
                    return CircuitBreakerDesignation.NS3200N;
                case "NS400H":
                    return CircuitBreakerDesignation.NS400H;
                case "NS400L":
                    return CircuitBreakerDesignation.NS400L;
                case "NS400N":
                    return CircuitBreakerDesignation.NS400N;
                // The same lowercase "b" rule applies: "NS630bH" is separate from "NS630H".
                case "NS630bH":
                    return CircuitBreakerDesignation.NS630bH;
                case "NS630bL":
                    return CircuitBreakerDesignation.NS630bL;
                case "NS630bN":
                    return CircuitBreakerDesignation.NS630bN;
                case "NS630H":
                    return CircuitBreakerDesignation.NS630H;
                case "NS630L":
                    return CircuitBreakerDesignation.NS630L;
                case "NS630N":
                    return CircuitBreakerDesignation.NS630N;
                case "NS800H":
                    return CircuitBreakerDesignation.NS800H;
                case "NS800L":
                    return CircuitBreakerDesignation.NS800L;
                case "NS800N":
                    return CircuitBreakerDesignation.NS800N;
                case "NS80H":
                    return CircuitBreakerDesignation.NS80H;
                case "NSA160N":
                    return CircuitBreakerDesignation.NSA160N;
                case "NSX100B":
                    return CircuitBreakerDesignation.NSX100B;
                case "NSX100F":
                    return CircuitBreakerDesignation.NSX100F;
                case "NSX100H":
                    return CircuitBreakerDesignation.NSX100H;
                case "NSX100L":
                    return CircuitBreakerDesignation.NSX100L;
                case "NSX100N":
                    return CircuitBreakerDesignation.NSX100N;
                case "NSX100S":
                    return CircuitBreakerDesignation.NSX100S;
                case "NSX160B":
                    return CircuitBreakerDesignation.NSX160B;
                case "NSX160F":
                    return CircuitBreakerDesignation.NSX160F;
                case "NSX160H":
                    return CircuitBreakerDesignation.NSX160H;
                case "NSX160L":
                    return CircuitBreakerDesignation.NSX160L;
                case "NSX160N":
                    return CircuitBreakerDesignation.NSX160N;
                case "NSX160S":
                    return CircuitBreakerDesignation.NSX160S;
                case "NSX250B":
                    return CircuitBreakerDesignation.NSX250B;
                case "NSX250F":
                    return CircuitBreakerDesignation.NSX250F;
                case "NSX250H":
                    return CircuitBreakerDesignation.NSX250H;
                case "NSX250L":
                    return CircuitBreakerDesignation.NSX250L;
                case "NSX250N":
                    return CircuitBreakerDesignation.NSX250N;
                case "NSX250S":
                    return CircuitBreakerDesignation.NSX250S;
                case "NSX400F":
                    return CircuitBreakerDesignation.NSX400F;
                case "NSX400H":
                    return CircuitBreakerDesignation.NSX400H;
                case "NSX400L":
                    return CircuitBreakerDesignation.NSX400L;
                case "NSX400N":
                    return CircuitBreakerDesignation.NSX400N;
                case "NSX400S":
                    return CircuitBreakerDesignation.NSX400S;
                case "NSX630F":
                    return CircuitBreakerDesignation.NSX630F;
                case "NSX630H":
                    return CircuitBreakerDesignation.NSX630H;
                case "NSX630L":
                    return CircuitBreakerDesignation.NSX630L;
                case "NSX630N":
                    return CircuitBreakerDesignation.NSX630N;
                case "NSX630S":
                    return CircuitBreakerDesignation.NSX630S;
                // NT entries keep the two-digit rating with its leading zero: "NT06H1" maps to
                // NT06H1. The string "NT6H1" would miss.
                case "NT06H1":
                    return CircuitBreakerDesignation.NT06H1;
                case "NT06H2":
                    return CircuitBreakerDesignation.NT06H2;
                case "NT06L1":
                    return CircuitBreakerDesignation.NT06L1;
                case "NT08H1":
                    return CircuitBreakerDesignation.NT08H1;
                case "NT08H2":
                    return CircuitBreakerDesignation.NT08H2;
                case "NT08L1":
                    return CircuitBreakerDesignation.NT08L1;
                case "NT10H1":
                    return CircuitBreakerDesignation.NT10H1;
                case "NT10H2":
                    return CircuitBreakerDesignation.NT10H2;
                case "NT10L1":
                    return CircuitBreakerDesignation.NT10L1;
                case "NT12H1":
                    return CircuitBreakerDesignation.NT12H1;
                case "NT12H2":
                    return CircuitBreakerDesignation.NT12H2;
                case "NT16H1":
                    return CircuitBreakerDesignation.NT16H1;
                case "NT16H2":
                    return CircuitBreakerDesignation.NT16H2;
                // NW entries keep the two-digit rating with its leading zero as well: "NW08H1",
                // not "NW8H1".
                case "NW08H1":
                    return CircuitBreakerDesignation.NW08H1;
                case "NW08H2":
                    return CircuitBreakerDesignation.NW08H2;
                // The trailing lowercase "a" makes a separate entry: "NW08H2a" is not "NW08H2".
                case "NW08H2a":
                    return CircuitBreakerDesignation.NW08H2a;
                case "NW08L1":
                    return CircuitBreakerDesignation.NW08L1;
                case "NW08N1":
                    return CircuitBreakerDesignation.NW08N1;
                case "NW10H1":
                    return CircuitBreakerDesignation.NW10H1;
                case "NW10H2":
                    return CircuitBreakerDesignation.NW10H2;
                case "NW10H2a":
                    return CircuitBreakerDesignation.NW10H2a;
                case "NW10L1":
                    return CircuitBreakerDesignation.NW10L1;
                case "NW10N1":
                    return CircuitBreakerDesignation.NW10N1;
                case "NW12H1":
                    return CircuitBreakerDesignation.NW12H1;
                case "NW12H2":
                    return CircuitBreakerDesignation.NW12H2;
                case "NW12H2a":
                    return CircuitBreakerDesignation.NW12H2a;
                case "NW12L1":
                    return CircuitBreakerDesignation.NW12L1;
                case "NW12N1":
                    return CircuitBreakerDesignation.NW12N1;
                case "NW16H1":
                    return CircuitBreakerDesignation.NW16H1;
                case "NW16H2":
                    return CircuitBreakerDesignation.NW16H2;
                case "NW16H2a":
                    return CircuitBreakerDesignation.NW16H2a;
                case "NW16L1":
                    return CircuitBreakerDesignation.NW16L1;
                case "NW16N1":
                    return CircuitBreakerDesignation.NW16N1;
                case "NW20H1":
                    return CircuitBreakerDesignation.NW20H1;
                case "NW20H2":
                    return CircuitBreakerDesignation.NW20H2;
                case "NW20H2a":
                    return CircuitBreakerDesignation.NW20H2a;
                case "NW20H3":
                    return CircuitBreakerDesignation.NW20H3;
                case "NW20L1":
                    return CircuitBreakerDesignation.NW20L1;
                case "NW20N1":
                    return CircuitBreakerDesignation.NW20N1;
                case "NW25H1":
                    return CircuitBreakerDesignation.NW25H1;
                case "NW25H2":
                    return CircuitBreakerDesignation.NW25H2;
                case "NW25H2a":
                    return CircuitBreakerDesignation.NW25H2a;
                case "NW25H3":
                    return CircuitBreakerDesignation.NW25H3;
                case "NW32H1":
                    return CircuitBreakerDesignation.NW32H1;
                case "NW32H2":
                    return CircuitBreakerDesignation.NW32H2;
                case "NW32H2a":
                    return CircuitBreakerDesignation.NW32H2a;
                case "NW32H3":
                    return CircuitBreakerDesignation.NW32H3;
                // The same lowercase "b" rule applies: "NW40bH1" is separate from "NW40H1".
                case "NW40bH1":
                    return CircuitBreakerDesignation.NW40bH1;
                case "NW40bH2":
                    return CircuitBreakerDesignation.NW40bH2;
                case "NW40H1":
                    return CircuitBreakerDesignation.NW40H1;
                case "NW40H2":
                    return CircuitBreakerDesignation.NW40H2;
                case "NW40H2a":
                    return CircuitBreakerDesignation.NW40H2a;
                case "NW40H3":
                    return CircuitBreakerDesignation.NW40H3;
                case "NW50H1":
                    return CircuitBreakerDesignation.NW50H1;
                case "NW50H2":
                    return CircuitBreakerDesignation.NW50H2;
                case "NW63H1":
                    return CircuitBreakerDesignation.NW63H1;
                case "NW63H2":
                    return CircuitBreakerDesignation.NW63H2;
                case "P25M":
                    return CircuitBreakerDesignation.P25M;
                // The space is dropped and the lowercase "i" of the following model is kept:
                // "Reflex iC60H" maps to ReflexiC60H.
                case "Reflex iC60H":
                    return CircuitBreakerDesignation.ReflexiC60H;
                case "Reflex iC60N":
                    return CircuitBreakerDesignation.ReflexiC60N;
                case "Reflex XC40":
                    return CircuitBreakerDesignation.ReflexXC40;
                // For the MTZ families the space between the series and the rating is removed. For
                // example, "MTZ1 06H1" maps to MTZ106H1, where MTZ1 is joined to 06H1. The leading
                // zero in the rating is kept, so the string must read "06", not "6".
                case "MTZ1 06H1":
                    return CircuitBreakerDesignation.MTZ106H1;
                case "MTZ1 06H2":
                    return CircuitBreakerDesignation.MTZ106H2;
                case "MTZ1 06H3":
                    return CircuitBreakerDesignation.MTZ106H3;
                case "MTZ1 06L1":
                    return CircuitBreakerDesignation.MTZ106L1;
                case "MTZ1 08H1":
                    return CircuitBreakerDesignation.MTZ108H1;
                case "MTZ1 08H2":
                    return CircuitBreakerDesignation.MTZ108H2;
                case "MTZ1 08H3":
                    return CircuitBreakerDesignation.MTZ108H3;
                case "MTZ1 08L1":
                    return CircuitBreakerDesignation.MTZ108L1;
                case "MTZ1 10H1":
                    return CircuitBreakerDesignation.MTZ110H1;
                case "MTZ1 10H2":
                    return CircuitBreakerDesignation.MTZ110H2;
                case "MTZ1 10H3":
                    return CircuitBreakerDesignation.MTZ110H3;
                case "MTZ1 10L1":
                    return CircuitBreakerDesignation.MTZ110L1;
                case "MTZ1 12H1":
                    return CircuitBreakerDesignation.MTZ112H1;
                case "MTZ1 12H2":
                    return CircuitBreakerDesignation.MTZ112H2;
                case "MTZ1 12H3":
                    return CircuitBreakerDesignation.MTZ112H3;
                case "MTZ1 16H1":
                    return CircuitBreakerDesignation.MTZ116H1;
                case "MTZ1 16H2":
                    return CircuitBreakerDesignation.MTZ116H2;
                case "MTZ1 16H3":
                    return CircuitBreakerDesignation.MTZ116H3;
                // In the MTZ2 group the suffix letters do not follow alphabetical order. Lookup
                // does not depend on order, so new MTZ2 entries can go anywhere in the switch.
                case "MTZ2 08N1":
                    return CircuitBreakerDesignation.MTZ208N1;
                case "MTZ2 08H1":
                    return CircuitBreakerDesignation.MTZ208H1;
                case "MTZ2 08H2":
                    return CircuitBreakerDesignation.MTZ208H2;
                case "MTZ2 08L1":
                    return CircuitBreakerDesignation.MTZ208L1;
                case "MTZ2 10N1":
                    return CircuitBreakerDesignation.MTZ210N1;
                case "MTZ2 10H1":
                    return CircuitBreakerDesignation.MTZ210H1;
                case "MTZ2 10H2":
                    return CircuitBreakerDesignation.MTZ210H2;
                case "MTZ2 10L1":
                    return CircuitBreakerDesignation.MTZ210L1;
                case "MTZ2 12N1":
                    return CircuitBreakerDesignation.MTZ212N1;
                case "MTZ2 12H1":
                    return CircuitBreakerDesignation.MTZ212H1;
                case "MTZ2 12H2":
                    return CircuitBreakerDesignation.MTZ212H2;
                case "MTZ2 12L1":
                    return CircuitBreakerDesignation.MTZ212L1;
                case "MTZ2 16N1":
                    return CircuitBreakerDesignation.MTZ216N1;
                case "MTZ2 16H1":
                    return CircuitBreakerDesignation.MTZ216H1;
                case "MTZ2 16H2":
                    return CircuitBreakerDesignation.MTZ216H2;
                case "MTZ2 16L1":
                    return CircuitBreakerDesignation.MTZ216L1;
                case "MTZ2 20N1":
                    return CircuitBreakerDesignation.MTZ220N1;
                case "MTZ2 20H1":
                    return CircuitBreakerDesignation.MTZ220H1;
                case "MTZ2 20H2":
                    return CircuitBreakerDesignation.MTZ220H2;
                case "MTZ2 20L1":
                    return CircuitBreakerDesignation.MTZ220L1;
                case "MTZ2 25H1":
                    return CircuitBreakerDesignation.MTZ225H1;
                case "MTZ2 25H2":
                    return CircuitBreakerDesignation.MTZ225H2;
                case "MTZ2 25L1":
                    return CircuitBreakerDesignation.MTZ225L1;
                // These H3 entries sit apart from the rest of their sizes. They map the same way:
                // "MTZ2 20H3" maps to MTZ220H3.
                case "MTZ2 20H3":
                    return CircuitBreakerDesignation.MTZ220H3;
                case "MTZ2 25H3":
                    return CircuitBreakerDesignation.MTZ225H3;
                case "MTZ2 32H3":
                    return CircuitBreakerDesignation.MTZ232H3;
                case "MTZ2 40H3":
                    return CircuitBreakerDesignation.MTZ240H3;
                case "MTZ2 32H1":
                    return CircuitBreakerDesignation.MTZ232H1;
                case "MTZ2 32H2":
                    return CircuitBreakerDesignation.MTZ232H2;
                case "MTZ2 32L1":
                    return CircuitBreakerDesignation.MTZ232L1;
                case "MTZ2 40H1":
                    return CircuitBreakerDesignation.MTZ240H1;
                case "MTZ2 40H2":
                    return CircuitBreakerDesignation.MTZ240H2;
                case "MTZ2 40L1":
                    return CircuitBreakerDesignation.MTZ240L1;
                // MTZ3 entries follow the same pattern: "MTZ3 40H1" maps to MTZ340H1.
                case "MTZ3 40H1":
                    return CircuitBreakerDesignation.MTZ340H1;
                case "MTZ3 40H2":
                    return CircuitBreakerDesignation.MTZ340H2;
                case "MTZ3 50H1":
                    return CircuitBreakerDesignation.MTZ350H1;
                case "MTZ3 50H2":
                    return CircuitBreakerDesignation.MTZ350H2;
                case "MTZ3 63H1":
                    return CircuitBreakerDesignation.MTZ363H1;
                case "MTZ3 63H2":
                    return CircuitBreakerDesignation.MTZ363H2;

                // The "m" in "NSXm" is lowercase and is part of the designation. "NSXm63E" will
                // not match "NSXM63E". Within this group the order of the suffix letters does not
                // matter.
                case "NSXm63E":
                    return CircuitBreakerDesignation.NSXm63E;
                case "NSXm63B":
                    return CircuitBreakerDesignation.NSXm63B;
                case "NSXm63F":
                    return CircuitBreakerDesignation.NSXm63F;
                case "NSXm63N":
                    return CircuitBreakerDesignation.NSXm63N;
                case "NSXm63H":
                    return CircuitBreakerDesignation.NSXm63H;
                case "NSXm160B":
                    return CircuitBreakerDesignation.NSXm160B;
                case "NSXm160E":
                    return CircuitBreakerDesignation.NSXm160E;
                case "NSXm160F":
                    return CircuitBreakerDesignation.NSXm160F;
                case "NSXm160H":
                    return CircuitBreakerDesignation.NSXm160H;
                case "NSXm160N":
                    return CircuitBreakerDesignation.NSXm160N;

                // The bare "iC40" has no suffix letter and is an entry of its own. It is not a
                // fallback for "iC40F", "iC40N" or "iC40H", and a suffixed string never resolves
                // to it.
                case "iC40":
                    return CircuitBreakerDesignation.iC40;
                case "iC40F":
                    return CircuitBreakerDesignation.iC40F;
                case "iC40N":
                    return CircuitBreakerDesignation.iC40N;
                case "iC40H":
                    return CircuitBreakerDesignation.iC40H;
                // "iCV40" is listed separately from "iC40". The extra "V" makes it a different
                // designation, and it has its own suffixed forms below.
                case "iCV40":
                    return CircuitBreakerDesignation.iCV40;
                case "iCV40N":
                    return CircuitBreakerDesignation.iCV40N;
                case "iCV40H":
                    return CircuitBreakerDesignation.iCV40H;

            }
            // Every string not listed above ends here, including null and the empty string. A null
            // string in a C# switch matches no case label and raises no NullReferenceException, so
            // it falls through to this throw. The message is the same for every miss and does not
            // include the value, so the caller must log p itself if it needs to know which
            // designation failed. Because this throw stops the export, any designation added to
            // the catalogue needs a matching case here before projects that use it can be
            // exported.
            throw new ApplicationException("CB Designation not found");

        }

    }

}
