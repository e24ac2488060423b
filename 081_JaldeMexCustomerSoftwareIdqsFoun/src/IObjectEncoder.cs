namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// A means by which to transform an object into its serialized format.
    /// </summary>
    public interface IObjectEncoder
    {
        /// <summary>
        /// Transforms an object from its memory state into a serialized state (a.k.a. <i>extraction</i>).
        /// </summary>
        /// <param name="source">The object to encode.</param>
        /// <param name="destination">The serialized object into which to encode the object.</param>
        /// <param name="context">The environment in which the encoding of the object is performed.</param>
        void Encode(object source, IPersistentObject destination, IPersistenceContext context);
    }
}
