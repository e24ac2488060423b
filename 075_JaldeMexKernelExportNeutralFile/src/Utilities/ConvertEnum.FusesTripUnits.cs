using SE = JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using ET = JaldeMex.Kernel.ExportNeutralFile.Data;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
  internal partial class ConvertEnum
  {

    #region FuseSize

    /// <summary>
    /// Matching is exact and ordinal, so case, spaces and separators must match the catalogue text.
    /// For example, "nh00" or "NH 00" does not match "NH00" and falls to the A1 default below. This
    /// method never throws.
    /// </summary>
    internal static ET.FuseSize ConvertFuseSize(string p)
    {
      switch (p)
      {
        // Sizes given as dimensions map to members with an "Item" prefix, because a C# identifier
        // cannot start with a digit. Letter-coded sizes keep their text as the member name.
        case "10x38":
          return ET.FuseSize.Item0x38;
        case "14x51":
          return ET.FuseSize.Item14x51;
        case "22x58":
          return ET.FuseSize.Item22x58;
        // The decimal points are dropped in the exchange member name, so "8.5x31.5" becomes
        // Item85x315. The input string must still contain both dots to match.
        case "8.5x31.5":
          return ET.FuseSize.Item85x315;
        case "A1":
          return ET.FuseSize.A1;
        case "A2":
          return ET.FuseSize.A2;
        case "A3":
          return ET.FuseSize.A3;
        case "A4":
          return ET.FuseSize.A4;
        case "B1":
          return ET.FuseSize.B1;
        case "B2":
          return ET.FuseSize.B2;
        case "B3":
          return ET.FuseSize.B3;
        case "B4":
          return ET.FuseSize.B4;
        case "C1":
          return ET.FuseSize.C1;
        case "C2":
          return ET.FuseSize.C2;
        case "C3":
          return ET.FuseSize.C3;
        case "D1":
          return ET.FuseSize.D1;
        // The roman-numeral sizes "DI" to "DIV" are separate keys from the "D1" key above. A
        // catalogue value written with a digit instead of a letter hits a different case or the
        // default.
        case "DI":
          return ET.FuseSize.DI;
        case "DII":
          return ET.FuseSize.DII;
        case "DIII":
          return ET.FuseSize.DIII;
        case "DIV":
          return ET.FuseSize.DIV;
        case "F1":
          return ET.FuseSize.F1;
        // "NH0", "NH00" and "NH000" are distinct whole-string keys. Adding or removing a zero
        // selects a different size, not a near match.
        case "NH0":
          return ET.FuseSize.NH0;
        case "NH00":
          return ET.FuseSize.NH00;
        case "NH000":
          return ET.FuseSize.NH000;
        case "NH1":
          return ET.FuseSize.NH1;
        case "NH2":
          return ET.FuseSize.NH2;
        case "NH3":
          return ET.FuseSize.NH3;
        case "NH4":
          return ET.FuseSize.NH4;
        default:
          // Every unmatched size lands here, including null, since a C# switch on a null string
          // falls through to default without throwing. So downstream code cannot tell a real "A1"
          // from an unknown or missing size. Returning a different default changes the exported
          // file for every unrecognised catalogue entry.
          return ET.FuseSize.A1;
      }
    }


    #endregion

    #region FuseTechnology

    /// <summary>
    /// Only four catalogue technologies have an explicit code. Any other member, or an integer cast
    /// to the enum that has no named member, is exported as BS. This is the same code that
    /// cylindrical produces.
    /// </summary>
    internal static ET.FuseTechnology ConvertFuseTechnology(SE.FuseTechnologyTypeOf fuseTechnologyTypeOf)
    {
      switch (fuseTechnologyTypeOf)
      {
        // Each catalogue technology maps to exactly one exchange code. Several catalogue values
        // may share a code, as BS and the default both do.
        case SE.FuseTechnologyTypeOf.BS:
          return ET.FuseTechnology.BS;
        case SE.FuseTechnologyTypeOf.DIN:
          return ET.FuseTechnology.DIN;
        case SE.FuseTechnologyTypeOf.DIN_DIAZED:
          return ET.FuseTechnology.DIN_DIAZED;
        case SE.FuseTechnologyTypeOf.NFC:
          return ET.FuseTechnology.NFC;
        default:
          // An unmapped technology (HRC, Any) is written BS, so it cannot be told apart from a
          // BS one in the exported file.
          return ET.FuseTechnology.BS;
      }


    }


    #endregion

    #region FuseType

    /// <summary>
    /// Only aM, gG and gM are mapped. Anything else, including undefined values cast to the enum,
    /// is exported as aM and never raises an error.
    /// </summary>
    internal static ET.FuseType ConvertFuseType(SE.FuseTypeOf fuseTypeOf)
    {
      switch (fuseTypeOf)
      {
        case SE.FuseTypeOf.aM:
          return ET.FuseType.aM;
        case SE.FuseTypeOf.gG:
          return ET.FuseType.gG;
        case SE.FuseTypeOf.gM:
          return ET.FuseType.gM;
        default:
          // This fallback makes an unmapped fuse type indistinguishable from a real aM fuse in the
          // output.
          return ET.FuseType.aM;
      }
    }

    #endregion

    #region TripDesignation

    /// <summary>
    /// Matching is exact and ordinal, the same as for fuse sizes. Spaces and hyphens are part of
    /// the key, so "Micrologic 2.0 A" matches but "Micrologic 2.0A" does not. Unlike the fuse
    /// converters, this one has no fallback value.
    /// </summary>
    internal static ET.TripUnitDesignation ConvertTripUnitDesignation(string p)
    {
      switch (p)
      {
        case "B":
          return ET.TripUnitDesignation.B;
        case "C":
          return ET.TripUnitDesignation.C;
        case "D":
          return ET.TripUnitDesignation.D;
        case "EF40":
          return ET.TripUnitDesignation.EF40;
        case "EF65":
          return ET.TripUnitDesignation.EF65;
        case "EF80":
          return ET.TripUnitDesignation.EF80;
        case "G":
          return ET.TripUnitDesignation.G;
        case "I":
          return ET.TripUnitDesignation.I;
        case "K":
          return ET.TripUnitDesignation.K;
        case "L03":
          return ET.TripUnitDesignation.L03;
        case "L04":
          return ET.TripUnitDesignation.L04;
        case "L05":
          return ET.TripUnitDesignation.L05;
        case "L06":
          return ET.TripUnitDesignation.L06;
        case "L07":
          return ET.TripUnitDesignation.L07;
        case "L08":
          return ET.TripUnitDesignation.L08;
        case "L10":
          return ET.TripUnitDesignation.L10;
        case "L14":
          return ET.TripUnitDesignation.L14;
        case "L16":
          return ET.TripUnitDesignation.L16;
        case "L20":
          return ET.TripUnitDesignation.L20;
        case "L22":
          return ET.TripUnitDesignation.L22;
        case "L25":
          return ET.TripUnitDesignation.L25;
        case "L32":
          return ET.TripUnitDesignation.L32;
        case "L40":
          return ET.TripUnitDesignation.L40;
        case "L50":
          return ET.TripUnitDesignation.L50;
        case "L65":
          return ET.TripUnitDesignation.L65;
        case "LE03":
          return ET.TripUnitDesignation.LE03;
        case "LE04":
          return ET.TripUnitDesignation.LE04;
        case "LE05":
          return ET.TripUnitDesignation.LE05;
        case "LE06":
          return ET.TripUnitDesignation.LE06;
        case "LE07":
          return ET.TripUnitDesignation.LE07;
        case "LE08":
          return ET.TripUnitDesignation.LE08;
        case "LE10":
          return ET.TripUnitDesignation.LE10;
        case "LE14":
          return ET.TripUnitDesignation.LE14;
        case "LE16":
          return ET.TripUnitDesignation.LE16;
        case "LE20":
          return ET.TripUnitDesignation.LE20;
        case "LE22":
          return ET.TripUnitDesignation.LE22;
        case "LE32":
          return ET.TripUnitDesignation.LE32;
        case "LUCA":
          return ET.TripUnitDesignation.LUCA;
        case "LUCB":
          return ET.TripUnitDesignation.LUCB;
        case "LUCD":
          return ET.TripUnitDesignation.LUCD;
        case "LUCM":
          return ET.TripUnitDesignation.LUCM;
        case "M":
          return ET.TripUnitDesignation.M;
        case "MA":
          return ET.TripUnitDesignation.MA;
        case "ME01":
          return ET.TripUnitDesignation.ME01;
        case "ME02":
          return ET.TripUnitDesignation.ME02;
        case "ME03":
          return ET.TripUnitDesignation.ME03;
        case "ME04":
          return ET.TripUnitDesignation.ME04;
        case "ME05":
          return ET.TripUnitDesignation.ME05;
        case "ME06":
          return ET.TripUnitDesignation.ME06;
        case "ME07":
          return ET.TripUnitDesignation.ME07;
        case "ME08":
          return ET.TripUnitDesignation.ME08;
        case "ME10":
          return ET.TripUnitDesignation.ME10;
        case "ME14":
          return ET.TripUnitDesignation.ME14;
        case "ME16":
          return ET.TripUnitDesignation.ME16;
        case "ME20":
          return ET.TripUnitDesignation.ME20;
        case "ME21":
          return ET.TripUnitDesignation.ME21;
        case "ME22":
          return ET.TripUnitDesignation.ME22;
        case "ME25":
          return ET.TripUnitDesignation.ME25;
        case "ME32":
          return ET.TripUnitDesignation.ME32;
        case "ME40":
          return ET.TripUnitDesignation.ME40;
        case "ME63":
          return ET.TripUnitDesignation.ME63;
        case "ME80":
          return ET.TripUnitDesignation.ME80;
        case "Micrologic 1.3 M":
          return ET.TripUnitDesignation.Micrologic13M;
        case "Micrologic 2.0":
          return ET.TripUnitDesignation.Micrologic20;
        case "Micrologic 2.0 A":
          return ET.TripUnitDesignation.Micrologic20A;
        case "Micrologic 2.0 E":
          return ET.TripUnitDesignation.Micrologic20E;
        case "Micrologic 2.2":
          return ET.TripUnitDesignation.Micrologic22;
        case "Micrologic 2.2 AB":
          return ET.TripUnitDesignation.Micrologic22AB;
        case "Micrologic 2.2 G":
          return ET.TripUnitDesignation.Micrologic22G;
        case "Micrologic 2.2 M":
          return ET.TripUnitDesignation.Micrologic22M;
        case "Micrologic 2.3":
          return ET.TripUnitDesignation.Micrologic23;
        case "Micrologic 2.3 AB":
          return ET.TripUnitDesignation.Micrologic23AB;
        case "Micrologic 2.3 M":
          return ET.TripUnitDesignation.Micrologic23M;
        case "Micrologic 5.0":
          return ET.TripUnitDesignation.Micrologic50;
        case "Micrologic 5.0 A":
          return ET.TripUnitDesignation.Micrologic50A;
        case "Micrologic 5.0 E":
          return ET.TripUnitDesignation.Micrologic50E;
        case "Micrologic 5.0 H":
          return ET.TripUnitDesignation.Micrologic50H;
        case "Micrologic 5.0 P":
          return ET.TripUnitDesignation.Micrologic50P;
        case "Micrologic 5.2 A":
          return ET.TripUnitDesignation.Micrologic52A;
        case "Micrologic 5.2 E":
          return ET.TripUnitDesignation.Micrologic52E;
        case "Micrologic 5.3 A":
          return ET.TripUnitDesignation.Micrologic53A;
        case "Micrologic 5.3 E":
          return ET.TripUnitDesignation.Micrologic53E;
        case "Micrologic 6.0 A":
          return ET.TripUnitDesignation.Micrologic60A;
        case "Micrologic 6.0 E":
          return ET.TripUnitDesignation.Micrologic60E;
        case "Micrologic 6.0 H":
          return ET.TripUnitDesignation.Micrologic60H;
        case "Micrologic 6.0 P":
          return ET.TripUnitDesignation.Micrologic60P;
        case "Micrologic 6.2 A":
          return ET.TripUnitDesignation.Micrologic62A;
        case "Micrologic 6.2 E":
          return ET.TripUnitDesignation.Micrologic62E;
        // The "E-M" suffix loses its hyphen in the member name, the same as the other punctuation
        // removed below. Both the dot and the hyphen must appear in the input.
        case "Micrologic 6.2 E-M":
          return ET.TripUnitDesignation.Micrologic62EM;
        case "Micrologic 6.3 A":
          return ET.TripUnitDesignation.Micrologic63A;
        case "Micrologic 6.3 E":
          return ET.TripUnitDesignation.Micrologic63E;
        case "Micrologic 6.3 E-M":
          return ET.TripUnitDesignation.Micrologic63EM;
        case "Micrologic 7.0 A":
          return ET.TripUnitDesignation.Micrologic70A;
        case "Micrologic 7.0 H":
          return ET.TripUnitDesignation.Micrologic70H;
        case "Micrologic 7.0 P":
          return ET.TripUnitDesignation.Micrologic70P;
        case "P01":
          return ET.TripUnitDesignation.P01;
        case "P02":
          return ET.TripUnitDesignation.P02;
        case "P03":
          return ET.TripUnitDesignation.P03;
        case "P04":
          return ET.TripUnitDesignation.P04;
        case "P05":
          return ET.TripUnitDesignation.P05;
        case "P06":
          return ET.TripUnitDesignation.P06;
        case "P07":
          return ET.TripUnitDesignation.P07;
        case "P08":
          return ET.TripUnitDesignation.P08;
        case "P10":
          return ET.TripUnitDesignation.P10;
        case "P14":
          return ET.TripUnitDesignation.P14;
        case "P16":
          return ET.TripUnitDesignation.P16;
        case "P20":
          return ET.TripUnitDesignation.P20;
        case "P21":
          return ET.TripUnitDesignation.P21;
        case "P22":
          return ET.TripUnitDesignation.P22;
        case "P32":
          return ET.TripUnitDesignation.P32;
        case "P40":
          return ET.TripUnitDesignation.P40;
        case "P50":
          return ET.TripUnitDesignation.P50;
        case "P65":
          return ET.TripUnitDesignation.P65;
        // The number in these designations is part of the string key and is not parsed. "RE20" and
        // "RE220" are unrelated cases, and a leading zero as in "RE020" would throw.
        case "RE100":
          return ET.TripUnitDesignation.RE100;
        case "RE150":
          return ET.TripUnitDesignation.RE150;
        case "RE20":
          return ET.TripUnitDesignation.RE20;
        case "RE220":
          return ET.TripUnitDesignation.RE220;
        case "RE25":
          return ET.TripUnitDesignation.RE25;
        case "RE40":
          return ET.TripUnitDesignation.RE40;
        case "RE50":
          return ET.TripUnitDesignation.RE50;
        case "RE80":
          return ET.TripUnitDesignation.RE80;
        case "RS100":
          return ET.TripUnitDesignation.RS100;
        case "RS150":
          return ET.TripUnitDesignation.RS150;
        case "RS20":
          return ET.TripUnitDesignation.RS20;
        case "RS220":
          return ET.TripUnitDesignation.RS220;
        case "RS25":
          return ET.TripUnitDesignation.RS25;
        case "RS40":
          return ET.TripUnitDesignation.RS40;
        case "RS50":
          return ET.TripUnitDesignation.RS50;
        case "RS80":
          return ET.TripUnitDesignation.RS80;
        // The two-digit forms such as "RT03" need the leading zero. "RT3" is not listed and
        // throws.
        case "RT03":
          return ET.TripUnitDesignation.RT03;
        case "RT04":
          return ET.TripUnitDesignation.RT04;
        case "RT05":
          return ET.TripUnitDesignation.RT05;
        case "RT06":
          return ET.TripUnitDesignation.RT06;
        case "RT07":
          return ET.TripUnitDesignation.RT07;
        case "RT08":
          return ET.TripUnitDesignation.RT08;
        case "RT10":
          return ET.TripUnitDesignation.RT10;
        case "RT14":
          return ET.TripUnitDesignation.RT14;
        case "RT16":
          return ET.TripUnitDesignation.RT16;
        case "RT20":
          return ET.TripUnitDesignation.RT20;
        case "RT21":
          return ET.TripUnitDesignation.RT21;
        case "SA":
          return ET.TripUnitDesignation.SA;
        case "SB":
          return ET.TripUnitDesignation.SB;
        case "ST204S":
          return ET.TripUnitDesignation.ST204S;
        case "ST204SB":
          return ET.TripUnitDesignation.ST204SB;
        // The catalogue text keeps the hyphen, but the exchange member name drops it. "ST-CM1"
        // maps to STCM1, and "STCM1" without the hyphen is not accepted as input.
        case "ST-CM1":
          return ET.TripUnitDesignation.STCM1;
        case "ST-CM2":
          return ET.TripUnitDesignation.STCM2;
        case "ST-CM3":
          return ET.TripUnitDesignation.STCM3;
        // The space is significant here. "STR Fixed" maps to STRFixed, and "STRFixed" typed
        // without the space throws.
        case "STR Fixed":
          return ET.TripUnitDesignation.STRFixed;
        case "STR13MAE":
          return ET.TripUnitDesignation.STR13MAE;
        case "STR18M":
          return ET.TripUnitDesignation.STR18M;
        case "STR22GE":
          return ET.TripUnitDesignation.STR22GE;
        case "STR22ME":
          return ET.TripUnitDesignation.STR22ME;
        case "STR22SE":
          return ET.TripUnitDesignation.STR22SE;
        // The variant with the " OSN" suffix must stay a separate case from "STR22SE". Each string
        // is matched whole, so the shorter key never catches the longer one.
        case "STR22SE OSN":
          return ET.TripUnitDesignation.STR22SEOSN;
        case "STR23SE":
          return ET.TripUnitDesignation.STR23SE;
        case "STR23SE OSN":
          return ET.TripUnitDesignation.STR23SEOSN;
        case "STR23SV":
          return ET.TripUnitDesignation.STR23SV;
        case "STR25DE":
          return ET.TripUnitDesignation.STR25DE;
        case "STR28D":
          return ET.TripUnitDesignation.STR28D;
        case "STR35GE":
          return ET.TripUnitDesignation.STR35GE;
        case "STR35ME":
          return ET.TripUnitDesignation.STR35ME;
        case "STR35SE":
          return ET.TripUnitDesignation.STR35SE;
        case "STR38S":
          return ET.TripUnitDesignation.STR38S;
        case "STR43ME":
          return ET.TripUnitDesignation.STR43ME;
        case "STR45AE":
          return ET.TripUnitDesignation.STR45AE;
        case "STR45BE":
          return ET.TripUnitDesignation.STR45BE;
        case "STR53SV":
          return ET.TripUnitDesignation.STR53SV;
        case "STR53UE":
          return ET.TripUnitDesignation.STR53UE;
        case "STR55UE":
          return ET.TripUnitDesignation.STR55UE;
        case "STR58U":
          return ET.TripUnitDesignation.STR58U;
        case "STR68U":
          return ET.TripUnitDesignation.STR68U;
        case "STRAB":
          return ET.TripUnitDesignation.STRAB;
        // "TM Fixed" keeps its space, while "TM-D" and "TM-G" keep hyphens. Each must be written
        // exactly as shown to resolve to TMFixed, TMD or TMG.
        case "TM Fixed":
          return ET.TripUnitDesignation.TMFixed;
        case "TM-D":
          return ET.TripUnitDesignation.TMD;
        case "TM-G":
          return ET.TripUnitDesignation.TMG;
        case "Z":
          return ET.TripUnitDesignation.Z;
        // Case order has no effect on a switch over string constants, so new designations can be
        // added anywhere. A duplicate case label is a compile error, so each catalogue string can
        // map to only one exchange value.
        case "Micrologic 2.0 X":
          return ET.TripUnitDesignation.Micrologic20X;
        case "Micrologic 5.0 X":
          return ET.TripUnitDesignation.Micrologic50X;
        case "Micrologic 6.0 X":
          return ET.TripUnitDesignation.Micrologic60X;
        case "Micrologic 7.0 X":
          return ET.TripUnitDesignation.Micrologic70X;
        case "Micrologic 4.1":
          return ET.TripUnitDesignation.Micrologic41;
        default:
          // Any designation not listed, including null, an empty string or a known one with
          // different case or spacing, ends the export with this exception rather than guessing a
          // default. Callers must catch it or let it abort, unlike the fuse converters, which
          // never throw.
          throw new System.ApplicationException("Trip Unit Designation not found");
      }
    }
    #endregion
  }
}
