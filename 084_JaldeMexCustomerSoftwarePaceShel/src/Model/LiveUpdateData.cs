using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;
using log4net;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Class to store data about LiveUpdate service.
    /// </summary>
    [Serializable]
    class LiveUpdateData
    {
        /// <summary>
        /// String key for this data in the User Data.
        /// </summary>
        public const string LiveUpdataDataKey = "LiveUpdataDataKey";

        /// <summary>
        /// Gets or sets the date of the last verification.
        /// </summary>
        /// <value>
        /// The date of the last verification.
        /// </value>
        public DateTime LastCheckAttemptDate { get; set; }

        /// <summary>
        /// Gets or sets the last date when the verification was done with success.
        /// </summary>
        /// <value>
        /// The last date when the verification succeeded.
        /// </value>
        public DateTime LastSuccessfulCheckDate { get; set; }

        /// <summary>
        /// Gets or sets the number of launches without any critical update has been applied.
        /// </summary>
        /// <value>
        /// The number of remaining chances for LiveUpdate service to do a critical update before forcing it.
        /// </value>
        public int RemainingLaunchWithoutCriticalUpdate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the last verification has found a critical update ready for installation.
        /// </summary>
        /// <value>
        /// <c>true</c> if the last verification has found a critical update ready for installation; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadyUpdateCritical { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether at least one automatic check has been performed during the lifetime of this soft.
        /// </summary>
        /// <value>
        /// <c>true</c> if at least one automatic check has been performed during the lifetime of this soft; otherwise, <c>false</c>.
        /// </value>
        public bool AtLeastOneAutomaticCheck { get; set; }

        /// <summary>
        /// Gets or sets the last found update id, if found.
        /// </summary>
        /// <value>
        /// The last found update id.
        /// </value>
        public string LastFoundUpdateId { get; set; }

        /// <summary>
        /// Gets the current update data stored in user data.
        /// </summary>
        /// <returns>The LiveUpdateData currently stored or a new instance initialised.</returns>
        public static LiveUpdateData GetCurrentUpdateData()
        {
            // Retrieving the data stored with the user data.
            var userData = UserData.GetApplicationData(true, false, false);
            LiveUpdateData data;
            // A missing key and a stored value that cannot be cast to this type are both treated
            // as no data, so the defaults below are used instead of failing. Any other exception
            // from Retrieve propagates.
            try
            {
                data = userData.Retrieve<LiveUpdateData>(LiveUpdateData.LiveUpdataDataKey);
            }
            catch (KeyNotFoundException)
            {
                data = null;
            }
            catch (InvalidCastException)
            {
                data = null;
            }
            // Also reached when the store returns null. These defaults are not persisted here;
            // they are saved only when StoreUpdateData is called.
            if (data == null)
            {
                // Initialising the data
                data = new LiveUpdateData()
                {
                    LastFoundUpdateId = String.Empty,
                    RemainingLaunchWithoutCriticalUpdate = Settings.Default.LiveUpdateMaxLaunchWithoutInstallingCriticalUpdate,
                    LastCheckAttemptDate = DateTime.MinValue,
                    LastSuccessfulCheckDate = DateTime.MinValue,
                    IsReadyUpdateCritical = false
                };
            }
            // The logger name comes from LoggerConstants.Functional.LiveUpdateInfo, which is the
            // same logger that StoreUpdateData uses.
            ILog technicalLogger = LogManager.GetLogger(JaldeMex.CustomerSoftware.Pace.Shell.LoggerConstants.Functional.LiveUpdateInfo);
            technicalLogger.Debug(String.Format(CultureInfo.InvariantCulture, "Getting LiveUpdate data: {0}", data));
            return data;
        }

        /// <summary>
        /// Stores the update data in the user data.
        /// </summary>
        /// <param name="updateData">The update data to store.</param>
        public static void StoreUpdateData(LiveUpdateData updateData)
        {
            // This must open the same application data with the same arguments and key as
            // GetCurrentUpdateData, or stored values will not be read back.
            var userData = UserData.GetApplicationData(true, false, false);
            ILog technicalLogger = LogManager.GetLogger(JaldeMex.CustomerSoftware.Pace.Shell.LoggerConstants.Functional.LiveUpdateInfo);
            technicalLogger.Debug(String.Format(CultureInfo.InvariantCulture, "Storing LiveUpdate data: {0}", updateData));
            // Writes over any value already stored under LiveUpdataDataKey.
            userData.Store<LiveUpdateData>(LiveUpdateData.LiveUpdataDataKey, updateData, true);
        }

        /// <summary>
        /// Converts the data to a printable string.
        /// </summary>
        /// <returns>The state as a string.</returns>
        public override string ToString()
        {
            // Used by the debug logs in both GetCurrentUpdateData and StoreUpdateData. The
            // invariant culture keeps the dates in the same format whatever the user's locale. A
            // null LastFoundUpdateId prints as an empty string.
            string result = String.Format(
                CultureInfo.InvariantCulture,
                "[LiveUpdateData: AtLeastOneAutomaticCheck={0}; IsReadyUpdateCritical={1}; LastCheckAttemptDate={2}; LastFoundUpdateId={3}; LastSuccessfulCheckDate={4}; RemainingLaunchWithoutCriticalUpdate={5}]",
                this.AtLeastOneAutomaticCheck,
                this.IsReadyUpdateCritical,
                this.LastCheckAttemptDate,
                this.LastFoundUpdateId,
                this.LastSuccessfulCheckDate,
                this.RemainingLaunchWithoutCriticalUpdate);
            return result;
        }
    }
}
