namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Rating range of the fuses of one size that a carrier accepts within a voltage range.
    /// </summary>
    public class FuseCarrierSizeVoltageRating
    {
        public string FuseSize { get; set; }

        public double VoltageMin { get; set; }

        public double VoltageMax { get; set; }

        public double RatingMin { get; set; }

        public double RatingMax { get; set; }
    }
}
