namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Variable speed drive line inductor
    /// </summary>
    public enum VariableSpeedDriveLineInductor
    {
        /// <summary>
        /// Integrated
        /// </summary>
        Integrated,
        /// <summary>
        /// No
        /// </summary>
        No,
        Has,
        Internal,
        None,
    }
}
