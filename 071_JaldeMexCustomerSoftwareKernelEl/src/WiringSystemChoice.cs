namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Types of wiring system choice
    /// </summary>
    public enum WiringSystemChoice
    {
        /// <summary>
        /// Cable
        /// </summary>
        Cable,
        /// <summary>
        /// Busbar trunking system
        /// </summary>
        Bts,
        /// <summary>
        /// Nothing
        /// </summary>
        Nothing,
        /// <summary>
        /// Direct link
        /// </summary>
        DirectLink,
        SourceEvalSecondCable,
        Srme1WathourMeter,
        Swap,
        System_On_Site,
        BTS_LINK,
        BusDuct,
        Busbar,
        Busbars,
        CABLE,
        FourWireWithNoneutralAndProtectiveEarth,
        LINK,
        Link,
        NONE,
        NoWiringSystem,
        None,
        OverheadLines,
        Existing,
        NotConnected = 21,
        OpenWiring = 22,
        OtherCalculation = 23,
        Bus,
        Busway = 25,
        ByCableReference = 26,
        NotInstalled = 27,
        Ups = 28,
        WithoutWiringSystem = 29,
        NoWiring = 30,
        Advisor,
        Wiring_Box
    }
}
