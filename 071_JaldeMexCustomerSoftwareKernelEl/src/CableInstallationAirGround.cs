namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// the location of the conductors of the circuit
    /// </summary>
    public enum CableInstallationAirGround : int
    {
        /// <summary>
        /// Air is the default at zero.
        /// </summary>
        AirInstallation = 0,
        GroundInstallation = 1,
    }
}
