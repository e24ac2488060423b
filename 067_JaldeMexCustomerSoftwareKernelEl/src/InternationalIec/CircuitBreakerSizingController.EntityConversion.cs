namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Class that calculate new circuit breaker Ir consumption
    /// </summary>
    public partial class CircuitBreakerSizingController : ElectricalEquipmentSizing.CircuitBreakerSizingController
    {
        /// <summary>
        /// Get Ir value from circuit breaker
        /// </summary>
        /// <param name="breakerId">circruit breaker id</param>
        /// <param name="tripUnitId">trip unit ID</param>
        /// <param name="idim">max current consumption</param>
        /// <param name="tripUnitRating">tripunit rating</param>
        /// <param name="tripUnitSettingMin">tripunit minimum setting</param>
        /// <returns>the ir value</returns>
        private static double GetIrValueFromCircuitBreaker(
            int breakerId, 
            int tripUnitId, 
            double idim, 
            double tripUnitRating, 
            double tripUnitSettingMin)
        {
            double irValue = -1;
            // A fixed trip unit (rating equals its minimum setting) has no adjustment range, so Ir
            // is the rating itself and no settings lookup is done.
            if (tripUnitRating == tripUnitSettingMin)
            {
                irValue = tripUnitRating;
            }
            else
            {
                List<DataRow> thermalControlRows = 
                    CircuitBreakerRuntimeDatabase.GetDeviceSettingsThermalProtectionByBreakerIdAndTripUnitId(
                        breakerId, 
                        tripUnitId);

                // One or two thermal protection rows are handled; any other count leaves Ir at -1,
                // which callers must treat as no usable setting.
                if (thermalControlRows.Count == 1)
                {
                    var calulator = new ThermalControl(thermalControlRows[0], null, idim, tripUnitRating);
                    irValue = calulator.CalculateBestIrValue();
                }
                else if (thermalControlRows.Count == 2)
                {
                    // With two rows the second one is passed as the extra settings source; with
                    // one row that argument is null.
                    var calulator =
                        new ThermalControl(thermalControlRows[0], thermalControlRows[1], idim, tripUnitRating);
                    irValue = calulator.CalculateBestIrValue();
                }
            }

            return irValue;
        }

        /// <summary>
        /// convert circuit breaker entity to circuit breaker solution
        /// </summary>
        /// <param name="CircuitBreakerRowSolution">entity circuit breaker</param>
        /// <param name="wishes">wishes</param>
        /// <returns>CircuitBreakerSolution</returns>
        public CircuitBreakerSolution ConvertCircuitBreakerEntityToCircuitBreakerSolution(
            DataRow CircuitBreakerRowSolution, 
            CircuitBreakerSizingWishes wishes)
        {
            CircuitBreakerSolution circuitBreakerSolution =
                ElectricalSolutionRessources.Instance.CircuitBreakerSolutionFactory.CreateCircuitBreakerSolution();

            circuitBreakerSolution.SystemEarthingArrangement =
                wishes.Sea;
            circuitBreakerSolution.StandardTypeOf =
                wishes.Usage;
            circuitBreakerSolution.ISizePhase =
                wishes.ISizePhase;

            // The neutral flag text must match a NeutralPhaseRatioCapacityEnum name or numeric
            // value, otherwise Enum.Parse throws and the row cannot be converted.
            circuitBreakerSolution.NeutralPhaseRatioCapacity =
                (NeutralPhaseRatioCapacityEnum)System.Enum.Parse(
                    typeof(NeutralPhaseRatioCapacityEnum),
                    CircuitBreakerRowSolution["TU_NeutralTypeFlags"].ToString());

            // These direct casts throw on DBNull or on a column of another type, so every one of
            // these columns must be filled in the catalogue row.
            circuitBreakerSolution.BddBreakerId = (int)CircuitBreakerRowSolution["BREAKER_BreakerId"];
            circuitBreakerSolution.BddBreakerRangeId = (int)CircuitBreakerRowSolution["BREAKER_RangeId"];
            circuitBreakerSolution.BddTripUnitId = (int)CircuitBreakerRowSolution["TU_TripUnitId"];
            circuitBreakerSolution.IsWithdrawable = (bool)CircuitBreakerRowSolution["BREAKER_Withdrawable"];
            circuitBreakerSolution.HasMotorMechanism = (bool)CircuitBreakerRowSolution["BREAKER_MotorMechanism"];
            circuitBreakerSolution.CaseSize = (string)CircuitBreakerRowSolution["CBCaseSize"];
            circuitBreakerSolution.RangeMarketingOrder = (int)CircuitBreakerRowSolution["BREAKERRANGE_MarketingOrder"];
            circuitBreakerSolution.BreakingCapacityOrder =
                (int)CircuitBreakerRowSolution["BREAKER_BreakingCapacityOrder"];
            circuitBreakerSolution.IncomerMarketingOrder = (int)CircuitBreakerRowSolution["TU_IncomerMarketingOrder"];
            // A DBNull option order turns into an empty string here, so OptionOrder keeps its
            // default instead of failing the int cast.
            if (!string.IsNullOrEmpty(CircuitBreakerRowSolution["TU_OptionOrder"].ToString()))
            {
                circuitBreakerSolution.OptionOrder =
                    (int)CircuitBreakerRowSolution["TU_OptionOrder"];
            }

            CircuitBreakerDevice cbDevice = null;

            // The breaker device is built before the trip unit so the trip unit component can be
            // linked into its IProtectCollection below.
            cbDevice = this.ExtractCircuitBreakerDeviceFromApiSolutionEntityLvcb(CircuitBreakerRowSolution, wishes);

            {
                circuitBreakerSolution.DeviceCollection.Add(cbDevice);
            }

            if (null != this.SizingTracking)
            {
                this.SizingTracking.StartTracking("ConvCbTripUnit");
            }

            // Tracking is started only when a tracker is set, and every StartTracking is paired
            // with an EndTracking of the same key.
            TripUnitDevice tuDevice = ExtractTripUnitDeviceFromApiSolutionEntityLvtu(CircuitBreakerRowSolution);

            // The application flags are stored as an int bit set and handed to the trip unit as
            // they are.
            int val = (int)CircuitBreakerRowSolution["TU_ApplicationFlags"];
            tuDevice.TripUnitComponent.SetApplicationTypeList(val);

            // add tripunit link to circuit breaker
            cbDevice.CircuitBreakerComponent.IProtectCollection.Add(tuDevice.TripUnitComponent);
            // The solution ends up holding two devices, breaker first and trip unit second.
            circuitBreakerSolution.DeviceCollection.Add(tuDevice);
            if (null != this.SizingTracking)
            {
                this.SizingTracking.EndTracking("ConvCbTripUnit");
            }

            return circuitBreakerSolution;
        }

        /// <summary>
        /// Convert circuit breaker entity for international IEC
        /// </summary>
        /// <param name="circuitBreakerRowSolution">API entity</param>
        /// <param name="wishes">size wishes</param>
        /// <returns>circuit breaker device</returns>
        private CircuitBreakerDevice ExtractCircuitBreakerDeviceFromApiSolutionEntityLvcb(
            DataRow circuitBreakerRowSolution, 
            CircuitBreakerSizingWishes wishes)
        {
            CircuitBreakerDevice cbDevice = new CircuitBreakerDevice();

            cbDevice.Designation.Value = (string)circuitBreakerRowSolution["BREAKER_Designation"];
            cbDevice.Range.Value = (string)circuitBreakerRowSolution["BREAKERRANGE_Range"];

            // Voltage limits go through Convert with the invariant culture, so numeric and text
            // columns both parse regardless of the machine's locale.
            cbDevice.VoltageMin = Convert.ToDouble(circuitBreakerRowSolution["BREAKER_Umin"], CultureInfo.InvariantCulture);
            cbDevice.VoltageMax = Convert.ToDouble(circuitBreakerRowSolution["BREAKER_UMax"], CultureInfo.InvariantCulture);

            if (null != this.SizingTracking)
            {
                this.SizingTracking.StartTracking("ConvEntityLvcb");
            }

            CircuitBreaker cb = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
            if (null != this.SizingTracking)
            {
                this.SizingTracking.EndTracking("ConvEntityLvcb");
            }

            cb.InterruptedPoles.Value = (int)circuitBreakerRowSolution["BREAKER_InterruptedPoles"];
            // Rating and calculated Ir are unboxed as double, so those columns must be stored as
            // double, not as int or decimal.
            cb.InPhase.Value = (double)circuitBreakerRowSolution["BREAKER_Rating"];
            cb.Ir.Value = (double)circuitBreakerRowSolution["TECH_CalculatedIr"];
            cb.StandardTypeOf.Value = wishes.Usage.ToString();

            // Only one breaking capacity is filled: Icu for plain IEC usage, Icn for IEC service
            // breaking; for any other usage both stay unset.
            if (wishes.Usage == SwitchgearStandardTypeOf.IEC)
            {
                // The Icc column holds an int, so it is unboxed as int first; unboxing it straight
                // to double would throw.
                cb.Icu.Value = (int)circuitBreakerRowSolution["BREAKER_Icc"];
            }
            else if (wishes.Usage == SwitchgearStandardTypeOf.IEC_SERVICEBREAKING)
            {
                cb.Icn.Value = (int)circuitBreakerRowSolution["BREAKER_Icc"];
            }

            // add one pole icc
            cb.OnePoleIcu.Value = (int)circuitBreakerRowSolution["BREAKER_OnePoleIcc"];
            // A missing curve type is kept as null rather than failing the string cast.
            cb.CurveType = circuitBreakerRowSolution["BREAKER_CurveType"] is System.DBNull ? null : (string)circuitBreakerRowSolution["BREAKER_CurveType"];

            // The enhanced Icc column is only read when filiation is wished, so it may be DBNull
            // for other requests.
            if (wishes.IsFiliation)
            {
                // add the enhanced Icc
                cb.IcuEnhanced.Value =
                    Convert.ToDouble(circuitBreakerRowSolution["BREAKER_EnhancedIcc"], CultureInfo.InvariantCulture);
            }

            cbDevice.ElectricalComponentCollection.Add(cb);

            return cbDevice;
        }

        /// <summary>
        /// Extract tripunit device for lvtu api
        /// </summary>
        /// <param name="circuitBreakerRowSolution">API entity row</param>
        /// <returns>tripunit device</returns>
        private static TripUnitDevice ExtractTripUnitDeviceFromApiSolutionEntityLvtu(DataRow circuitBreakerRowSolution)
        {
            TripUnitDevice tuDevice = new TripUnitDevice();

            tuDevice.Designation.Value = (string)circuitBreakerRowSolution["TU_Designation"];
            tuDevice.Range.Value = "TSI Famille du déclencheur a insérer";

            TripUnit tu = ElectricalComponentFactory.Instance.CreateTripUnit();
            tu.DetectedPoles.Value = (int)circuitBreakerRowSolution["TU_DetectedPoles"];
            // With a neutral flag above 1 one detected pole is taken off the catalogue count; for
            // example 4 detected poles become 3.
            if ((int)circuitBreakerRowSolution["TU_NeutralTypeFlags"] > 1)
            {
                tu.DetectedPoles.Value = tu.DetectedPoles.Value - 1;
            }

            // The trip unit rating is kept apart from the breaker rating and must also be stored
            // as double.
            tu.InPhase.Value = (double)circuitBreakerRowSolution["TU_Rating"];

            {
                tuDevice.ElectricalComponentCollection.Add(tu);
            }

            return tuDevice;
        }
    }
}
