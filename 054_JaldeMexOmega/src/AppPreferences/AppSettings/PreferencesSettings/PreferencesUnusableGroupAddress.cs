/*
 * Holds a start and stop string for an unusable group address range, both empty by default, with a
 * copy constructor that PreferencesUser uses to give each copy its own instance.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
    public class PreferencesUnusableGroupAddress
    {
        private string start;
        private string stop;

        public PreferencesUnusableGroupAddress()
        {
            this.start = "";
            this.stop = "";
        }

        /// <summary>
        /// A null argument throws NullReferenceException.
        /// </summary>
        public PreferencesUnusableGroupAddress(PreferencesUnusableGroupAddress _preferencesUnusableGroupAddress)
        {
            this.start = _preferencesUnusableGroupAddress.start;
            this.stop = _preferencesUnusableGroupAddress.stop;
        }

        public string Start { get { return this.start; } set { this.start = value; } }
        public string Stop { get { return this.stop; } set { this.stop = value; } }
    }
}
