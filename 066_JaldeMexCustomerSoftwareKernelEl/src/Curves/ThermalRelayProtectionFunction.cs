using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Combines two functions: I1 and T1 come from the thermal function, I2, I3, T2 and T3 from the
    /// short-circuit function.
    /// </summary>
    [Serializable]
    public class ThermalRelayProtectionFunction : ProtectionFunction<Fragment>
    {
        private IProtectionFunction thermalRelayProtectionFunction;
        private IProtectionFunction shortInstProtectionFunction;

        public ThermalRelayProtectionFunction(IProtectionFunction thermalRelayProtectionFunction, IProtectionFunction shortInstProtectionFunction)
        {
            this.thermalRelayProtectionFunction = thermalRelayProtectionFunction;
            this.shortInstProtectionFunction = shortInstProtectionFunction;
        }

        #region IProtectionFunction Members

        /// <summary>
        /// Get the value of the current I1 setting
        /// </summary>
        public override double I1Value
        {
            get { return thermalRelayProtectionFunction.I1Value; }
        }

        /// <summary>
        /// Get the min value of the current I1 setting
        /// </summary>
        public override double I1MinValue
        {
            get { return thermalRelayProtectionFunction.I1MinValue; }
        }

        /// <summary>
        /// Gets the max value of the current I1 setting
        /// </summary>
        public override double I1MaxValue
        {
            get { return thermalRelayProtectionFunction.I1MaxValue; }
        }


        /// <summary>
        /// Get the value of the current I2 setting
        /// </summary>
        public override double I2Value
        {
            get { return shortInstProtectionFunction.I2Value; }
        }

        /// <summary>
        /// Get the min value of the current I2 setting
        /// </summary>
        public override double I2MinValue
        {
            get { return shortInstProtectionFunction.I2MinValue; }
        }

        /// <summary>
        /// Gets the max value of the current I2 setting
        /// </summary>
        public override double I2MaxValue
        {
            get { return shortInstProtectionFunction.I2MaxValue; }
        }


        /// <summary>
        /// Get the value of the current I3 setting
        /// </summary>
        public override double I3Value
        {
            get { return shortInstProtectionFunction.I3Value; }
        }

        /// <summary>
        /// Get the min value of the current I3 setting
        /// </summary>
        public override double I3MinValue
        {
            get { return shortInstProtectionFunction.I3MinValue; }
        }

        /// <summary>
        /// Gets the max value of the current I3 setting
        /// </summary>
        public override double I3MaxValue
        {
            get { return shortInstProtectionFunction.I3MaxValue; }
        }


        /// <summary>
        /// Get the value of the time T1 setting
        /// </summary>
        public override double T1Value
        {
            get { return thermalRelayProtectionFunction.T1Value; }
        }


        /// <summary>
        /// Get the value of the time T2 setting
        /// </summary>
        public override double T2Value
        {
            get { return shortInstProtectionFunction.T2Value; }
        }

        /// <summary>
        /// Get the value of the time T3 setting
        /// </summary>
        public override double T3Value
        {
            get { return shortInstProtectionFunction.T3Value; }
        }

        /// <summary>
        /// Subscribe to the events of the inner functions.
        /// </summary>
        public override void Subscribe()
        {
            // Both inner functions must be subscribed; the combined function keeps no state of its
            // own.
            thermalRelayProtectionFunction.Subscribe();
            shortInstProtectionFunction.Subscribe();
        }

        /// <summary>
        /// The combined function has no parameter of its own: its inner functions subscribe to theirs.
        /// </summary>
        protected override void Subscribe(Parameter parameter)
        {
        }

        /// <summary>
        /// Initialize the inner functions.
        /// </summary>
        public override void Initialize()
        {
            thermalRelayProtectionFunction.Initialize();
            shortInstProtectionFunction.Initialize();
        }

        #endregion
    }
}
