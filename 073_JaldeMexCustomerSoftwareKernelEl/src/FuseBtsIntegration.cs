namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// A busbar trunking range and rating span that takes fuses up to a rating.
    /// </summary>
    public class FuseBtsIntegration
    {
        public string BtsRange { get; set; }

        public double BtsRatingMin { get; set; }

        public double BtsRatingMax { get; set; }

        public double FuseRatingMax { get; set; }
    }
}
