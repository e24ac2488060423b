namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// A localizable object.
    /// </summary>
    /// <typeparam name="T">The type of object contained by this interface.</typeparam>
    public interface IGlobalObject<T> : IGlobalObject
    {
        /// <summary>
        /// Gets the localized object for the specified <paramref name="culture"/>.
        /// </summary>
        /// <param name="culture">The language that the object is desired in.</param>
        /// <returns>The localized object for the given language.</returns>
        new T this[CultureInfo culture] { get; }

        /// <summary>
        /// Gets a collection containing the cultures that are able to be returned without throwing
        /// <see cref="LocalizedObjectNotFoundException"/>.
        /// </summary>
        new IEnumerable<CultureInfo> AvailableCultures { get; }

        /// <summary>
        /// Gets the default value, or throws InvalidOperationException if a default is not
        /// specified.
        /// </summary>
        new T Default { get; }
    }
}
