namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Application context (the new installation or modification of existing installation)
    /// </summary>
    public enum ApplicationContextEnumeration : int
    {
        /// <summary>
        /// Zero is Undefined, so an uninitialised field reads as no context chosen.
        /// </summary>
        Undefined = 0,
        NewInstallation = 1,
        ExistingInstallation = 2,
    }
}
