namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// For nodes that can receive a mouseClick event.
    /// </summary>
    internal interface IClickThrough
    {
        /// <summary>
        /// Called when the mouselick event occur for the node.
        /// </summary>
        /// <returns>Returns the clickthrough state</returns>
        ClickThroughState MouseClickOccured();

        /// <summary>
        /// Get the current clickthrough state
        /// </summary>
        ClickThroughState CurrentState { get; }
    }
}
