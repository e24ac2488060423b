namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Protection function settings
    /// </summary>
    public class ProtectionFunctionSettings
    {
        private ThermalSettings thermalSettings;
        private MagneticSettings magneticSettings;
        private InstantaneousSettings instantaneousSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtectionFunctionSettings"/> class.
        /// </summary>
        public ProtectionFunctionSettings()
        {
            // The three sub-settings are created here and the properties have no setters, so
            // callers always get a non-null object and change values in place rather than
            // replacing it.
            this.thermalSettings = new ThermalSettings();
            this.magneticSettings = new MagneticSettings();
            this.instantaneousSettings = new InstantaneousSettings();
        }

        /// <summary>
        /// Gets the thermal settings.
        /// </summary>
        /// <value>The thermal settings.</value>
        public ThermalSettings ThermalSettings
        {
            // Returns the same instance on every call; edits made through it persist on this
            // object.
            get { return this.thermalSettings; }
        }

        /// <summary>
        /// Gets the magnetic settings.
        /// </summary>
        /// <value>The magnetic settings.</value>
        public MagneticSettings MagneticSettings
        {
            get { return this.magneticSettings; }
        }

        /// <summary>
        /// Gets the instantaneous settings.
        /// </summary>
        /// <value>The instantaneous settings.</value>
        public InstantaneousSettings InstantaneousSettings
        {
            get { return this.instantaneousSettings; }
        }
    }
}
