namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableArrangementHorizontalVertical : int
    {
        /// <summary>
        /// Horizontal is the default at zero.
        /// </summary>
        Horizontal = 0,
        Vertical = 1,
    }
}
