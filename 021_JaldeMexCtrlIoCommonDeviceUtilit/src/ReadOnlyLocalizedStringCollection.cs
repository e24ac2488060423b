using System.Globalization;
using System.Collections.Generic;
using System;
using System.Text;
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary>
    /// Wraps another collection. All lookups are delegated to it, and both AddOrReplace overloads
    /// throw.
    /// </summary>
    public sealed class ReadOnlyLocalizedStringCollection : Dictionary<string, IDictionary<CultureInfo, string>>, ILocalizedStringCollection
    {
        #region Fields

        private readonly ILocalizedStringCollection _localizedStrings;

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor copies the wrapped entries at construction. The per-key culture
        /// tables are shared references, not copies.
        /// </summary>
        public ReadOnlyLocalizedStringCollection(ILocalizedStringCollection localizedStrings)
            : base(localizedStrings)
        {
            if (null == localizedStrings)
            {
                throw new ArgumentNullException("localizedStrings");
            }

            // Lookups through the methods below go to the wrapped collection, so they see its
            // later changes. The copied entries inherited from Dictionary do not.
            this._localizedStrings = localizedStrings;
        }

        #endregion

        #region Properties

        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                // Taken from the wrapped collection, not from the copy made at construction.
                return _localizedStrings.AvailableCultures;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Not available since this type is read-only.
        /// </summary>
        public void AddOrReplace(string key, string value)
        {
            // Throws whatever the arguments are.
            throw new InvalidOperationException("This collection is read-only.");
        }

        /// <summary>
        /// Not available since this type is read-only.
        /// </summary>
        public void AddOrReplace(CultureInfo culture, string key, string value)
        {
            // Throws whatever the arguments are.
            throw new InvalidOperationException("This collection is read-only.");
        }

        public string GetString(string key)
        {
            return _localizedStrings.GetString(key);
        }

        public string GetString(CultureInfo culture, string key)
        {
            return _localizedStrings.GetString(culture, key);
        }

        public Dictionary<string, string> GetStrings(CultureInfo culture)
        {
            return _localizedStrings.GetStrings(culture);
        }

        public bool TryGetString(string key, out string value)
        {
            return _localizedStrings.TryGetString(key, out value);
        }

        public bool TryGetString(CultureInfo culture, string key, out string value)
        {
            return _localizedStrings.TryGetString(culture, key, out value);
        }

        public bool TryGetStrings(CultureInfo culture, out Dictionary<string, string> strings)
        {
            return _localizedStrings.TryGetStrings(culture, out strings);
        }

        #endregion
    }
}
