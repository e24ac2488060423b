/*
 * Keeps one string per culture in a dictionary that the constructor seeds with a default culture
 * and its text. The indexer reads from it by trying the exact culture, then its parent, then
 * Default. Add and Remove change the same dictionary that AvailableCultures exposes, so lookups
 * and listings see each change at once. Removing the default culture makes Default throw
 * KeyNotFoundException, and so does any lookup that falls back to it.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Marked obsolete as an error, so any code that uses it fails to compile.
    /// </summary>
    [Serializable]
    [CoverageExclude]
    [System.Obsolete("Deprecated, use the GlobalObject<string> object", true)]
    public class GlobalString : IMutableGlobalObject<string>, ISerializable, IComparable
    {
        /// <summary>
        /// Holds only non-null strings, because both the constructor and Add reject null. A null
        /// lookup result therefore means a missing entry, not a stored null.
        /// </summary>
        private readonly IDictionary<CultureInfo, string> languageToString;
        private readonly CultureInfo defaultLanguage;

        #region Constructors

        public GlobalString(CultureInfo language, string defaultValue) 
        {
            if (language == null)
                throw new ArgumentNullException("language");
            if (defaultValue == null)
                throw new ArgumentNullException("defaultValue");

            languageToString = new Dictionary<CultureInfo, string> { { language, defaultValue } };
            defaultLanguage = language;
        }
        #endregion

        /// <summary>
        /// Like GlobalObject&lt;T&gt;, a culture with no entry falls back to its parent and then to
        /// Default. An empty string is returned as stored.
        /// </summary>
        public string this[CultureInfo culture]
        {
            get
            {
                string value = null;
                if (languageToString.ContainsKey(culture))
                {
                    value = languageToString[culture];
                }

                // Only one parent level is tried. With an entry for "fr" alone, a lookup for
                // "fr-CA" finds it. A neutral culture skips this step and goes straight to
                // Default.
                if (value == null && !culture.IsNeutralCulture && languageToString.ContainsKey(culture.Parent))
                    value = (languageToString[culture.Parent]);

                if (value == null)
                    value = Default; 

                return value;
            }
        }

        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                // Returns the dictionary's live key collection rather than a copy, so calling Add
                // or Remove while enumerating it throws InvalidOperationException.
                return languageToString.Keys;
            }
        }

        public string Default
        {
            get 
            {
                return languageToString[defaultLanguage];
            }
        }

        public void Add(CultureInfo language, string value)
        {
            if (language == null)
                throw new ArgumentNullException("language");
            if (value == null)
                throw new ArgumentNullException("value");

            // Dictionary.Add throws ArgumentException when the culture is already present, so
            // replacing a text takes Remove followed by Add.
            languageToString.Add(language, value);
        }

        public void Remove(CultureInfo language)
        {
            if (language == null)
                throw new ArgumentNullException("language");

            // Removing a culture that has no entry does nothing and raises no error.
            languageToString.Remove(language);
        }

        public override string ToString()
        {
            return this[CultureInfo.CurrentUICulture];
        }


        public int CompareTo(object obj)
        {
            // Only GlobalObject<string> arguments are compared by default text. Any other
            // argument, including another GlobalString, sorts before this instance.
            var other = obj as GlobalObject<string>;
            if (other == null)
                return 1;

            if (Default == null)
            {
                if (other.Default == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                // String.CompareTo is culture-sensitive, so the resulting order follows the
                // current culture.
                return Default.CompareTo(other.Default);
            }
        }

        #region explicit interface implementations
        IEnumerable IGlobalObject.AvailableCultures
        {
            get { return languageToString.Keys; }
        }

        object IGlobalObject.this[CultureInfo culture]
        {
            get { return this[culture]; }
        }

        object IGlobalObject.Default
        {
            get { return Default; }
        }
        #endregion

        #region serialization support
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializing this type always fails.
            throw new NotSupportedException();
        }
        #endregion
    }
}
