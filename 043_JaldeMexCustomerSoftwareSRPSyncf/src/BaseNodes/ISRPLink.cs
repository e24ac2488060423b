namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Interface implemented by all link
    /// </summary>
    internal interface ISRPLink
    {
        /// <summary>
        /// Gets the head connection point.
        /// </summary>        
        SRPConnectionPoint HeadSRPConnectionPoint { get; }

        /// <summary>
        /// Gets the tail connection point.
        /// </summary>
        SRPConnectionPoint TailSRPConnectionPoint { get; }
    }
}
