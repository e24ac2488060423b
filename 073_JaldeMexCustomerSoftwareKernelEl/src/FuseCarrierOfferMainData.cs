using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// One fuse carrier offer with the fuses it accepts per voltage range and its making capacities.
    /// Catalogue values have internal setters; the values the sizing works out (Icm for the voltage,
    /// peak current, polarity order, warning count) can be set by any caller.
    /// </summary>
    public class FuseCarrierOfferMainData
    {
        public int FuseCarrierId { get; internal set; }

        public string FuseCarrierDesignation { get; internal set; }

        public string FuseCarrierRange { get; internal set; }

        public string FuseCarrierRangeDesignation { get; internal set; }

        public FuseTechnologyTypeOf FuseTechnology { get; internal set; }

        public Polarity Polarity { get; internal set; }

        public bool IntegratedRcd { get; internal set; }

        public bool SeparatedRcd { get; internal set; }

        public int MarketingOrder { get; internal set; }

        public bool IsInter { get; internal set; }

        public bool IsSect { get; internal set; }

        public bool IsMobil { get; internal set; }

        public IProtectApplicationDictionary ApplicationTypeDictionary { get; internal set; }

        /// <summary>
        /// Accepted fuses, keyed by <see cref="BuildFuseRatingKey"/>.
        /// </summary>
        public VoltageRatingSizeDictionary FuseTypeTechnoSizeVoltageRatingDictionary { get; internal set; }

        /// <summary>
        /// Making capacities, keyed by <see cref="BuildFuseIcmKey"/>.
        /// </summary>
        public VoltageIcmDictionary FuseCarrierDesignationVoltageIcmDictionary { get; internal set; }

        public double IcmForVoltage { get; set; }

        public double Ip { get; set; }

        public int PolarityOrder { get; set; }

        public int WarningCount { get; set; }

        /// <summary>
        /// Lowest voltage of the accepted fuses, -1 when the carrier accepts none.
        /// </summary>
        public double MinVoltageMin
        {
            get { return this.FuseTypeTechnoSizeVoltageRatingDictionary.Values.Select(rating => rating.VoltageMin).DefaultIfEmpty(-1d).Min(); }
        }

        /// <summary>
        /// Highest voltage of the accepted fuses, -1 when the carrier accepts none.
        /// </summary>
        public double MaxVoltageMax
        {
            get { return this.FuseTypeTechnoSizeVoltageRatingDictionary.Values.Select(rating => rating.VoltageMax).DefaultIfEmpty(-1d).Max(); }
        }

        /// <summary>
        /// Smallest of the maximum ratings of the accepted fuses, -1 when the carrier accepts none.
        /// </summary>
        public double MinRatingMax
        {
            get { return this.FuseTypeTechnoSizeVoltageRatingDictionary.Values.Select(rating => rating.RatingMax).DefaultIfEmpty(-1d).Min(); }
        }

        /// <summary>
        /// Key of an accepted fuse: type, technology, size and voltage range.
        /// </summary>
        public static string BuildFuseRatingKey(FuseTypeOf fuseType, FuseTechnologyTypeOf fuseTechnology, string fuseSize, double voltageMin, double voltageMax)
        {
            return string.Join(VoltageRatingSizeDictionary.KeySeparator.ToString(), fuseType.ToString(), fuseTechnology.ToString(), fuseSize,
                               voltageMin.ToString(CultureInfo.InvariantCulture), voltageMax.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Key of a making capacity: carrier designation and voltage range.
        /// </summary>
        public static string BuildFuseIcmKey(string designation, double voltageMin, double voltageMax)
        {
            return designation + "|" + voltageMin.ToString(CultureInfo.InvariantCulture) + "|" + voltageMax.ToString(CultureInfo.InvariantCulture);
        }
    }
}
