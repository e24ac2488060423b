namespace JaldeMex.SutService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using JaldeMex.RenravelDataCollectorBrick;
    using System.Xml.Serialization;
    using JaldeMex.SoftwareUpdate;
    using JaldeMex.SutContracts;

    /// <summary>
    /// Class containing info values.
    /// </summary>
    [Serializable]
    public sealed partial class GroupInfo
    {
        /// <summary>
        /// Product code. Used for identifying the product, which SUT is running on.
        /// </summary>
        private Guid productCode;

        /// <summary>
        /// Name of the group.
        /// </summary>
        private string groupName;

        /// <summary>
        /// Registered product versions.
        /// </summary>
        public List<string> RegisteredProductVersions = new List<string>();

        /// <summary>
        /// Dictionary with numeric product values (will be updated with the current value)
        /// </summary>
        public SerializableDictionary<string, double> NumericProductValues = new SerializableDictionary<string, double>();
        
        /// <summary>
        /// Dictionary with string product values (will be updated with the current value).
        /// </summary>
        public SerializableDictionary<string, string> StringProductValues = new SerializableDictionary<string, string>();

        /// <summary>
        /// Dictionary with product counters (a starting counter adds consecutively).
        /// </summary>
        public SerializableDictionary<string, double> ProductCounters = new SerializableDictionary<string, double>();

        /// <summary>
        /// Dictionary with min & max & avg product values.
        /// </summary>
        public SerializableDictionary<string, MinMaxAvgNou> ProductMinMaxAvgValues = new SerializableDictionary<string, MinMaxAvgNou>();

        /// <summary>
        /// Dictionary containing all NumericApplicationValues and StringApplicationCharacteristics for all application value owner names.
        /// </summary>
        public SerializableDictionary<string, ApplicationInfo> ApplicationInfos = new SerializableDictionary<string, ApplicationInfo>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public GroupInfo()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="productCode">Product code.</param>
        /// <param name="groupName">Name of the group.</param>
        public GroupInfo(Guid productCode, string groupName)
        {
            // Only identity is set here. The collections come from the field initializers, so both
            // constructors leave every collection empty and non-null.
            this.ProductCode = productCode;
            this.GroupName = groupName;
        }

        /// <summary>
        /// Gets or sets the product code.
        /// </summary>
        [XmlAttribute]
        public Guid ProductCode
        {
            get
            {
                return this.productCode;
            }

            set
            {
                this.productCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        [XmlAttribute]
        public string GroupName
        {
            get
            {
                return this.groupName;
            }

            set
            {
                this.groupName = value;
            }
        }

        /// <summary>
        /// Add product version to the data info
        /// </summary>
        public void RegisterProductVersion(string productVersion)
        {
            // Keeps versions unique and in first-registration order, comparing with case-sensitive
            // string equality. The order matters because UploadGroup uses only index 0. Example:
            // registering "1.0", "1.0", "2.0" gives ["1.0", "2.0"], and uploads use "1.0".
            if (this.RegisteredProductVersions.Contains(productVersion) == false)
            {
                this.RegisteredProductVersions.Add(productVersion);
            }
        }

        /// <summary>
        /// Add product service value to the data info
        /// </summary>
        public void SetNumericValue(string productValueName, double productValue)
        {
            // Last write wins: a repeated name replaces the stored value instead of letting Add
            // throw on a duplicate key.
            if (this.NumericProductValues.ContainsKey(productValueName) == true)
            {
                this.NumericProductValues[productValueName] = productValue;
            }
            else
            {
                this.NumericProductValues.Add(productValueName, productValue);
            }
        }

        /// <summary>
        /// Add product service value to the data info
        /// </summary>
        public void SetStringValue(string productValueName, string productValue)
        {
            // Same rule as numeric values. A null value is stored as given.
            if (this.StringProductValues.ContainsKey(productValueName) == true)
            {
                this.StringProductValues[productValueName] = productValue;
            }
            else
            {
                this.StringProductValues.Add(productValueName, productValue);
            }
        }

        /// <summary>
        /// Gets a numeric product value from storage
        /// </summary>
        internal bool TryGetNumericValue(string productValueName, ref double productValue)
        {
            bool valueIsSet = false;
            // -1.2345 is only a placeholder for a missing name. Callers must rely on the returned
            // bool, not the value.
            productValue = -1.2345;

            if (this.NumericProductValues.ContainsKey(productValueName) == true)
            {
                productValue = this.NumericProductValues[productValueName];
                valueIsSet = true;
            }            

            return valueIsSet;
        }

        /// <summary>
        /// Gets a string product value from storage
        /// </summary>
        internal bool TryGetStringValue(string productValueName, ref string productValue)
        {
            bool valueIsSet = false;
            // A missing name and a stored empty string both yield string.Empty; only the returned
            // bool tells them apart.
            productValue = string.Empty;

            if (this.StringProductValues.ContainsKey(productValueName) == true)
            {
                productValue = this.StringProductValues[productValueName];
                valueIsSet = true;
            }

            return valueIsSet;
        }

        /// <summary>
        /// Adds a new value to existing product counter or creates a new product counter.
        /// </summary>
        /// <param name="productCounterVariableName">Variable name of counter.</param>
        /// <param name="productIncreaseValue">The value to be increased by.</param>
        public void IncrementCounter(string productCounterVariableName, double productIncreaseValue)
        {
            // Check for an existing counter
            if (this.ProductCounters.ContainsKey(productCounterVariableName) == true)
            {
                // Counters accumulate. Example: increments 1, 1 and 2.5 leave 4.5, and a negative
                // increment lowers the total.
                this.ProductCounters[productCounterVariableName] += productIncreaseValue;
            }
            else
            {
                // Create new counter
                this.ProductCounters.Add(productCounterVariableName, productIncreaseValue);
            }
        }

        /// <summary>
        /// Returns -1 for a missing counter. A real counter can also hold -1, so callers must use
        /// the bool.
        /// </summary>
        internal bool TryGetCounter(string productCounterVariableName, ref double productCounterValue)
        {
            bool valueIsSet = false;
            productCounterValue = -1;

            if (this.ProductCounters.ContainsKey(productCounterVariableName) == true)
            {
                productCounterValue = this.ProductCounters[productCounterVariableName];
                valueIsSet = true;
            }

            return valueIsSet;
        }

        /// <summary>
        /// The first sample creates the entry. Later samples update the stored object in place,
        /// which works because MinMaxAvgNou is a reference type, so nothing is written back to the
        /// dictionary.
        /// </summary>
        internal void UpdateMinMaxAvg(string productValueName, double productValue)
        {
            // Check for existing value, which is updated
            if (this.ProductMinMaxAvgValues.ContainsKey(productValueName) == true)
            {
                MinMaxAvgNou productMinMaxAvgValue = this.ProductMinMaxAvgValues[productValueName];
                productMinMaxAvgValue.TakeNewValue(productValue);
            }
            else
            {
                // Create new value
                MinMaxAvgNou productMinMaxAvgValue = new MinMaxAvgNou(productValue);
                this.ProductMinMaxAvgValues.Add(productValueName, productMinMaxAvgValue);
            }
        }

        /// <summary>
        /// Gets a Minmax data value from storage
        /// </summary>
        internal bool TryGetMinMaxAvg(string productValueName, ref MinMaxAvgNou productValue)
        {
            bool valueIsSet = false;
            // On success the stored instance itself is returned, not a copy. Changes made by an
            // in-process caller alter the stored figures.
            productValue = null;

            if (this.ProductMinMaxAvgValues.ContainsKey(productValueName) == true)
            {
                productValue = this.ProductMinMaxAvgValues[productValueName];
                valueIsSet = true;
            }

            return valueIsSet;
        }

        /// <summary>
        /// Adds a value to existing or new ApplicationInfo for the ApplicationValues
        /// </summary>      
        internal void SetApplicationValue(string applicationName, string valueOwnerName, double value)
        {
            // The application entry is created on first use of applicationName, so the first value
            // for a new application needs no separate registration.
            ApplicationInfo applicationInfo;

            // Check for existance of ApplicationInfo under the current applicationName
            if (this.ApplicationInfos.ContainsKey(applicationName) == true)
            {
                applicationInfo = this.ApplicationInfos[applicationName];
            }
            else
            {
                applicationInfo = new ApplicationInfo();
                this.ApplicationInfos.Add(applicationName, applicationInfo);
            }

            // Check for existance of value under the current valueOwnerName
            if (applicationInfo.ApplicationValues.ContainsKey(valueOwnerName) == true)
            {
                // Last write wins per value owner name within one application.
                applicationInfo.ApplicationValues[valueOwnerName] = value;
            }
            else
            {
                applicationInfo.ApplicationValues.Add(valueOwnerName, value);
            }
        }

        internal bool TryGetApplicationValue(string applicationName, string valueOwnerName, ref double value)
        {
            bool valueIsSet = false;
            // -1 marks a missing value; rely on the bool.
            value = -1;

            if (this.ApplicationInfos.ContainsKey(applicationName) == true)
            {
                ApplicationInfo applicationInfo = this.ApplicationInfos[applicationName];
                if (applicationInfo.ApplicationValues.ContainsKey(valueOwnerName) == true)
                {
                    value = applicationInfo.ApplicationValues[valueOwnerName];
                    valueIsSet = true;
                }
            }

            return valueIsSet;
        }

        /// <summary>
        /// Adds a value to existing or new ApplicationInfo for the ApplicationCharacteritsics
        /// </summary>      
        internal void SetApplicationCharacteristic(string applicationName, string valueOwnerName, string value)
        {
            ApplicationInfo applicationInfo;

            // Check for existance of ApplicationInfo under the current applicationName
            if (this.ApplicationInfos.ContainsKey(applicationName) == true)
            {
                applicationInfo = this.ApplicationInfos[applicationName];
            }
            else
            {
                applicationInfo = new ApplicationInfo();
                this.ApplicationInfos.Add(applicationName, applicationInfo);
            }

            // Check for existance of value under the current valueOwnerName
            if (applicationInfo.ApplicationCharacteristics.ContainsKey(valueOwnerName) == true)
            {
                applicationInfo.ApplicationCharacteristics[valueOwnerName] = value;
            }
            else
            {
                applicationInfo.ApplicationCharacteristics.Add(valueOwnerName, value);
            }
        }

        internal bool TryGetApplicationCharacteristic(string applicationName, string valueOwnerName, ref string value)
        {
            bool valueIsSet = false;
            // On a miss this returns a StringCache entry, unlike TryGetStringValue, which returns
            // string.Empty.
            value = StringCache.GetString36();

            if (this.ApplicationInfos.ContainsKey(applicationName) == true)
            {
                ApplicationInfo applicationInfo = this.ApplicationInfos[applicationName];
                if (applicationInfo.ApplicationCharacteristics.ContainsKey(valueOwnerName) == true)
                {
                    value = applicationInfo.ApplicationCharacteristics[valueOwnerName];
                    valueIsSet = true;
                }
            }

            return valueIsSet;
        }

        /// <summary>
        /// Process the info group, means: Create profile data and upload it.
        /// The data is uploaded under the group name only - the version is ignored.
        /// </summary>
        internal bool UploadGroup()
        {
            // Only an exception inside the try block turns this to false.
            bool returnValue = true;

            // Only the first registered version is used.
            if (this.RegisteredProductVersions.Count == 0)
            {
                // Without a registered version nothing is passed to the collector; the group is
                // only logged.
                Global.Log.Error(StringCache.GetString56() + this.ProductCode.ToString() + StringCache.GetString57() + this.GroupName);
            }
            else
            {
                try
                {
                    // Index 0 holds the first version ever registered. Versions registered later
                    // are never passed to the collector here.
                    string productVersion = this.RegisteredProductVersions[0];
                    Global.Log.Info(StringCache.GetString58() + this.ProductCode.ToString() + StringCache.GetString59() + productVersion + StringCache.GetString57() + this.GroupName);

                    // A new collector is created for each upload, with a storage folder per
                    // product code under FncStorageFolder. Groups of the same product therefore
                    // share one folder.
                    RenravelDataCollector renravelDataCollector = new RenravelDataCollector(new DirectoryInfo(Path.Combine(SutContracts.SutGlobals.FncStorageFolder, this.ProductCode.ToString(StringCache.GetString60()))), this.ProductCode, productVersion, (string)null, (NetworkCredential)null);

                    // Preset the number format info for normalizing numbers.
                    NumberFormatInfo numberFormatInfo = new CultureInfo(StringCache.GetString61(), false).NumberFormat;
                    // The culture is built with user overrides off, and its NumberFormat is a
                    // writable instance. The changes below affect only this upload, not the
                    // machine's regional settings.
                    numberFormatInfo.NumberDecimalDigits = 6;           // Display up to 6 decimal digits.
                    numberFormatInfo.NumberGroupSizes = new int[] { 0 };        // Do NOT to use delimiters for every 3 digits.

                    // Every entry is written under GroupName only. The order is strings, numerics,
                    // counters, min/max/avg, application aggregates, then application
                    // characteristic counts.
                    foreach (KeyValuePair<string, string> stringValue in this.StringProductValues)
                    {
                        WriteProfileEntry(renravelDataCollector, this.GroupName, stringValue.Key, stringValue.Value);
                        Global.Log.DebugFormat(StringCache.GetString62(), this.GroupName, stringValue.Key, stringValue.Value);
                    }

                    foreach (KeyValuePair<string, double> numericValue in this.NumericProductValues)
                    {
                        // to avoid the exponent sign E-05 and E-06
                        string numericValueString = numericValue.Value.ToString(StringCache.GetString63(), numberFormatInfo);
                        WriteProfileEntry(renravelDataCollector, this.GroupName, numericValue.Key, numericValueString);
                        Global.Log.DebugFormat(StringCache.GetString64(), this.GroupName, numericValue.Key, numericValueString);
                    }

                    foreach (KeyValuePair<string, double> counterValue in this.ProductCounters)
                    {
                        // to avoid the exponent sign E-05 and E-06
                        string counterValueString = counterValue.Value.ToString(StringCache.GetString63(), numberFormatInfo);
                        WriteProfileEntry(renravelDataCollector, this.GroupName, counterValue.Key, counterValueString);
                        Global.Log.DebugFormat(StringCache.GetString65(), this.GroupName, counterValue.Key, counterValueString);
                    }

                    // Feed span attributes.
                    foreach (KeyValuePair<string, MinMaxAvgNou> spannedValue in this.ProductMinMaxAvgValues)
                    {
                        // to avoid the exponent sign E-05 and E-06
                        string spannedValueMinString = spannedValue.Value.Min.ToString(StringCache.GetString63(), numberFormatInfo);
                        string spannedValueMaxString = spannedValue.Value.Max.ToString(StringCache.GetString63(), numberFormatInfo);
                        string spannedValueAvgString = spannedValue.Value.Avg.ToString(StringCache.GetString63(), numberFormatInfo);
                        string spannedvalueNumberOfUpdatesString = spannedValue.Value.NumberOfUpdates.ToString();

                        // Each min/max/avg name produces four entries, its name plus a fixed
                        // suffix for minimum, maximum, average and number of updates.
                        WriteProfileEntry(renravelDataCollector, this.GroupName, spannedValue.Key + StringCache.GetString66(), spannedValueMinString);
                        WriteProfileEntry(renravelDataCollector, this.GroupName, spannedValue.Key + StringCache.GetString67(), spannedValueMaxString);
                        WriteProfileEntry(renravelDataCollector, this.GroupName, spannedValue.Key + StringCache.GetString68(), spannedValueAvgString);
                        WriteProfileEntry(renravelDataCollector, this.GroupName, spannedValue.Key + StringCache.GetString69(), spannedvalueNumberOfUpdatesString);

                        Global.Log.DebugFormat(StringCache.GetString70(), this.GroupName, spannedValue.Key, spannedValueMinString, spannedValueMaxString, spannedValueAvgString, spannedvalueNumberOfUpdatesString);
                    }

                    // Add the aggregated application values.
                    this.AddMetaData(renravelDataCollector, numberFormatInfo);

                    // Add the counted application characteristics.
                    this.AddApplicationCharacteristicProfileData(renravelDataCollector);

                    Global.Log.Info(StringCache.GetString71() + this.ProductCode.ToString() + StringCache.GetString59() + productVersion + StringCache.GetString57() + this.GroupName);
                    // Upload runs only after all entries are created. An entry that failed in
                    // WriteProfileEntry is just absent, and an upload exception makes the method
                    // return false.
                    renravelDataCollector.Profile.UploadProfileData(true);
                    Global.Log.Info(StringCache.GetString72() + this.ProductCode.ToString() + StringCache.GetString59() + productVersion + StringCache.GetString57() + this.GroupName);
                }
                catch (Exception ex)
                {
                    Global.Log.Error(StringCache.GetString73(), ex);
                    returnValue = false;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Each entry's errors are logged and swallowed, so one rejected name or value does not
        /// stop the remaining entries or the upload.
        /// </summary>
        internal static void WriteProfileEntry(RenravelDataCollector renravelDataCollector, string group, string name, string value)
        {
            try
            {
                renravelDataCollector.Profile.CreateProfileData(group, name, value);
            }
            catch (Exception ex)
            {
                Global.Log.Error(StringCache.GetString74(), ex);
            }
        }

        /// <summary>
        /// Adds min, max, avg and number of updates of the application values over all applications.
        /// </summary>
        /// <param name="renravelDataCollector">RenravelDataCollector for the profile data.</param>
        /// <param name="numberFormatInfo">Format info for the numbers.</param>
        private void AddMetaData(RenravelDataCollector renravelDataCollector, NumberFormatInfo numberFormatInfo)
        {
            // Aggregates across applications per value owner name. Example: if applications A and
            // B both report "Mem", one aggregate is fed both values and written as a single set of
            // entries.
            Dictionary<string, MinMaxAvgNou> applicationValueOwnerMinMaxAvgNous = new Dictionary<string, MinMaxAvgNou>();
            // KeyCollection is just the representation of all keys (values are in the dictionary itself)
            Dictionary<string, double>.KeyCollection applicationValueOwnerKeyCollection;
            MinMaxAvgNou applicationValueOwnerMMANou;
            string metaDataValueMinString, metaDataValueMaxString, metaDataValueAvgString, metaDataValueNouString;
            double metaApplicationData;

            foreach (ApplicationInfo applicationInfo in this.ApplicationInfos.Values)
            {
                // The KeyCollection is a live view over the application's dictionary, not a copy.
                applicationValueOwnerKeyCollection = new Dictionary<string, double>.KeyCollection(applicationInfo.ApplicationValues);

                foreach (string valueOwnerName in applicationValueOwnerKeyCollection)
                {
                    // The first application reporting a name creates its aggregate; every further
                    // application adds one sample.
                    if (applicationValueOwnerMinMaxAvgNous.ContainsKey(valueOwnerName) == true)
                    {
                        applicationValueOwnerMMANou = applicationValueOwnerMinMaxAvgNous[valueOwnerName];
                        applicationValueOwnerMMANou.TakeNewValue(applicationInfo.ApplicationValues[valueOwnerName]);
                    }
                    else
                    {
                        applicationValueOwnerMMANou = new MinMaxAvgNou(applicationInfo.ApplicationValues[valueOwnerName]);
                        applicationValueOwnerMinMaxAvgNous.Add(valueOwnerName, applicationValueOwnerMMANou);
                    }
                }
            }

            foreach (KeyValuePair<string, MinMaxAvgNou> valueOwnerMinMaxAvg in applicationValueOwnerMinMaxAvgNous)
            {
                metaApplicationData = valueOwnerMinMaxAvg.Value.Min;
                metaDataValueMinString = metaApplicationData.ToString(StringCache.GetString63(), numberFormatInfo);    // to avoid the exponent sign E-05 and E-06

                metaApplicationData = valueOwnerMinMaxAvg.Value.Max;
                metaDataValueMaxString = metaApplicationData.ToString(StringCache.GetString63(), numberFormatInfo);    // to avoid the exponent sign E-05 and E-06

                metaApplicationData = valueOwnerMinMaxAvg.Value.Avg;
                metaDataValueAvgString = metaApplicationData.ToString(StringCache.GetString63(), numberFormatInfo);    // to avoid the exponent sign E-05 and E-06
                metaDataValueNouString = valueOwnerMinMaxAvg.Value.NumberOfUpdates.ToString();

                WriteProfileEntry(renravelDataCollector, this.GroupName, valueOwnerMinMaxAvg.Key + StringCache.GetString66(), metaDataValueMinString);
                WriteProfileEntry(renravelDataCollector, this.GroupName, valueOwnerMinMaxAvg.Key + StringCache.GetString67(), metaDataValueMaxString);
                WriteProfileEntry(renravelDataCollector, this.GroupName, valueOwnerMinMaxAvg.Key + StringCache.GetString68(), metaDataValueAvgString);
                // The update count uses a different suffix from the per-name min/max/avg entries,
                // so both kinds of count keep distinct names.
                WriteProfileEntry(renravelDataCollector, this.GroupName, valueOwnerMinMaxAvg.Key + StringCache.GetString75(), metaDataValueNouString);

                Global.Log.DebugFormat(StringCache.GetString76(), this.GroupName, valueOwnerMinMaxAvg.Key, metaDataValueMinString, metaDataValueMaxString, metaDataValueAvgString, metaDataValueNouString);
            }
        }

        /// <summary>
        /// Provides application characteristics to the profile structure
        /// </summary>
        /// <param name="renravelDataCollector">RenravelDataCollector for the profile data.</param>
        private void AddApplicationCharacteristicProfileData(RenravelDataCollector renravelDataCollector)
        {
            // Builds one tally per characteristic name over all applications.
            Dictionary<string, CharacteristicTally> applicationCharacteristicDictionary = new Dictionary<string, CharacteristicTally>();

            foreach (ApplicationInfo applicationInfo in this.ApplicationInfos.Values)
            {
                foreach (KeyValuePair<string, string> currentCharacteristic in applicationInfo.ApplicationCharacteristics)
                {
                    if (!applicationCharacteristicDictionary.ContainsKey(currentCharacteristic.Key))
                    {
                        applicationCharacteristicDictionary.Add(currentCharacteristic.Key, new CharacteristicTally());
                    }

                    applicationCharacteristicDictionary[currentCharacteristic.Key].AddValue(currentCharacteristic.Value);
                }
            }

            foreach (KeyValuePair<string, CharacteristicTally> applCharJob in applicationCharacteristicDictionary)
            {
                // Each tallied value becomes its own entry named characteristic + separator +
                // value, with its count as the entry value. Example: a tally {de: 2, en: 1} for
                // one characteristic writes two entries, with values "2" and "1".
                foreach (KeyValuePair<string, int> characteristicValues in applCharJob.Value.valueCounts)
                {
                    WriteProfileEntry(renravelDataCollector, this.GroupName, applCharJob.Key + StringCache.GetString77() + characteristicValues.Key, characteristicValues.Value.ToString());
                    Global.Log.DebugFormat(StringCache.GetString78(), this.GroupName, applCharJob.Key + StringCache.GetString77() + characteristicValues.Key, characteristicValues.Value);
                }
            }
        }

        /// <summary>
        /// Helper class for profile characteristic conversion
        /// </summary>
        private sealed partial class CharacteristicTally
        {
            /// <summary>
            /// Keyed by characteristic value; the int is what gets uploaded for that value.
            /// </summary>
            public Dictionary<string, int> valueCounts = new Dictionary<string, int>();
        }
    }
}
