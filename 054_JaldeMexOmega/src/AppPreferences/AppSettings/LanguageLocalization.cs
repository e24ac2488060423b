/*
 * Languages numbered 0 to 12; French is 0, so a default or uninitialized LanguageLocalization
 * value means French, not English.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Enumeration for ETS Language.
    /// </summary>
    public enum LanguageLocalization
    {
        French = 0,
        English = 1,
        Italian = 2,
        German = 3,
        Russian = 4,
        Danish = 5,
        Finnish = 6,
        Norwegian = 7,
        Portuguese = 8,
        Spanish = 9,
        Swedish = 10,
        Dutch = 11,
        Polish = 12
    }
}
