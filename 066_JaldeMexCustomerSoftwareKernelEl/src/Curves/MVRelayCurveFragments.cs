using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// First VIP segment, a thermal logarithmic law between 1.2 and 3.5 times the threshold.
    /// </summary>
    public class MVRelayVIPFirstFragmentEquation : MVRelayFragmentEquation
    {
        #region Constructors

        public MVRelayVIPFirstFragmentEquation()
        {
            this.Equation = new MVRelayEquationDelegate(DelayFromCurrent);
        }

        #endregion Constructors

        #region Properties

        public override double MinCurrent
        {
            get { return currentValue * 1.2; }
        }

        public override double MaxDelay
        {
            get { return TimeDelay * 100; }
        }

        public override double MaxCurrent
        {
            get { return CurrentValue * 3.5; }
        }

        private double currentValue;
        public double CurrentValue
        {
            get { return currentValue; }
        }

        private double timeDelay;
        public double TimeDelay
        {
            get { return timeDelay; }
        }

        /// <summary>
        /// Calculate delay from current
        /// </summary>
        /// <returns><c>double</c></returns>
        public double DelayFromCurrent(double current)
        {
            // At or below 1.2 Is the denominator I^2 - 1.44 Is^2 is zero or negative, so the log
            // is undefined.
            if (current <= MinCurrent)
            {
                return double.PositiveInfinity;
            }
            // Example with Is = 1, I = 2: 600 * ln(3 / 2.56) ≈ 95 s.
            return 600 * Math.Log((current * current - currentValue * currentValue) / (current * current - 1.44 * (currentValue * currentValue)));
        }


        public override void SetDelay(double delay)
        {
            timeDelay = delay;
        }

        public override void SetThreshold(double threshold)
        {
            currentValue = threshold;
        }

        #endregion Properties
    }

    public class MVRelayVIPSecondFragmentEquation : MVRelayFragmentEquation
    {
        #region Constructors

        public MVRelayVIPSecondFragmentEquation()
        {
            this.Equation = new MVRelayEquationDelegate(DelayFromCurrent);
        }

        #endregion Constructors

        #region Properties

        public override double MinCurrent
        {
            get { return CurrentValue * 3.5; }
        }

        public override double MaxDelay
        {
            get { return TimeDelay * 100; }
        }

        public override double MaxCurrent
        {
            get { return CurrentValue * 20; }
        }

        private double currentValue;
        public double CurrentValue
        {
            get { return currentValue; }
        }

        private double timeDelay;
        public double TimeDelay
        {
            get { return timeDelay; }
        }

        /// <summary>
        /// Calculate delay from current
        /// </summary>
        /// <returns><c>double</c></returns>
        public double DelayFromCurrent(double current)
        {
            if (current <= MinCurrent)
            {
                return double.PositiveInfinity;
            }
            // Example with Is = 1, I = 7: 6.3 / (2^3 - 1) = 0.9 s.
            return (6.3 / (Math.Pow((current / (3.5 * CurrentValue)), 3) - 1));
        }
        public override void SetDelay(double delay)
        {
            timeDelay = delay;
        }

        public override void SetThreshold(double threshold)
        {
            currentValue = threshold;
        }

        #endregion Properties
    }

    public class MVRelayVIPThirdFragmentEquation : MVRelayFragmentEquation
    {
        #region Constructors

        public MVRelayVIPThirdFragmentEquation(double timeDelay)
        {
            // Threshold starts at 1.0, so the band is 8 to 20 until SetThreshold changes it.
            this.currentValue = 1.0;
            this.timeDelay = timeDelay;
            this.Equation = new MVRelayEquationDelegate(DelayFromCurrent);
        }

        #endregion Constructors

        #region Properties

        public override double MinCurrent
        { get { return CurrentValue * 8.0; } }

        public override double MaxDelay
        {
            get { return TimeDelay * 100; }
        }

        public override double MaxCurrent
        {
            get { return this.CurrentValue * 20.0; }
        }

        private double currentValue;
        public double CurrentValue
        {
            get { return currentValue; }
        }

        private double timeDelay;
        public double TimeDelay
        {
            get { return timeDelay; }
        }

        /// <summary>
        /// Calculate delay from current
        /// </summary>
        /// <returns><c>double</c></returns>
        public double DelayFromCurrent(double current)
        {
            // Outside 8 to 20 times the threshold this segment does not trip.
            if (current < MinCurrent || current > MaxCurrent)
            {
                return double.PositiveInfinity;
            }
            return TimeDelay;
        }

        public override void SetDelay(double delay)
        {
            timeDelay = delay;
        }

        public override void SetThreshold(double threshold)
        {
            currentValue = threshold;
        }

        #endregion Properties
    }

    public class MVRelayVIPFourthFragmentEquation : MVRelayFragmentEquation
    {
        #region Constructors

        public MVRelayVIPFourthFragmentEquation(double timeDelay)
        {
            // Threshold starts at 1.0, so the pickup is 20 until SetThreshold changes it.
            this.currentValue = 1.0;
            this.timeDelay = timeDelay;
            this.Equation = new MVRelayEquationDelegate(DelayFromCurrent);
        }

        #endregion Constructors

        #region Properties

        public override double MinCurrent
        {
            get { return CurrentValue * 20.0; }
        }

        public override double MaxDelay
        {
            get { return TimeDelay * 100; }
        }

        public override double MaxCurrent
        {
            get { return double.PositiveInfinity; }
        }

        private double currentValue;
        public double CurrentValue
        {
            get { return currentValue; }
        }

        private double timeDelay;
        public double TimeDelay
        {
            get { return timeDelay; }
        }
        /// <summary>
        /// Calculate delay from current
        /// </summary>
        /// <returns><c>double</c></returns>
        public double DelayFromCurrent(double current)
        {
            if (current < MinCurrent)
            {
                return double.PositiveInfinity;
            }
            return TimeDelay;
        }
        public override void SetDelay(double delay)
        {
            timeDelay = delay;
        }

        public override void SetThreshold(double threshold)
        {
            currentValue = threshold;
        }

        #endregion Properties
    }
}
