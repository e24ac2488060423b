using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Interface language with its display label and culture name, as used by the language picker.
    /// </summary>
    public sealed class Language
    {
        //used by default
        public static readonly Language DefaultLanguage = new Language(LanguageLocalization.English, "English (English)", "en-US");

        public static readonly Language English = new Language(LanguageLocalization.English, "English (English)", "en-US");
        public static readonly Language French = new Language(LanguageLocalization.French, "Français (French)", "fr-FR");
        public static readonly Language Italian = new Language(LanguageLocalization.Italian, "Italiano (Italian)", "it-IT");
        public static readonly Language German = new Language(LanguageLocalization.German, "Deutsch (German)", "de-DE");
        public static readonly Language Danish = new Language(LanguageLocalization.Danish, "Dansk (Danish)", "da-DK");
        /// <summary>
        /// Uses Nynorsk "nn-NO"; "nb-NO" also maps here in GetLanguageFromCulture, so that culture
        /// does not survive a round trip.
        /// </summary>
        public static readonly Language Norwegian = new Language(LanguageLocalization.Norwegian, "Norsk (Norwegian)", "nn-NO");
        public static readonly Language Finnish = new Language(LanguageLocalization.Finnish, "Suomalainen (Finnish)", "fi-FI");
        public static readonly Language Spanish = new Language(LanguageLocalization.Spanish, "Español (Spanish)", "es-ES");
        public static readonly Language Swedish = new Language(LanguageLocalization.Swedish, "Svenska (Swedish)", "sv-SE");
        public static readonly Language Portuguese = new Language(LanguageLocalization.Portuguese, "Português (Portuguese)", "pt-PT");
        public static readonly Language Dutch = new Language(LanguageLocalization.Dutch, "Nederlands (Dutch)", "nl-NL");
        public static readonly Language Polish = new Language(LanguageLocalization.Polish, "Polski (Polish)", "pl-PL");

        private readonly string _label;
        private readonly LanguageLocalization _language;
        private readonly string _culture;

        public Language(LanguageLocalization language, string label, string culture)
        {
            _language = language;
            _label = label;
            _culture = culture;
        }

        public override string ToString()
        {
            return _label;
        }

        public LanguageLocalization ToEnum()
        {
            return _language;
        }

        public string ToCulture()
        {
            return _culture;
        }

        /// <summary>
        /// Builds a new list on each call, sorted by label with the current culture's comparer. For
        /// example, "Dansk (Danish)" comes before "Deutsch (German)", so the order is not the order
        /// of the initializer.
        /// </summary>
        public static List<Language> GetLanguages()
        {
            List<Language> _languages = new List<Language>()
            {
                English,
                French,
                Italian,
                German,
                Danish,
                Norwegian,
                Finnish,
                Swedish,
                Portuguese,
                Dutch,
                Polish,
                Spanish,
            };
            return _languages.OrderBy(l => l._label).ToList();
        }

        /// <summary>
        /// Exact, case-sensitive match on the culture name. Several regional cultures share one
        /// language, for example "fr-CA" gives French, which reports "fr-FR". Null, an empty string
        /// or an unknown culture gives English.
        /// </summary>
        public static Language GetLanguageFromCulture(string culture)
        {
            switch (culture)
            {
                case "fr-FR":
                case "fr-CH":
                case "fr-CA":
                case "fr-BE":
                    return French;
                case "en-GB":
                case "en-US":
                    return English;
                case "de-DE":
                    return German;
                case "da-DK":
                    return Danish;
                case "it-IT":
                case "it-CH":
                    return Italian;
                case "pt-PT":
                    return Portuguese;
                case "es-ES":
                case "es-CL":
                    return Spanish;
                case "fi-FI":
                    return Finnish;
                case "sv-SE":
                    return Swedish;
                case "nn-NO":
                case "nb-NO":
                    return Norwegian;
                case "nl-NL":
                case "nl-BE":
                    return Dutch;
                case "pl-PL":
                    return Polish;
                default:
                    return English;
            }
        }

    }
}
