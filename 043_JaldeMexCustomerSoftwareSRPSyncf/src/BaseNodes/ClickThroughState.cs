namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// State of the clickthrough process
    /// </summary>
    public enum ClickThroughState
    {
        /// <summary>
        /// Continue with next object
        /// </summary>
        Continue,
        /// <summary>
        /// Something changed
        /// </summary>
        Changed,
        /// <summary>
        /// Stop at this object
        /// </summary>
        Stop,
        /// <summary>
        /// MouseClickThrough Select 
        /// </summary>
        Select,
        /// <summary>
        /// MouseClickThrough Edit 
        /// </summary>
        Edit,
        /// <summary>
        /// MouseClickThrough Clickable
        /// </summary>
        Clickable,
        /// <summary>
        /// MouseClickThrough None
        /// </summary>
        None
    }
}
