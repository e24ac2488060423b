namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System.IO;

    /// <summary>
    /// A localizable <see cref="FileInfo"/> object.
    /// </summary>
    [System.Obsolete("Deprecated, use the IGlobalObject<FileInfo> interface", true)]
    public interface IGlobalFileInfo : IGlobalObject<FileInfo>
    {
        /// <summary>
        /// Gets the <see cref="FileInfo"/> for the specified <paramref name="culture"/>.
        /// </summary>
        /// <param name="culture">The language that the <see cref="FileInfo"/> is desired for.</param>
        /// <returns>The <see cref="FileInfo"/> for the specified <paramref name="culture"/>.</returns>
        new FileInfo this[System.Globalization.CultureInfo culture] { get; }

        /// <summary>
        /// Gets the default <see cref="FileInfo"/>, or throws InvalidOperationException if a default is not
        /// specified.
        /// </summary>
        new FileInfo Default { get; }
    }
}
