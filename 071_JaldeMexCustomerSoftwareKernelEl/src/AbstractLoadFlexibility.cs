namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// possibility to change the installation (in the design or operation stage)
    /// </summary>
     public enum AbstractLoadFlexibility : int
    {
        /// <summary>
        /// Values are explicit integers, so keep them stable once they are stored.
        /// </summary>
        AtDesignStage = 0,
        None = 1,
        TillInstallation = 2,
        TillOperation = 3,
    }
}
