/*
 * Represents a catalog region as a fixed set of shared instances, each pairing a RegionEnum value,
 * a RegionCode and a display label. GetRegionByCode turns a stored code string back into a region,
 * GetRegionFromCulture maps a culture name to one, and GetCatalogRegions returns the list offered
 * for selection. Both lookups return All for input they do not recognise, except that
 * GetRegionByCode throws when the text is neither a RegionCode name nor a number. PreferencesUser
 * combines GetRegionFromCulture with AsRegionCode to build the catalog code it stores.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    using System;
    using System.Collections.Generic;
    using Resources;


    public sealed class Region
    {
        #region Private Fields

        /// <summary>
        /// All and Selection hold identical values but are separate objects. Default and the
        /// lookups return All, while the catalog list holds Selection, and because Region does not
        /// override Equals, comparing the two with == or Equals gives false.
        /// </summary>
        private static readonly Region All = new Region(RegionEnum.All, RegionCode.ALL, Resources_Preferences.txtCustomerRegionSelection);
        private static readonly Region Selection = new Region(RegionEnum.All, RegionCode.ALL, Resources_Preferences.txtCustomerRegionSelection);
        /// <summary>
        /// Each label puts the native name first and the English name in parentheses.
        /// </summary>
        private static readonly Region Germany = new Region(RegionEnum.Germany, RegionCode.DE, "Deutschland (Germany)");
        private static readonly Region Austria = new Region(RegionEnum.Austria, RegionCode.AT, "Österreich (Austria)");
        private static readonly Region Switzerland = new Region(RegionEnum.Switzerland, RegionCode.CH, "Suisse (Switzerland)");
        private static readonly Region France = new Region(RegionEnum.France, RegionCode.FR, "France (France)");
        private static readonly Region Italy = new Region(RegionEnum.Italy, RegionCode.IT, "Italia (Italy)");
        private static readonly Region Denmark = new Region(RegionEnum.Denmark, RegionCode.DK, "Danmark (Denmark)");
        private static readonly Region Sweden = new Region(RegionEnum.Sweden, RegionCode.SE, "Sverige (Sweden)");
        private static readonly Region Norway = new Region(RegionEnum.Norway, RegionCode.NO, "Norge (Norway)");
        private static readonly Region Turkey = new Region(RegionEnum.Turkey, RegionCode.TR, "Türkiye (Turkey)");
        private static readonly Region Poland = new Region(RegionEnum.Poland, RegionCode.PL, "Polska (Poland)");
        private static readonly Region Finland = new Region(RegionEnum.Finland, RegionCode.FI, "Suomi (Finland)");
        /// <summary>
        /// Russia is returned by both lookups but is not in the catalog list below.
        /// </summary>
        private static readonly Region Russia = new Region(RegionEnum.Russia, RegionCode.RU, "Российская (Russia)");
        private static readonly Region Spain = new Region(RegionEnum.Spain, RegionCode.ES, "España (Spain)");
        private static readonly Region Portugal = new Region(RegionEnum.Portugal, RegionCode.PT, "Portugal (Portugal)");
        private static readonly Region Chile = new Region(RegionEnum.Chile, RegionCode.CL, "Chile (Chile)");
        private static readonly Region Belgium = new Region(RegionEnum.Belgium, RegionCode.BE, "Belgique (Belgium)");
        private static readonly Region Australia = new Region(RegionEnum.Australia, RegionCode.AU, "Australia (Australia)");
        private static readonly Region Mexico = new Region(RegionEnum.Mexico, RegionCode.MX, "México (Mexico)");
        private static readonly Region Colombia = new Region(RegionEnum.Columbia, RegionCode.CO, "Colombia (Colombia)");
        private static readonly Region Brazil = new Region(RegionEnum.Brazil, RegionCode.BR, "Brasil (Brazil)");
        private static readonly Region Argentina = new Region(RegionEnum.Argentina, RegionCode.AR, "Argentina (Argentina)");
        private static readonly Region Israel = new Region(RegionEnum.Israel, RegionCode.IL, "Israel (Israel)");
        private static readonly Region Netherlands = new Region(RegionEnum.Netherlands, RegionCode.NL, "Nederland (Netherlands)");
        private static readonly Region Romania = new Region(RegionEnum.Romania, RegionCode.RO, "România (Romania)");
        /// <summary>
        /// One region that covers several countries; GetRegionFromCulture sends the listed Indian
        /// cultures plus ar-EG and ar-AE here.
        /// </summary>
        private static readonly Region IMEA = new Region(RegionEnum.IMEA, RegionCode.IMEA, "IMEA (India, Middle East & Africa)");
        /// <summary>
        /// Selection comes first, then the countries in the order of their labels, with IMEA last:
        /// 25 entries in all, with Russia and All left out.
        /// </summary>
        private static readonly List<Region> AllRegions = new List<Region> { Selection, Argentina, Australia, Belgium, Brazil, Chile, Colombia,
            Denmark, Germany, Spain, France, Israel, Italy, Mexico, Netherlands, Norway, Austria, Poland, Portugal, Romania, Switzerland,
            Finland, Sweden, Turkey, IMEA };
        private readonly string label;
        private readonly RegionCode code;
        private readonly RegionEnum region;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Because the constructor is public, callers can build a region outside this set, but such
        /// an instance is never equal to a shared one, since equality is by reference.
        /// </summary>
        public Region(RegionEnum region, RegionCode code, string label)
        {
            this.region = region;
            this.label = label;
            this.code = code;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// ToString returns this text, so string conversion and data binding show the label.
        /// </summary>
        public string Label { get { return this.label; } }

        /// <summary>
        /// The fallback region, also used by PreferencesUser.Catalog when no catalog is stored.
        /// </summary>
        public static Region Default { get { return All; } }

        public RegionEnum AsRegionEnum { get { return this.region; } }

        public RegionCode AsRegionCode { get { return this.code; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            return this.label;
        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so adding or removing entries changes it for
        /// every later caller.
        /// </summary>
        public static List<Region> GetCatalogRegions()
        {
            return AllRegions;
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and also accepts numbers. "CH" and "3" both give
        /// Switzerland, and "99" parses to an undefined value that falls to All. "ch", an empty
        /// string or an unknown name throws ArgumentException, and null throws
        /// ArgumentNullException.
        /// </summary>
        public static Region GetRegionByCode(string code)
        {
            RegionCode customercode = (RegionCode)Enum.Parse(typeof(RegionCode), code);

            switch (customercode)
            {
                case RegionCode.ALL:
                    return All;

                case RegionCode.DE:
                    return Germany;

                case RegionCode.AT:
                    return Austria;

                case RegionCode.CH:
                    return Switzerland;

                case RegionCode.FR:
                    return France;

                case RegionCode.IT:
                    return Italy;

                case RegionCode.DK:
                    return Denmark;

                case RegionCode.SE:
                    return Sweden;

                case RegionCode.NO:
                    return Norway;

                case RegionCode.TR:
                    return Turkey;

                case RegionCode.PL:
                    return Poland;

                case RegionCode.FI:
                    return Finland;

                case RegionCode.RU:
                    return Russia;

                case RegionCode.PT:
                    return Portugal;

                case RegionCode.ES:
                    return Spain;

                case RegionCode.CL:
                    return Chile;

                case RegionCode.BE:
                    return Belgium;

                case RegionCode.AU:
                    return Australia;

                case RegionCode.MX:
                    return Mexico;

                case RegionCode.CO:
                    return Colombia;

                case RegionCode.BR:
                    return Brazil;

                case RegionCode.AR:
                    return Argentina;

                case RegionCode.IL:
                    return Israel;

                case RegionCode.NL:
                    return Netherlands;

                case RegionCode.RO:
                    return Romania;

                case RegionCode.IMEA:
                    return IMEA;

                // Reached only by numeric input outside the defined codes, since every named code
                // has its own case.
                default:
                    return All;
            }
        }

        /// <summary>
        /// Takes a full culture name such as "de-CH" and matches it exactly and case-sensitively. A
        /// null name, a neutral culture such as "de" or an unlisted one such as "en-US" returns
        /// All.
        /// </summary>
        public static Region GetRegionFromCulture(string language)
        {
            switch (language)
            {
                case "de-DE":
                    return Germany;

                case "de-AT":
                    return Austria;

                // Several cultures can map to the same region, as the three Swiss cultures do
                // here.
                case "fr-CH":
                case "de-CH":
                case "it-CH":
                    return Switzerland;

                case "fr-FR":
                    return France;

                case "it-IT":
                    return Italy;

                case "da-DK":
                    return Denmark;

                case "sv-SE":
                    return Sweden;

                case "nb-NO":
                    return Norway;

                case "tr-TR":
                    return Turkey;

                case "pl-PL":
                    return Poland;

                case "sv-FI":
                case "fi-FI":
                    return Finland;

                case "ru-RU":
                    return Russia;

                case "pt-PT":
                    return Portugal;

                case "es-ES":
                    return Spain;

                case "au-AU":
                case "en-AU":
                    return Australia;

                case "es-CL":
                    return Chile;

                case "mx-MX":
                case "es-MX":
                    return Mexico;

                case "co-CO":
                case "es-CO":
                    return Colombia;

                case "br-BR":
                case "pt-BR":
                    return Brazil;

                case "nl-BE":
                case "fr-BE":
                    return Belgium;

                case "es-AR":
                    return Argentina;

                case "he-IL":
                    return Israel;

                case "nl-NL":
                    return Netherlands;

                case "ro-RO":
                    return Romania;

                case "gu-IN":
                case "hi-IN":
                case "kn-IN":
                case "kok-IN":
                case "mr-IN":
                case "pa-IN":
                case "sa-IN":
                case "ta-IN":
                case "te-IN":
                case "en-IN":
                case "ar-EG":
                case "ar-AE":
                    return IMEA;

                default:
                    return All;
            }
        }

        #endregion Public Methods
    }
}
