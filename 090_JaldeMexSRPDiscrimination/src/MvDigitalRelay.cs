namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Medium-voltage digital relay with four setting stages that are created in the constructor,
    /// so none starts out null.
    /// </summary>
    public class MvDigitalRelay : IMVProtectionDevice
    {
        private double _mvDigitalRelayRating;
        private MvRelayFragmentSettings _firstFragmentSettings;
        private MvRelayFragmentSettings _secondFragmentSettings;
        private MvRelayFragmentSettings _thirdFragmentSettings;
        private MvRelayFragmentSettings _fourthFragmentSettings;

        public MvDigitalRelay(double mvDigitalRelayRating)
        {
            _mvDigitalRelayRating = mvDigitalRelayRating;

            // Each stage gets an object of its own; sharing one instance would make a change to
            // one stage show up in all four.
            _firstFragmentSettings = new MvRelayFragmentSettings();
            _secondFragmentSettings = new MvRelayFragmentSettings();
            _thirdFragmentSettings = new MvRelayFragmentSettings();
            _fourthFragmentSettings = new MvRelayFragmentSettings();
        }

        public double MvDigitalRelayRating
        {
            get { return _mvDigitalRelayRating; }
            set { _mvDigitalRelayRating = value; }
        }

        public MvRelayFragmentSettings FirstFragmentSettings
        {
            get { return _firstFragmentSettings; }
            set { _firstFragmentSettings = value; }
        }

        public MvRelayFragmentSettings SecondFragmentSettings
        {
            get { return _secondFragmentSettings; }
            set { _secondFragmentSettings = value; }
        }

        public MvRelayFragmentSettings ThirdFragmentSettings
        {
            get { return _thirdFragmentSettings; }
            set { _thirdFragmentSettings = value; }
        }

        public MvRelayFragmentSettings FourthFragmentSettings
        {
            get { return _fourthFragmentSettings; }
            set { _fourthFragmentSettings = value; }
        }

    }
}
