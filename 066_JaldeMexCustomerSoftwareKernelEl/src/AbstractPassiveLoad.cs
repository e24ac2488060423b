using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Defines an abstract passive load.
    /// </summary>
    [Serializable]
    public abstract class AbstractPassiveLoad : AbstractLoad
    {
        /// <summary>
        /// Gets the is harmonic distorting property
        /// </summary>
        private BooleanElectricalProperty isHarmonicDistortingProperty;

        /// <summary>
        /// Gets/sets the is terminal
        /// </summary>
        private BooleanElectricalProperty isTerminalProperty;
        private BooleanElectricalProperty containsMotorProperty;
        private DoubleElectricalProperty tMaxEarthProperty;
        private DoubleElectricalProperty tMaxPhaseProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractPassiveLoad" /> class.
        /// </summary>
        protected AbstractPassiveLoad() : base()
        {
            // All five properties are built after the AbstractLoad constructor has run, so base
            // properties already exist here.
            AbstractAssemblyResources a = ElectricalEquipmentResources.Instance;

            isHarmonicDistortingProperty = new BooleanElectricalProperty(a, "EC.APL.IsHarmonicDistorting",
                this.GetType(), this, "IsHarmonicDistorting");
            isTerminalProperty = new BooleanElectricalProperty(a, "EC.APL.IsTerminal",
                this.GetType(), this, "IsTerminal");
            containsMotorProperty = new BooleanElectricalProperty(a, "EC.APL.ContainsMotor",
                this.GetType(), this, "ContainsMotor");
            // Holds the maximum protection break time for phase faults; applicability depends on
            // IsTerminal.
            tMaxPhaseProperty = new DoubleElectricalProperty(a, "EC.APL.ATT.TmaxPhase", this.GetType(), this,
                "TMaxPhase");
            // Holds the maximum protection break time for earth faults; applicability depends on
            // IsTerminal.
            tMaxEarthProperty = new DoubleElectricalProperty(a, "EC.APL.ATT.TmaxEarth", this.GetType(), this,
                "TMaxEarth");
        }

        /// <summary>
        /// Gets the property does this load distort harmonics
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty IsHarmonicDistorting
        {
            get { return isHarmonicDistortingProperty; }
        }

        /// <summary>
        /// Gets/sets the property does this device is a terminal one
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty IsTerminal
        {
            get { return isTerminalProperty; }
        }

        /// <summary>
        /// Gets/sets the property does this load contains a motor
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty ContainsMotor
        {
            get { return containsMotorProperty; }
        }

        /// <summary>
        /// Gets the max protection break time for phase faults
        /// </summary>
        public DoubleElectricalProperty TMaxPhase
        {
            get { return tMaxPhaseProperty; }
        }

        /// <summary>
        /// Gets the max protection break time for earth faults
        /// </summary>
        public DoubleElectricalProperty TMaxEarth
        {
            get { return tMaxEarthProperty; }
        }

        #region Logical Methods

        /// <summary>
        /// Updates the applicability of the Max protection break time
        /// </summary>
        protected void UpdateTMaxPhaseApplicability()
        {
            // Terminal loads do not use the phase break time: IsTerminal true gives not
            // applicable, false gives applicable. Nothing here calls it on its own, so it must be
            // called again after IsTerminal changes.
            this.TMaxPhase.IsApplicable = !this.IsTerminal.Value;
        }

        /// <summary>
        /// Updates the applicability of the Max protection break time
        /// </summary>
        protected void UpdateTMaxEarthApplicability()
        {
            // Same rule as the phase break time: applicable only when the load is not terminal.
            this.TMaxEarth.IsApplicable = !this.IsTerminal.Value;
        }

        #endregion
    }
}
