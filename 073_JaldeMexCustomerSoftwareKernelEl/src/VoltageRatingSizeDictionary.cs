using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// The fuses a carrier accepts, keyed by FuseCarrierOfferMainData.BuildFuseRatingKey
    /// (type, technology, size, voltage range).
    /// </summary>
    public class VoltageRatingSizeDictionary : Dictionary<string, FuseCarrierSizeVoltageRating>
    {
        internal const char KeySeparator = '|';

        /// <summary>
        /// Entries of the given type and technology, of one of the sizes, whose voltage range holds
        /// the voltage and whose maximum rating reaches the current.
        /// </summary>
        public List<FuseCarrierSizeVoltageRating> FilterWith(FuseTypeOf fuseType, FuseTechnologyTypeOf fuseTechnology, List<string> fuseSizes, double voltage, double current)
        {
            return this.Filter(fuseType.ToString(), fuseTechnology, fuseSizes, voltage, current);
        }

        /// <summary>
        /// Same as the other overload, for fuses of any type.
        /// </summary>
        public List<FuseCarrierSizeVoltageRating> FilterWith(FuseTechnologyTypeOf fuseTechnology, List<string> fuseSizes, double voltage, double current)
        {
            return this.Filter(null, fuseTechnology, fuseSizes, voltage, current);
        }

        /// <summary>
        /// Highest maximum rating accepted for the fuse type, technology and size at the voltage,
        /// -1 when the carrier does not accept that fuse there.
        /// </summary>
        public double FindRatingMax(FuseTypeOf fuseType, FuseTechnologyTypeOf fuseTechnology, string fuseSize, double voltage)
        {
            return this.Filter(fuseType.ToString(), fuseTechnology, new List<string> { fuseSize }, voltage, double.MinValue)
                       .Select(rating => rating.RatingMax).DefaultIfEmpty(-1d).Max();
        }

        private List<FuseCarrierSizeVoltageRating> Filter(string fuseType, FuseTechnologyTypeOf fuseTechnology, List<string> fuseSizes, double voltage, double current)
        {
            return this.Where(entry =>
                       {
                           string[] keyParts = entry.Key.Split(KeySeparator);
                           return (fuseType == null || keyParts[0] == fuseType)
                               && keyParts[1] == fuseTechnology.ToString()
                               && fuseSizes.Contains(entry.Value.FuseSize)
                               && entry.Value.VoltageMin <= voltage && entry.Value.VoltageMax >= voltage
                               && entry.Value.RatingMax >= current;
                       })
                       .Select(entry => entry.Value)
                       .ToList();
        }
    }
}
