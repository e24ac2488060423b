using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
    /// <summary>
    /// Add this attribute to field providers of <see cref="DataFormat"/> to signal that newer versions of the provider
    /// are compatible with the data format.
    /// </summary>
    /// <remarks>
    /// <p>Specifying a version range gives a convenient shortcut to
    /// exclude certain versions for which the selector's behavior changed or break compatibility.</p>
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    public sealed class MatchingFieldsProviderAttribute : Attribute
    {
        /// <summary>Gets the name of the format.</summary>
        /// <value>The name of the format.</value>
        public string FormatName
        {
            get
            {
                return formatName;
            }
        }

        /// <summary>Gets the versions.</summary>
        /// <value>The versions.</value>
        public VersionRange Versions
        {
            get
            {
                return versions;
            }
        }

        /// <summary>Gets the versions as string.</summary>
        /// <value>The versions as string.</value>
        public string VersionsAsString
        {
            get
            {
                return versionsAsString;
            }
        }

        private readonly string formatName;
        private readonly VersionRange versions;
        private readonly string versionsAsString;

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchingFieldsProviderAttribute"/> class.
        /// </summary>
        /// <param name="formatName">Name of the format.</param>
        /// <param name="versions">A <c>string</c> representation of the versions.</param>
        /// <remarks>The versions that fit in castable ranges are casted correctly.</remarks>
        /// <seealso cref="VersionRange(string)"/>
        /// <example>
        /// <para>Examples of valid versions (first to last versions included):</para>
        /// <list type="bullet">
        /// <item>5</item>
        /// <item>*.0</item>
        /// <item>23.5</item>
        /// <item>23.5.*</item>
        /// <item>0.23</item>
        /// <item>0.23.*</item>
        /// <item>6.5-3.5</item>
        /// <item>6.5.2-3.5.6</item>
        /// <item>*-*</item>
        /// <item>*.*.*-34.*.*.*</item>
        /// </list>
        /// <para>Examples of invalid versions (first to last not valid or included):</para>
        /// <list type="bullet">
        /// <item>5.5.0</item>
        /// <item>*.6</item>
        /// <item>23.5.6.8</item>
        /// <item>*.*.*.*</item>
        /// <item>0.23.0</item>
        /// <item>0.0.23</item>
        /// <item>6.5.0-3.5.*</item>
        /// </list>
        /// </example>
        public MatchingFieldsProviderAttribute(string formatName, string versions)
        {
            // AllowMultiple lets a single type carry several of these attributes, for example one
            // per format name or version range.
            this.formatName = formatName;
            // The raw string is kept even when parsing fails, so VersionsAsString always returns
            // the constructor argument.
            versionsAsString = versions;
            try
            {
                // Versions stays null when the string is null or when VersionRange throws
                // FormatException; the attribute is still created.
                if (versions != null)
                {
                    this.versions = new VersionRange(versions);
                }
            }
            catch (FormatException)
            {
            }
        }
    }
}
