namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Used to set internal visibility SRP object
    /// </summary>
    internal interface ISetInternalVisibility
    {
        /// <summary>
        /// Sets the internal visibility.
        /// </summary>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        void SetInternalVisibility(bool visible);
    }
}
