using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
    /// <summary>
    /// Base of the attributes that give a type its encoder and decoder for the versions of a
    /// data format. The assembly scanner turns each one into persistence infos.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    public abstract class PersistenceInfoAttribute : Attribute
    {
        private readonly string formatName;
        private readonly VersionRange formatVersions;
        private readonly string formatVersionsAsString;

        /// <summary>
        /// Initializes the attribute; an invalid version range leaves <see cref="FormatVersions"/> null.
        /// </summary>
        protected PersistenceInfoAttribute(string formatName, string versions)
        {
            this.formatName = formatName;
            this.formatVersionsAsString = versions;
            try
            {
                if (versions != null)
                {
                    this.formatVersions = new VersionRange(versions);
                }
            }
            catch (FormatException)
            {
            }
        }

        /// <summary>The name of the data format.</summary>
        public string FormatName
        {
            get { return formatName; }
        }

        /// <summary>The versions of the data format served.</summary>
        public VersionRange FormatVersions
        {
            get { return formatVersions; }
        }

        /// <summary>The versions as written in the attribute.</summary>
        public string FormatVersionsAsString
        {
            get { return formatVersionsAsString; }
        }

        /// <summary>Returns the encoder, or null when none is given.</summary>
        public abstract IObjectEncoder GetObjectEncoder(IDataFormatProvider formats);

        /// <summary>Returns the decoder, or null when none is given.</summary>
        public abstract IDataDecoder GetDataDecoder(IDataFormatProvider formats);
    }
}
