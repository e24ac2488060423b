namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// CapacitorAccord is the only integer field and the installed reactive power the only double;
    /// everything else is stored as text.
    /// </summary>
    public class Capacitor
    {
        private string _capacitorRange;
        private string _capacitorBatteryType;
        private int _capacitorAccord;
        private double _capacitorReactivePowerInstalled;
        /// <summary>
        /// The decomposed reactive power is kept as one string beside the numeric installed total,
        /// and no check ties the two together.
        /// </summary>
        private string _capacitorDecomposedReactivePower;
        private string _capacitorNature;
        private string _capacitorInstallationType;

        public Capacitor(string capacitorRange, string capacitorBatteryType, int capacitorAccord, double capacitorReactivePowerInstalled, string capacitorDecomposedReactivePower, string capacitorNature, string capacitorInstallationType)
        {
            this._capacitorRange = capacitorRange;
            this._capacitorBatteryType = capacitorBatteryType;
            this._capacitorAccord = capacitorAccord;
            this._capacitorReactivePowerInstalled = capacitorReactivePowerInstalled;
            this._capacitorDecomposedReactivePower = capacitorDecomposedReactivePower;
            this._capacitorNature = capacitorNature;
            this._capacitorInstallationType = capacitorInstallationType;
        }

        public string CapacitorRange
        {
            get
            {
                return this._capacitorRange;
            }
            set
            {
                this._capacitorRange = value;
            }
        }
        public string CapacitorBatteryType
        {
            get
            {
                return this._capacitorBatteryType;
            }
            set
            {
                this._capacitorBatteryType = value;
            }
        }
        public int CapacitorAccord
        {
            get
            {
                return this._capacitorAccord;
            }
            set
            {
                this._capacitorAccord = value;
            }
        }
        public double CapacitorReactivePowerInstalled
        {
            get
            {
                return this._capacitorReactivePowerInstalled;
            }
            set
            {
                this._capacitorReactivePowerInstalled = value;
            }
        }
        public string CapacitorDecomposedReactivePower
        {
            get
            {
                return this._capacitorDecomposedReactivePower;
            }
            set
            {
                this._capacitorDecomposedReactivePower = value;
            }
        }
        public string CapacitorNature
        {
            get
            {
                return this._capacitorNature;
            }
            set
            {
                this._capacitorNature = value;
            }
        }
        public string CapacitorInstallationType
        {
            get
            {
                return this._capacitorInstallationType;
            }
            set
            {
                this._capacitorInstallationType = value;
            }
        }

        /// <summary>
        /// Seven newline-separated lines in constructor order; unlike ProtectionCb there is no
        /// trailing field after the last separator.
        /// </summary>
        public override string ToString()
        {
            // Null strings become empty lines, and the double is formatted with the current
            // culture.
            return this._capacitorRange + "\n" + this._capacitorBatteryType + "\n" + this._capacitorAccord + "\n" + this._capacitorReactivePowerInstalled + "\n" + this._capacitorDecomposedReactivePower + "\n" + this._capacitorNature + "\n" + this._capacitorInstallationType;
        }

    }
}
