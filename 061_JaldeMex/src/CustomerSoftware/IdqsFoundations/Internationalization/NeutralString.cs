/*
 * Returns one fixed non-null string for every culture and as Default, and lists no cultures. Its
 * GetObjectData always throws, so an instance cannot be serialized and exists only in memory.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Obsolete as an error, like GlobalString.
    /// </summary>
    [Serializable]
    [CoverageExclude]
    [System.Obsolete("Deprecated, use the NeutralObject<string> object", true)]
    public class NeutralString : IGlobalObject<string>, ISerializable, IComparable
    {
        private readonly string value;

        #region Constructors
        public NeutralString(string value) 
        {
            if (value == null)
                throw new ArgumentNullException("value");

            this.value = value;
        }
        #endregion

        /// <summary>
        /// The culture argument is never read, so every culture, even a null one, yields the same
        /// text.
        /// </summary>
        public string this[CultureInfo culture]
        {
            get
            {
                return value;
            }
        }

        public IEnumerable<CultureInfo> AvailableCultures
        {
            // Returns null rather than an empty sequence, so callers must guard before
            // enumerating.
            get { return null; }
        }

        public string Default
        {
            get { return value; }
        }

        /// <summary>
        /// Gives the same text as Default, because the indexer ignores the current UI culture.
        /// </summary>
        public override string ToString()
        {
            return this[CultureInfo.CurrentUICulture];
        }


        public int CompareTo(object obj)
        {
            // Only NeutralString arguments are compared. A NeutralObject<string>, a null or any
            // other argument returns 1, so it sorts before this instance.
            var other = obj as NeutralString;
            if (other == null)
                return 1;

            if (value == null)
            {
                if (other.value == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                // Uses the culture-sensitive String.CompareTo, so the order depends on the current
                // culture.
                return value.CompareTo(other.value);
            }
        }

        #region explicit interface implementations
        IEnumerable IGlobalObject.AvailableCultures
        {
            // Gives the same null as the public AvailableCultures, so code that enumerates through
            // IGlobalObject also needs a null guard.
            get { return null; }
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
        /// <summary>
        /// Unlike GlobalString's GetObjectData, this one is not virtual, so a subclass cannot
        /// override it to make serialization work.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializing this type always fails.
            throw new NotSupportedException();
        }
        #endregion
    }
}
