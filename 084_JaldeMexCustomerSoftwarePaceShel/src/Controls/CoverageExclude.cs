using System;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// This attribute is used to exclude code from code coverage
    /// </summary>
    internal sealed class CoverageExclude : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CoverageExclude" /> class.
        /// </summary>
        public CoverageExclude()
        {
        }
    }
}
