namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System.Globalization;

    /// <summary>
    /// A localizable mutable string.
    /// </summary>
    [System.Obsolete("Deprecated, use the IMutableGlobalObject<string> interface", true)]
    public interface IMutableGlobalString : IGlobalString
    {
        /// <summary>
        /// Adds a <paramref name="value"/> to the localized string for the specified <paramref name="language"/>.
        /// </summary>
        /// <param name="language">The language to add a localized <paramref name="value"/> to.</param>
        /// <param name="value">The localized string to add.</param>
        void Add(CultureInfo language, string value);

        /// <summary>
        /// Removes the value for the given culture from the localized string.
        /// </summary>
        /// <param name="language">The language to remove the value for.</param>
        void Remove(CultureInfo language);
    }
}
