namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Security;
    using UserDataManagement;
    using PACE.CSProxyManagement;
    using Properties;

    /// <summary>
    /// Manage the registration state of an application
    /// </summary>
    public class ActivationService : IActivationService
    {
        /// <summary>
        /// Nested class containing the state of the application
        /// </summary>
        private class ActivationState : IActivationState
        {
            /// <summary>
            /// Gets or sets the license key.
            /// </summary>
            /// <value>The license key.</value>
            public string LicenseKey
            {
                get
                {
                    string licenseKey = null;
                    if (RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.ActivationKeyParameterName) != null)
                    {
                        licenseKey = RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.ActivationKeyParameterName);
                    }

                    return licenseKey;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.ActivationKeyParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the mode.
            /// </summary>
            /// <value>The mode.</value>
            public ModeEnumeration RegistrationMode
            {
                get
                {
                    ModeEnumeration modeValue = ModeEnumeration.Undefined;
                    if (Enum.IsDefined(typeof(ModeEnumeration), RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.RegistrationModeParameterName)))
                    {
                        modeValue = (ModeEnumeration) Enum.Parse(typeof(ModeEnumeration), RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.RegistrationModeParameterName));
                    }

                    return modeValue;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.RegistrationModeParameterName, value.ToString());
                }
            }

            /// <summary>
            /// Gets or sets the maximum date.
            /// </summary>
            /// <value>The maximum date.</value>
            public DateTime MaximumDate
            {
                get
                {
                    DateTime maximumDate = DateTime.Now;
                    if (!string.IsNullOrEmpty(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.LimitDateParameterName)))
                    {
                        maximumDate = DateTime.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.LimitDateParameterName), CultureInfo.InvariantCulture);
                    }

                    return maximumDate;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.LimitDateParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

           /// <summary>
            /// Gets or sets the trial period duration (infinity/duration mode that is not activated).
            /// </summary>
            /// <value>The trial period duration.</value>
            public static int TrialPeriodDuration
            {
                get
                {
                    int durationBeforeExpiration = 0;
                    if (!string.IsNullOrEmpty(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.TrialPeriodDurationParameterName)))
                    {
                        durationBeforeExpiration = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.TrialPeriodDurationParameterName), CultureInfo.InvariantCulture);
                    }

                    return durationBeforeExpiration;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.TrialPeriodDurationParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the maximum launch.
            /// </summary>
            /// <value>The maximum launch.</value>
            public int MaximumLaunch
            {
                get
                {
                    int maximumLaunch = -1;
                    try
                    {
                       if (!string.IsNullOrEmpty(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.MaximumLaunchParameterName)))
                        {
                            maximumLaunch = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.MaximumLaunchParameterName), CultureInfo.InvariantCulture);
                        }
                    }
                    catch (FormatException)
                    {
                        maximumLaunch = -1;
                    }

                    return maximumLaunch;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.MaximumLaunchParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the remaining count (number of availible launches or days depending mode value).
            /// </summary>
            /// <value>The remaining count.</value>
            public int RemainingCount
            {
                get
                {
                    ModeEnumeration mode = this.RegistrationMode;

                    switch (mode)
                    {
                        case ModeEnumeration.Counting:

                            if (!string.IsNullOrEmpty(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.CurrentLaunchCountParameterName)))
                            {
                                return int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.CurrentLaunchCountParameterName), CultureInfo.InvariantCulture);
                            }

                            break;

                        case ModeEnumeration.Duration:

                            // remaining days until the limit date
                            if (!string.IsNullOrEmpty(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.LimitDateParameterName)))
                            {
                                DateTime limitDate = DateTime.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.LimitDateParameterName), CultureInfo.InvariantCulture);
                                return limitDate.Subtract(DateTime.Now).Days;
                            }

                            break;
                    }

                    return -1;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.CurrentLaunchCountParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the key validity period1.
            /// </summary>
            /// <value>The key validity period1.</value>
            public static int KeyValidityPeriod1
            {
                get
                {
                    int validityPeriod1 = 12;
                    try
                    {
                        if (RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod1ParameterName) != null)
                        {
                            validityPeriod1 = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod1ParameterName), CultureInfo.InvariantCulture);
                        }
                    }
                    catch (FormatException)
                    {
                        validityPeriod1 = 12;
                    }

                    return validityPeriod1;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.KeyValidityPeriod1ParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the key validity period2.
            /// </summary>
            /// <value>The key validity period2.</value>
            public static int KeyValidityPeriod2
            {
                get
                {
                    int validityPeriod2 = 12;
                    try
                    {
                        if (RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod2ParameterName) != null)
                        {
                            validityPeriod2 = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod2ParameterName), CultureInfo.InvariantCulture);
                        }
                    }
                    catch (FormatException)
                    {
                        validityPeriod2 = 12;
                    }

                    return validityPeriod2;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.KeyValidityPeriod2ParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the key validity period3.
            /// </summary>
            /// <value>The key validity period3.</value>
            public static int KeyValidityPeriod3
            {
                get
                {
                    int validityPeriod3 = 12;
                    try
                    {
                        if (RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod3ParameterName) != null)
                        {
                            validityPeriod3 = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod3ParameterName), CultureInfo.InvariantCulture);
                        }
                    }
                    catch (FormatException)
                    {
                        validityPeriod3 = 12;
                    }

                    return validityPeriod3;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.KeyValidityPeriod3ParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the key validity period4.
            /// </summary>
            /// <value>The key validity period4.</value>
            public static int KeyValidityPeriod4
            {
                get
                {
                    int validityPeriod4 = 12;
                    try
                    {
                        if (RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod4ParameterName) != null)
                        {
                            validityPeriod4 = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.KeyValidityPeriod4ParameterName), CultureInfo.InvariantCulture);
                        }
                    }
                    catch (FormatException)
                    {
                        validityPeriod4 = 12;
                    }

                    return validityPeriod4;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.KeyValidityPeriod4ParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Gets or sets the period number.
            /// </summary>
            /// <value>The period number.</value>
            public static int PeriodNumber
            {
                get
                {
                    int periodNumberValue = 0;
                    try
                    {
                        if (RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.PeriodNumberParameterName) != null)
                        {
                            periodNumberValue = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.PeriodNumberParameterName), CultureInfo.InvariantCulture);
                        }
                    }
                    catch (FormatException)
                    {
                        periodNumberValue = 0;
                    }

                    return periodNumberValue;
                }

                set
                {
                    RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.PeriodNumberParameterName, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Activation state of the application
        /// </summary>
        private ActivationState state;
        /// <summary>
        /// Registration service dedicated to configuration
        /// </summary>
        private RegistrationService registrationService;
        /// <summary>
        /// Application Id of current configuration
        /// </summary>
        private string applicationId;
        /// <summary>
        /// Secure key corresponding to the application.
        /// </summary>
        private int secureKey;
        /// <summary>
        /// Dictionnary corresponding to conversion from encrypted to text
        /// </summary>
        private Dictionary<char, char> conversionTable;
        /// <summary>
        /// Determine if we dont override previous registration information
        /// </summary>
        private bool overridePrevious = false;
        /// <summary>
        /// Determine if registration directory was just created or not
        /// </summary>
        private bool wasRegistrationDirectoryJustCreated;
        /// <summary>
        /// Registration directory given by the caller, if any
        /// </summary>
        private string registrationDirectory;

        /// <summary>
        /// Gets the Application ID identifier of the quote/order for which license keys are computed within Genkit
        /// </summary>
        /// <value>The Application Id.</value>
        public string ApplicationId
        {
            get
            {
                return this.applicationId;
            }
        }

        /// <summary>
        /// Gets the activation state.
        /// </summary>
        /// <value>The activation state.</value>
        public IActivationState State
        {
            get
            {
                return this.state;
            }
        }

        /// <summary>
        /// Gets the registration service.
        /// </summary>
        /// <value>The registration service.</value>
        public IRegistrationService RegistrationService
        {
            get
            {
                return this.registrationService;
            }
        }

        #region Events

        /// <summary>
        /// Event is launch just after activation succeed
        /// </summary>
        public event EventHandler<EventArgs> ActivationSucceeded;

        #endregion

        #region Public methods
        /// <summary>
        /// Activates the license key.
        /// Note: for example if a license key  leads to number activation count the licensekey can be circumvented by deleting registration Key
        /// although if maximumActivation is set at two, because only the key is deleted the maximumActivation will remain which is good minimum
        /// of Activations allowed.
        /// </summary>
        /// <param name="activationCode">License key for activating the product.</param>
        /// <returns>True if activation succeeded otherwise false.</returns>
        public bool Activate(string activationCode)
        {
            if (string.IsNullOrEmpty(activationCode))
            {
                throw new ArgumentNullException("activationCode");
            }

            if (this.CheckEncryptedKey(activationCode))
            {
                RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.ActivationKeyParameterName, activationCode);

                if (this.ActivationSucceeded != null)
                {
                    EventArgs args = new EventArgs();
                    this.ActivationSucceeded(this, args);

                    this.state.RegistrationMode = ModeEnumeration.Duration;
                }

                this.ExtendKeyValidity();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Decrements the stored launch count by one.
        /// </summary>
        public void IncrementLaunchCount()
        {
            // Decrement registry current launch count on each software launch.
            int currentLaunchCount = int.Parse(RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.CurrentLaunchCountParameterName), CultureInfo.InvariantCulture);

            currentLaunchCount--;

            RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.CurrentLaunchCountParameterName, currentLaunchCount.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Extends the key validity.
        /// </summary>
        public void ExtendKeyValidity()
        {
            int addedMonths;

            // depending on the current period...
            switch (ActivationService.ActivationState.PeriodNumber)
            {
                case 0:
                    addedMonths = ActivationService.ActivationState.KeyValidityPeriod1;
                    break;
                case 1:
                    addedMonths = ActivationService.ActivationState.KeyValidityPeriod2;
                    break;
                case 2:
                    addedMonths = ActivationService.ActivationState.KeyValidityPeriod3;
                    break;
                default:
                    addedMonths = ActivationService.ActivationState.KeyValidityPeriod4;
                    break;
            }

            this.state.MaximumDate = DateTime.Now.AddMonths(addedMonths);
            ActivationService.ActivationState.PeriodNumber++;

            this.SendValidationInformation(true, this.state.LicenseKey);
        }

        /// <summary>
        /// Migrates the license key. If an activated application changes its application Id and LicenseKey should be migrated to keep it active
        /// Register file will be copied from former version to current version
        /// </summary>
        /// <param name="oldApplicationId">The old application Id.</param>
        public void MigrateLicenseKey(string oldApplicationId)
        {
            string oldApplicationIdPadded = oldApplicationId.PadLeft(4, '0');
            string currentApplicationIdPadded = applicationId.PadLeft(4, '0');

            IList<Version> applicationSupportedVersions = UserData.GetApplicationDataVersions();

            IList<Version> companyAppApplicationDataDirectorySupportedVersions = applicationSupportedVersions.OrderByDescending(e => e).ToList();

            /* specific case for 1st opening of Genkit 47 (RTW or SP):
                - it seems that the installer does create then the folder matching the current appID before this ActivationService part of the code
                - because of this, we have to bypass reg file copy of the first version located in the special folder (already created)
             */
            if ((oldApplicationIdPadded == currentApplicationIdPadded) && this.wasRegistrationDirectoryJustCreated && applicationSupportedVersions.Any())
            {
                companyAppApplicationDataDirectorySupportedVersions = companyAppApplicationDataDirectorySupportedVersions.Skip(1).ToList();
            }

            bool oldFileAvailable = false;

            foreach (Version companyAppApplicationDataDirectorySupportedVersion in companyAppApplicationDataDirectorySupportedVersions)
            {
                DirectoryInfo companyAppApplicationDataDirectory = UserData.GetApplicationData(true, false, companyAppApplicationDataDirectorySupportedVersion).Directory;

                DirectoryInfo oldRegistrationDirectory = new DirectoryInfo(Path.Combine(companyAppApplicationDataDirectory.FullName, oldApplicationIdPadded));
                if (oldRegistrationDirectory.Exists)
                {
                    FileInfo oldRegistrationFile = new FileInfo(Path.Combine(oldRegistrationDirectory.FullName, Settings.Default.RegistrationFileName));

                    // if existing, we break because we assume that the first version containing *.reg is for the highest version number (sorted before)
                    if (oldRegistrationFile.Exists)
                    {
                        companyAppApplicationDataDirectory = UserData.GetApplicationData(true, false, true).Directory;
                        companyAppApplicationDataDirectory = new DirectoryInfo(Path.Combine(companyAppApplicationDataDirectory.FullName, currentApplicationIdPadded));

                        // ensure that company/app directory exists
                        if (!companyAppApplicationDataDirectory.Exists)
                        {
                            companyAppApplicationDataDirectory.Create();
                        }

                        string oldRegistrationFileName = oldRegistrationFile.FullName;
                        string oldRegistrationFileNameNewPath = Path.Combine(companyAppApplicationDataDirectory.FullName, Settings.Default.RegistrationFileName);

                        if (oldRegistrationFileName != oldRegistrationFileNameNewPath)
                        {
                            File.Copy(oldRegistrationFileName, oldRegistrationFileNameNewPath, true);
                        }

                        oldFileAvailable = true;

                        break;
                    }
                }
            }

            // if we have reuse a line containing REG file, that means it is a Genkit version that did change the AppId => we should refresh in this case the web database, DLM and Feedback
            if (oldFileAvailable && (oldApplicationIdPadded != currentApplicationIdPadded))
            {
                RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.SendVersionUpdateToServerParameterName, true.ToString(CultureInfo.InvariantCulture));
                this.SendVersionUpdateInformation();
            }
        }

        /// <summary>
        /// Reinitializes registration information.
        /// </summary>
        public void Reinitialize()
        {
            // duration or counting ?
            if (this.state.RegistrationMode == ModeEnumeration.Counting)
            {
                this.state.RemainingCount = this.state.MaximumLaunch;
            }
            else if (this.state.RegistrationMode == ModeEnumeration.Duration)
            {
                this.state.MaximumDate = DateTime.Now.AddDays(ActivationService.ActivationState.TrialPeriodDuration);
            }

            this.SendValidationInformation(false, this.State.LicenseKey);
            this.state.LicenseKey = string.Empty;
        }

        /// <summary>
        /// Sends the validation information.
        /// </summary>
        /// <param name="validate">if set to <c>true</c> [validate].</param>
        /// <param name="key">license key</param>
        public void SendValidationInformation(bool validate, string key)
        {
            BackgroundWorker validationWorker = new BackgroundWorker();
            validationWorker.DoWork += (sender, e) =>
            {
                this.SendValidationInformationWorker(validate, key);
            };

            validationWorker.RunWorkerAsync();
        }
        #endregion

        #region Methods Obsolete
        /// <summary>
        /// Initializes the specified expiration date.
        /// </summary>
        /// <param name="expirationDate">The expiration date.</param>
        /// <param name="overridePrevious">if set to <c>true</c> [override previous].</param>
        [Obsolete("Use Init(DateTime expirationDate) instead")]
        public void Init(DateTime expirationDate, bool overridePrevious)
        {
            this.overridePrevious = overridePrevious;
            this.Init(expirationDate);
        }

        /// <summary>
        /// Initializes the specified maximum number of launches.
        /// </summary>
        /// <param name="maximumNumberOfLaunches">The maximum number of launches.</param>
        /// <param name="overridePrevious">if set to <c>true</c> [override previous].</param>
        [Obsolete("Use Init(int maximumNumberOfLaunches) instead")]
        public void Init(int maximumNumberOfLaunches, bool overridePrevious)
        {
            if (maximumNumberOfLaunches < 0)
            {
                throw new ArgumentOutOfRangeException("maximumNumberOfLaunches");
            }

            this.overridePrevious = overridePrevious;
            this.Init(maximumNumberOfLaunches);
        }
        #endregion

        #region Methods not used by Genkit
        /// <summary>
        /// Initializes the specified expiration date.
        /// </summary>
        /// <param name="expirationDate">The expiration date.</param>
        public void Init(DateTime expirationDate)
        {
            this.state.RegistrationMode = ModeEnumeration.Duration;

            if (this.overridePrevious)
            {
                this.state.MaximumDate = expirationDate;
                ActivationService.ActivationState.TrialPeriodDuration = expirationDate.Subtract(DateTime.Now).Days;
            }
        }

        /// <summary>
        /// Initializes the specified maximum number of launches.
        /// </summary>
        /// <param name="maximumNumberOfLaunches">The maximum number of launches.</param>
        public void Init(int maximumNumberOfLaunches)
        {
            if (maximumNumberOfLaunches < 0)
            {
                throw new ArgumentOutOfRangeException("maximumNumberOfLaunches");
            }
            else
            {
                this.state.RegistrationMode = ModeEnumeration.Counting;
                if (this.overridePrevious)
                {
                    this.state.MaximumLaunch = maximumNumberOfLaunches;
                    this.state.RemainingCount = maximumNumberOfLaunches;
                }
            }
        }

        /// <summary>
        /// Initializes the activation service
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <param name="secureKey">The secure key.</param>
        /// <param name="language">The language.</param>
        /// <param name="regVersion">The registration version.</param>
        public ActivationService(string applicationId, int secureKey, string language, string regVersion)
        {
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentNullException("applicationId");
            }

            this.InitActivationService(applicationId, secureKey, language, regVersion);
        }

        /// <summary>
        /// Initializes the activation service with a given registration directory
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <param name="secureKey">The secure key.</param>
        /// <param name="language">The language.</param>
        /// <param name="regVersion">The registration version.</param>
        /// <param name="regDirectory">The registration directory.</param>
        public ActivationService(string applicationId, int secureKey, string language, string regVersion, string regDirectory)
        {
            if (!string.IsNullOrEmpty(regDirectory))
            {
                this.registrationDirectory = regDirectory;
            }

            this.InitActivationService(applicationId, secureKey, language, regVersion);
        }

        /// <summary>
        /// Initializes the specified key validity period1.
        /// </summary>
        /// <param name="keyValidityPeriod1">The key validity period1.</param>
        /// <param name="keyValidityPeriod2">The key validity period2.</param>
        /// <param name="keyValidityPeriod3">The key validity period3.</param>
        /// <param name="keyValidityPeriod4">The key validity period4.</param>
        [SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "Repetetive arguments order is important hence fixing it with params array not possible")]
        public void InitKeyValidityPeriods(int keyValidityPeriod1, int keyValidityPeriod2, int keyValidityPeriod3, int keyValidityPeriod4)
        {
            if (keyValidityPeriod1 <= 0)
            {
                throw new ArgumentOutOfRangeException("keyValidityPeriod1");
            }

            if (keyValidityPeriod2 <= 0)
            {
                throw new ArgumentOutOfRangeException("keyValidityPeriod2");
            }

            if (keyValidityPeriod3 <= 0)
            {
                throw new ArgumentOutOfRangeException("keyValidityPeriod3");
            }

            if (keyValidityPeriod4 <= 0)
            {
                throw new ArgumentOutOfRangeException("keyValidityPeriod4");
            }

            if (this.overridePrevious)
            {
                ActivationService.ActivationState.KeyValidityPeriod1 = keyValidityPeriod1;
                ActivationService.ActivationState.KeyValidityPeriod2 = keyValidityPeriod2;
                ActivationService.ActivationState.KeyValidityPeriod3 = keyValidityPeriod3;
                ActivationService.ActivationState.KeyValidityPeriod4 = keyValidityPeriod4;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Decrypts the specified cipher text.
        /// </summary>
        /// <param name="cipherText">The cipher text.</param>
        /// <returns>decrypted version of the key</returns>
        private string Decrypt(string cipherText)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }

            string plainText = null;

            char[] keyArray = cipherText.ToCharArray();

            foreach (char c in keyArray)
            {
                if (this.conversionTable.ContainsKey(c))
                {
                    plainText = plainText + this.conversionTable[c];
                }
            }

            return plainText;
        }

        /// <summary>
        /// Checks the encrypted key.
        /// </summary>
        /// <param name="encryptedKey">The encrypted key.</param>
        /// <returns>True if the key is validated</returns>
        private bool CheckEncryptedKey(string encryptedKey)
        {
            // The Key size (registered key or demo key) is 30 chars
            int encryptedKeySize = 30;
            // Offset of Register.Key.Date in the string
            int offsetLenght = 3;
            // Offset of the 4 characters application ID in the string
            int offsetApplicationID = 9;
            // Offset of the one character SecureKey in the string
            int offsetSecureKey = 13;
            // Offset of the unique id in the string
            int offsetRegisterKeyDate = 14;
            // Date length is 6 chars. (mmddyy)
            int registerKeyDateLength = 6;
            // 4 chars for application Id
            int applicationIdLength = 4;
            // 1 char for secureKey
            int secureKeyLength = 1;
            // Unique id length
            int uniqueIdLength = 12;
            bool checkKeyValid = false;

            // Step 1: Decrypt and get the activation string
            string regConfiguration = this.Decrypt(encryptedKey);

            if (string.IsNullOrEmpty(regConfiguration) || regConfiguration.Length != encryptedKeySize)
            {
                return checkKeyValid;
            }

            // Step 2 : Check that the key correspond to the application
            try
            {
                string applicationIdValue = regConfiguration.Substring(offsetApplicationID, applicationIdLength);
                if (string.CompareOrdinal(applicationIdValue.ToUpperInvariant(), this.applicationId.ToUpperInvariant()) != 0)
                {
                    return checkKeyValid;
                }

                string secureKeyTestValue = regConfiguration.Substring(offsetSecureKey, secureKeyLength);
                int secureKeyNumberValue = Convert.ToInt32(secureKeyTestValue, CultureInfo.InvariantCulture);
                if (secureKeyNumberValue != this.secureKey)
                {
                    return checkKeyValid;
                }

                // Step 3 : Check the UniqueID if SecureKey == 1 (Lock on unique Id of current computer)
                if (secureKeyNumberValue == 1)
                {
                    string uniqueIdValue = regConfiguration.Substring(offsetRegisterKeyDate, uniqueIdLength);
                    string idMachine = this.registrationService.BuildUniqueId();

                    if (idMachine != null && (string.CompareOrdinal(uniqueIdValue.ToUpperInvariant(), idMachine.ToUpperInvariant()) == 0))
                    {
                        checkKeyValid = true;
                    }

                    if (!checkKeyValid)
                    {
                        return checkKeyValid;
                    }
                }

                // Step 4: Check License expiration date
                string registeredKeyDateStr = regConfiguration.Substring(offsetLenght, registerKeyDateLength);

                // Convert the date into a readable format. It must be changed when Year 2100 comes.
                DateTime registeredKeyDate = new DateTime(
                    Convert.ToInt16("20" + registeredKeyDateStr.Substring(4, 2), CultureInfo.InvariantCulture), // YY
                    Convert.ToInt16(registeredKeyDateStr.Substring(0, 2), CultureInfo.InvariantCulture),        // MM
                    Convert.ToInt16(registeredKeyDateStr.Substring(2, 2), CultureInfo.InvariantCulture)); // DD

                if (registeredKeyDate.CompareTo(DateTime.Now) > 0)
                {
                    this.state.MaximumDate = registeredKeyDate;
                    checkKeyValid = true;
                }
                else
                {
                    checkKeyValid = false;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                checkKeyValid = false;
            }
            catch (FormatException)
            {
                checkKeyValid = false;
            }
            catch (OverflowException)
            {
                checkKeyValid = false;
            }

            return checkKeyValid;
        }

        /// <summary>
        /// Initializes the conversion table.
        /// </summary>
        private void InitializeConversionTable()
        {
            this.conversionTable = new Dictionary<char, char>();

            this.conversionTable.Add('9', 'a');
            this.conversionTable.Add('8', 'b');
            this.conversionTable.Add('d', 'c');
            this.conversionTable.Add('s', 'd');
            this.conversionTable.Add('3', 'e');
            this.conversionTable.Add('a', 'f');
            this.conversionTable.Add('z', 'g');
            this.conversionTable.Add('y', 'h');
            this.conversionTable.Add('v', 'i');
            this.conversionTable.Add('n', 'j');
            this.conversionTable.Add('5', 'k');
            this.conversionTable.Add('k', 'l');
            this.conversionTable.Add('w', 'm');
            this.conversionTable.Add('x', 'n');
            this.conversionTable.Add('e', 'o');
            this.conversionTable.Add('6', 'p');
            this.conversionTable.Add('r', 'q');
            this.conversionTable.Add('m', 'r');
            this.conversionTable.Add('o', 's');
            this.conversionTable.Add('2', 't');
            this.conversionTable.Add('h', 'u');
            this.conversionTable.Add('u', 'v');
            this.conversionTable.Add('c', 'w');
            this.conversionTable.Add('g', 'x');
            this.conversionTable.Add('0', 'y');
            this.conversionTable.Add('i', 'z');
            this.conversionTable.Add('b', '0');
            this.conversionTable.Add('7', '1');
            this.conversionTable.Add('q', '2');
            this.conversionTable.Add('1', '3');
            this.conversionTable.Add('t', '4');
            this.conversionTable.Add('p', '5');
            this.conversionTable.Add('l', '6');
            this.conversionTable.Add('f', '7');
            this.conversionTable.Add('4', '8');
            this.conversionTable.Add('j', '9');
        }

        /// <summary>
        /// Initializes the activation service.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <param name="secureKey">The secure key.</param>
        /// <param name="language">The language.</param>
        /// <param name="regVersion">The registry version.</param>
        private void InitActivationService(string applicationId, int secureKey, string language, string regVersion)
        {
            #region Init state values

            // zero complete if necessary
            this.applicationId = applicationId;
            if (this.applicationId.Length < 4)
            {
                while (this.applicationId.Length != 4)
                {
                    this.applicationId = "0" + this.applicationId;
                }
            }
            else if (this.applicationId.Length > 4)
            {
                this.applicationId = this.applicationId.Substring(this.applicationId.Length - 4, 4);
            }

            this.secureKey = secureKey;

            // init decryption table
            this.InitializeConversionTable();

            // init storage access mode to file system
            RegistrationStorageAccess.PersistentMode = PersistentEnumeration.FileSystem;

            // init local state
            this.state = new ActivationService.ActivationState();

            // init registration service utility
            this.registrationService = new RegistrationService(this.applicationId, secureKey, language, regVersion);

            // default set value to false since we cannot know it at this point
            this.wasRegistrationDirectoryJustCreated = false;
            #endregion

            try
            {
                var registrationDirectory = this.GetRegistrationDirectory(this.applicationId);
                var registrationFile = new FileInfo(Path.Combine(registrationDirectory.FullName, Settings.Default.RegistrationFileName));

                // Ensure that registration directory exists
                if (registrationDirectory != null)
                {
                    if (!registrationDirectory.Exists)
                    {
                        wasRegistrationDirectoryJustCreated = true;
                        registrationDirectory.Create();
                    }

                    RegistrationStorageAccess.Path = registrationDirectory.FullName;

                    // if register file doesnt exist, putting it to not mandatory is needed to initialize it
                    if (!registrationFile.Exists)
                    {
                        this.overridePrevious = true;
                        RegistrationStorageAccess.RegistrationFileMandatory = false;
                        RegistrationStorageAccess.CreateFileIfNotExist(RegistrationStorageAccess.Path);
                    }
                }
                else
                {
                    throw new ArgumentException("fileInfo");
                }

                string valueFileSet = RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.SendVersionUpdateToServerParameterName);

                bool defaultValueSet = true;
                if (defaultValueSet.ToString(CultureInfo.InvariantCulture).Equals(valueFileSet, StringComparison.OrdinalIgnoreCase))
                {
                    this.SendVersionUpdateInformation();
                }

                string valueLicenseKey = RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.SendValidationToServerParameterName);
                if (true.ToString(CultureInfo.InvariantCulture).Equals(valueLicenseKey, StringComparison.OrdinalIgnoreCase))
                {
                    this.SendValidationInformation(true, this.state.LicenseKey);
                }
            }
            catch (SecurityException)
            {
                throw;
            }
            catch (IOException)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the registration directory.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <returns>Directory of the current session</returns>
        private DirectoryInfo GetRegistrationDirectory(string applicationId)
        {
            // Original directory
            DirectoryInfo originalAppDataDirectory = new DirectoryInfo(
                Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                Path.Combine(
                "JaldeMex",
                applicationId)));

            // Computation of the registration directory: given directory if any, otherwise the application data directory
            DirectoryInfo registrationDirectory;
            if (string.IsNullOrEmpty(this.registrationDirectory))
            {
                registrationDirectory = new DirectoryInfo(
                    Path.Combine(
                        UserData.GetApplicationData(true, false, true).Directory.FullName,
                        applicationId));
            }
            else
            {
                registrationDirectory = new DirectoryInfo(this.registrationDirectory);
            }

            if (!registrationDirectory.Exists)
            {
                registrationDirectory.Create();
            }

            FileInfo originalFileInfo = new FileInfo(Path.Combine(originalAppDataDirectory.FullName, Settings.Default.RegistrationFileName));
            FileInfo actualFileInfo = new FileInfo(Path.Combine(registrationDirectory.FullName, Settings.Default.RegistrationFileName));

            // Moving registration file if it exists
            if (!actualFileInfo.Exists)
            {
                if (originalFileInfo.Exists)
                {
                    File.Move(originalFileInfo.FullName, actualFileInfo.FullName);
                }
            }
            else
            {
                if (originalFileInfo.Exists)
                {
                    originalFileInfo.Delete();
                }
            }

            // Deleting directory if it is now empty
            if (originalAppDataDirectory.Exists && (originalAppDataDirectory.GetFiles().Length == 0 && originalAppDataDirectory.GetDirectories().Length == 0))
            {
                originalAppDataDirectory.Delete(true);
            }

            return registrationDirectory;
        }

        /// <summary>
        /// Sends the version update information.
        /// </summary>
        private void SendVersionUpdateInformation()
        {
            BackgroundWorker updateVersioningInfo = new BackgroundWorker();
            updateVersioningInfo.DoWork += (sender, e) =>
            {
                this.SendVersionUpdateInformationWorker();
            };

            updateVersioningInfo.RunWorkerAsync();
        }

        /// <summary>
        /// Sends the version update information worker.
        /// </summary>
        private void SendVersionUpdateInformationWorker()
        {
            // configuring proxy used by the WebClient
            var rootUri = this.RegistrationService.KeyValidationWebsiteGet;
            IWebProxy proxy = ProxyManager.ConfigureProxy(rootUri, ProxyManager.GetDefaultStrategy());

            // send version update request
            Uri keyVersionUpdateUrl = this.RegistrationService.BuildCompleteKeyVersionUpdateWebsiteGet(this.state.LicenseKey);
            WebClient client = new WebClient();
            client.Proxy = proxy;
            client.DownloadStringCompleted += this.clientVersionUpdateRequestCompleted;
            client.DownloadStringAsync(keyVersionUpdateUrl);
        }

        /// <summary>
        /// Handles the DownloadStringCompleted event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Net.DownloadStringCompletedEventArgs"/> instance containing the event data.</param>
        private void clientVersionUpdateRequestCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            bool setValueToTrue = false;
            if (!e.Cancelled && e.Error == null && !string.IsNullOrEmpty(e.Result))
            {
                // Check the status of the request
                if (e.Result.Contains("SUCCESS"))
                {
                    setValueToTrue = true;
                }
            }

            // Keep the flag set while the server did not acknowledge the request
            RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.SendVersionUpdateToServerParameterName, (!setValueToTrue).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sends the validation information.
        /// </summary>
        /// <param name="validate">if set to <c>true</c> [validate].</param>
        /// <param name="key">The key.</param>
        private void SendValidationInformationWorker(bool validate, string key)
        {
            // configuring proxy used by the WebClient
            var rootUri = this.RegistrationService.KeyValidationWebsiteGet;
            IWebProxy proxy = ProxyManager.ConfigureProxy(rootUri, ProxyManager.GetDefaultStrategy());

            // send key validation request
            Uri keyValidationUrl = this.RegistrationService.BuildCompleteKeyValidationWebsiteGet(validate, key);
            WebClient client = new WebClient();
            client.Proxy = proxy;
            client.DownloadStringCompleted += this.clientValidationRequestCompleted;
            client.DownloadStringAsync(keyValidationUrl);
        }

        /// <summary>
        /// Called when client validation request completed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Net.DownloadStringCompletedEventArgs"/> instance containing the event data.</param>
        private void clientValidationRequestCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            bool setValueToTrue = false;
            if (!e.Cancelled && e.Error == null && !string.IsNullOrEmpty(e.Result))
            {
                // Check the status of the request
                if (e.Result.Contains("SUCCESS"))
                {
                    setValueToTrue = true;
                }
            }

            // Keep the flag set while the server did not acknowledge the request
            RegistrationStorageAccess.WriteValue(RegistrationStorageAccess.SendValidationToServerParameterName, (!setValueToTrue).ToString(CultureInfo.InvariantCulture));
        }
        #endregion
    }
}
