namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Extracts one field's value from a serialized object.
	/// </summary>
	public interface IFieldValueReader
	{
		/// <summary>
		/// Reads the value of this field in a given serialized object.
		/// </summary>
		/// <param name="source">
		/// The source serialized object.
		/// </param>
		/// <returns></returns>
		object Read(IPersistentObject source);
	}
}
