using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// The thermal relay cleo
    /// </summary>
    public abstract class ThermalRelaySizingController : SizingController
    {
        /// <summary>
        /// To get or set sizingResult.
        /// </summary>
        public new ContactorSizingResult ComponentSizingResult
        {
            get
            {
                return base.ComponentSizingResult as ContactorSizingResult;
            }
            set
            {
                base.ComponentSizingResult = value;
            }
        }

        /// <summary>
        /// Creates the sizingResult.
        /// </summary>
        /// <param name="solution">The solution to set.</param>
        /// <returns>ThermalRelaySizingResult</returns>
        public static ThermalRelaySizingResult CreateSizingResult(ThermalRelaySolution solution)
        {
            ThermalRelaySizingResult theSizingResult = null;
            if (solution != null)
            {
                theSizingResult = new ThermalRelaySizingResult();

                theSizingResult.CurrentSolution = solution;
            }
            return theSizingResult;
        }

        /// <summary>
        /// Creates the solution
        /// </summary>
        /// <param name="theMotorStarterData">The motorStarterData to set.</param>
        /// <param name="relayCurrentSetting">Thermal relay current setting.</param>
        public static ThermalRelaySolution CreateSolution(MotorStarterData theMotorStarterData, double relayCurrentSetting)
        {
            // An id of zero or less means the starter has no thermal relay, and null is returned.
            if (theMotorStarterData.ThermalRelayId > 0)
            {
                ThermalRelaySolution theThermalRelaySolution = ThermalRelayRuntimeDatabase.ReadThermalRelaySolution(theMotorStarterData.ThermalRelayId);

                // The read may find no record. A null is then returned as it is, without a setting
                // or class.
                if (theThermalRelaySolution != null)
                {
                    // Set the current setting
                    theThermalRelaySolution.Ir = relayCurrentSetting;

                    // Set the thermal relay class
                    theThermalRelaySolution.TripClass = ConvertThermalRelayStartClassToSeconds(theMotorStarterData.MotorSarterThermalRelayStartClass);
                }

                // The relay's current setting is the group's value, not a value from the database
                // record.
                return theThermalRelaySolution;
            }
            return null;
        }

        /// <summary>
        /// Converts the converted Thermal Relay Start Class of TripUnitThermalOverloadClass
        /// type into c number
        /// </summary>
        /// <param name="theThermalRelayStartClass">The converted thermal relay startClass to convert.</param>
        public static double ConvertThermalRelayStartClassToSeconds(TripUnitThermalOverloadClass theThermalRelayStartClass)
        {
            // Any class not listed below maps to -1, so callers can tell an unmapped class from a
            // valid time.
            double value = -1;
            switch (theThermalRelayStartClass)
            {
                // C10A and C10 both map to 5.
                case TripUnitThermalOverloadClass.C10A:
                    value = 5;
                    break;
                case TripUnitThermalOverloadClass.C10:
                    value = 5;
                    break;
                case TripUnitThermalOverloadClass.C20:
                    value = 10;
                    break;
                case TripUnitThermalOverloadClass.C30:
                    value = 15; ;
                    break;
                // The D classes continue the sequence above C30: 10D gives 20, 20D gives 25,
                // and 30D gives 30.
                case TripUnitThermalOverloadClass.Class10D:
                    value = 20; ;
                    break;
                case TripUnitThermalOverloadClass.Class20D:
                    value = 25;
                    break;
                case TripUnitThermalOverloadClass.Class30D:
                    value = 30;
                    break;
                default:
                    value = -1;
                    break;
            }
            return value;
        }
    }
}
