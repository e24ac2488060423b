namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Defines a service of providing serialization formats in the form of data fields.
    /// </summary>
    public interface IDataFormatProvider
    {
		/// <summary>
		/// Looks up a format by id; the registry implementation returns null for an unknown id.
		/// </summary>
		DataFormat GetFormat(DataFormatId formatId);

        /// <summary>
        /// Returns the set of data fields associated with a given data format.
        /// </summary>
        /// <param name="formatId">The id of the desired format.</param>
        /// <returns></returns>
        DataFieldGroup GetFields(DataFormatId formatId);
    }
}
