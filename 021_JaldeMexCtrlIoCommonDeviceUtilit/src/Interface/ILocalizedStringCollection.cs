using System.Collections.Generic;
using System.Globalization;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// Outer key is the text key, inner key is the culture.
    /// </summary>
    public interface ILocalizedStringCollection : IDictionary<string, IDictionary<CultureInfo, string>>
    {
        IEnumerable<CultureInfo> AvailableCultures { get; }

        /// <summary>
        /// Adds the text or overwrites it for this culture and key.
        /// </summary>
        void AddOrReplace(CultureInfo culture, string key, string value);

        /// <summary>
        /// Adds or overwrites the text without naming a culture.
        /// </summary>
        void AddOrReplace(string key, string value);

        Dictionary<string, string> GetStrings(CultureInfo culture);

        /// <summary>
        /// Returns false when no key has text in the culture.
        /// </summary>
        bool TryGetStrings(CultureInfo culture, out Dictionary<string, string> strings);

        bool TryGetString(string key, out string value);

        bool TryGetString(CultureInfo culture, string key, out string value);

        /// <summary>
        /// Returns text for the key with no culture chosen by the caller.
        /// </summary>
        string GetString(string key);

        string GetString(CultureInfo culture, string key);
    }
}
