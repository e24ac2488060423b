namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// SRPActionBarItemActionType enum
    /// </summary>
    public enum SRPActionBarItemActionType
    {
        /// <summary>
        /// SwitchState
        /// </summary>
        SwitchState,

        /// <summary>
        /// VisibleCable
        /// </summary>
        VisibleCable,

        /// <summary>
        /// None
        /// </summary>
        None
    }
}
