namespace JaldeMex.Kernel.ExportNeutralFile.Resources {
    
    
    /// <summary>
    /// Const values are copied into every caller at compile time, so a changed prefix takes effect
    /// only in rebuilt code. "EC" also begins "ECT" and "ECX", and "EF" begins "EFX", so a prefix
    /// test must check the longer prefixes first.
    /// </summary>
    internal static class ExportNeutralFileDictionary {
        /// <summary>
        /// Includes the leading dot, the same form Path.GetExtension returns.
        /// </summary>
        internal const string NEUTRALFILE_EXT = ".xml";
        internal const string COMPONENT_ID = "EC";
        internal const string TERMINAL_ID = "ECT";
        internal const string EXPLMODE_ID = "EXM";
        internal const string ELECTRICAL_DEVICE_FUNCTIONAL_LINK = "EDL";
        internal const string ELECTRICAL_COMPONENT_CONNECTION = "ECX";
        internal const string ELECTRICAL_FUNCTION = "EF";
        internal const string ELECTRICAL_FUNCTION_CONNECTION = "EFX";
        internal const string PERSON = "CP";
        internal const string COMPANY = "CC";
        internal const string PRODUCT_PART = "PP";
        internal const string GENERIC_PRODUCT = "PG";
        internal const string PRODUCT_PACK = "PK";
        internal const string PRODUCT_INSTANCE = "PI";
        internal const string EQUIPMENT = "EQ";
        internal const string ELECTRICAL_DEVICE = "ED";
    }
}
