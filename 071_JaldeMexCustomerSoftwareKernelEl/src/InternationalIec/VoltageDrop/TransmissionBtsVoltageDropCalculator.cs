using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop
{
    /// <summary>
    /// Class that allows to calculate the voltage drop for a transmission cable
    /// </summary>
    public class TransmissionBtsVoltageDropCalculator : BtsVoltageDropCalculator
    {
        /// <summary>
        /// Initialize this instance.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <param name="impedances">The impedances.</param>
        public void Initialize(double length, Neutral.VoltageDrop.BtsImpedance impedances)
        {
           base.Initialize(length, impedances);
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
                // Uses the phase impedances for both currents and sums the two phase terms along
                // the length.
                double sinPhi1 = VoltageDropCalculator.CalculateSinPhi(phase1CosPhi);
                double sinPhi2 = VoltageDropCalculator.CalculateSinPhi(phase2CosPhi);

                returnValue =
                    ((Impedances.Rb1Ph * phase1CosPhi + Impedances.XbPh * sinPhi1) * current1 +
                    (Impedances.Rb1Ph * phase2CosPhi + Impedances.XbPh * sinPhi2) * current2) * Length;
            }

            return returnValue;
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
            if (phase1CosPhi >= 0)
            {
                double sinPhi1 = VoltageDropCalculator.CalculateSinPhi(phase1CosPhi);
                // Unlike the other formulas, this uses the phase-neutral impedances and the √3
                // factor.
                returnValue = Math.Sqrt(3.0) * (Impedances.Rb1PhN * phase1CosPhi
                    + Impedances.XbPhN * sinPhi1) * Length * current2;
            }

            return returnValue;
        }

        /// <summary>
        /// Calculate the phase-neutral voltage drop using the power factors and phase currents
        /// </summary>
        /// <param name="phaseCosPhi">The cos phi of the considered phase.</param>
        /// <param name="neutralCosPhi">The cos phi of the neutral.</param>
        /// <param name="phaseCurrent">The current in the phase.</param>
        /// <param name="neutralCurrent">The current in the neutral.</param>
        /// <returns>Returns the calculated value.</returns>
        public override double CalculatePhaseNeutralVoltageDrop(
            double phaseCosPhi,
            double neutralCosPhi,
            double phaseCurrent,
            double neutralCurrent)
        {
            // Each term is skipped, and counts as 0, when its cos phi is NaN or negative, so a
            // missing neutral leaves the phase term alone.
            double returnValue = 0;

            if (!Double.IsNaN(phaseCosPhi) && phaseCosPhi >= 0)
            {
                double sinPhi = VoltageDropCalculator.CalculateSinPhi(phaseCosPhi);
                returnValue = Math.Sqrt(3.0) *
                              (Impedances.Rb1Ph * phaseCosPhi + Impedances.XbPh * sinPhi) *
                              Length * phaseCurrent;
            }

            double returnValueNeutral = 0;

            if (!Double.IsNaN(neutralCosPhi) && neutralCosPhi >= 0)
            {
                var sinPhi = VoltageDropCalculator.CalculateSinPhi(neutralCosPhi);
                // The neutral term uses the phase impedances, not the phase-neutral ones.
                returnValueNeutral = Math.Sqrt(3.0) *
                                     (Impedances.Rb1Ph * neutralCosPhi + Impedances.XbPh * sinPhi) *
                                     Length * neutralCurrent;
            }

            return returnValue + returnValueNeutral;
        }

        /// <summary>
        /// Calculate the three phase voltage drop
        /// </summary>
        /// <param name="cosPhi">The cos phi.</param>
        /// <param name="current">The current.</param>
        /// <returns>Returns the three phase voltage drop.</returns>
        public virtual double CalculateThreePhaseVoltageDrop(double cosPhi, double current)
        {
            // √3 × (R·cosφ + X·sinφ) × L × I. For example, R = 0.1, X = 0.05, cosφ = 0.8, L = 10
            // and I = 100 gives about 1.732 × 0.11 × 1000 ≈ 190.5.
            double returnValue = 0;
            if (cosPhi >= 0)
            {
                double sinPhi = VoltageDropCalculator.CalculateSinPhi(cosPhi);
                returnValue = Math.Sqrt(3.0) *
                              (Impedances.Rb1Ph * cosPhi + Impedances.XbPh * sinPhi) *
                              Length * current;
            }

            return returnValue;
        }

        /// <summary>
        /// Calculate the three phase voltage drop
        /// </summary>
        /// <param name="phase1CosPhi">The phase 1 cos phi.</param>
        /// <param name="phase2CosPhi">The phase 2 cos phi.</param>
        /// <param name="phase3CosPhi">The phase 3 cos phi.</param>
        /// <param name="current1">The current1.</param>
        /// <param name="current2">The current2.</param>
        /// <param name="current3">The current3.</param>
        /// <returns>Returns the three phase voltage drop.</returns>
        public override double CalculateThreePhaseVoltageDrop(double phase1CosPhi, double phase2CosPhi, double phase3CosPhi, double current1, double current2, double current3)
        {
            // Each phase is evaluated as a balanced three-phase drop, and the worst phase is the
            // result.
            double return1 = CalculateThreePhaseVoltageDrop(phase1CosPhi, current1);
            double return2 = CalculateThreePhaseVoltageDrop(phase2CosPhi, current2);
            double return3 = CalculateThreePhaseVoltageDrop(phase3CosPhi, current3);

            // The virtual two-argument calls dispatch to the distribution override, so kc and the
            // central halving apply per phase before the max.
            return Math.Max(Math.Max(return1, return2), return3);
        }
    }
}
