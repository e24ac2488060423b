/*
 * Top-level container for saved user settings: a TYPE tag and the list of PreferencesUser entries.
 */
using System.Collections.Generic;

namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
    /// <summary>
    /// User settings base class, containing user settings
    /// </summary>
    public class PreferencesBase
    {
        private string _TYPE;
        private List<PreferencesUser> _USERS;

        public string TYPE { get { return this._TYPE; } set { this._TYPE = value; } }
        public List<PreferencesUser> USERS { get { return this._USERS; } set { this._USERS = value; } }

        public PreferencesBase()
        {
            this.TYPE = "User Settings";
            // USERS starts as null, not as an empty list, so code that adds users must assign a
            // list first.
            this.USERS = null;
        }

    }
}
