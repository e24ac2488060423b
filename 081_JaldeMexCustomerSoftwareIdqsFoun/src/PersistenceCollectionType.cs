namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Collection kind recorded for a stored value; None means not a collection.
	/// </summary>
	public enum PersistenceCollectionType
	{
		None,
		List,
		LinkedList
	}
}
