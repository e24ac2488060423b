using System;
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
    /// This class shall hold the data of the short circuit imax limit data, it is important for both stages of the shortcircuit
    /// </summary>
    public class ShortCircuitImLimit
    {       

        /// <summary>
        /// this is the setting limit equivalent in rms for the Im that is set in environment as user, 
        /// as an override setting by user we call it Isd, always in RMS format.
        /// </summary>
        public double ShortCircuitImSettingLimit
        {
            get;
            set;
        }

        /// <summary>
        /// this is the short circuit data limit that was used as used in formulas to be tested agains normative breaking time, in peak or 
        /// different from peak, normally less than the isd setting that is then used to create a peak point vs a simetrical isd setting
        /// </summary>
        public string ShortCircuitUsedForNormativeRuleRegardingImSetting
        {
            get;
            set;
        }

        /// <summary>
        /// this is the shortcircuit value that shall be used for instantaneous setting isd tis or icm always 
        /// the absolute minimum value > 0 of the imax setting values used, if no value is bigger than 0, then the 0 is the value
        /// </summary>
        public double ShortCircuitIfToUseForSEA
        {
            get;
            set;
        }

        #region AdmisibleShortCircuitImLimitValidationTest

        /// <summary>
        /// this returns the minimum admisble short circuit value that in this case will be the imsetting that the magnetic
        /// trip setting is translated to imax value
        /// </summary>
        public double MinimumAdmissibleShortCircuitLimitForMagnetic
        {
            get;
            set;
        }

        /// <summary>
        /// this returns the minimum admissible short circuit value that happens in the value of the  breaking time curve
        /// no normative tested
        /// </summary>
        public double MinimumAdmissibleShortCircuitLimitForBreakingTime
        {
            get;
            set;
        }

        /// <summary>
        /// A value above zero marks residual-current protection and makes
        /// CalculateAdmissibleShortCircuitLimit use only the magnetic limit. Zero or below keeps
        /// the breaking-time limit in play.
        /// </summary>
        public double MinimumAdmissibleShortCircuitLimitForBreakingTimeRcd
        {
            get;
            set;
        }

        /// <summary>
        /// Is if admissible short circuit limit must be tested.
        /// </summary>
        public bool IsIfAdmissibleShortCircuitLimitMustBeTested()
        {
            // Only a strictly positive RCD limit turns the test off, so zero, negative and NaN
            // values all leave it on.
            if (this.MinimumAdmissibleShortCircuitLimitForBreakingTimeRcd > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// this returns the minimum admisble short circuit value that in this case will be the imsetting that the magnetic
        /// trip setting is translated to imax value for normative purposes
        /// <returns>minimum admissible</returns>
        /// </summary>
        public double CalculateAdmissibleShortCircuitLimit()
        {
            double minimumAdmisible = double.PositiveInfinity;
            if (!this.IsIfAdmissibleShortCircuitLimitMustBeTested())
            {
                // On the RCD path the magnetic limit is returned as stored, without the
                // positive-value filter used below, and the breaking-time limit is ignored.
                minimumAdmisible = this.MinimumAdmissibleShortCircuitLimitForMagnetic;
            }
            else//by default if we do not have an RCD as protft then this is valid as it does not take the fact of the icm!!
            {
                // Zero or negative limits count as unset and become infinity, so the smallest
                // positive limit wins. For example, magnetic 500 and breaking time 350 give 350,
                // and magnetic 0 with breaking time 350 also gives 350.
                minimumAdmisible = Math.Min(this.MinimumAdmissibleShortCircuitLimitForMagnetic > 0 ? this.MinimumAdmissibleShortCircuitLimitForMagnetic : double.PositiveInfinity,
                    this.MinimumAdmissibleShortCircuitLimitForBreakingTime > 0 ? this.MinimumAdmissibleShortCircuitLimitForBreakingTime : double.PositiveInfinity);
            }
            // This is reached when neither limit is positive, so callers get 0 rather than
            // infinity.
            if (double.IsPositiveInfinity(minimumAdmisible))
            {
                minimumAdmisible = 0;
            }
            return minimumAdmisible;
        }
        #endregion AdmisibleShortCircuitImLimitValidationTest

        #region object overrides
        /// <summary>
        /// This hashes the same three fields that == compares. The minimum admissible limits are
        /// left out of both, so instances differing only in those limits are equal.
        /// </summary>
        public override int GetHashCode()
        {
            return ShortCircuitImSettingLimit.GetHashCode() ^ (ShortCircuitUsedForNormativeRuleRegardingImSetting == null ? 0 : ShortCircuitUsedForNormativeRuleRegardingImSetting.GetHashCode()) ^ ShortCircuitIfToUseForSEA.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ShortCircuitImLimit))
            {
                return false;
            }
            ShortCircuitImLimit secondValue = (ShortCircuitImLimit)obj;
            return this == secondValue;
        }

        public static bool operator ==(ShortCircuitImLimit firstValue, ShortCircuitImLimit secondValue)
        {
            // Casting to object makes the null checks compare references instead of calling this
            // operator again.
            object firstObject = firstValue;
            object secondObject = secondValue;
            
            if (firstObject == null && secondObject == null)
            {
                return true;
            }
            
            if (firstObject == null || secondObject == null)
            {
                return false;
            }
            // Doubles are compared exactly, so values that differ only by rounding are unequal.
            return firstValue.ShortCircuitImSettingLimit == secondValue.ShortCircuitImSettingLimit &&
                firstValue.ShortCircuitUsedForNormativeRuleRegardingImSetting == secondValue.ShortCircuitUsedForNormativeRuleRegardingImSetting &&
            firstValue.ShortCircuitIfToUseForSEA == secondValue.ShortCircuitIfToUseForSEA;
        }

        public static bool operator !=(ShortCircuitImLimit firstValue, ShortCircuitImLimit secondValue)
        {
            return !(firstValue == secondValue);
        }
        #endregion object overrides

    }
}
