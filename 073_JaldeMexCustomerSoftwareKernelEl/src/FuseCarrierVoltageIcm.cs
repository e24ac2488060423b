namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Making capacity of a fuse carrier within a voltage range.
    /// </summary>
    public class FuseCarrierVoltageIcm
    {
        public double VoltageMin { get; set; }

        public double VoltageMax { get; set; }

        public double Icm { get; set; }
    }
}
