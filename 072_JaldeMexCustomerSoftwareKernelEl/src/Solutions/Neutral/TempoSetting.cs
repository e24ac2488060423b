/*
 * Represents a breaker time setting that is compared, hashed and ordered only by BreakTime, so
 * TempoLabel and TempoTime play no part in equality. CompareTo gives a descending order, and the
 * operators and Equals all go through it. Create turns three exact break times into preset labels
 * and tempo times.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    [Serializable]
    public class TempoSetting : IComparable<TempoSetting>
    {
        public string TempoLabel { get; set; }

        public double TempoTime { get; set; }

        public double BreakTime { get; set; }

        public override int GetHashCode()
        {
            // Hashing on BreakTime alone keeps hash codes consistent with Equals.
            return BreakTime.GetHashCode();
        }

        /// <summary>
        /// Larger BreakTime sorts first: comparing 0.3 with 0.17 returns -1. Doubles are matched
        /// exactly, with no tolerance.
        /// </summary>
        public int CompareTo(TempoSetting other)
        {
            if (BreakTime == other.BreakTime)
            {
                return 0;
            }

            if (BreakTime > other.BreakTime)
            {
                return -1;
            }

            return 1;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is TempoSetting))
            {
                return false;
            }

            // Two settings with the same BreakTime but different labels count as equal.
            return this.CompareTo((TempoSetting) obj) == 0;
        }

        public static bool operator ==(TempoSetting tempo1, TempoSetting tempo2)
        {
            if (ReferenceEquals(tempo1, null))
            {
                // Two null references are equal, and a null left side never equals a non-null one.
                return ReferenceEquals(tempo2, null);
            }

            return tempo1.Equals(tempo2);
        }

        public static bool operator !=(TempoSetting tempo1, TempoSetting tempo2)
        {
            return !(tempo1 == tempo2);
        }

        public static bool operator <(TempoSetting tempo1, TempoSetting tempo2)
        {
            // Because the order is descending, a < b is true when a has the larger BreakTime.
            return tempo1.CompareTo(tempo2) < 0;
        }

        public static bool operator >(TempoSetting tempo1, TempoSetting tempo2)
        {
            return tempo1.CompareTo(tempo2) > 0;
        }

        #region utility

        /// <summary>
        /// Matches need exact double equality, so a computed value such as 0.1 + 0.2 does not hit
        /// the 0.3 branch.
        /// </summary>
        public static TempoSetting Create(double breakTime)
        {
            // 0.3 second is source in Wiki: short-circuit calculations, neutral loads in IT network or impedant neutral network.

            // 0.17 second is source from master data in lv smak devices which contains the supplier’s SCT time. In most devices, the SCT of ST is 0.17 seconds.

            // 0.14 second is based on CBAN Specification: 0.12-0.16
            if (breakTime == 0.03)
            {
                return new TempoSetting() { BreakTime = breakTime, TempoLabel = "Inst", TempoTime = 0d };
            }
            else if (breakTime == 0.17)
            {
                return new TempoSetting() { BreakTime = breakTime, TempoLabel = "S", TempoTime = 0.14 };
            }
            else if (breakTime == 0.3)
            {
                return new TempoSetting() { BreakTime = breakTime, TempoLabel = "R", TempoTime = 0.15 };
            }
            // Any other break time yields a placeholder whose TempoTime of -1 marks it as unknown.
            return new TempoSetting() { BreakTime = breakTime, TempoLabel = "UnknowTempo", TempoTime = -1d };
        }

        #endregion
    }
}
