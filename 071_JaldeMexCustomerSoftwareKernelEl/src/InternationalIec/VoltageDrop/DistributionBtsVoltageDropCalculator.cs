using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop
{
    /// <summary>
    /// Class that allows to calculate the voltage drop for a distribution cable
    /// </summary>
    public class DistributionBtsVoltageDropCalculator : TransmissionBtsVoltageDropCalculator
    {
        /// <summary>
        /// The kc
        /// </summary>
        double kc;

        /// <summary>
        /// The power supply location (Central, Extremity).
        /// </summary>
        bool isPowerSupplyLocationCentral;

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        /// <param name="powerSupplyLocation"></param>
        /// <param name="kc">The kc.</param>
        /// <param name="length">The length.</param>
        /// <param name="impedances">The impedances.</param>
        public void Initialize(BtsPowerSupplyLocation powerSupplyLocation, double kc, double length, Neutral.VoltageDrop.BtsImpedance impedances)
        {
            // kc and the location are stored before the base initialize, so all the state is set
            // together.
            this.kc = kc;
            this.isPowerSupplyLocationCentral = powerSupplyLocation == BtsPowerSupplyLocation.Central;
            this.Initialize(length, impedances);
        }

        /// <summary>
        /// Applies the central supply power effect if necessary.
        /// </summary>
        /// <param name="voltageDrop">The value.</param>
        /// <returns></returns>
        double ApplyCentralSupplyPowerEffectIfNecessary(double voltageDrop)
        {
            if (isPowerSupplyLocationCentral)
            {
                // We must divide the voltage drop by 2
                voltageDrop /= 2.0;
            }

            // Else no convertion necessary

            return voltageDrop;
        }

        /// <summary>
        /// Calculate the phase-neutral voltage drop
        /// </summary>
        /// <param name="phase1CosPhi">The phase 1 cos phi.</param>
        /// <param name="current2">The current2.</param>
        /// <returns>Returns the calculated value.</returns>
        public override double CalculatePhaseNeutralVoltageDrop(double phase1CosPhi, double current2)
        {
            double returnValue = 0;
            // A negative cos phi yields 0 rather than an error.
            if (phase1CosPhi >= 0)
            {
                // Scales the transmission result by kc before the central-feed halving. Both steps
                // are multiplicative, so their order does not change the result.
                returnValue = kc * base.CalculatePhaseNeutralVoltageDrop(phase1CosPhi, current2);
                returnValue = ApplyCentralSupplyPowerEffectIfNecessary(returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Calculate the phase-neutral voltage drop from the phase and neutral currents, weighted as the other drops.
        /// </summary>
        public override double CalculatePhaseNeutralVoltageDrop(double phaseCosPhi, double neutralCosPhi, double phaseCurrent, double neutralCurrent)
        {
            return ApplyCentralSupplyPowerEffectIfNecessary(kc * base.CalculatePhaseNeutralVoltageDrop(phaseCosPhi, neutralCosPhi, phaseCurrent, neutralCurrent));
        }

        /// <summary>
        /// Calculate the three phase voltage drop
        /// </summary>
        /// <param name="cosPhi">The cos phi.</param>
        /// <param name="current">The current.</param>
        /// <returns>Returns the three phase voltage drop.</returns>
        public override double CalculateThreePhaseVoltageDrop(double cosPhi, double current)
        {
            double returnValue = 0;
            if (cosPhi >= 0)
            {
                returnValue = kc * base.CalculateThreePhaseVoltageDrop(cosPhi, current);
                returnValue = ApplyCentralSupplyPowerEffectIfNecessary(returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Calculate the phase-phase voltage drop
        /// </summary>
        /// <param name="phase1CosPhi">The phase 1 cos phi.</param>
        /// <param name="phase2CosPhi">The phase 2 cos phi.</param>
        /// <param name="current1">The current1.</param>
        /// <param name="current2">The current2.</param>
        /// <returns>Returns the phase-phase voltage drop.</returns>
        public override Double CalculatePhasePhaseVoltageDrop(Double phase1CosPhi, Double phase2CosPhi, Double current1, Double current2)
        {
            double returnValue = 0;
            if (phase1CosPhi >= 0 && phase2CosPhi >= 0)
            {
                returnValue = kc * base.CalculatePhasePhaseVoltageDrop(phase1CosPhi, phase2CosPhi, current1, current2);
                returnValue = ApplyCentralSupplyPowerEffectIfNecessary(returnValue);
            }

            return returnValue;
        }
    }
}
