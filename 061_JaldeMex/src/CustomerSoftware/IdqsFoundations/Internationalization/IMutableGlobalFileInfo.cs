namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// A localizable mutable <see cref="FileInfo"/>.
    /// </summary>
    [System.Obsolete("Deprecated, use the IMutableGlobalObject<FileInfo> interface", true)]
    public interface IMutableGlobalFileInfo : IGlobalObject<FileInfo>
    {
        /// <summary>
        /// Adds a <paramref name="value"/> to the localized object for the specified <paramref name="language"/>.
        /// </summary>
        /// <param name="language">The language to add a localized <paramref name="value"/> to.</param>
        /// <param name="value">The localized <see cref="FileInfo"/> to add.</param>
        void Add(CultureInfo language, FileInfo value);

        /// <summary>
        /// Removes the value for the given culture from the localized object.
        /// </summary>
        /// <param name="language">The language to remove the value for.</param>
        void Remove(CultureInfo language);
    }
}
