/*
 * Describes how a protection couple relates to the LV and MV levels: a flag, a scale factor, and
 * two scale values for the upstream MV curve along X and Y. Three static factories build it, each
 * returning a new instance.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
    public class LVToMVCoupleInformation
    {
        public bool IsLVToMVCouple { get; set; }
        public double LVToMVScaleFactor { get; set; }
        public double UpstreamGeometryMVCurveXScaled { get; set; }
        public double UpstreamGeometryMVCurveYScaled { get; set; }

        /// <summary>
        /// All factors are 1 and the flag is false, built anew on each read, so a caller's changes
        /// never reach other callers.
        /// </summary>
        public static LVToMVCoupleInformation NotLVToMV
        {
            get
            {
                return new LVToMVCoupleInformation { IsLVToMVCouple = false, LVToMVScaleFactor = 1, UpstreamGeometryMVCurveXScaled = 1, UpstreamGeometryMVCurveYScaled = 1 };
            }
        }

        public static LVToMVCoupleInformation LVToMVForFuse(double lvToMVScaleFactor)
        {
            return new LVToMVCoupleInformation { IsLVToMVCouple = true, LVToMVScaleFactor = lvToMVScaleFactor, UpstreamGeometryMVCurveXScaled = 20 / 27.0, UpstreamGeometryMVCurveYScaled = 0.5 };
        }

        /// <summary>
        /// Uses the same X scale as the fuse factory; only the Y scale differs.
        /// </summary>
        public static LVToMVCoupleInformation LVToMVForRelay(double lvToMVScaleFactor)
        {
            return new LVToMVCoupleInformation { IsLVToMVCouple = true, LVToMVScaleFactor = lvToMVScaleFactor, UpstreamGeometryMVCurveXScaled = 20 / 27.0, UpstreamGeometryMVCurveYScaled = 10 / 3.0 };
        }
    }
}
