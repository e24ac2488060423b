using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
    /// <summary>
    /// Declares a field that older versions of an implicit format held and that the type no
    /// longer has. It is read from those versions and never written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    public sealed class LegacyFieldAttribute : Attribute
    {
        private readonly string fieldName;
        private readonly DataFieldType fieldType;
        private readonly VersionRange formatVersions;

        /// <summary>
        /// Initializes the attribute; an invalid version range leaves <see cref="FormatVersions"/> null.
        /// </summary>
        public LegacyFieldAttribute(string fieldName, DataFieldType fieldType, string formatVersions)
        {
            this.fieldName = fieldName;
            this.fieldType = fieldType;
            try
            {
                if (formatVersions != null)
                {
                    this.formatVersions = new VersionRange(formatVersions);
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

        /// <summary>The type of the field.</summary>
        public DataFieldType FieldType
        {
            get { return fieldType; }
        }

        /// <summary>The versions of the format that hold the field.</summary>
        public VersionRange FormatVersions
        {
            get { return formatVersions; }
        }
    }
}
