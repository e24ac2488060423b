namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System.Globalization;

    /// <summary>
    /// A localizable mutable object.
    /// </summary>
    /// <typeparam name="T">The type of object contained by this interface.</typeparam>
    public interface IMutableGlobalObject<T> : IGlobalObject<T>
    {
        /// <summary>
        /// Adds a <paramref name="value"/> to the localized object for the specified <paramref name="language"/>.
        /// </summary>
        /// <param name="language">The language to add a localized <paramref name="value"/> to.</param>
        /// <param name="value">The localized object to add.</param>
        void Add(CultureInfo language, T value);

        /// <summary>
        /// Removes the value for the given culture from the localized object.
        /// </summary>
        /// <param name="language">The language to remove the value for.</param>
        void Remove(CultureInfo language);
    }
}
