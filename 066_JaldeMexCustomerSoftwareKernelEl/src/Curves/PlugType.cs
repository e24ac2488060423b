namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Curve library PlugType used as criterion to select the curve
    /// </summary>
    public enum PlugType
    {
        /// <summary>
        /// Std is value zero, so it is the default when no plug type is assigned.
        /// </summary>
        Std,
        Inf,
        Sup,
        Off
    }
}
