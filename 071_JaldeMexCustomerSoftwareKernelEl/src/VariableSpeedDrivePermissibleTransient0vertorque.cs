namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// VariableSpeedDrivePermissibleTransient0vertorque
    /// </summary>
    public enum VariableSpeedDrivePermissibleTransient0vertorque
    {
        /// <summary>
        /// Up to 170%
        /// </summary>
        Strong,
        /// <summary>
        /// Up to 120%
        /// </summary>
        Standard,
        /// <summary>
        /// As possible
        /// </summary>
        Any,
        /// <summary>
        /// No overtorque
        /// </summary>
        None,
        AppType3,
        StandardStrong
    }
}
