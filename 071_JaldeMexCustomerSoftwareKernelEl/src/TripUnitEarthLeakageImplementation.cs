namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values 0 to 4; Any is 4 and matches several implementations, so it must not be read
    /// as one kind.
    /// </summary>
    public enum TripUnitEarthLeakageImplementation
    {
        IntegratedToSwitchgear = 0,         //integred to circuit breaker
        IntegratedToTripUnit = 1,          //integred to tripUnit
        Separate = 2,                       //separated to circuit breaker               
        Dedicated = 3,
        /// <summary>
        /// Circuit breaker integred & Separate & None
        /// </summary>
        Any = 4,
    }
}
