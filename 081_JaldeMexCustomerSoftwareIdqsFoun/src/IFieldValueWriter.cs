namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Stores one field's value into a serialized object.
    /// </summary>
    public interface IFieldValueWriter
    {
        /// <summary>
        /// Writes the value of this field into the given persistent object.
        /// </summary>
        /// <param name="value">The value of the field.</param>
        /// <param name="destination">The persistent object in which to store the data.</param>
        void Write(object value, IPersistentObject destination);
    }
}
