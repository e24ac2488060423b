namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities {
	using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// Finds the cable length at which the loop fault current just falls to limitIcc, scaling the
    /// actual cable's impedance linearly with length.
    /// </summary>
    public static class CableLengthInTnsCalculator {

        public static double CalculateCableLength(ComplexImpedance upstreamImpedance, ComplexImpedance actualCableImpedance, double cmin, double voltage, double limitIcc, double actualCableLength, bool phasePhaseVoltage) {
			// Phase-to-neutral voltage uses a divider of 3 (U²/3); phase-to-phase voltage uses the
			// full U².
			double divider = 3;
			if (phasePhaseVoltage) {
				divider = 1;
			}
			
			double a = actualCableImpedance.Reactance * actualCableImpedance.Reactance + actualCableImpedance.Resistance * actualCableImpedance.Resistance;
			double b = 2 * upstreamImpedance.Reactance * actualCableImpedance.Reactance + 2 * upstreamImpedance.Resistance * actualCableImpedance.Resistance;
			// Solves |Zup + k·Zcable|² = (cmin·U)²/(limitIcc²·divider) for the length ratio k,
			// e.g. k = 2 doubles the actual length.
			double c = upstreamImpedance.Reactance * upstreamImpedance.Reactance + upstreamImpedance.Resistance * upstreamImpedance.Resistance - cmin * cmin * voltage * voltage / (limitIcc * limitIcc * divider);
			double cableLength = actualCableLength;
			QuadraticEquationSolution quadraticEquationSolution = QuadraticEquationSolver.ResolveQuadratic(a, b, c);
			// With no positive root the actual length is returned unchanged.
			if (quadraticEquationSolution.Solution1 != null && quadraticEquationSolution.Solution1 > 0) {
				cableLength = (double)quadraticEquationSolution.Solution1 * actualCableLength;
			}
			return cableLength;
        }
    }
}
