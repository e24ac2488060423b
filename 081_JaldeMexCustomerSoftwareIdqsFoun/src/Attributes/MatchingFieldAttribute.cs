using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
    /// <summary>
    /// Binds a field or property to a field of a data format declared by a
    /// <see cref="MatchingFieldsProviderAttribute"/> on the same type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public sealed class MatchingFieldAttribute : Attribute
    {
        private readonly string fieldName;
        private readonly string formatName;
        private readonly VersionRange versions;

        /// <summary>
        /// Initializes the attribute; an invalid version range leaves <see cref="Versions"/> null.
        /// </summary>
        public MatchingFieldAttribute(string fieldName, string formatName, string versions)
        {
            this.fieldName = fieldName;
            this.formatName = formatName;
            try
            {
                if (versions != null)
                {
                    this.versions = new VersionRange(versions);
                }
            }
            catch (FormatException)
            {
            }
        }

        /// <summary>The name of the field in the data format.</summary>
        public string FieldName
        {
            get { return fieldName; }
        }

        /// <summary>The name of the data format.</summary>
        public string FormatName
        {
            get { return formatName; }
        }

        /// <summary>The versions of the format that hold the field.</summary>
        public VersionRange Versions
        {
            get { return versions; }
        }

        /// <summary>Tells whether the attribute applies to the given format id.</summary>
        public bool Matches(DataFormatId formatId)
        {
            return versions != null && formatName == formatId.Name && versions.Includes(formatId.Version);
        }
    }
}
