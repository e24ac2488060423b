namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Medium-voltage relay with one range and only a third stage; there is no first, second or
    /// fourth stage.
    /// </summary>
    public class MvVIPRelay : IMVProtectionDevice
    {
        private string _mvVIPRelayRange;
        private double _mvVIPRelayRatingSetting;
        private MvRelayFragmentSettings _thirdFragmentSettings;

        /// <summary>
        /// The rating setting is not a constructor argument, so it stays 0 until it is set.
        /// </summary>
        public MvVIPRelay(string mvVIPRelayRange)
        {
            this._mvVIPRelayRange = mvVIPRelayRange;
            this._thirdFragmentSettings = new MvRelayFragmentSettings();
        }

        public string MvVIPRelayRange
        {
            get { return _mvVIPRelayRange; }
            set { _mvVIPRelayRange = value; }
        }

        public double MvVIPRelayRatingSetting
        {
            get { return _mvVIPRelayRatingSetting; }
            set { _mvVIPRelayRatingSetting = value; }
        }

        public MvRelayFragmentSettings ThirdFragmentSettings
        {
            get { return _thirdFragmentSettings; }
            set { _thirdFragmentSettings = value; }
        }
    }
}
