namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// the distance between touching conduits
    /// </summary>
    public enum ArrangementTouchingConduit : int
    {
        /// <summary>
        /// Explicit numbering; keep values stable when adding members.
        /// </summary>
        touching = 0,
        spaced_of_0_dot_25m = 1,
        spaced_of_0_dot_5m = 2,
        spaced_of_1m = 3,
    }
}
