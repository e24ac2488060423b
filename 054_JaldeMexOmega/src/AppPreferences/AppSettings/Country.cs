using JaldeMex.Omega.AppPreferences.Resources;
using System.Collections.Generic;
using System.Linq;
using Language = System.Globalization.CultureInfo;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// One display entry per country. Instances are shared statics, so compare them by reference or
    /// by AsCountryEnum.
    /// </summary>
    public sealed class Country
    {
        //use by default when country is null, not valid
        public static Country Default => All;

        private static readonly Country All = new Country(CountryEnum.All, CountryCode.ALL, Resources_Preferences.txtCustomerCountrySelection);
        /// <summary>
        /// Same values as All but a separate instance. It is the entry shown first in the list and
        /// the one returned for old index 0.
        /// </summary>
        private static readonly Country Selection = new Country(CountryEnum.All, CountryCode.ALL, Resources_Preferences.txtCustomerCountrySelection);
        private static readonly Country Germany = new Country(CountryEnum.Germany, CountryCode.DE, "Deutschland (Germany)");
        private static readonly Country Austria = new Country(CountryEnum.Austria, CountryCode.AT, "Österreich (Austria)");
        private static readonly Country Switzerland = new Country(CountryEnum.Switzerland, CountryCode.CH, "Suisse (Switzerland)");
        private static readonly Country France = new Country(CountryEnum.France, CountryCode.FR, "France (France)");
        private static readonly Country Italy = new Country(CountryEnum.Italy, CountryCode.IT, "Italia (Italy)");
        private static readonly Country Denmark = new Country(CountryEnum.Denmark, CountryCode.DK, "Danmark (Denmark)");
        private static readonly Country Sweden = new Country(CountryEnum.Sweden, CountryCode.SE, "Sverige (Sweden)");
        private static readonly Country Norway = new Country(CountryEnum.Norway, CountryCode.NO, "Norge (Norway)");
        private static readonly Country Turkey = new Country(CountryEnum.Turkey, CountryCode.TR, "Türkiye (Turkey)");
        private static readonly Country Poland = new Country(CountryEnum.Poland, CountryCode.PL, "Polska (Poland)");
        private static readonly Country Finland = new Country(CountryEnum.Finland, CountryCode.FI, "Suomi (Finland)");
        private static readonly Country Russia = new Country(CountryEnum.Russia, CountryCode.RU, "Российская (Russia)");
        private static readonly Country Spain = new Country(CountryEnum.Spain, CountryCode.ES, "España (Spain)");
        private static readonly Country Portugal = new Country(CountryEnum.Portugal, CountryCode.PT, "Portugal (Portugal)");
        private static readonly Country Chile = new Country(CountryEnum.Chile, CountryCode.CL, "Chile (Chile)");
        private static readonly Country Belgium = new Country(CountryEnum.Belgium, CountryCode.BE, "Belgique (Belgium)");

        private static readonly Country Australia = new Country(CountryEnum.Australia, CountryCode.AU, "Australia (Australia)");
        private static readonly Country Mexico = new Country(CountryEnum.Mexico, CountryCode.MX, "México (Mexico)");
        private static readonly Country Colombia = new Country(CountryEnum.Columbia, CountryCode.CO, "Colombia (Colombia)");
        private static readonly Country Brazil = new Country(CountryEnum.Brazil, CountryCode.BR, "Brasil (Brazil)");
        private static readonly Country Argentina = new Country(CountryEnum.Argentina, CountryCode.AR, "Argentina (Argentina)");

        private static readonly Country Israel = new Country(CountryEnum.Israel, CountryCode.IL, "Israel (Israel)");
        private static readonly Country Netherlands = new Country(CountryEnum.Netherlands, CountryCode.NL, "Nederland (Netherlands)");
        private static readonly Country Romania = new Country(CountryEnum.Romania, CountryCode.RO, "România (Romania)");
        private static readonly Country UnitedArabEmirates = new Country(CountryEnum.UnitedArabEmirates, CountryCode.AE, "إمارات عربية متحدة (United Arab Emirates)");
        private static readonly Country Egypt = new Country(CountryEnum.Egypt, CountryCode.EG, "مصر (Egypt)");
        private static readonly Country India = new Country(CountryEnum.India, CountryCode.IN, "भारत गणराज्य (India)");
        private readonly string label;
        private readonly CountryCode code;
        private readonly CountryEnum country;

        /// <summary>
        /// Display order for the country picker, with Selection first. Every Country returned to
        /// callers should also appear here, otherwise a lookup by enum will not find it.
        /// </summary>
        private static readonly List<Country> AllCountries = new List<Country> { Selection, Argentina, Australia, Belgium, Brazil, Chile, Colombia, Denmark, Germany, Spain, France, Israel, Italy, Mexico, Netherlands, Norway, Austria, Poland, Portugal, Romania, Switzerland, Finland, Sweden, Turkey, Russia, UnitedArabEmirates, Egypt, India };
        
        public string Label => label;
        public CountryEnum AsCountryEnum => country;
        public CountryCode AsCountryCode => code;

        public Country(CountryEnum country, CountryCode code, string label)
        {
            this.country = country;
            this.label = label;
            this.code = code;
        }

        public override string ToString()
        {
            return label;
        }

        /// <summary>
        /// Returns the shared list itself, so changes a caller makes to it affect every later
        /// caller.
        /// </summary>
        public static List<Country> GetCustomerCountries()
        {
            return AllCountries;
        }

        public static Country GetCountryByEnum(CountryEnum country)
        {
            // Returns the first list entry with that enum. Values not in the list fall back to
            // All, not Selection. CountryEnum.All hits Selection first because Selection comes
            // first in the list.
            return AllCountries.FirstOrDefault(c => c.AsCountryEnum == country) ?? All;
        }

        /// <summary>
        /// Maps a stored numeric index to a country. These positions are fixed and must not be
        /// renumbered. Indexes outside 0..16 give All.
        /// </summary>
        public static Country GetCountryFromOldIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return Selection;
                case 1:
                    return Belgium;
                case 2:
                    return Chile;
                case 3:
                    return Denmark;
                case 4:
                    return Germany;
                case 5:
                    return Spain;
                case 6:
                    return France;
                case 7:
                    return Italy;
                case 8:
                    return Norway;
                case 9:
                    return Austria;
                case 10:
                    return Poland;
                case 11:
                    return Portugal;
                case 12:
                    return Switzerland;
                case 13:
                    return Finland;
                case 14:
                    return Sweden;
                case 15:
                    return Turkey;
                case 16:
                    return Russia;
                default:
                    return All;
            }
        }
    }
}
