/*
 * Holds one three-phase demand result as four settable values: the current demand, the current
 * demand with Ku, the power demand and the distorting power demand. It compares such results by
 * value, and Equals and != both route through the == operator.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology {
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    public struct ThreePhasesCurrentPowerDemand {
        /// <summary>
        /// The arguments come as current, power, distorting power and then current with Ku, so
        /// callers must pass the Ku current last even though it is listed second among the
        /// properties.
        /// </summary>
        public ThreePhasesCurrentPowerDemand(ThreePhasesCurrent threePhasesCurrent, ThreePhasesElectricalPower threePhaseElectricalPowerDemand, ThreePhasesElectricalPower threePhasesDistortingElectricalPowerDemand, ThreePhasesCurrent threePhasesCurrentWithKu)
            : this() {
            ThreePhaseElectricalPowerDemand = threePhaseElectricalPowerDemand;
            ThreePhasesCurrentDemand = threePhasesCurrent;
            ThreePhaseElectricalDistortingPowerDemand = threePhasesDistortingElectricalPowerDemand;
            ThreePhasesCurrentDemandWithKu = threePhasesCurrentWithKu;
        }

        public ThreePhasesCurrent ThreePhasesCurrentDemand {
            get;
            set;
        }

        public ThreePhasesCurrent ThreePhasesCurrentDemandWithKu {
            get;
            set;
        }

        public ThreePhasesElectricalPower ThreePhaseElectricalPowerDemand {
            get;
            set;
        }

        public ThreePhasesElectricalPower ThreePhaseElectricalDistortingPowerDemand {
            get;
            set;
        }

        public static bool operator ==(ThreePhasesCurrentPowerDemand firstValue, ThreePhasesCurrentPowerDemand secondValue) {
            // All four members must match, each by its own == operator.
            return firstValue.ThreePhaseElectricalDistortingPowerDemand == secondValue.ThreePhaseElectricalDistortingPowerDemand &&
                firstValue.ThreePhaseElectricalPowerDemand == secondValue.ThreePhaseElectricalPowerDemand &&
                firstValue.ThreePhasesCurrentDemand == secondValue.ThreePhasesCurrentDemand &&
                firstValue.ThreePhasesCurrentDemandWithKu == secondValue.ThreePhasesCurrentDemandWithKu;
        }

        public static bool operator !=(ThreePhasesCurrentPowerDemand firstValue, ThreePhasesCurrentPowerDemand secondValue) {
            return !(firstValue == secondValue);
        }

        public override bool Equals(object obj) {
            // A null or any other type gives false, before the cast below could throw.
            if (!(obj is ThreePhasesCurrentPowerDemand)) {
                return false;
            }
            var otherValue = (ThreePhasesCurrentPowerDemand)obj;
            return this == otherValue;
        }

        public override int GetHashCode() {
            // XOR ignores order, so swapping the two current values gives the same hash.
            return ThreePhaseElectricalDistortingPowerDemand.GetHashCode() ^ ThreePhasesCurrentDemand.GetHashCode() ^ ThreePhaseElectricalPowerDemand.GetHashCode() ^ ThreePhasesCurrentDemandWithKu.GetHashCode();
        }
    }
}
