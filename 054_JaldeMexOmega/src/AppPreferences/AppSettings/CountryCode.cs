/*
 * Two-letter country codes numbered 0 to 27, with ALL as 0, the default value of the type.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Enum for the country code used in Catalog 
    /// </summary>
    public enum CountryCode
    {
        ALL = 0,
        DE = 1,
        AT = 2,
        CH = 3,
        FR = 4,
        IT = 5,
        DK = 6,
        SE = 7,
        NO = 8,
        TR = 9,
        PL = 10,
        FI = 11,
        RU = 12,
        PT = 13,
        ES = 14,
        CL = 15,
        BE = 16,
        AU = 17,
        MX = 18,
        CO = 19,
        BR = 20,
        AR = 21,
        IL = 22,
        NL = 23,
        RO = 24,
        /// <summary>
        /// Value 25 is AE here, while RegionCode uses 25 for IMEA, so the two types cannot be cast
        /// into each other by number.
        /// </summary>
        AE = 25,
        EG = 26,
        IN = 27,
    }
}
