namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// One relay stage; a new instance holds module index 0, threshold 0, delay 0 and is not
    /// inhibited.
    /// </summary>
    public class MvRelayFragmentSettings
    {
        private int _selectedModuleIndex;
        private double _iLongThreshold;
        private double _tLongDelay;
        private bool _isInhibited;

        public int SelectedModuleIndex
        {
            get { return _selectedModuleIndex; }
            set { _selectedModuleIndex = value; }
        }

        public double ILongThreshold
        {
            get { return _iLongThreshold; }
            set { _iLongThreshold = value; }
        }

        public double TLongDelay
        {
            get { return _tLongDelay; }
            set { _tLongDelay = value; }
        }

        public bool IsInhibited
        {
            get { return _isInhibited; }
            set { _isInhibited = value; }
        }

    }
}
