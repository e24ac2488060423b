using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    ///     Class <c>Preferences</c> used to process preferences management.
    /// </summary>
    public sealed class Preferences
    {
        #region Variables

        /// <summary>
        /// Class <c>logger</c> used to log others exceptions or messages.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     Class <c>instance</c> private variable in use to store the instance. To respect the design pattern for singleton
        ///     we create an instantiated object.
        /// </summary>
        private static Preferences instance;

        /// <summary>
        ///     variable to store access configSettings in Singleton model
        /// </summary>
        private IConfigSettings configSettings;

        #endregion

        #region Properties

        /// <summary>
        ///     Preferences object
        /// </summary>
        public PreferencesBase JsonUserSettings { get; set; }

        /// <summary>
        ///     Current user <c>Infos</c>.
        /// </summary>
        public PreferencesUser Infos { get; set; }

        /// <summary>
        ///     Collection all user <c>JsonUsers</c>.
        /// </summary>
        public List<PreferencesUser> JsonUsers { get; set; }

        /// <summary>
        ///     Class <c>instance</c> public variable in use to get the instance. Either we create a new one or we give a
        ///     reference to
        ///     the instatiated one.
        /// </summary>
        public static Preferences Instance => instance ?? (instance = new Preferences());

        #endregion

        #region Singleton

        /// <summary>
        ///     Releases the singleton instance
        /// </summary>
        public static void Dispose()
        {
            // The next Instance access builds a new object and reads the file again.
            instance = null;
        }

        /// <summary>
        ///     Constructor <c>Preferences</c>.
        /// </summary>
        /// <exception cref="Exception">
        ///     <c>Exception</c> Exception raised if error detected.
        /// </exception>
        private Preferences()
        {
            configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            // If the constructor throws, the instance field stays null, so the next Instance
            // access tries again.
            if (configSettings == null)
            {
                throw new Exception();
            }

            // Load all preferences from user's file
            if (!Load())
            {
                // If not available set default values
                DefaultPreferences();
            }
        }

        #endregion

        #region Methods
        /// <summary>
        ///     Methods <c>Load</c>.
        /// </summary>
        private bool Load()
        {
            try
            {
                var fileName = Path.Combine(
                    configSettings.UserDataFolder,
                    configSettings.PreferencesFileName);

                // If file don't exist, it's not an error!
                if (!File.Exists(fileName))
                {
                    // A missing file leads to defaults, which are saved at once, so the file
                    // exists on the next run.
                    return false;
                }

                using (var reader = new StreamReader(fileName))
                {    
                     string cryptedValue = reader.ReadToEnd();
                     reader.Close(); 

                    // Key used to decrypt the data read from file
                    var defaultHashKey = configSettings.GlobalAESKey;

                    // Decrypte the value read and store it in plain results besides
                    var result = AESEncrypteDecrypte.DecrypteStringWithPassword(cryptedValue, defaultHashKey);
            // The decrypted result is plain JSON for PreferencesBase.
            JsonUserSettings = JsonConvert.DeserializeObject<PreferencesBase>(result);

                    // Collection
                    JsonUsers = new List<PreferencesUser>();
                    // JsonUsers becomes a separate list from JsonUserSettings.USERS, so later
                    // changes to one are not seen in the other.
                    foreach (var value in JsonUserSettings.USERS)
                    {
                        JsonUsers.Add(value);
                    }

                    // Null when the file holds no users.
                    Infos = JsonUsers.FirstOrDefault();

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including a bad key, unreadable data, invalid JSON or a null
                // USERS list, is logged and reported as false, so the constructor builds defaults
                // and overwrites the file.
                logger.Error(ex, "Error while loading preferences from file: {0}", ex);
                return false;
            }
        }

        /// <summary>
        ///     Methods <c>Save</c>.
        /// </summary>
        public void Save()
        {
            // Save config for TeacherMode
            Infos.ShowTeacherMode = TeacherMode.Instance.IsTeacher;

            // Save config for KonamiCode
            Infos.ShowAdminMode = KonamiCode.Instance.IsAdmin;

            // Clear old values
            JsonUserSettings.USERS.Clear();

            // And update by current user
            JsonUserSettings.USERS.Add(Infos);

            // Data format to save it
            var currentJson = JsonConvert.SerializeObject(JsonUserSettings);

            // Key used to encrypt
            var defaultHashKey = configSettings.GlobalAESKey;

            // Save on the Json file "Crypted" - AES
            // AES cypher used to encrypt and decrypt password and data.
            var aesCypher = AESEncrypteDecrypte.EncrypteStringWithPassword(currentJson, defaultHashKey);

            // Write into the file
            File.WriteAllText(Path.Combine(configSettings.UserDataFolder, configSettings.PreferencesFileName), aesCypher);
        }

        /// <summary>
        ///     Methods <c>DefaultPreferences</c>.
        /// </summary>
        private void DefaultPreferences()
        {
            JsonUsers = new List<PreferencesUser>();

            // Here USERS and JsonUsers are the same list, so the user added by CreateUser also
            // appears in USERS.
            JsonUserSettings = new PreferencesBase
            {
                USERS = JsonUsers
            };

            // Infos must be set before Save, because Save writes the mode flags into it.
            Infos = CreateUser();

            // The only place where we save without asking it
            Save();
        }

        /// <summary>
        ///     Methods <c>CreateUser</c>.
        /// </summary>
        private PreferencesUser CreateUser(string name = "none")
        {
            // Get access to the user
            var user = new PreferencesUser
            {
                UserName = name
            };

            // Add to the list
            JsonUsers.Add(user);

            return user;
        }

        /// <summary>
        ///     Methods <c>CheckUserLimitation</c>.
        /// </summary>
        private void CheckUserLimitation()
        {
            // Get the number of users
            if (JsonUsers.Count > 20)
            {
                // The oldest user
                var counter = 0;
                PreferencesUser user = null;

                // Search the oldest user
                foreach (var value in JsonUsers)
                {
                    if (value.UserId != "none")
                    {
                        // A counter of zero means no candidate yet. The smallest LastConnexion
                        // wins, so for values 5, 3 and 9 the entry with 3 is removed.
                        if (counter == 0 || value.LastConnexion < counter)
                        {
                            counter = value.LastConnexion;
                            user = value;
                        }
                    }
                }

                // Only one entry is removed per call, so 21 users drop to 20. Nothing is removed
                // when every entry is skipped.
                if (user != null)
                {
                    JsonUsers.Remove(user);
                }
            }
        }
        #endregion

    }

}
