namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Interface for those objects whose sizing result need to be managed by a controller
    /// </summary>
    public interface ISizingResultManagedByController : IHasResult
    {
        /// <summary>
        /// Gets a value indicating whether this instance is sizing result managed by controller.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is sizing result managed by controller; otherwise, <c>false</c>.
        /// </value>
        bool ISizingResultManagedByController { get; }
    }
}
