namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System.Globalization;

    /// <summary>
    /// A localizable string.
    /// </summary>
    [System.Obsolete("Deprecated, use the IGlobalObject<string> interface", true)]
    public interface IGlobalString : IGlobalObject<string>
    {
        /// <summary>
        /// Gets the string for the specified <paramref name="culture"/>.
        /// </summary>
        /// <param name="culture">The language that the string is desired in.</param>
        /// <returns>The string for the given language.</returns>
        new string this[CultureInfo culture] { get; }

        /// <summary>
        /// Gets the default string, or throws InvalidOperationException if a default is not
        /// specified.
        /// </summary>
        new string Default { get; }
    }
}
