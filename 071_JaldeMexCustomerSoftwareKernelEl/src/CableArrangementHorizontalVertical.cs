namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableArrangementHorizontalVertical : int
    {
        /// <summary>
        /// Horizontal is the default at zero.
        /// </summary>
        Horizontal = 0,
        Vertical = 1,
        NoVertical = 2,
        VerticalSpacedInAirOrWall = 3,
    }
}
