namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This type describes the isolation capability configuration in the electrical motor feeder.
    /// </summary>
    public enum DisconnectorType : int
    {
        /// <summary>
        /// Any is the default at zero.
        /// </summary>
        Any  = 0,
        Integrated = 1,
        Separated  = 2,
        None = 3,
        WithIntegratedDisconnector = 4,
        WithoutIntegratedDisconnector = 5,
        Open,
        Closed,
        NotDetermined = 8
    }
}
