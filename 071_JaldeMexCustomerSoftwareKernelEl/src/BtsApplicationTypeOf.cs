namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Type of use of the busbar
    /// </summary>
    public enum BtsApplicationTypeOf : int
    {
        /// <summary>
        /// Lighting is zero, so an unset field defaults to Lighting.
        /// </summary>
        Lighting = 0,
        HorizontalDistribution = 1,
        VerticalDistribution = 2,
        HorizontalTransmission = 3,
        VerticalTransmission = 4,
        Disjunction = 10,
        Distribution = 11,
        FeedersDistribution = 5,
        InterConnexionWithAnotherBts = 6,
        InterConnexionWithSwitchboard = 7,
        InterConnexionWithTerminalCircuit = 8,
        LightingChanelHole = 9,
        DistributionFeederCB = 12,
        DistributionFeederFuse = 13,
        HorizontalTransport = 14,
        VerticalTransport = 15,
        DIST,
        RISE,
        DistributionWithMeasurement = 18,
        Feeder = 19,
        None = 20,
        Transmission = 21,
        TransmissionWithMeasurement = 22,
        Switchboard = 23,
        Normal,
        Ris,
        Transfer = 26
    }
}
