using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The short-circuit currents (in A) at a connection for one operating mode: maximum
    /// three-phase, two-phase and single-phase currents, minimum two-phase and single-phase
    /// currents, and the earth-fault currents. A new set holds zeros.
    /// </summary>
    [Serializable]
    public class ShortCircuitSet
    {
        public double Ik3Max { get; set; }

        public double Ik2Max { get; set; }

        public double Ik1Max { get; set; }

        public double Ik2Min { get; set; }

        public double Ik1Min { get; set; }

        public double If { get; set; }

        public double If2Min { get; set; }

        public double If2Max { get; set; }

        public double IefMax { get; set; }

        /// <summary>
        /// Peak value of the three-phase short-circuit current.
        /// </summary>
        public double IP3 { get; set; }

        /// <summary>
        /// The largest of the maximum short-circuit currents.
        /// </summary>
        public double MaxShortCircuitCurrent
        {
            get { return Math.Max(this.Ik3Max, Math.Max(this.Ik2Max, this.Ik1Max)); }
        }

        /// <summary>
        /// Keeps, for each value, the larger of this set and the other one; a null set changes
        /// nothing.
        /// </summary>
        public void UpdateWithMaxValue(ShortCircuitSet other)
        {
            if (other == null)
            {
                return;
            }

            this.Ik3Max = Math.Max(this.Ik3Max, other.Ik3Max);
            this.Ik2Max = Math.Max(this.Ik2Max, other.Ik2Max);
            this.Ik1Max = Math.Max(this.Ik1Max, other.Ik1Max);
            this.Ik2Min = Math.Max(this.Ik2Min, other.Ik2Min);
            this.Ik1Min = Math.Max(this.Ik1Min, other.Ik1Min);
            this.If = Math.Max(this.If, other.If);
            this.If2Min = Math.Max(this.If2Min, other.If2Min);
            this.If2Max = Math.Max(this.If2Max, other.If2Max);
            this.IefMax = Math.Max(this.IefMax, other.IefMax);
            this.IP3 = Math.Max(this.IP3, other.IP3);
        }

        /// <summary>
        /// The largest maximum short-circuit current that a circuit of this polarity can carry:
        /// three-phase needs three phases, two-phase two, single-phase a neutral (the phases and
        /// neutral are read from the polarity as the short-circuit calculation reads them). Returns
        /// the name of that current ("Ik3", "Ik2" or "Ik1").
        /// </summary>
        public string IkMax(PolarityEnumeration polarity, out double ikMax)
        {
            int phases = ExploitationCalculationConnexion.PhaseCount(polarity);
            bool threePhases = phases == 3, twoPhases = phases >= 2;
            bool neutral = ExploitationCalculationConnexion.HasNeutral(polarity);

            string name = null;
            ikMax = 0;
            if (threePhases && (name == null || this.Ik3Max > ikMax)) { name = "Ik3"; ikMax = this.Ik3Max; }
            if (twoPhases && (name == null || this.Ik2Max > ikMax)) { name = "Ik2"; ikMax = this.Ik2Max; }
            if (neutral && (name == null || this.Ik1Max > ikMax)) { name = "Ik1"; ikMax = this.Ik1Max; }
            return name;
        }
    }
}
