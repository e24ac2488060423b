using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    #region Dictionary Key List

    /// <summary>
    /// Each key maps to its own table of culture to text, so one key can carry a translation per
    /// culture.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "Already a genericcollection.")]
    public sealed class LocalizedStringCollection : Dictionary<string, IDictionary<CultureInfo, string>>, ILocalizedStringCollection
    {
        #region Properties

        /// <summary>
        /// Cultures used by at least one key, without duplicates. It is recomputed on each
        /// enumeration, so it reflects later additions.
        /// </summary>
        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                return Values.SelectMany(table => table.Keys).Distinct();
            }
        }
        #endregion

        #region Methods

        public void AddOrReplace(CultureInfo culture, string key, string value)
        {
            if (null == culture)
            {
                throw new ArgumentNullException("culture");
            }

            if (null == key)
            {
                throw new ArgumentNullException("key");
            }

            IDictionary<CultureInfo, string> cultureToValueMap = null;

            // The culture table for a key is created on its first use, so callers never add the
            // key themselves.
            if (!this.TryGetValue(key, out cultureToValueMap))
            {
                cultureToValueMap = new Dictionary<CultureInfo, string>();
                this.Add(key, cultureToValueMap);
            }

            // An existing text for this culture is overwritten, and a null value is stored as
            // given.
            cultureToValueMap[culture] = value;
        }

        public void AddOrReplace(string key, string value)
        {
            // Text added without a culture is filed under the invariant culture.
            this.AddOrReplace(CultureInfo.InvariantCulture, key, value);
        }

        public Dictionary<string, string> GetStrings(CultureInfo culture)
        {
            Dictionary<string, string> strings = null;
            if (!this.TryGetStrings(culture, out strings))
            {
                // A null culture never gets here, because TryGetStrings throws
                // ArgumentNullException first.
                throw new InvalidOperationException("No string associated to culture " + culture.DisplayName
                    + " in this localized collection.");
            }

            return strings;
        }

        public bool TryGetStrings(CultureInfo culture, out Dictionary<string, string> strings)
        {
            if (null == culture)
            {
                throw new ArgumentNullException("culture");
            }

            // Only keys that have text for this exact culture are taken, with no fallback to a
            // parent or the invariant culture.
            Dictionary<string, string> result = new Dictionary<string, string>();

            foreach (var keyValuePair in this)
            {
                string value = null;
                if (keyValuePair.Value.TryGetValue(culture, out value))
                {
                    result.Add(keyValuePair.Key, value);
                }
            }

            // The result is a new dictionary, so changing it does not touch this collection.
            strings = new Dictionary<string, string>(result);

            // On false, strings is still a non-null, empty dictionary.
            return (0 < strings.Count);
        }

        public bool TryGetString(string key, out string value)
        {
            if (null == key)
            {
                throw new ArgumentNullException("key");
            }

            IDictionary<CultureInfo, string> cultureToValueMap = null;
            if (!this.TryGetValue(key, out cultureToValueMap))
            {
                value = null;
                return false;
            }

            // Returns whichever culture's text the table enumerates first, not a chosen culture.
            // First() throws if the key's table is empty.
            value = cultureToValueMap.Values.First();
            return true;
        }

        public bool TryGetString(CultureInfo culture, string key, out string value)
        {
            if (null == key)
            {
                throw new ArgumentNullException("key");
            }

            if (null == culture)
            {
                // A null culture falls back to the invariant culture, the one used by
                // AddOrReplace(key, value).
                culture = CultureInfo.InvariantCulture;
            }

            IDictionary<CultureInfo, string> cultureToValueMap = null;

            if (this.TryGetValue(key, out cultureToValueMap) &&
                cultureToValueMap.TryGetValue(culture, out value))
            {
                return true;
            }

            value = null;
            return false;
        }

        public string GetString(string key)
        {
            if (null == key)
            {
                throw new ArgumentNullException("key");
            }

            // The indexer throws KeyNotFoundException for an unknown key. The text returned is the
            // first one enumerated, as in TryGetString.
            return this[key].Values.First();
        }
        public string GetString(CultureInfo culture, string key)
        {
            if (null == key)
            {
                throw new ArgumentNullException("key");
            }

            if (null == culture)
            {
                culture = CultureInfo.InvariantCulture;
            }

            // Throws KeyNotFoundException if either the key or the culture is missing.
            return this[key][culture];
        }

        #endregion
    }

    #endregion
}
