/*
 * Holds one user's saved preferences: identity, LastConnexion, language, catalog region code,
 * company name, an unusable group address range and several mode flags. The parameterless
 * constructor fills defaults from the current cultures, a resource string and an IConfigSettings
 * resolved through DIHelper. The copy constructor copies a subset of the fields and deep-copies
 * the group address range. The Language and Catalog getters return the stored text, or a default
 * when it is null or empty, and only some boolean setters raise change notifications through
 * OnPropertyChanged.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.AppPreferences.Resources;
using System;
using System.Globalization;

namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
    public class PreferencesUser : NotifyPropertyChangedBase
    {
        private string userId;
        private string userName;
        private int lastConnexion;
        private int spares;
        private string language;
        private string catalog;
        private string companyName;
        private PreferencesUnusableGroupAddress unusableGroupAddress;
        private bool showAdminMode;
        private bool showTeacherMode;
        private bool garbageCollectorEnabled;
        private bool designDebugPanelEnabled;
        private string selectedGrpAddressScheme;
        private bool advancedParametersEnabled;

        public string UserId { get { return this.userId; } set { this.userId = value; } }
        public string UserName { get { return this.userName; } set { this.userName = value; } }
        public int LastConnexion { get { return this.lastConnexion; } set { this.lastConnexion = value; } }
        public int Spares { get { return this.spares; } set { this.spares = value; } }
        public string SelectedGrpAddressScheme { get { return this.selectedGrpAddressScheme; } set { this.selectedGrpAddressScheme = value; } }

        /// <summary>
        /// Raises a notification on every set, even when the value is unchanged; ShowAdminMode and
        /// ShowTeacherMode behave the same way, unlike the guarded setters further down.
        /// </summary>
        public bool AdvancedParametersEnabled { get { return this.advancedParametersEnabled; } set { this.advancedParametersEnabled = value; OnPropertyChanged("AdvancedParametersEnabled"); } }

        /// <summary>
        /// The initializer sets Unknown for both constructors before their bodies run; the copy
        /// constructor then overwrites it with the source's value.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GroupAddressSchemeEnum GroupAddressScheme { get; set; } = GroupAddressSchemeEnum.Unknown;

        public string Language
        {
            get
            {
                if (!string.IsNullOrEmpty(this.language))
                {
                    return this.language;
                }

                // Because of this fallback the getter can return a value even when the backing
                // field is null or empty.
                return AppSettings.Language.DefaultLanguage.ToCulture();
            }
            set
            {
                this.language = value;
            }
        }

        public string Catalog
        {
            get
            {
                if (!string.IsNullOrEmpty(this.catalog))
                {
                    return this.catalog;
                }

                // Region.Default is the All region, so with no stored catalog this returns "ALL",
                // which GetRegionByCode maps back to that same region.
                return Region.Default.AsRegionCode.ToString();
            }
            set
            {
                this.catalog = value;
            }
        }

        public string CompanyName { get { return this.companyName; } set { this.companyName = value; } }
        public PreferencesUnusableGroupAddress UnusableGroupAddress { get { return this.unusableGroupAddress; } set { this.unusableGroupAddress = value; } }
        public bool ShowAdminMode { get { return this.showAdminMode; } set { this.showAdminMode = value; OnPropertyChanged("ShowAdminMode"); } }
        public bool ShowTeacherMode { get { return this.showTeacherMode; } set { this.showTeacherMode = value; OnPropertyChanged("ShowTeacherMode"); } }
        /// <summary>
        /// Unlike the setters above, these two raise a notification only when the value actually
        /// changes.
        /// </summary>
        public bool GarbageCollectorEnabled { get { return this.garbageCollectorEnabled; } set { if (this.garbageCollectorEnabled != value) { this.garbageCollectorEnabled = value; OnPropertyChanged("GarbageCollectorEnabled"); } } }
        public bool DesignDebugPanelEnabled { get { return this.designDebugPanelEnabled; } set { if (this.designDebugPanelEnabled != value) { this.designDebugPanelEnabled = value; OnPropertyChanged("DesignDebugPanelEnabled"); } } }


        public PreferencesUser()
        {
            // Resolved first because the last step reads IsIntegratorVersion from it.
            IConfigSettings configService = (IConfigSettings)DIHelper.GetRequiredService<IConfigSettings>();

            this.userId = Guid.NewGuid().ToString();
            this.userName = "none";
            // Whole seconds since the Unix epoch in UTC; the cast drops the fraction, so 90.7
            // seconds is stored as 90.
            this.lastConnexion = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            this.spares = 0;

            // Takes the UI culture name, such as "de-DE", while the catalog below is derived from
            // CurrentCulture, which can be a different culture.
            this.language = System.Globalization.CultureInfo.CurrentUICulture.Name;
            // CultureInfo.ToString gives the culture name. For example, "fr-CH" yields Switzerland
            // and stores "CH", while a culture that GetRegionFromCulture does not list, such as
            // "en-US", stores "ALL".
            this.catalog = Region.GetRegionFromCulture(CultureInfo.CurrentCulture.ToString()).AsRegionCode.ToString();

            this.unusableGroupAddress = new PreferencesUnusableGroupAddress();
            this.showAdminMode = false;
            this.showTeacherMode = false;
            this.companyName = Resources_Preferences.txtDefaultCompanyName;
            // Advanced parameters start enabled only when IsIntegratorVersion is true; the flags
            // not assigned here stay false and SelectedGrpAddressScheme stays null.
            this.advancedParametersEnabled = configService.IsIntegratorVersion;
        }

        /// <summary>
        /// ShowAdminMode, ShowTeacherMode, GarbageCollectorEnabled, DesignDebugPanelEnabled and
        /// SelectedGrpAddressScheme are not copied and keep their defaults, and no service is
        /// resolved here.
        /// </summary>
        public PreferencesUser(PreferencesUser preferenceUser)

        {
            this.userId = preferenceUser.userId;
            this.userName = preferenceUser.userName;
            this.lastConnexion = preferenceUser.lastConnexion;
            this.spares = preferenceUser.spares;
            this.GroupAddressScheme = preferenceUser.GroupAddressScheme;
            // Reads the backing fields rather than the getters, so a null or empty language or
            // catalog stays empty in the copy instead of becoming the fallback value.
            this.language = preferenceUser.language;
            this.catalog = preferenceUser.catalog;
            // Gives the copy its own range object, so later edits to one user's range do not
            // affect the other.
            this.unusableGroupAddress = new PreferencesUnusableGroupAddress(preferenceUser.unusableGroupAddress);
            // A null or empty company name is replaced by the default resource text, so a blank
            // name never survives a copy.
            this.companyName = string.IsNullOrEmpty(preferenceUser.CompanyName) ? Resources_Preferences.txtDefaultCompanyName : preferenceUser.CompanyName;
            this.advancedParametersEnabled = preferenceUser.advancedParametersEnabled;
        }
    }
}
