using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Identifies a unique object representation format.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct DataFormatId
    {
        /// <summary>
        /// default(DataFormatId) has a null name, version 0 and hash part 0, values the constructor
        /// never produces.
        /// </summary>
        private readonly string name;
        private readonly long version;
        private readonly int nameHashCode;

        /// <summary>
        /// Gets the name of the represented format.
        /// </summary>
        /// <value>An empty <c>String</c> if not defined.</value>
        /// <remarks>The name of the format, while unique with the version, would most commonly be either a .Net
        /// type or some description of the content or purpose of a persistent item.</remarks>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Gets the (unique) version.
        /// </summary>
        public long Version
        {
            get
            {
                return version;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormatId"/> class.
        /// </summary>
        /// <param name="name">The name of the format in which <paramref name="version"/> is unique.</param>
        /// <param name="version">The (45bits) unique version in which <paramref name="name"/> is unique</param>
        /// <exception cref="ArgumentNullException">The parameter name cannot be <c>null</c>.</exception>
        /// <exception cref="FormatException">The parameter <paramref name="name"/> doesn't represent a valid format name.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The parameter <paramref name="version"/> must be strictly positive.</exception>
        public DataFormatId(string name, long version)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            // Version must be at least 1, so version 0 occurs only in default(DataFormatId).
            if (version <= 0)
            {
                throw new ArgumentOutOfRangeException("version");
            }
            if (!DataFormat.IsValidName(name))
            {
                throw new FormatException(string.Format(System.Globalization.CultureInfo.CurrentUICulture,
                                                        NonLocalizedResources.IncorrectName, name, "DataFormatId"));
            }
            this.name = name;
            // The hash uses the same case-insensitive invariant comparison as ==, so IDs that
            // differ only in letter case get the same hash.
            nameHashCode = StringComparer.InvariantCultureIgnoreCase.GetHashCode(name);
            this.version = version;
        }

        /// <summary>Returns a <see cref="System.String"/> that represents this instance.</summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1})", name, version);
        }

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Example: ("Foo",2) and ("foo",2) are equal and have the same hash; ("foo",3) is a
            // different ID.
            return (nameHashCode ^ version.GetHashCode());
        }

        /// <summary>Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.</summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Only a boxed DataFormatId can be equal; any other type is not.
            if (!(obj is DataFormatId))
            {
                return false;
            }
            return Equals((DataFormatId)obj);
        }

        /// <summary>Compares a format ID to this instance.</summary>
        /// <param name="id">The identifier to compare.</param>
        /// <returns><c>true</c> if both instances have the same name and version.</returns>
        public bool Equals(DataFormatId id)
        {
            return this == id;
        }

        /// <summary>Tells whether two format ID are equal.</summary>
        /// <param name="d1">The first format ID.</param>
        /// <param name="d2">The second format ID.</param>
        /// <returns><c>true</c> if both have the same version and the same name (case insensitive).</returns>
        public static bool operator ==(DataFormatId d1, DataFormatId d2)
        {
            // The version must match exactly, while the name is compared without case sensitivity
            // using the invariant culture.
            return d1.version == d2.version && string.Compare(d1.name, d2.name, true, CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>Tells whether two format ID are not equal.</summary>
        /// <param name="d1">The first format ID.</param>
        /// <param name="d2">The second format ID.</param>
        /// <returns><c>true</c> if they differ in version or name (case insensitive).</returns>
        public static bool operator !=(DataFormatId d1, DataFormatId d2)
        {
            return !(d1 == d2);
        }
    }
}
