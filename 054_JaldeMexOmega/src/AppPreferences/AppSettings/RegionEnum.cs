/*
 * Region identifiers 0 to 25, with All as 0 and IMEA as 25. Spain is 13 and Portugal 14, the
 * reverse of ES and PT in RegionCode, so Region stores both values rather than casting one to the
 * other.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Enumeration for Customer Country.
    /// </summary>
    public enum RegionEnum
    {
        All = 0,
        Germany = 1,
        Austria = 2,
        Switzerland = 3,
        France = 4,
        Italy = 5,
        Denmark = 6,
        Sweden = 7,
        Norway = 8,
        Turkey = 9,
        Poland = 10,
        Finland = 11,
        Russia = 12,
        Spain = 13,
        Portugal = 14,
        Chile = 15,
        Belgium = 16,
        Australia = 17,
        Mexico = 18,
        Columbia = 19,
        Brazil = 20,
        Argentina = 21,
        Israel = 22,
        Netherlands = 23,
        Romania = 24,
        IMEA = 25,
    }
}
