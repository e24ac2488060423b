namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System;

    /// <summary>
    /// An enumeration used to describe externals resources accessors.
    /// </summary>
    [Flags]
    public enum ExternalResourceAccessors {

        /// <summary>
        ///   No access.
        /// </summary>
        None = 0x0,

        /// <summary>
        ///   Direct content access.
        /// </summary>
        Content = 0x1,

        /// <summary>
        ///   Stream access.
        /// </summary>
        Stream = 0x2,

        /// <summary>
        ///   URI access.
        /// </summary>
        Uri = 0x8,

        /// <summary>
        ///   FILE access.
        /// </summary>
        File = 0x4,

        /// <summary>
        ///   External viewer access.
        /// </summary>
        ExternalViewer = 0x10,

        /// <summary>
        ///   Custom accessor access.
        /// </summary>
        Custom = 0x20,
    }
}
