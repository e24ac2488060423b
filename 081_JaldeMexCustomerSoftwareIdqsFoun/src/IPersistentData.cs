using System.Collections;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// The unit of serialized data.
	/// </summary>
	public interface IPersistentData : IPersistentItem, IEnumerable
    {
		/// <summary>
		/// Adds a reference by name.
		/// </summary>
		/// <param name="name">The name of the reference.</param>
		/// <param name="id">The identifier of the referenced object.</param>
		void AddReference(string name, long id);

		/// <summary>
		/// Gets a reference to another persistent data object.
		/// </summary>
		/// <param name="name">The name of the reference.</param>
		/// <param name="index">The zero-based index of the reference.</param>
		/// <returns>The identifier of the referenced proxy.</returns>
        long GetReference(string name, int index);

		/// <summary>
		/// Ids of all referenced items; 0 stands for a null reference and the graph adds no edge
		/// for it.
		/// </summary>
		long[] GetReferences();

        /// <summary>
        /// Retrieves a child data item using the name of the entry under which
        /// it is referenced.
        /// </summary>
        /// <param name="name">The name of the child item.</param>
        /// <returns>The requested data item.</returns>
        IPersistentData GetChild(string name);

		/// <summary>
		/// Stores a nested data item under a name, readable again by GetChild.
		/// </summary>
		void AddChild(string name, IPersistentData child);
	}
}
