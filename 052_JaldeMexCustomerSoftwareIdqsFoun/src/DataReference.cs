namespace JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor
{
	using System;

	/// <summary>
	/// A reference to a model element.
	/// </summary>
	public class DataReference
	{
		/// <summary>
		/// String referencing the model element.
		/// </summary>
		/// <remarks>
		/// Invariant.
		/// </remarks>
		private string reference;
		/// <summary>
		/// Array of strings representing subelements of the element referenced by reference.
		/// </summary>
		/// <remarks>
		/// Invariant.
		/// </remarks>
		private string[] references;
		/// <summary>
		/// Index of the current element.
		/// </summary>
		private int idCurrent;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataReference"/> class.
		/// </summary>
		/// <param name="reference">
		/// The string referencing the model element.
		/// </param>
		/// <param name="separator">
		/// The character used to separate subelements.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// reference is null.
		/// </exception>
		public DataReference(string reference, char separator)
		{
			if (reference == null) {
				throw new ArgumentNullException("reference");
			}
			this.reference = reference;
			// Empty segments are kept, so "a..b" yields three segments with an empty middle one,
			// and an empty reference yields one empty segment.
			references = reference.Split(separator);
		}

		/// <summary>
		/// Gets the current element.
		/// </summary>
		/// <value>
		/// The current element.
		/// </value>
		public string Current
		{
			get {
				// Past the last segment Current is null, which callers treat as the end of the
				// path.
				if (idCurrent >= references.Length) {
					return null;
				}
				return references[idCurrent];
			}
		}

		/// <summary>
		/// Indicates that the call to the Current property has been completed;
		/// proceed to the next.
		/// </summary>
		public void Consume()
		{
			// Not bounded; calling beyond the end keeps Current null.
			idCurrent++;
		}

		/// <summary>
		/// Returns a string that represents the current <see cref="DataReference"/>. 
		/// </summary>
		/// <returns>
		/// The string referencing the model element originally parsed.
		/// </returns>
		public override string ToString()
		{
			// Returns the whole original text regardless of how far the path has been consumed.
			return reference;
		}
	}
}
