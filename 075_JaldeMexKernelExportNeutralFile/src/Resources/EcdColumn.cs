namespace JaldeMex.Kernel.ExportNeutralFile.Resources {
    
    
    /// <summary>
    /// Default string comparison is case-sensitive, so "Key" matches only that mixed-case spelling.
    /// C_IDENT's value is "C", not its name.
    /// </summary>
    internal static class EcdColumn {
        public const string C_IDENT = "C";
        public const string GST_ENTR = "GST_ENTR";
        public const string Key = "Key";
        public const string LOCAL = "LOCAL";
        public const string NF = "NF";
        public const string PRT_CAL = "PRT_CAL";
        public const string PRT_CDECL = "PRT_CDECL";
        public const string PRT_DIFF = "PRT_DIFF";
        public const string PRT_INST = "PRT_INST";
        public const string PRT_NBPPP = "PRT_NBPPP";
        public const string PRT_PERFO = "PRT_PERFO";
        public const string PRT_REF = "PRT_REF";
        public const string PRT_TCDE = "PRT_TCDE";
        public const string TYPE = "TYPE";
        public const string CDE_CAL = "CDE_CAL";
        public const string CDE_NBP = "CDE_NBP";
    }
}
