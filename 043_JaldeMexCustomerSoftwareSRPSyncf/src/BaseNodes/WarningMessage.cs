namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Messages of the exceptions that the base nodes throw.
    /// </summary>
    internal static class WarningMessage
    {
        internal const string ACTIONBAR_DUPLICATE_INSERTION_INDEX = "An action bar item already stands at this insertion index.";
    }
}
