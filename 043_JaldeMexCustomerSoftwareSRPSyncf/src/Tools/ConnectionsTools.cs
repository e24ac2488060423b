namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    /// <summary>
    /// Tells how shapes are being moved: a plain move, an insertion or a paste.
    /// </summary>
    public enum MovingTypes
    {
        Normal,
        Insertion,
        Pasting,
    }

    /// <summary>
    /// Result of a connection check; Unknown is the default value.
    /// </summary>
    public enum ConnectionTypeForAskConnectionStatus
    {
        Unknown,
        Ok,
        Nok,
        ValidConnection,
        UnValidConnection,
    }
}
