namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Messages of the persistence layer that are not localized.
    /// </summary>
    internal static class NonLocalizedResources
    {
        internal const string BadFormatType = "The field '{0}' has the type {1}, not {2}.";
        internal const string CannotIncludeSelf = "The data format {0} cannot include itself.";
        internal const string CodecAlreadyRegistered = "A codec is already registered for this type and format.";
        internal const string CreateChildReading = "A child cannot be created while a document is read.";
        internal const string CyclicDataFormat = "The data format {0} includes itself through other formats.";
        internal const string DataFormatAlreadyMapped = "The data format {0}, version {1}, is already mapped.";
        internal const string DecoderCantDecode = "The decoder cannot decode the data format {0}, version {1}.";
        internal const string DocumentSealed = "The document is sealed.";
        internal const string EncoderCantEncode = "The encoder cannot encode the data format {0}, version {1}.";
        internal const string FieldAlreadyDeclared = "The field '{0}' is already declared.";
        internal const string FieldUnknown = "The data format {0}, version {1}, has no field '{2}'.";
        internal const string FieldWithoutVersion = "A field or format attribute has no valid version.";
        internal const string FormatNotFound = "The data format {0} was not found.";
        internal const string IdentiferNotUnique = "The identifier is not unique in the document.";
        internal const string IncorrectFormatVersion = "'{0}' is not a valid version range.";
        internal const string IncorrectName = "'{0}' is not a valid {1}.";
        internal const string IncorrectNumberValue = "The field '{0}' has an incorrect number of values.";
        internal const string IndexOutOfRange = "The index must be between {0} and {1}.";
        internal const string InvalidData = "The data is invalid.";
        internal const string InvalidDocument = "The document is invalid.";
        internal const string InvalidManager = "The persistence manager is not valid.";
        internal const string LegacyDoesNotSupportOpenEnded = "A legacy field cannot have an open-ended version range.";
        internal const string MinimumBounded = "The maximum count must be -1 or at least the minimum count {0}.";
        internal const string MissingCodec = "No codec was found for the type {0} and the data format {1}, version {2}.";
        internal const string MissingEncoder = "No encoder was found for the type {0}.";
        internal const string MissingFormat = "The data format {0}, version {1}, is not registered.";
        internal const string NameAlreadyExists = "A field with this name already exists.";
        internal const string NoFormatFound = "No data format is mapped to the type {0}.";
        internal const string NotNegative = "The value cannot be negative.";
        internal const string NotSupportedVersion = "The version of the file is not supported.";
        internal const string ReadonlyItem = "The item is read-only.";
        internal const string ResourceNameEmpty = "The resource name of a format resource is empty.";
        internal const string ResourceNotFound = "The format resource '{0}' was not found.";
        internal const string TypeAlreadyMapped = "The type {0} is already mapped.";
        internal const string TypeUnknown = "The data type is unknown.";
        internal const string ValueRequired = "The field '{0}' requires a value.";
        internal const string ValueTypeReturnedUnexpectedly = "A decoder returned a value type unexpectedly.";
    }
}
