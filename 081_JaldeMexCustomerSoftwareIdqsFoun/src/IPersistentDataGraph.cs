namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	public interface IPersistentDataGraph
    {
		/// <summary>
		/// Returns true only when every item was visited or is a weak reference.
		/// </summary>
		bool Visit(IGraphVisitor visitor);
	}
}
