using System;
using JaldeMex.Kernel.ExportNeutralFile.Data;
namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    partial class ConvertEnum
    {
        /// <summary>
        /// Maps a residual current device label to its fixed designation. Matching is exact and
        /// case-sensitive after trimming, so "vigi c60" and "Vigi  C60" (two spaces) both fail. A
        /// null label throws NullReferenceException from Trim before any lookup.
        /// </summary>
        internal static ResidualCurrentDeviceDesignation ConvertRCDDesignation(string rcdDesignation)
        {
            switch (rcdDesignation.Trim())
            {
                case "C40a Vigi":
                    return ResidualCurrentDeviceDesignation.C40aVigi;

                case "C40N Vigi":
                    return ResidualCurrentDeviceDesignation.C40NVigi;

                case "DPN Vigi":
                    return ResidualCurrentDeviceDesignation.DPNVigi;

                case "DPN Vigi c":
                    return ResidualCurrentDeviceDesignation.DPNVigic;

                case "DPN.N Vigi":
                    return ResidualCurrentDeviceDesignation.DPNNVigi;

                case "DPNa Vigi":
                    return ResidualCurrentDeviceDesignation.DPNaVigi;

                case "DT40 Vigi":
                    return ResidualCurrentDeviceDesignation.DT40Vigi;

                case "IC40":
                    return ResidualCurrentDeviceDesignation.IC40;

                case "ID":
                    return ResidualCurrentDeviceDesignation.ID;

                case "IDc":
                    return ResidualCurrentDeviceDesignation.IDc;

                case "iDPN Vigi":
                    return ResidualCurrentDeviceDesignation.iDPNVigi;

                case "iID":
                    return ResidualCurrentDeviceDesignation.iID;

                case "iID K":
                    return ResidualCurrentDeviceDesignation.iIDK;

                case "ITG40":
                    return ResidualCurrentDeviceDesignation.ITG40;

                case "Micrologic 7.0":
                    return ResidualCurrentDeviceDesignation.Micrologic70;

                case "RED":
                    return ResidualCurrentDeviceDesignation.RED;

                case "REDs":
                    return ResidualCurrentDeviceDesignation.REDs;

                case "REDtest":
                    return ResidualCurrentDeviceDesignation.REDtest;

                case "RH10M":
                    return ResidualCurrentDeviceDesignation.RH10M;

                case "RH10P":
                    return ResidualCurrentDeviceDesignation.RH10P;

                case "RH197P":
                    return ResidualCurrentDeviceDesignation.RH197P;

                case "RH21M":
                    return ResidualCurrentDeviceDesignation.RH21M;

                case "RH21P":
                    return ResidualCurrentDeviceDesignation.RH21P;

                case "RH99M":
                    return ResidualCurrentDeviceDesignation.RH99M;

                case "RH99P":
                    return ResidualCurrentDeviceDesignation.RH99P;

                case "Vigi C120":
                    return ResidualCurrentDeviceDesignation.VigiC120;

                case "Vigi C120 si":
                    return ResidualCurrentDeviceDesignation.VigiC120si;

                case "Vigi C120 siE":
                    return ResidualCurrentDeviceDesignation.VigiC120siE;

                case "Vigi C40":
                    return ResidualCurrentDeviceDesignation.VigiC40;

                case "Vigi C40 si":
                    return ResidualCurrentDeviceDesignation.VigiC40si;

                case "Vigi C60":
                    return ResidualCurrentDeviceDesignation.VigiC60;

                case "Vigi C60 si":
                    return ResidualCurrentDeviceDesignation.VigiC60si;

                case "Vigi C60 siE":
                    return ResidualCurrentDeviceDesignation.VigiC60siE;

                case "Vigi DPN c":
                    return ResidualCurrentDeviceDesignation.VigiDPNc;

                case "Vigi DPN c si":
                    return ResidualCurrentDeviceDesignation.VigiDPNcsi;

                case "Vigi DT40":
                    return ResidualCurrentDeviceDesignation.VigiDT40;

                case "Vigi DT40 si":
                    return ResidualCurrentDeviceDesignation.VigiDT40si;

                case "Vigi DT40 siE":
                    return ResidualCurrentDeviceDesignation.VigiDT40siE;

                case "Vigi iC60":
                    return ResidualCurrentDeviceDesignation.VigiiC60;

                case "Vigi iC60 si":
                    return ResidualCurrentDeviceDesignation.VigiiC60si;

                case "Vigi iDPN":
                    return ResidualCurrentDeviceDesignation.VigiiDPN;

                case "Vigi iDPN si":
                    return ResidualCurrentDeviceDesignation.VigiiDPNsi;

                case "Vigi MB":
                    return ResidualCurrentDeviceDesignation.VigiMB;

                case "Vigi ME":
                    return ResidualCurrentDeviceDesignation.VigiME;

                case "Vigi MH":
                    return ResidualCurrentDeviceDesignation.VigiMH;

                case "Vigi NG125":
                    return ResidualCurrentDeviceDesignation.VigiNG125;

                case "Vigi NG125 si":
                    return ResidualCurrentDeviceDesignation.VigiNG125si;

                case "Vigi NG160":
                    return ResidualCurrentDeviceDesignation.VigiNG160;

                case "Vigi Reflex iC60":
                    return ResidualCurrentDeviceDesignation.VigiReflexiC60;

                case "Vigi Reflex iC60 si":
                    return ResidualCurrentDeviceDesignation.VigiReflexiC60si;

                case "Vigi TG40":
                    return ResidualCurrentDeviceDesignation.VigiTG40;

                case "Vigi TG40 si":
                    return ResidualCurrentDeviceDesignation.VigiTG40si;

                case "Vigi TG40 siE":
                    return ResidualCurrentDeviceDesignation.VigiTG40siE;

                case "Vigi TG60":
                    return ResidualCurrentDeviceDesignation.VigiTG60;

                case "Vigi TG60 si":
                    return ResidualCurrentDeviceDesignation.VigiTG60si;

                case "Vigi TG60 siE":
                    return ResidualCurrentDeviceDesignation.VigiTG60siE;

                case "Vigi XC40":
                    return ResidualCurrentDeviceDesignation.VigiXC40;

                // These four cases sit after the Vigi labels, out of the order used above; a case
                // label may appear anywhere, because each must be unique and the compiler rejects
                // a duplicate.
                case "RH68M":
                    return ResidualCurrentDeviceDesignation.RH68M;

                case "RH86M":
                    return ResidualCurrentDeviceDesignation.RH86M;

                case "RH86P":
                    return ResidualCurrentDeviceDesignation.RH86P;

                case "RH197M":
                    return ResidualCurrentDeviceDesignation.RH197M;
                // Any label not listed, including an empty or all-space string, aborts the
                // conversion with an exception rather than falling back to a default. A new device
                // label therefore needs its own case here before it can be exported.
                default:
                    throw new ApplicationException("RCD Designation not found");
            }
        }

        /// <summary>
        /// Maps a capacitor range label to its category; the exported name differs from the label,
        /// so "Comfort" becomes H. The label is not trimmed, so " Classic" is rejected.
        /// </summary>
        internal static CapacitorType FindCapcitorType(string type)
        {
            switch (type)
            {
                case "Classic":
                    return CapacitorType.STD;
                case "Comfort":
                    return CapacitorType.H;
                case "Harmony":
                    return CapacitorType.SAH;
                // An unlisted range throws with no message, so the caller cannot tell from the
                // exception which label failed. A null label reaches this default too, since a
                // switch on a null string matches no case.
                default:
                    throw new ApplicationException();
            }
        }

        /// <summary>
        /// Maps a fuse type label, with exact, untrimmed, case-sensitive matching. Unlike the
        /// device and class lookups, this one never throws: null, empty or unlisted labels all
        /// export as Unknown.
        /// </summary>
        internal static FuseType1 FindFuseType(string fuseType)
        {
            switch (fuseType)
            {
                case "aM":
                    return FuseType1.aM;
                case "gG":
                    return FuseType1.gG;
                case "gM":
                    return FuseType1.gM;
                default:
                    return FuseType1.Unknown;
            }
        }

        /// <summary>
        /// Maps an earth-leakage class label, or the kernel's class (RcdClass, "RCD_A" ...). "A" and "A_si" are distinct cases, so a label must
        /// match in full; "A_si " with a trailing space is rejected, because there is no trimming.
        /// </summary>
        internal static EarthLeakageClass FindEarthleakageclass(string earthLeakageClass)
        {
            switch (earthLeakageClass)
            {
                case "RCD_A":
                case "RCD_RCBO_A":
                case "A":
                    return EarthLeakageClass.A;
                case "RCD_AC":
                case "RCD_RCBO_AC":
                case "AC":
                    return EarthLeakageClass.AC;
                case "RCD_B":
                case "B":
                    return EarthLeakageClass.B;
                case "A_si":
                    return EarthLeakageClass.A_si;
                case "A_siE":
                    return EarthLeakageClass.A_siE;
                case "AG":
                    return EarthLeakageClass.AG;
                // An unlisted, empty or null class label throws with no message and stops the
                // conversion, as for capacitor ranges.
                default:
                    throw new ApplicationException();
            }
        }

        /// <summary>
        /// Maps a fuse technology label; null, empty or any other label exports as Unknown and
        /// never throws, matching the fuse type lookup.
        /// </summary>
        internal static FuseTechnology1 FindFuseTechnology(string fuseTechnology)
        {
            switch (fuseTechnology)
            {
                case "BS":
                    return FuseTechnology1.BS;
                case "DIN":
                    return FuseTechnology1.DIN;
                default:
                    return FuseTechnology1.Unknown;
            }
        }
    }
}
