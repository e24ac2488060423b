using System;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>Provides voltage drop calculations. </summary>
    public sealed class VoltageDropCalculator
    {
        /// <summary>
        /// Only static methods, so the private constructor stops instances from being created.
        /// </summary>
        private VoltageDropCalculator()
        {
        }

        /// <summary>
        /// Calculates the voltage drop at source side.
        /// </summary>
        /// <param name="polarity">The polarity.</param>
        /// <param name="resistance">The resistance.</param>
        /// <param name="cosPhi">The cos phi.</param>
        /// <param name="reactance">The reactance.</param>
        /// <param name="current">The current.</param>
        /// <returns>Voltage drop.</returns>
        public static double CalculateVoltageDropForSizing(
            PolarityEnumeration polarity,
            double resistance,
            double cosPhi,
            double reactance,
            double current)
        {
            // A negative cosPhi skips the calculation and returns 0, not NaN.
            double voltageDrop = 0.0;

            // A NaN cosPhi fails this test too and returns 0; a cosPhi above 1 makes sinPhi NaN,
            // so the result is NaN.
            if (cosPhi >= 0.0)
            {
                double sinPhi = VoltageDropCalculator.CalculateSinPhi(cosPhi);
                voltageDrop = double.NaN;

                switch (polarity)
                {
                    case PolarityEnumeration.OnePhase:
                    case PolarityEnumeration.OnePhaseNeutral:
                        // Example: R=0.1, X=0.08, cosPhi=0.8 (sinPhi 0.6), I=10 gives
                        // (0.08+0.048)*10 = 1.28, times sqrt(3) and 2, about 4.43.
                        voltageDrop = 2.0 * (((resistance * cosPhi) +
                                       (reactance * sinPhi)) * current * Math.Sqrt(3.0));
                        break;

                    case PolarityEnumeration.TwoPhases:
                        // Same example without the sqrt(3) factor gives 2*1.28 = 2.56.
                        voltageDrop = 2.0 * (((resistance * cosPhi) +
                                       (reactance * sinPhi)) * current);
                        break;

                    case PolarityEnumeration.ThreePhasesNeutral:
                    case PolarityEnumeration.ThreePhases:
                    // Any polarity not listed is handled as three-phase: 1.28*sqrt(3), about 2.22
                    // with the example values.
                    default:
                        voltageDrop = ((resistance * cosPhi) +
                                      (reactance * sinPhi)) * current * Math.Sqrt(3.0);
                        break;
                }
            }

            return voltageDrop;
        }

        /// <summary>
        /// Calculates the phase neutral voltage drop.
        /// </summary>
        /// <param name="phaseResistance">The phase resistance.</param>
        /// <param name="neutralResistance">The neutral resistance.</param>
        /// <param name="phaseCosPhi">The phase cos phi.</param>
        /// <param name="neutralCosPhi">The neutral cos phi.</param>
        /// <param name="phaseReactance">The phase reactance.</param>
        /// <param name="neutralReactance">The neutral reactance.</param>
        /// <param name="phaseCurrent">The phase current.</param>
        /// <param name="neutralCurrent">The neutral current.</param>
        /// <returns>Voltage drop.</returns>
        public static double CalculatePhaseNeutralVoltageDrop(
            double phaseResistance,
            double neutralResistance,
            double phaseCosPhi,
            double neutralCosPhi,
            double phaseReactance,
            double neutralReactance,
            double phaseCurrent,
            double neutralCurrent
            )
        {
            double phaseVoltageDrop = 0.0;

            // Each conductor's share is computed only for a valid cosPhi; otherwise it counts as
            // 0, so the total may hold only the phase share or only the neutral share.
            if (!double.IsNaN(phaseCosPhi) && (phaseCosPhi >= 0.0))
            {
                double phaseSinPhi = CalculateSinPhi(phaseCosPhi);
                phaseVoltageDrop = Math.Sqrt(3) * (phaseResistance * phaseCosPhi + phaseReactance * phaseSinPhi) * phaseCurrent;
            }

            double neutralVoltageDrop = 0.0;
            if (!double.IsNaN(neutralCosPhi) && (neutralCosPhi >= 0.0))
            {
                double neutralSinPhi = CalculateSinPhi(neutralCosPhi);
                neutralVoltageDrop = Math.Sqrt(3) * (neutralResistance * neutralCosPhi + neutralReactance * neutralSinPhi) * neutralCurrent;
            }

            return phaseVoltageDrop + neutralVoltageDrop;
        }

        /// <summary>
        /// Calculates the phase phase voltage drop.
        /// </summary>
        /// <param name="resistance">The resistance.</param>
        /// <param name="phaseAcosPhi">The phase acos phi.</param>
        /// <param name="phaseBcosPhi">The phase BCOS phi.</param>
        /// <param name="reactance">The reactance.</param>
        /// <param name="phaseAcurrent">The phase acurrent.</param>
        /// <param name="phaseBcurrent">The phase BCURRENT.</param>
        /// <returns>Voltage drop.</returns>
        public static double CalculatePhasePhaseVoltageDrop(
           double resistance,
           double phaseAcosPhi,
           double phaseBcosPhi,
           double reactance,
           double phaseAcurrent,
           double phaseBcurrent
           )
        {
            double voltageDrop = 0.0;

            // If either cosPhi is negative the result is 0 for both phases, not just the failing
            // one.
            if (phaseAcosPhi >= 0.0 && phaseBcosPhi >= 0.0)
            {
                double phaseASinPhi = CalculateSinPhi(phaseAcosPhi);

                // No sqrt(3) here: with R=0.1, X=0.08, cosPhi 0.8 on both phases and 10 A each,
                // the result is 1.28+1.28 = 2.56.
                double voltageDropPhaseA = (resistance * phaseAcosPhi + reactance * phaseASinPhi) * phaseAcurrent;

                double voltageDropPhaseB = 0.0;
                double phaseBSinPhi = CalculateSinPhi(phaseBcosPhi);

                voltageDropPhaseB = (resistance * phaseBcosPhi + reactance * phaseBSinPhi) * phaseBcurrent;
                voltageDrop = voltageDropPhaseA + voltageDropPhaseB;
            }

            return voltageDrop;
        }

        /// <summary>
        /// Calculates the sin phi from a given cos phi.
        /// </summary>
        /// <param name="cosPhiRated">The rated cos phi.</param>
        /// <returns>Sin phi.</returns>
        public static double CalculateSinPhi(double cosPhiRated)
        {
            // Assumes cosPhi lies between -1 and 1; outside that range the square root of a
            // negative number is NaN.
            return Math.Sqrt(1 - cosPhiRated * cosPhiRated);
        }

        /// <summary>
        /// Calculates the relative voltage drop.
        /// </summary>
        /// <param name="voltageDrop">The voltage drop.</param>
        /// <param name="ur">The ur.</param>
        /// <returns>Relative voltage drop in percent.</returns>
        public static double CalculateRelativeVoltageDrop(double voltageDrop, double ur)
        {
            // ur of zero gives infinity or NaN. Example: a drop of 4.6 on a ur of 230 gives 2
            // percent.
            return voltageDrop * 100.0 / ur;
        }

        /// <summary>
        /// Calculates the three phase voltage drop.
        /// </summary>
        /// <param name="phaseResistance">The phase resistance.</param>
        /// <param name="phase1CosPhi">The phase1 cos phi.</param>
        /// <param name="phase2CosPhi">The phase2 cos phi.</param>
        /// <param name="phase3CosPhi">The phase3 cos phi.</param>
        /// <param name="phaseReactance">The phase reactance.</param>
        /// <param name="current1">The phase1 current.</param>
        /// <param name="current2">The phase2 current.</param>
        /// <param name="current3">The phase3 current.</param>
        /// <returns>The highest voltage drop of the three phases.</returns>
        public static double CalculateThreeVoltageDrop(
           double phaseResistance,
           double phase1CosPhi,
           double phase2CosPhi,
           double phase3CosPhi,
           double phaseReactance,
           double current1,
           double current2,
           double current3
           )
        {
            double voltageDropPhase1 = 0.0;

            if (phase1CosPhi >= 0.0)
            {
                double phase1SinPhi = CalculateSinPhi(phase1CosPhi);
                voltageDropPhase1 = Math.Sqrt(3) * (phaseResistance * phase1CosPhi + phaseReactance * phase1SinPhi) * current1;
            }

            double voltageDropPhase2 = 0.0;
            if (phase2CosPhi >= 0.0)
            {
                double phase2SinPhi = CalculateSinPhi(phase2CosPhi);
                voltageDropPhase2 = Math.Sqrt(3) * (phaseResistance * phase2CosPhi + phaseReactance * phase2SinPhi) * current2;
            }

            double voltageDropPhase3 = 0.0;
            if (phase3CosPhi >= 0.0)
            {
                double phase3SinPhi = CalculateSinPhi(phase3CosPhi);
                voltageDropPhase3 = Math.Sqrt(3) * (phaseResistance * phase3CosPhi + phaseReactance * phase3SinPhi) * current3;
            }

            // A phase with a negative cosPhi counts as 0, so if all three are negative the result
            // is 0.
            return Math.Max(Math.Max(voltageDropPhase1, voltageDropPhase2), voltageDropPhase3);
        }
    }
}
