namespace JaldeMex.CustomerSoftware.Pace.LiveUpdate.UpdateLauncher.Properties
{
    /// <summary>
    /// Application settings of the update launcher: the two timeouts of an installation attempt,
    /// in milliseconds.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Total time, in ms, spent waiting for the process to exit before giving up.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60000")]
        public int GlobalTimeOutForAnAttempt
        {
            get
            {
                return ((int)(this["GlobalTimeOutForAnAttempt"]));
            }
        }

        /// <summary>
        /// Time, in ms, between two checks of the process.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int IntervalBetweenUpdateExecutionAttempts
        {
            get
            {
                return ((int)(this["IntervalBetweenUpdateExecutionAttempts"]));
            }
        }
    }
}
