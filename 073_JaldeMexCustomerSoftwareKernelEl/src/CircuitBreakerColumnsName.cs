/*
 * Holds the string keys that name runtime data columns: breaker, trip unit, RCD, device setting,
 * breaker range, BTS-to-breaker, UPS-to-breaker and warning columns. The class has no state and no
 * methods, only compile-time constants. Because C# inlines const values into each caller at build
 * time, changing a value here takes effect only after the code that uses it is rebuilt. Most
 * values repeat their constant's name, but several do not, so a lookup must use the value rather
 * than a name spelled from the constant.
 */
using System.Diagnostics.CodeAnalysis;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public static class CircuitBreakerColumnsName
    {
        /// <summary>
        /// These first five BTSTOBREAKER_ values carry no prefix, so a search for columns by the
        /// "BTSTOBREAKER_" prefix will not find them.
        /// </summary>
        public   const string BTSTOBREAKER_BtsRangeId = "BtsRangeId";
        /// <summary>
        /// The value begins with "CB" and not with the constant's prefix.
        /// </summary>
        public   const string BTSTOBREAKER_BreakerRangeId = "CBBreakerRangeId";
        public   const string BTSTOBREAKER_VoltageMin = "VoltageMin";
        public   const string BTSTOBREAKER_VoltageMax = "VoltageMax";
        public   const string BTSTOBREAKER_ShortCircuitWithstand = "ShortCircuitWithstand";
        public   const string BREAKER_Industrial = "BREAKER_Industrial";
        public   const string BREAKER_HouseHoldOrAnalog = "BREAKER_HouseHoldOrAnalog";
        public   const string BREAKER_Umin = "BREAKER_Umin";
        public   const string BREAKER_Rating = "BREAKER_Rating"; 
        public   const string BREAKER_UMax = "BREAKER_UMax";
        public   const string BREAKER_BreakerId = "BREAKER_BreakerId"; 
        /// <summary>
        /// This value equals BREAKER_RangeId below, so both constants address the one
        /// "BREAKER_RangeId" column.
        /// </summary>
        public   const string BREAKER_BreakerRangeId = "BREAKER_RangeId";
        public   const string BREAKER_Icc = "BREAKER_Icc";
        public   const string BREAKER_Ics = "BREAKER_Ics";
        public   const string BREAKER_Withdrawable = "BREAKER_Withdrawable";
        public   const string BREAKER_RangeId = "BREAKER_RangeId";
        public   const string BREAKER_SettingMin = "BREAKER_SettingMin";
        /// <summary>
        /// WARNING_COUNT and WARNING_ON_NBPOLE sit among the breaker keys, away from the other
        /// warning columns further down.
        /// </summary>
        public   const string WARNING_COUNT = "WARNING_COUNT";
        public   const string WARNING_ON_NBPOLE = "WARNING_ON_NBPOLE";
        public   const string BREAKER_InterruptedPoles = "BREAKER_InterruptedPoles";
        public   const string TU_DetectedPoles = "TU_DetectedPoles";
        public   const string TU_Rating = "TU_Rating";
        /// <summary>
        /// The name says Capacity but the value says Flags. TU_MesureCapacity below follows the
        /// same pattern.
        /// </summary>
        public   const string TU_ApplicationCapacity = "TU_ApplicationFlags";
        public   const string TU_MesureCapacity = "TU_MesureFlags";
        public   const string TU_Designation = "TU_Designation";  
        public   const string TU_SettingMin = "TU_SettingMin";
        public const string RCD_RCDId = "RCD_RCDId";
        public const string RCD_INTEGRATION = "RCD_INTEGRATION";
        public const string TECH_CalculatedIr = "TECH_CalculatedIr";
        /// <summary>
        /// The BREAKERRANGE_ keys here and further down share one prefix and address breaker range
        /// columns.
        /// </summary>
        public   const string BREAKERRANGE_Old = "BREAKERRANGE_Old";
        public   const string BREAKERRANGE_Range = "BREAKERRANGE_Range";
        public   const string BREAKER_Designation = "BREAKER_Designation";
        public   const string BREAKER_BreakingCapacityOrder = "BREAKER_BreakingCapacityOrder";
        // warnings columns
        public const string WARNING_ON_ICC = "WARNING_ON_ICC";         
        /// <summary>
        /// Only the name differs from the value in the next constant.
        /// </summary>
        public const string WARNING_ON_ONEPOLECAPACITY_IT_2P2D = "WARNING_ON_ONEPOLECAPACITY_IT_2P2D";
        public const string WARNING_ON_FILIATION = "WARNING_ON_FILIATION";
        /// <summary>
        /// The value leaves out the "WITH_" that the name carries. Since "WARNING_ON_FILIATION" is
        /// a prefix of "WARNING_ON_FILIATION_LVLVTRANSFORMER", matching on a prefix or a substring
        /// would return both columns.
        /// </summary>
        public const string WARNING_ON_FILIATION_WITH_LVLVTRANSFORMER = "WARNING_ON_FILIATION_LVLVTRANSFORMER";
        public const string WARNING_ON_CEP = "WARNING_ON_CEP";
        public const string WARNING_ON_SWITCHBOARD = "WARNING_ON_SWITCHBOARD";
        /// <summary>
        /// The BREAKINGCAPACITY_Icc and _Ics keys differ from BREAKER_Icc and BREAKER_Ics only in
        /// prefix, so they name separate columns.
        /// </summary>
        public const string BREAKINGCAPACITY_BreakerId = "BREAKINGCAPACITY_BreakerId";
        public const string BREAKINGCAPACITY_Icc = "BREAKINGCAPACITY_Icc";
        public const string BREAKINGCAPACITY_Ics = "BREAKINGCAPACITY_Ics";
        public const string BREAKER_OnePoleIcc = "BREAKER_OnePoleIcc";
         
        public const string RCD_BreakerId = "RCD_BreakerId";
        public const string RCD_TripUnitId = "RCD_TripUnitId";
        public const string TU_TripUnitId = "TU_TripUnitId";
        public const string DEVICESETTING_SettingType = "DEVICESETTING_SettingType";
        public const string DEVICESETTING_SettingValueType = "DEVICESETTING_SettingValueType";
        public const string DEVICESETTING_Value = "DEVICESETTING_Value";
        public const string DEVICESETTING_BreakerId = "DEVICESETTING_BreakerId";
        public const string DEVICESETTING_TripUnitId = "DEVICESETTING_TripUnitId";
        /// <summary>
        /// The value ends in "Flags" instead of the name's "State".
        /// </summary>
        public const string TU_NeutralTypeState = "TU_NeutralTypeFlags";
        public const string TUFAMILY_Old = "TUFAMILY_Old";
        /// <summary>
        /// The value ends in "FamilyID" with a capital D, unlike the name's "TUFamilyId". A
        /// case-sensitive lookup needs the value's spelling.
        /// </summary>
        public const string TUFAMILY_TUFamilyId = "TUFAMILY_FamilyID";
        public const string TU_Group = "TU_Group";
        public const string TU_OptionOrder = "TU_OptionOrder";
        public const string TU_FeederMarketingOrder = "TU_FeederMarketingOrder";
        public const string TU_IncomerMarketingOrder = "TU_IncomerMarketingOrder";
        public const string TU_DDRFeederMarketingOrder = "TU_DDRFeederMarketingOrder";
        public const string TU_DDRIncomerMarketingOrder = "TU_DDRIncomerMarketingOrder";
        public const string BREAKERRANGE_MarketingOrder = "BREAKERRANGE_MarketingOrder";
        public const string BREAKERRANGE_SettingMin = "BREAKERRANGE_SettingMin";
        public const string BREAKERRANGE_RatingMax = "BREAKERRANGE_RatingMax";
        public const string BREAKERRANGE_MLVSIncomer = "BREAKERRANGE_MLVSIncomer";
        public const string BREAKERRANGE_MLVSFeeder = "BREAKERRANGE_MLVSFeeder";
        public const string BREAKERRANGE_DSIncomer = "BREAKERRANGE_DSIncomer";
        public const string BREAKERRANGE_DSFeeder = "BREAKERRANGE_DSFeeder";
        public const string BREAKERRANGE_BTSFeeder = "BREAKERRANGE_BTSFeeder";
        /// <summary>
        /// The value has no BREAKERRANGE_ prefix, just "ApplicationFlags". That differs from the TU
        /// column "TU_ApplicationFlags".
        /// </summary>
        public const string BREAKERRANGE_ApplicationCapacity = "ApplicationFlags";
        public const string BREAKERRANGE_RangeId = "BREAKERRANGE_RangeId";
        /// <summary>
        /// This key and the UPSTOCB_ keys below do not follow their constant's prefix in their
        /// values.
        /// </summary>
        public const string SWCB_MaxCircuitBreaker = "MaxCircuitBreaker";
        public const string TU_NoThermalProtection = "TU_NoThermalProtection";
        public const string BREAKER_EnhancedIcc = "BREAKER_EnhancedIcc";
        public const string BREAKER_CurveType = "BREAKER_CurveType";
        public const string BREAKER_MotorMechanism = "BREAKER_MotorMechanism";
        public const string BREAKER_NoVigiAllowed = "BREAKER_NoVigiAllowed";
        public const string TRANSFOLVTOCB_BreakerId = "TRANSFOLVTOCB_BreakerId";
        public const string TRANSFOLVTOCB_TripUnitId = "TRANSFOLVTOCB_TripUnitId";

        public const string UPSTOCB_BreakerId_INPUT = "Input_Ups_CBId";
        public const string UPSTOCB_TripUnitId_INPUT = "Input_Ups_TUId";
        /// <summary>
        /// Only this UPS value starts with a lowercase "input_", while the other five start with a
        /// capital letter. Case-sensitive column matching must keep that spelling.
        /// </summary>
        public const string UPSTOCB_TripUnitRating_INPUT = "input_Ups_TURating";
        public const string UPSTOCB_BreakerId_OUTPUT = "Output_Ups_CBId";
        public const string UPSTOCB_TripUnitId_OUTPUT = "Output_Ups_TUId";
        public const string UPSTOCB_TripUnitRating_OUTPUT = "Output_Ups_TURating";

        /// <summary>
        /// This key has no group prefix at all.
        /// </summary>
        public const string Technology = "Technology";
    }
}
