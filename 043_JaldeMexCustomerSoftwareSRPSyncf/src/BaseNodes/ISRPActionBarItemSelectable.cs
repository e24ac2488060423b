namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Interface implemented certain node that can be in action bar item
    /// when user select this interface, and call unselect when user release it.
    /// </summary>
    internal interface ISRPActionBarItemSelectable
    {
        /// <summary>
        /// Gets or sets a value indicating whether this drawing is selected/activated
        /// </summary>
        bool Selected { get; set; }
    }
}
