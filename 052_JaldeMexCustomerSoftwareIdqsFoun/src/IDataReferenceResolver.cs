namespace JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor
{
	using System.Globalization;

	/// <summary>
	/// Defines a method to resolve a reference.
	/// </summary>
	public interface IDataReferenceResolver
	{
		/// <summary>
		/// True when the resolved element exposes no further members to walk.
		/// </summary>
		bool IsLeaf
		{
			get;
		}

		/// <summary>
		/// The value of the data reference resolver.
		/// </summary>
		/// <value>
		/// The value of the data reference resolver.
		/// </value>
		object Content
		{
			get;
		}

		/// <summary>
		/// Resolve a reference.
		/// </summary>
		/// <param name="path">
		/// The reference to resolve.
		/// </param>
		/// <param name="culture">
		/// Culture-specific information.
		/// </param>
		IDataReferenceResolver Resolve(DataReference path, CultureInfo culture);
	}
}
