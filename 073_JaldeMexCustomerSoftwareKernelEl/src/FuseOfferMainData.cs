using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// One fuse offer: the fuse with its rating range, voltage range and breaking capacity.
    /// Catalogue values have internal setters, so only this assembly fills them.
    /// </summary>
    public class FuseOfferMainData
    {
        public int FuseId { get; internal set; }

        public FuseTypeOf FuseType { get; internal set; }

        public FuseTechnologyTypeOf FuseTechnology { get; internal set; }

        public string FuseSize { get; internal set; }

        public double Rating { get; internal set; }

        public double RatingMin { get; internal set; }

        public double RatingMax { get; internal set; }

        public double VoltageMin { get; internal set; }

        public double VoltageMax { get; internal set; }

        public double BreakingCapacity { get; internal set; }

        public IProtectApplicationDictionary ApplicationTypeDictionary { get; internal set; }

        public int MarketingOrder { get; internal set; }
    }
}
