namespace JaldeMex.Kernel.ExportRapsodie.Resources
{
    /// <summary>
    /// Keys, tags, table and column names used by the neutral-file export; the exchange file and
    /// the equipment database depend on these exact strings, so changing one changes the output or
    /// the lookup.
    /// </summary>
    public static class ExportRapsodieDictionary
    {
        /// <summary>
        /// Identifier written in the second field of every component line.
        /// </summary>
        public const string C_IDENT = "C";
        public const string CBBREAKER_BREAKING_CAPACITY = "BreakingCapacityLevel";
        public const string CBBREAKER_GST_ENTR = "Gst_Entr";
        public const string CBBREAKER_INSTALLATION = "Installation";
        public const string CDE_DEMAR = "CDE_DEMAR";
        public const string CDE_IE = "CDE_IE";
        public const string CDE_REGTH = "CDE_REGTH";
        /// <summary>
        /// Database column names are lower case, unlike GST_ENTR, which is the field name written
        /// into the file.
        /// </summary>
        public const string CONTACTOR_GST_ENTR = "gst_entr";
        public const string ECODIAL = "Ecodial";
        public const string ECODIAL_EXT = ".ecd";
        public const string ECODIAL_VERSION = "3.00";
        public const string G_IDENT = "G";
        public const string GST_ENTR = "GST_ENTR";
        public const string Ident = "Ident";
        public const string INST_DEB = "DEB";
        public const string INST_DIN = "DIN";
        public const string INST_FIX = "FIX";
        public const string Key = "Key";
        public const string LOCAL = "LOCAL";
        public const string MISSING_TAG = "Missing";
        /// <summary>
        /// PRT_DIFF is given one of these two tags, N or Y, as its second value.
        /// </summary>
        public const string N_TAG = "N";
        public const string NF = "NF";
        public const string NPRT_REF = "NPRT_REF";
        public const string PRT_CAL = "PRT_CAL";
        public const string PRT_CDECL = "PRT_CDECL";
        public const string PRT_DIFF = "PRT_DIFF";
        public const string PRT_INST = "PRT_INST";
        public const string PRT_INTER = "PRT_INTER";
        public const string PRT_NBP = "PRT_NBP";
        public const string PRT_NBPPP = "PRT_NBPPP";
        public const string PRT_PERFO = "PRT_PERFO";
        public const string PRT_REF = "PRT_REF";
        public const string PRT_TCDE = "PRT_TCDE";
        public const string SWITCH_GST_ENTR = "gst_entr";
        public const string TABLE_CBBREAKER = "CBBreaker";
        public const string TABLE_CONTACTOR = "Contactor";
        public const string TABLE_FUSECARRIER = "FuseCarrier";
        public const string TABLE_SWITCH = "Switch";
        public const string TABLE_THREL = "ThRel";
        public const string THREL_GST_ENTR = "gst_entr";
        public const string TYPE = "TYPE";
        public const string TYPE_ECD_CEP = "ECD_CEP";
        public const string TYPE_ECD_CONTACTEUR = "ECD_CONTACTEUR";
        public const string TYPE_ECD_DISJMOTEUR = "ECD_DISJMOTEUR";
        public const string TYPE_ECD_DISJONCTEUR = "ECD_DISJONCTEUR";
        public const string TYPE_ECD_INTER = "ECD_INTER";
        public const string TYPE_ECD_RELAIS = "ECD_RELAIS";
        public const string Val1 = "Val1";
        public const string Val2 = "Val2";
        public const string Y_TAG = "Y";
        public const string YES = "Yes";
        /// <summary>
        /// This constant holds ".xml" even though the file's lines are tab-separated.
        /// </summary>
        public const string NEUTRALFILE_EXT = ".xml";
        public const string RCD_GST_ENTR = "gst_entr";
        public const string TABLE_RCD = "RCD";
        /// <summary>
        /// Class and sensitivity of residual-current protection, written for both built-in and
        /// separate relay devices.
        /// </summary>
        public const string PRT_BDCLS = "PRT_BDCLS";
        public const string PRT_BDSEN = "PRT_BDSEN";
        public const string PRT_NAME = "PRT_NAME";

        /// <summary>
        /// Rating and interrupted-pole count of a modular contactor.
        /// </summary>
        public const string CDE_CAL = "CDE_CAL";
        public const string CDE_NBP = "CDE_NBP";

        public const string TABLE_MODULAR_CONTACTOR = "ModularContactor";
        public const string COLUMN_MC_ID = "ModConId";
    }
}
