/*
 * Carries voltage drops for each phase-to-neutral pair, each phase pair and the three-phase case,
 * plus phase and neutral impedances. CreateRelativesVoltageDropValues turns absolute drops into
 * relative ones through VoltageDropCalculator, using the same ur for every field. Add sums another
 * instance into this one field by field, and TakeMax keeps the larger drop per field; both change
 * this instance and leave the argument as it was.
 */
using System;
using System.Text;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop
{
    public class VoltageDropValues
    {
        public double Phase1NeutralVoltageDrop { get; set; }

        public double Phase2NeutralVoltageDrop { get; set; }

        public double Phase3NeutralVoltageDrop { get; set; }

        public double Phase1Phase2VoltageDrop { get; set; }

        public double Phase2Phase3VoltageDrop { get; set; }

        public double Phase1Phase3VoltageDrop { get; set; }

        public double ThreePhasedVoltageDrop { get; set; }

        public ComplexImpedance PhaseImpedance { get; set; }

        public ComplexImpedance NeutralImpedance { get; set; }

        /// <summary>
        /// The parameter order puts phase1Phase3 before phase2Phase3, unlike the property order, so
        /// positional callers must follow the signature. PhaseImpedance and NeutralImpedance are
        /// left unassigned here.
        /// </summary>
        public static VoltageDropValues CreateRelativesVoltageDropValues(double phase1NeutralVoltageDrop, double phase2NeutralVoltageDrop, double phase3NeutralVoltageDrop,
                                                                         double phase1Phase2VoltageDrop, double phase1Phase3VoltageDrop, double phase2Phase3VoltageDrop,
                                                                         double threePhaseVoltageDrop, double ur)
        {
            return new VoltageDropValues
            {
                Phase1NeutralVoltageDrop = VoltageDropCalculator.CalculateRelativeVoltageDrop(phase1NeutralVoltageDrop, ur),
                Phase2NeutralVoltageDrop = VoltageDropCalculator.CalculateRelativeVoltageDrop(phase2NeutralVoltageDrop, ur),
                Phase3NeutralVoltageDrop = VoltageDropCalculator.CalculateRelativeVoltageDrop(phase3NeutralVoltageDrop, ur),
                Phase1Phase2VoltageDrop = VoltageDropCalculator.CalculateRelativeVoltageDrop(phase1Phase2VoltageDrop, ur),
                Phase1Phase3VoltageDrop = VoltageDropCalculator.CalculateRelativeVoltageDrop(phase1Phase3VoltageDrop, ur),
                Phase2Phase3VoltageDrop = VoltageDropCalculator.CalculateRelativeVoltageDrop(phase2Phase3VoltageDrop, ur),
                ThreePhasedVoltageDrop = VoltageDropCalculator.CalculateRelativeVoltageDrop(threePhaseVoltageDrop, ur)
            };
        }


        /// <summary>
        /// Field-by-field sum: drops of 1.2 and 0.8 on Phase1Phase2 give 2.0. Impedances are added
        /// with ComplexImpedance's + operator, so how unset impedances combine is decided by that
        /// type.
        /// </summary>
        public void Add(VoltageDropValues componentVoltageDrop)
        {
            Phase1NeutralVoltageDrop += componentVoltageDrop.Phase1NeutralVoltageDrop;
            Phase2NeutralVoltageDrop += componentVoltageDrop.Phase2NeutralVoltageDrop;
            Phase3NeutralVoltageDrop += componentVoltageDrop.Phase3NeutralVoltageDrop;
            Phase1Phase2VoltageDrop += componentVoltageDrop.Phase1Phase2VoltageDrop;
            Phase1Phase3VoltageDrop += componentVoltageDrop.Phase1Phase3VoltageDrop;
            Phase2Phase3VoltageDrop += componentVoltageDrop.Phase2Phase3VoltageDrop;
            ThreePhasedVoltageDrop += componentVoltageDrop.ThreePhasedVoltageDrop;

            PhaseImpedance += componentVoltageDrop.PhaseImpedance;
            NeutralImpedance += componentVoltageDrop.NeutralImpedance;
        }

        /// <summary>
        /// Each drop takes the larger of the two independently, so the result can mix fields from
        /// both instances: (2.0, 1.0) against (1.5, 3.0) gives (2.0, 3.0). Impedances go through
        /// ComplexImpedance.MinNotNull instead of a maximum.
        /// </summary>
        public void TakeMax(VoltageDropValues componentVoltageDrop)
        {
            Phase1NeutralVoltageDrop = Math.Max(Phase1NeutralVoltageDrop, componentVoltageDrop.Phase1NeutralVoltageDrop);
            Phase2NeutralVoltageDrop = Math.Max(Phase2NeutralVoltageDrop, componentVoltageDrop.Phase2NeutralVoltageDrop);
            Phase3NeutralVoltageDrop = Math.Max(Phase3NeutralVoltageDrop, componentVoltageDrop.Phase3NeutralVoltageDrop);
            Phase1Phase2VoltageDrop = Math.Max(Phase1Phase2VoltageDrop, componentVoltageDrop.Phase1Phase2VoltageDrop);
            Phase1Phase3VoltageDrop = Math.Max(Phase1Phase3VoltageDrop, componentVoltageDrop.Phase1Phase3VoltageDrop);
            Phase2Phase3VoltageDrop = Math.Max(Phase2Phase3VoltageDrop, componentVoltageDrop.Phase2Phase3VoltageDrop);
            ThreePhasedVoltageDrop = Math.Max(ThreePhasedVoltageDrop, componentVoltageDrop.ThreePhasedVoltageDrop);

            PhaseImpedance = ComplexImpedance.MinNotNull(PhaseImpedance, componentVoltageDrop.PhaseImpedance);
            NeutralImpedance = ComplexImpedance.MinNotNull(NeutralImpedance, componentVoltageDrop.NeutralImpedance);
        }

        /// <summary>
        /// Uses the invariant culture so numbers print with a period as decimal separator on any
        /// locale; the text starts with an empty line and lists impedances before drops.
        /// </summary>
        public string DebugString()
        {
            StringBuilder debug = new StringBuilder();
            debug.AppendLine();
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "PhaseImpedance: {0}", PhaseImpedance));
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "NeutralImpedance: {0}", NeutralImpedance));
		
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "Phase1NeutralVoltageDrop: {0}", Phase1NeutralVoltageDrop));
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "Phase1Phase2VoltageDrop: {0}", Phase1Phase2VoltageDrop));
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "Phase1Phase3VoltageDrop: {0}", Phase1Phase3VoltageDrop));
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "Phase2NeutralVoltageDrop: {0}", Phase2NeutralVoltageDrop));
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "Phase2Phase3VoltageDrop: {0}", Phase2Phase3VoltageDrop));
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "Phase3NeutralVoltageDrop: {0}", Phase3NeutralVoltageDrop));
            debug.AppendLine(string.Format(CultureInfo.InvariantCulture, "ThreePhasedVoltageDrop: {0}", ThreePhasedVoltageDrop));

            return debug.ToString();
        }

        /// <summary>
        /// Largest of three values without reading the instance; on ties the earlier argument is
        /// returned, so (2, 5, 5) returns p2.
        /// </summary>
        public static double Max(double p1, double p2, double p3)
        {
            if (p1 >= p2)
                return (p1 >= p3 ? p1 : p3);
            else
                return (p2 >= p3 ? p2 : p3);
        }
    }
}
