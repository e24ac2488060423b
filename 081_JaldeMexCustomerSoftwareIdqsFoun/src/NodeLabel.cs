namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Labels a graph node during a walk; Visited marks nodes already handled.
    /// </summary>
    enum NodeLabel
    {
        Undefined,
        BlockingNonSink,
        NonSink,
        Sink,
        Visited,
    }
}
