namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Defines the methods that must be implemented by a visitor of a <see cref="DependencyGraph"/>.
    /// </summary>
    /// <remarks>
    /// Each visited item must be stored by the implementor of this interface as in the time that
    /// it is visited, the links to other data items may not yet be resolved.
    /// Once the visit has been completed, all the items will have been stored, and
    /// construction of linked objects can be performed at that point.
    /// </remarks>
    public interface IGraphVisitor
    {
        /// <summary>
        /// Indicates whether the data item represents a sink without known outgoing edges,
        /// but which is required.
        /// </summary>
        /// <param name="data">A data item.</param>
        /// <returns>
        /// true if the item is a sink and the edge to it is required.
        /// false if the node is not a sink or if the edge to it is not required.
        /// </returns>
        /// <remarks>
        /// The visitor may perform the following actions:
        /// <list type="bullet">
        ///     <item>
        ///     Ignore this call and return false. This has the effect of causing all the
        ///     incoming edges to this node to be considered as pointing to <c>null</c>.
        ///     </item>
        /// </list>
        /// </remarks>
        bool IsSinkRequired(IPersistentData data);

        /// <summary>
        /// Method invoked to perform an offline visit to the data item.
        /// </summary>
        /// <param name="data">The next visited item</param>
        void Visit(IPersistentData data);
    }
}
