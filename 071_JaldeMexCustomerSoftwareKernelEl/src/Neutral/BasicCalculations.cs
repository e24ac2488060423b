using System;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Provides common electrical formulae.
    /// </summary>
    public sealed class BasicCalculations
    {
        //=======================================================================
        private BasicCalculations()
        {
        }

        /// <summary>
        /// Computes the impedance module
        /// </summary>
        /// <param name="r">the resistance</param>
        /// <param name="x">the reactance</param>
        /// <returns>the impedance</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "r")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public static double Impedance(double r, double x)
        {
            // The impedance is √(r² + x²): r = 3 and x = 4 gives 5.
            Complex z = new Complex(r, x);
            return z.Modulus;
        }

        /// <summary>
        /// Computes the reactance
        /// </summary>
        /// <param name="r">the resistance</param>
        /// <param name="z">the impedance</param>
        /// <returns>the reactance</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "z")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "r")]
        public static double Reactance(double z, double r)
        {
            // The impedance comes first and the resistance second, the reverse of the order in
            // Impedance.
            return Complex.ImaginaryPartFromModulusAndRealPart(z, r);
        }

        /// <summary>
        /// Computes the current from the apparent power.
        /// </summary>
        /// <param name="polarity">the polarity of the network</param>
        /// <param name="apparentPower">the apparent power</param>
        /// <param name="phasePhaseVoltage">the phase to phase voltage</param>
        /// <returns>the current corresponding to the apparent power</returns>
        public static double CurrentFromSV(PolarityEnumeration polarity, double apparentPower, double phasePhaseVoltage)
        {
            double current = 0;
            // The voltage is always phase to phase; the polarity only chooses the factor. S =
            // 10000 VA at U = 400 V gives 43.30 A single phase (S·√3/U, since the phase voltage is
            // U/√3), 25 A across two phases, and 14.43 A three phase. A zero voltage throws
            // nothing: it yields infinity, or NaN when S is also 0.
            switch(polarity)
            {
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    current = apparentPower / phasePhaseVoltage * Math.Sqrt(3.0);
                    break;
                case PolarityEnumeration.TwoPhases:
                    current = apparentPower / phasePhaseVoltage;
                    break;
                case PolarityEnumeration.Undefined:
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    current = apparentPower / phasePhaseVoltage / Math.Sqrt(3.0);
                    break;
                // Only reached for values outside the enumeration, such as a cast integer.
                default:
                    throw new ArgumentOutOfRangeException("polarity", Exceptions.ElectricalResourcesExceptionResources.GetString("Calculation.All.Polarity.Error.NotExist"));
            }
            return current;
        }

        /// <summary>
        /// Computes the current from the active power and the power factor
        /// </summary>
        /// <param name="polarity">the polarity of the network</param>
        /// <param name="activePower">the active power</param>
        /// <param name="phasePhaseVoltage">the phase to phase voltage</param>
        /// <param name="powerFactor">the power factor</param>
        /// <returns>the current corresponding to the active power</returns>
        public static double CurrentFromPVPowerFactor(PolarityEnumeration polarity, double activePower, double phasePhaseVoltage, double powerFactor)
        {
            // The current goes through the apparent power, so the polarity factor is applied only
            // in CurrentFromSV. A power factor outside [-1, 1] makes Math.Acos return NaN.
            double apparentPower = BasicCalculations.ApparentPowerFromPAndPowerFactor(activePower, powerFactor);
            return CurrentFromSV(polarity, apparentPower, phasePhaseVoltage);
        }

        /// <summary>
        /// Computes the current from the active and reactive power.
        /// </summary>
        /// <param name="polarity">the polarity of the network</param>
        /// <param name="activePower">the active power</param>
        /// <param name="reactivePower">the reactive power</param>
        /// <param name="phasePhaseVoltage">the phase to phase voltage</param>
        /// <returns>the current corresponding to the active and reactive power</returns>
        public static double CurrentFromPQV(PolarityEnumeration polarity, double activePower, double reactivePower, double phasePhaseVoltage)
        {
            double apparentPower = BasicCalculations.ApparentPowerFromPQ(activePower, reactivePower);
            return CurrentFromSV(polarity, apparentPower, phasePhaseVoltage);
        }

        /// <summary>
        /// Computes the power factor from the active power and the current at the specified phase to phase voltage.
        /// </summary>
        /// <param name="polarity">the polarity of the network</param>
        /// <param name="activePower">the active power</param>
        /// <param name="phasePhasevoltage">the phase to phase voltage</param>
        /// <param name="current">the current</param>
        /// <returns>the power factor</returns>
        /// <exception cref="ArgumentOutOfRangeException">if the polarity is unknown</exception>
        public static double PowerFactorFromPVI(PolarityEnumeration polarity, double activePower, double phasePhasevoltage, double current)
        {
            double powerFactor = 0;
            // P = 8000 W, U = 400 V and I = 14.43 A on three phases gives 8000 / (√3·400·14.43) ≈
            // 0.80. A zero voltage or current gives infinity or NaN, not an exception.
            switch(polarity)
            {
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    powerFactor = Math.Sqrt(3) * activePower / (phasePhasevoltage * current);
                    break;
                case PolarityEnumeration.TwoPhases:
                    powerFactor = activePower / (phasePhasevoltage * current);
                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    powerFactor = activePower / (Math.Sqrt(3) * phasePhasevoltage * current);
                    break;
                // Undefined returns 0 without computing anything.
                case PolarityEnumeration.Undefined:
                    return powerFactor;
                default:
                    throw new ArgumentOutOfRangeException("polarity", Exceptions.ElectricalResourcesExceptionResources.GetString("Calculation.All.Polarity.Error.NotExist"));
            }
            return powerFactor;
        }

        /// <summary>
        /// Computes the apparent power from the phase to pahse voltage and the current.
        /// </summary>
        /// <param name="polarity">the polarity of the network</param>
        /// <param name="phasePhasevoltage">the phase to phase voltage</param>
        /// <param name="current">the current</param>
        /// <returns>the apparent power</returns>
        public static double ApparentPowerFromVI(PolarityEnumeration polarity, double phasePhasevoltage, double current)
        {
            double apparentPower = phasePhasevoltage * current;
            switch(polarity)
            {
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    apparentPower = apparentPower / Math.Sqrt(3);
                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    apparentPower = apparentPower * Math.Sqrt(3);
                    break;
                case PolarityEnumeration.Undefined:
                case PolarityEnumeration.TwoPhases:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("polarity", Exceptions.ElectricalResourcesExceptionResources.GetString("Calculation.All.Polarity.Error.NotExist"));
            }
            return apparentPower;
        }

        /// <summary>
        /// Computes the active power from the phase to pahse voltage, the current and the power factor.
        /// </summary>
        /// <param name="polarity">the polarity of the network</param>
        /// <param name="phasePhasevoltage">the phase to phase voltage</param>
        /// <param name="current">the current</param>
        /// <param name="powerFactor">the power factor</param>
        /// <returns>the active power</returns>
        public static double ActivePowerFromVIPowerFactor(PolarityEnumeration polarity, double phasePhasevoltage, double current, double powerFactor)
        {
            // Same scaling as ApparentPowerFromVI. The power factor is used as given, with no
            // range check.
            double activePower = phasePhasevoltage * current * powerFactor;
            switch(polarity)
            {
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    activePower = activePower / Math.Sqrt(3);
                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    activePower = activePower * Math.Sqrt(3);
                    break;
                case PolarityEnumeration.Undefined:
                case PolarityEnumeration.TwoPhases:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("polarity", Exceptions.ElectricalResourcesExceptionResources.GetString("Calculation.All.Polarity.Error.NotExist"));
            }

            return activePower;
        }

        /// <summary>
        /// Computes the reactive power from the phase to pahse voltage, the current and the power factor.
        /// </summary>
        /// <param name="polarity">the polarity of the network</param>
        /// <param name="phasePhasevoltage">the phase to phase voltage</param>
        /// <param name="current">the current</param>
        /// <param name="powerFactor">the power factor</param>
        /// <returns>the reactive power</returns>
        public static double ReactivePowerFromVIPowerFactor(PolarityEnumeration polarity, double phasePhasevoltage, double current, double powerFactor)
        {
            // sin(acos(pf)) turns the power factor into sin φ: 0.8 gives 0.6. It is never
            // negative, so a negative power factor does not change the sign. Outside [-1, 1],
            // Math.Acos returns NaN and so does the result.
            double reactivePower = phasePhasevoltage * current * Math.Sin(Math.Acos(powerFactor));
            switch(polarity)
            {
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    reactivePower = reactivePower / Math.Sqrt(3);
                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    reactivePower = reactivePower * Math.Sqrt(3);
                    break;
                case PolarityEnumeration.Undefined:
                case PolarityEnumeration.TwoPhases:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("polarity", Exceptions.ElectricalResourcesExceptionResources.GetString("Calculation.All.Polarity.Error.NotExist"));
            }
            return reactivePower;
        }

        /// <summary>
        /// Computes the power from the active power and the reactive power.
        /// </summary>
        /// <param name="activePower">the active power</param>
        /// <param name="reactivePower">the reactive power</param>
        /// <returns>the apparent power</returns>
        public static double ApparentPowerFromPQ(double activePower, double reactivePower)
        {
            // S is the modulus of P + jQ: P = 8000 and Q = 6000 gives 10000.
            Complex c = new Complex(activePower, reactivePower);
            return c.Modulus;
        }

        /// <summary>
        /// Computes the active power from the apparent power and the reactive power.
        /// </summary>
        /// <param name="apparentPower">the apparent power</param>
        /// <param name="reactivePower">the reactive power</param>
        /// <returns>the active power</returns>
        public static double ActivePowerFromSQ(double apparentPower, double reactivePower)
        {
            // If Q is larger than S in magnitude, the square root of a negative number gives NaN.
            // S = 10000 and Q = 6000 gives 8000.
            return Math.Sqrt(Math.Pow(apparentPower, 2) - Math.Pow(reactivePower, 2));
        }

        /// <summary>
        /// Computes the reactive power from the apparent power and the active power.
        /// </summary>
        /// <param name="apparentPower">the apparent power</param>
        /// <param name="activePower">the active power</param>
        /// <returns>the reactive power</returns>
        public static double ReactivePowerFromSP(double apparentPower, double activePower)
        {
            // If P is larger than S in magnitude, the result is NaN. S = 10000 and P = 8000 gives
            // 6000.
            return Math.Sqrt(Math.Pow(apparentPower, 2) - Math.Pow(activePower, 2));
        }

        /// <summary>
        /// Calculate the apparent power from the active power and the power factor
        /// </summary>
        /// <param name="activePower">the active power</param>
        /// <param name="powerFactor">the power factor</param>
        /// <returns>the apparent power</returns>
        public static double ApparentPowerFromPAndPowerFactor(double activePower, double powerFactor)
        {
            // Math.Acos gives the angle in radians. A power factor outside [-1, 1] makes it NaN.
            return Complex.ModulusFromRAndPhaseAngle(activePower, Math.Acos(powerFactor));
        }

        /// <summary>
        /// Computes the neutral rms current magnitude 
        /// </summary>
        public static double CalculateNeutralCurrent(ThreePhasesCurrent theThreePhasesCurrent, PolarityEnumeration thePolarityEnumeration)
        {
            double neutralCurrent = 0.0;
            // Only ThreePhasesNeutral, OnePhase and OnePhaseNeutral produce a value. ThreePhases,
            // TwoPhases, Undefined and unknown values all return 0 instead of throwing.
            switch(thePolarityEnumeration)
            {
                case PolarityEnumeration.ThreePhasesNeutral:
                    neutralCurrent = CalculateThreePhaseNeutralValue(theThreePhasesCurrent.CurrentPhase1, theThreePhasesCurrent.CurrentPhase2, theThreePhasesCurrent.CurrentPhase3);
                    break;
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    // With a single live phase, the neutral carries that phase's current, taken as
                    // the largest of the three.
                    neutralCurrent = Math.Max(Math.Max(theThreePhasesCurrent.CurrentPhase1, theThreePhasesCurrent.CurrentPhase2), theThreePhasesCurrent.CurrentPhase3);
                    break;
                case PolarityEnumeration.Undefined:
                    break;
            }

            return neutralCurrent;
        }

        /// <summary>
        /// This is the vector sum of three magnitudes placed at 0°, 120° and 240°, ignoring any
        /// other phase shift. Balanced phases cancel to about 0, with a tiny rounding residue. 10,
        /// 10 and 0 gives √(5² + 8.66²) = 10.
        /// </summary>
        private static double CalculateThreePhaseNeutralValue(double phase1Value, double phase2Value, double Phase3Value)
        {
            return Math.Sqrt(
                    Math.Pow(phase1Value + phase2Value * Math.Cos((2 * Math.PI) / 3) + Phase3Value * Math.Cos((4 * Math.PI) / 3), 2)
                    + Math.Pow(phase2Value * Math.Sin((2 * Math.PI) / 3) + Phase3Value * Math.Sin((4 * Math.PI) / 3), 2));
        }

        public static ElectricalPower CalculateNeutralPower(ThreePhasesElectricalPower theThreePhasesElectricalPower, PolarityEnumeration thePolarityEnumeration)
        {
            ElectricalPower neutralPower = ElectricalPower.Zero;
            // ThreePhases, TwoPhases, Undefined and unknown values all return
            // ElectricalPower.Zero.
            switch(thePolarityEnumeration)
            {
                case PolarityEnumeration.ThreePhasesNeutral:
                    // The active and reactive parts are each combined as a separate three-phase
                    // vector sum.
                    neutralPower = new ElectricalPower(
                            CalculateThreePhaseNeutralValue(theThreePhasesElectricalPower.ElectricalPowerPhase1.ActivePower, theThreePhasesElectricalPower.ElectricalPowerPhase2.ActivePower, theThreePhasesElectricalPower.ElectricalPowerPhase3.ActivePower),
                            CalculateThreePhaseNeutralValue(theThreePhasesElectricalPower.ElectricalPowerPhase1.ReactivePower, theThreePhasesElectricalPower.ElectricalPowerPhase2.ReactivePower, theThreePhasesElectricalPower.ElectricalPowerPhase3.ReactivePower));
                    break;
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    // Phases are checked in the order 3 then 2, and the first that differs from
                    // ElectricalPower.Zero is taken. Otherwise phase 1 is returned, even if it is
                    // zero too.
                    if(theThreePhasesElectricalPower.ElectricalPowerPhase3 == ElectricalPower.Zero)
                    {
                        if(theThreePhasesElectricalPower.ElectricalPowerPhase2 == ElectricalPower.Zero)
                        {
                            neutralPower = theThreePhasesElectricalPower.ElectricalPowerPhase1;
                        }
                        else
                        {
                            neutralPower = theThreePhasesElectricalPower.ElectricalPowerPhase2;
                        }
                    }
                    else
                    {
                        neutralPower = theThreePhasesElectricalPower.ElectricalPowerPhase3;
                    }
                    break;

                case PolarityEnumeration.Undefined:
                    break;
            }

            return neutralPower;
        }

        public static ElectricalPower CalculateTotalPhasePower(ThreePhasesElectricalPower theThreePhasesElectricalPower, PolarityEnumeration thePolarityEnumeration)
        {
            ElectricalPower totalPhasePower = ElectricalPower.Zero;
            switch(thePolarityEnumeration)
            {
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    // Three-phase networks add the three phases. One- and two-phase networks take
                    // MaxPhases instead of a sum.
                    totalPhasePower = theThreePhasesElectricalPower.ElectricalPowerPhase1 + theThreePhasesElectricalPower.ElectricalPowerPhase2 + theThreePhasesElectricalPower.ElectricalPowerPhase3;
                    break;
                case PolarityEnumeration.TwoPhases:
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    totalPhasePower = theThreePhasesElectricalPower.MaxPhases();
                    break;
                case PolarityEnumeration.Undefined:
                    break;
            }

            return totalPhasePower;
        }
    }
}
