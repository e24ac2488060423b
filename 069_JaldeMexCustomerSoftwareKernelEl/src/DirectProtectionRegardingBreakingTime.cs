using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Notifying;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Has breaking time been calculated directly
    /// </summary>
    public struct DirectProtectionRegardingBreakingTime
    {
        /// <summary>
        /// has the breaking time been OK with the normative time.
        /// </summary>
        public bool BreakingTimeOkWithNormativeTime { get; set; }

        /// <summary>
        /// direct breaking time value
        /// </summary>
        public double BreakingTime { get; set; }

        #region IEC

        /// <summary>
        /// in this case the breakTimeMax is the value of the normative time that we cannot pass in the 
        /// ISS evaluation to know if it is ok or not ok. this could happen as well only betweent two points of the short circuit curve given
        /// but this is the most prudent, I evaluate Max and Min, if Max (estimation would have also been ok) then 
        /// fine setting is OK, if min then not ok, and if between then I need to improve from 2 to three definitions
        /// </summary>
        public double BreakTimeMax { get; set; }

        #endregion IEC


        #region object-overrides
        /// <summary>
        /// This combines the same three fields that == compares, so it stays consistent with Equals
        /// for ordinary values.
        /// </summary>
        public override int GetHashCode()
        {
            return BreakingTimeOkWithNormativeTime.GetHashCode() ^ BreakingTime.GetHashCode() ^ this.BreakTimeMax.GetHashCode();
        }

        /// <summary>
        /// A null or any other type gives false. A boxed value of this struct is unboxed and
        /// compared field by field.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DirectProtectionRegardingBreakingTime))
            {
                return false;
            }
            DirectProtectionRegardingBreakingTime secondValue = (DirectProtectionRegardingBreakingTime)obj;
            return this == secondValue;
        }

        /// <summary>
        /// Doubles are compared exactly, so breaking times that differ only by rounding are
        /// unequal. A NaN in either double field makes a value unequal even to its own copy.
        /// </summary>
        public static bool operator ==(DirectProtectionRegardingBreakingTime firstValue, DirectProtectionRegardingBreakingTime secondValue)
        {
            return firstValue.BreakingTimeOkWithNormativeTime == secondValue.BreakingTimeOkWithNormativeTime &&
                firstValue.BreakingTime == secondValue.BreakingTime &&
                 firstValue.BreakTimeMax == secondValue.BreakTimeMax;
        }

        public static bool operator !=(DirectProtectionRegardingBreakingTime firstValue, DirectProtectionRegardingBreakingTime secondValue)
        {
            return !(firstValue == secondValue);
        }
        #endregion object-overrides

    }
}
