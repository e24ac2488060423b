namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// The set of literal data types.
    /// </summary>
    public enum DataFieldType
    {
        /// <summary>
        /// Undefined type.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Binary big object type.
        /// </summary>
        BinaryData,

        /// <summary>
        /// Boolean type.
        /// </summary>
        Boolean,

        /// <summary>
        /// Byte type.
        /// </summary>
        Byte,

        /// <summary>
        /// Character type.
        /// </summary>
        Char,

        /// <summary>
        /// 16 bit integer type.
        /// </summary>
        Integer16,

        /// <summary>
        /// 32 bit integer type.
        /// </summary>
        Integer32,

        /// <summary>
        /// 64 bit integer type.
        /// </summary>
        Integer64,

        /// <summary>
        /// 32 bit real type.
        /// </summary>
        Float32,

        /// <summary>
        /// 64 bit real type.
        /// </summary>
        Float64,

        /// <summary>
        /// String (character string) type.
        /// </summary>
        String,

        /// <summary>
        /// Temporal (date + time) type.
        /// </summary>
        DateTime,

        /// <summary>
        /// Mandatory serializable object type.
        /// </summary>
        Object,

        /// <summary>
        /// Optional serializable object type.
        /// </summary>
        ObjectWeakLink,

        /// <summary>
        /// A simple value, stored as a string (name used by the contact formats).
        /// </summary>
        Simple = String,

        /// <summary>
        /// A string (name used by the contact formats).
        /// </summary>
        StringType = String,

        /// <summary>
        /// A nested object, stored as a reference (name used by the contact formats).
        /// </summary>
        Structure = Object,

        /// <summary>
        /// A picture, stored as binary data (name used by the contact formats).
        /// </summary>
        Picture = BinaryData,
    }
}
