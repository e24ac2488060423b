namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Constants values for some tables used in french normative calculation.
    /// </summary>
    public static class ElectricalResourceConstants
    {
        /// <summary>
        /// B.52.1 standard table name 
        /// </summary>
        public const string TableName_B_52_1 = "B-52-1";

        /// <summary>
        /// B.52.2 standard table name
        /// </summary>
        public const string TableName_B_52_2 = "B-52-2";
        
        /// <summary>
        /// B.52.3 standard table name
        /// </summary>
        public const string TableName_B_52_3 = "B-52-3";

        /// <summary>
        /// B.52.4 standard table name
        /// </summary>
        public const string TableName_B_52_4 = "B-52-4";

        /// <summary>
        /// B.52.5 standard table name
        /// </summary>
        public const string TableName_B_52_5 = "B-52-5";

        /// <summary>
        /// B.52.6 standard table name
        /// </summary>
        public const string TableName_B_52_6 = "B-52-6";

        /// <summary>
        /// B.52.7 standard table name
        /// </summary>
        public const string TableName_B_52_7 = "B-52-7";

        /// <summary>
        /// B.52.8 standard table name
        /// </summary>
        public const string TableName_B_52_8 = "B-52-8";

        /// <summary>
        /// B.52.9 standard table name
        /// </summary>
        public const string TableName_B_52_9 = "B-52-9";

        /// <summary>
        /// B.52.10 standard table name
        /// </summary>
        public const string TableName_B_52_10 = "B-52-10";

        /// <summary>
        /// B.52.11 standard table name
        /// </summary>
        public const string TableName_B_52_11 = "B-52-11";

        /// <summary>
        /// B.52.12 standard table name
        /// </summary>
        public const string TableName_B_52_12 = "B-52-12";

        /// <summary>
        /// B.52.13 standard table name
        /// </summary>
        public const string TableName_B_52_13 = "B-52-13";

        /// <summary>
        /// B.52.14 standard table name
        /// </summary>
        public const string TableName_B_52_14 = "B-52-14";

        /// <summary>
        /// B.52.15 standard table name
        /// </summary>
        public const string TableName_B_52_15 = "B-52-15";

        /// <summary>
        /// B.52.16 standard table name
        /// </summary>
        public const string TableName_B_52_16 = "B-52-16";

        /// <summary>
        /// B.52.17 standard table name
        /// </summary>
        public const string TableName_B_52_17 = "B-52-17";

        /// <summary>
        /// B.52.18 standard table name
        /// </summary>
        public const string TableName_B_52_18 = "B-52-18";

        /// <summary>
        /// B.52.19 standard table name
        /// </summary>
        public const string TableName_B_52_19 = "B-52-19";

        /// <summary>
        /// B.52.20 standard table name
        /// </summary>
        public const string TableName_B_52_20 = "B-52-20";

        /// <summary>
        /// B.52.21 standard table name
        /// </summary>
        public const string TableName_B_52_21 = "B-52-21";

        /// <summary>
        /// B.52.22 standard table name
        /// </summary>
        public const string TableName_B_52_22 = "B-52-22";

        /// <summary>
        /// B.52.23 standard table name
        /// </summary>
        public const string TableName_B_52_23 = "B-52-23";
    }
}
