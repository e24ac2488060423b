namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System.Collections;
    using System.Globalization;

    /// <summary>
    /// A localizable object.
    /// </summary>
    public interface IGlobalObject : System.Runtime.Serialization.ISerializable, System.IComparable
    {
        /// <summary>
        /// Gets the localized object for the specified <paramref name="culture"/>.
        /// </summary>
        /// <param name="culture">The language that the object is desired in.</param>
        /// <returns>The localized object for the given language.</returns>
        object this[CultureInfo culture] { get; }

        /// <summary>
        /// Gets a collection containing the cultures that are able to be returned without throwing
        /// <see cref="LocalizedObjectNotFoundException"/>.
        /// </summary>
        IEnumerable AvailableCultures { get; }

        /// <summary>
        /// Gets the default value, or throws InvalidOperationException if a default is not
        /// specified.
        /// </summary>
        object Default { get; }
    }
}
