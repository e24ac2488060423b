namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Represent an object that may be a partial clone.
    /// </summary>
    public interface IPartialCloned
    {
        /// <summary>
        /// Get a value indicating whether this object is a partial clone referenced.
        /// </summary>
        bool IsClonedInPartialClone { get; }
    }
}
