namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Dictionary kind recorded for a stored value; None means not a dictionary.
	/// </summary>
	public enum PersistenceDictionaryType
	{
		None,
		Dictionary,
		SortedDictionary,
		SortedList
	}
}
