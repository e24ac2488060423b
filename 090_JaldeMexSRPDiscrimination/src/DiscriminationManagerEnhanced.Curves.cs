using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using log4net;
using System.Globalization;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Builds time-current curve couples for an upstream and downstream device, and reads breaking
    /// capacities and cascading data from the runtime database. The solution fields are overwritten
    /// by every GetCurve call, so one instance must not serve concurrent calls.
    /// </summary>
    public partial class DiscriminationManagerEnhanced : DiscriminationManager
    {
        // The solution fields, voltage and log are those of DiscriminationManagerEnhanced.cs and DiscriminationManagerEnhanced.MvLvCurve.cs.
        /// <summary>
        /// Getting the data from the database and applying it.
        /// </summary>
        /// <param name="circuitBreakerDeviceUp"></param>
        /// <param name="circuitBreakerDeviceDown"></param>
        /// <param name="standard"></param>
        /// <returns></returns>
        public ProtectionCouple GetCurve(IProtectionDevice circuitBreakerDeviceUp, IProtectionDevice circuitBreakerDeviceDown, int voltage, string standard, bool isUpSetting, bool isDownSetting)
        {
            SwitchgearStandardTypeOf standardType = GetValueToStandardType(standard);
            ThermalRelayStartClass tripClass = ThermalRelayStartClass.Undefined;
            ThermalRelayStartClass tripClassUpstream = ThermalRelayStartClass.Undefined;
            LVToMVCoupleInformation coupleInformation = LVToMVCoupleInformation.NotLVToMV;
            bool isUsingLVToMVCurve = false;
            // The LV-to-MV curve is used only when neither device carries user settings; a single
            // set side disables it.
            if (!isUpSetting && !isDownSetting)
            {
                isUsingLVToMVCurve = true;
            }

            if (circuitBreakerDeviceUp is FuseDevice)
            {
                var currentUpObject = (circuitBreakerDeviceUp as IFuseProtectionChoice);

                upstreamDeviceSolution = FuseManualChoiceController.BuildDbSolutionFromUserSelection(currentUpObject) as SwitchgearSolution;
            }
            else
            {
                // For Micrologic M and E-M designations, the trip class comes from the
                // long-delay time when user settings are used. Otherwise it comes from the
                // protection type. Other breakers recompute it from their current trip class.
                if (((CircuiBreakerDevice)circuitBreakerDeviceUp).ProtectionDesignation.StartsWith("Micrologic", StringComparison.Ordinal) && ((CircuiBreakerDevice)circuitBreakerDeviceUp).ProtectionDesignation.Substring("Micrologic".Length).Contains("M"))
                {
                    if (isUpSetting)
                    {
                        ((CircuiBreakerDevice)circuitBreakerDeviceUp).TripClass = GetTripClassValue(standard, voltage, (CircuiBreakerDevice)circuitBreakerDeviceUp, ((ICircuitBreakerSettings)circuitBreakerDeviceUp).ThermalSettings.TLongDelay.ToString());
                    }
                    else
                    {
                        //protectiontype is micro E and M
                        ((CircuiBreakerDevice)circuitBreakerDeviceUp).TripClass = GetTripClassForProtectionMicroEM((CircuiBreakerDevice)circuitBreakerDeviceUp, standardType);
                    }
                }
                else
                {
                    ((CircuiBreakerDevice)circuitBreakerDeviceUp).TripClass = GetTripClassValue(standard, voltage, (CircuiBreakerDevice)circuitBreakerDeviceUp, ((CircuiBreakerDevice)circuitBreakerDeviceUp).TripClass);
                }

                upstreamDeviceSolution = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(circuitBreakerDeviceUp as IProtectionChoice, standardType, voltage) as SwitchgearSolution;

                // Enum.Parse throws if the stored trip class text is not a member name of
                // ThermalRelayStartClass. The parsed class drives the curve built below.
                tripClassUpstream = (ThermalRelayStartClass)Enum.Parse(typeof(ThermalRelayStartClass), ((ElectricalPropertyTyped<string>)(((SwitchgearSolution)upstreamDeviceSolution).IBreakDevice.CircuitBreakerComponent as Switchgear).TripClass).Value);

            }

            if (circuitBreakerDeviceDown is FuseDevice)
            {
                var currentDownObject = (circuitBreakerDeviceDown as IFuseProtectionChoice);
                downstreamDeviceSolution = FuseManualChoiceController.BuildDbSolutionFromUserSelection(currentDownObject) as SwitchgearSolution;
            }
            else
            {
                if (((CircuiBreakerDevice)circuitBreakerDeviceDown).ProtectionDesignation.StartsWith("Micrologic", StringComparison.Ordinal) && ((CircuiBreakerDevice)circuitBreakerDeviceDown).ProtectionDesignation.Substring("Micrologic".Length).Contains("M"))
                {
                    if (isDownSetting)
                    {
                        ((CircuiBreakerDevice)circuitBreakerDeviceDown).TripClass = GetTripClassValue(standard, voltage, (CircuiBreakerDevice)circuitBreakerDeviceDown, ((ICircuitBreakerSettings)circuitBreakerDeviceDown).ThermalSettings.TLongDelay.ToString());
                    }
                    else
                    {
                        //protectiontype is micro E and M
                        ((CircuiBreakerDevice)circuitBreakerDeviceDown).TripClass = GetTripClassForProtectionMicroEM((CircuiBreakerDevice)circuitBreakerDeviceDown, standardType);
                    }
                }
                else
                {
                    ((CircuiBreakerDevice)circuitBreakerDeviceDown).TripClass = GetTripClassValue(standard, voltage, (CircuiBreakerDevice)circuitBreakerDeviceDown, ((CircuiBreakerDevice)circuitBreakerDeviceDown).TripClass);
                }

                downstreamDeviceSolution = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(circuitBreakerDeviceDown as IProtectionChoice, standardType, voltage) as SwitchgearSolution;
                tripClass = (ThermalRelayStartClass)Enum.Parse(typeof(ThermalRelayStartClass), ((ElectricalPropertyTyped<string>)(((SwitchgearSolution)downstreamDeviceSolution).IBreakDevice.CircuitBreakerComponent as Switchgear).TripClass).Value);
            }
            // Curves are built from the database solutions first, and settings are applied
            // afterwards so they override the catalogue defaults. Fuses keep Undefined.
            CurveController.UpdateSolutionCurve(upstreamDeviceSolution, false, thermalRelaySolution: null, startClass: tripClassUpstream);

            CurveController.UpdateSolutionCurve(downstreamDeviceSolution, false, thermalRelaySolution: null, startClass: tripClass);
            // The user settings are applied on the database solution.
            if (isUpSetting)
            {
                if (circuitBreakerDeviceUp is ICircuitBreakerSettings)
                {
                    CurveController.ApplyCurveSettings(upstreamDeviceSolution, circuitBreakerDeviceUp as ICircuitBreakerSettings);
                }
            }
            if (isDownSetting && circuitBreakerDeviceDown is ICircuitBreakerSettings)
            {
                CurveController.ApplyCurveSettings(downstreamDeviceSolution, circuitBreakerDeviceDown as ICircuitBreakerSettings);
            }

            // Protection-choice settings are applied whether or not the setting flags are set.
            if (circuitBreakerDeviceUp is IProtectionChoiceSettings)
            {
                ApplySettings(circuitBreakerDeviceUp as IProtectionChoiceSettings, upstreamDeviceSolution);
            }

            if (circuitBreakerDeviceDown is IProtectionChoiceSettings)
            {
                ApplySettings(circuitBreakerDeviceDown as IProtectionChoiceSettings, downstreamDeviceSolution);
            }


            CircuiBreakerDevice circuitBreaker;

            // Without user settings, the downstream breaker is pushed to the last entry of each
            // setting list. The curve and settings are reapplied after every change, so each later
            // step sees the earlier ones. Steps are skipped when a list is empty.
            if (!isDownSetting && circuitBreakerDeviceDown is ICircuitBreakerSettings)
            {
                circuitBreaker = circuitBreakerDeviceDown as CircuiBreakerDevice;
                if ((circuitBreaker.ThermalSettings as ThermalSettings).ILongDelayValues.Count > 0)
                {
                    (circuitBreaker.ThermalSettings as ThermalSettings).ILongDelay = (circuitBreaker.ThermalSettings as ThermalSettings).ILongDelayValues[(circuitBreaker.ThermalSettings as ThermalSettings).ILongDelayValues.Count - 1];
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, downstreamDeviceSolution);
                }
                if ((circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues.Count > 0)
                {
                    // With a single long-delay time the only entry is used. Otherwise the
                    // second-to-last entry is used; with four values, for example, index 2 is
                    // chosen.
                    if ((circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues.Count == 1)
                        (circuitBreaker.ThermalSettings as ThermalSettings).TLongDelay = (circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues[(circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues.Count - 1];
                    else
                        (circuitBreaker.ThermalSettings as ThermalSettings).TLongDelay = (circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues[(circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues.Count - 2];
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, downstreamDeviceSolution);
                }
                if ((circuitBreaker.MagneticSettings as MagneticSettings).IShortDelayValues.Count > 0)
                {
                    (circuitBreaker.MagneticSettings as MagneticSettings).IShortDelay = (circuitBreaker.MagneticSettings as MagneticSettings).IShortDelayValues[(circuitBreaker.MagneticSettings as MagneticSettings).IShortDelayValues.Count - 1];
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, downstreamDeviceSolution);
                }
                (circuitBreaker.MagneticSettings as MagneticSettings).IsI2T = false;
                CurveController.ApplyCurveSettings(downstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                ApplySettings(circuitBreaker, downstreamDeviceSolution);

                if ((circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Count > 0)
                {
                    (circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneous = (circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues[(circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Count - 1];
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, downstreamDeviceSolution);
                }
            }

            // Mirrors the downstream block, except that the long-delay time always takes the last
            // entry here.
            if (!isUpSetting && circuitBreakerDeviceUp is ICircuitBreakerSettings)
            {

                circuitBreaker = circuitBreakerDeviceUp as CircuiBreakerDevice;
                if ((circuitBreaker.ThermalSettings as ThermalSettings).ILongDelayValues.Count > 0)
                {
                    (circuitBreaker.ThermalSettings as ThermalSettings).ILongDelay = (circuitBreaker.ThermalSettings as ThermalSettings).ILongDelayValues[(circuitBreaker.ThermalSettings as ThermalSettings).ILongDelayValues.Count - 1];
                    CurveController.ApplyCurveSettings(upstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, upstreamDeviceSolution);
                }
                if ((circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues.Count > 0)
                {
                    (circuitBreaker.ThermalSettings as ThermalSettings).TLongDelay = (circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues[(circuitBreaker.ThermalSettings as ThermalSettings).TLongDelayValues.Count - 1];
                    CurveController.ApplyCurveSettings(upstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, upstreamDeviceSolution);
                }
                if ((circuitBreaker.MagneticSettings as MagneticSettings).IShortDelayValues.Count > 0)
                {
                    (circuitBreaker.MagneticSettings as MagneticSettings).IShortDelay = (circuitBreaker.MagneticSettings as MagneticSettings).IShortDelayValues[(circuitBreaker.MagneticSettings as MagneticSettings).IShortDelayValues.Count - 1];
                    CurveController.ApplyCurveSettings(upstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, upstreamDeviceSolution);
                }
                (circuitBreaker.MagneticSettings as MagneticSettings).IsI2T = false;
                CurveController.ApplyCurveSettings(upstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                ApplySettings(circuitBreaker, upstreamDeviceSolution);

                if ((circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Count > 0)
                {
                    (circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneous = (circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues[(circuitBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Count - 1];
                    CurveController.ApplyCurveSettings(upstreamDeviceSolution, circuitBreaker as ICircuitBreakerSettings);
                    ApplySettings(circuitBreaker, upstreamDeviceSolution);
                }
            }

            // The downstream solution goes first in the couple and the upstream solution second.
            // The coupling information stays NotLVToMV for every call.
            return new ProtectionCoupleCbt((IHasCurves)downstreamDeviceSolution, (IHasCurves)upstreamDeviceSolution, voltage, coupleInformation, isUsingLVToMVCurve, true);
        }

        /// <summary>
        /// Function to get the Curve based on Protection Device Collection
        /// </summary>
        /// <param name="protectionDeviceList"></param>
        /// <param name="voltage"></param>
        /// <param name="standard"></param>
        /// <param name="isUpSetting"></param>
        /// <param name="isDownSetting"></param>
        /// <returns></returns>
        public List<ProtectionCouple> GetCurves(List<IProtectionDevice> protectionDeviceList, int voltage, string standard, bool isUpSetting, bool isDownSetting)
        {
            List<ProtectionCouple> protectionCouple = new List<ProtectionCouple>();
            foreach (IProtectionDevice pd in protectionDeviceList)
            {
                try
                {
                    // Each device is paired with itself as both upstream and downstream, giving
                    // one couple per device.
                    ProtectionCouple pcd = GetCurve(pd, pd, voltage, standard, isUpSetting, isDownSetting);
                    protectionCouple.Add(pcd);
                }
                catch (Exception ex)
                {
                    // A failing device is logged and skipped, so the returned list can be shorter
                    // than the input, and its positions no longer match the input.
                    log.Error(ex, ex);
                }
            }
            return protectionCouple;
        }

        /// <summary>
        /// Getting Breaking capacity from the given switchboard.
        /// </summary>
        /// <param name="circuitBreakerDeviceUp"></param>
        /// <param name="standard"></param>
        /// <returns></returns>
        public double GetBreakingCapacity(CircuiBreakerDevice circuitBreakerDeviceUp, string standard, int voltage)
        {
            SwitchgearStandardTypeOf standardType = GetValueToStandardType(standard);
            CircuitBreakerSolution upStreamDeviceSolution = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(circuitBreakerDeviceUp, standardType, voltage) as CircuitBreakerSolution;

            // Industrial (IEC) devices report Icu; any other standard reports Icn.
            if (standardType == SwitchgearStandardTypeOf.Industrial)
                return ((ElectricalPropertyTyped<double>)upStreamDeviceSolution.IBreakDevice.CircuitBreakerComponent.Icu).Value;
            return ((ElectricalPropertyTyped<double>)upStreamDeviceSolution.IBreakDevice.CircuitBreakerComponent.Icn).Value;
        }


        /// <summary>
        /// Method to read cascasing table and get the list of down stream cb
        /// </summary>
        /// <param name="upStreamCB"></param>
        /// <param name="upTripUnitRating"></param>
        /// <param name="voltage"></param>
        /// <returns></returns>
        public List<string> GetCascsadingCBwithUpStream(string upStreamCB, double upTripUnitRating, int voltage)
        {
            List<string> strList = new List<string>();
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_UPSTREAMCB", upStreamCB));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_UPTRIPUNITMIN", upTripUnitRating));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_UPTRIPUNITMAX", upTripUnitRating));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMINCB", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAXCB", voltage));
            // The "?" placeholders bind by position: upstream designation, the rating twice (min
            // and max check), then voltage four times, once for each bound of the cascading row
            // and of the downstream breaker. Adding or reordering a condition requires the same
            // change to the parameter list.
            System.Data.DataTable dt = KernelManager.ExecuteQueryToDataTable("SELECT DISTINCT Range, DownCBBreaker, EnhancedBrkCap, DownCBTripUnitRatingMin, DownCBTripUnitRatingMax\r\n                FROM CascadingCBCB cascCB, CBBReaker cb, CBBreakerRange cbr\r\n                WHERE\r\n                    cb.CBBreakerRangeId = cbr.CBBreakerRangeId AND\r\n                    cb.Designation = cascCB.DownCBBreaker AND\r\n                    cascCB.UpCBBreaker = ? AND\r\n                    ( UPCBTripUnitRatingMin is null OR UPCBTripUnitRatingMin <= ? )  AND \r\n                    ( UPCBTripUnitRatingMax is null OR UPCBTripUnitRatingMax >= ? ) AND\r\n                    cascCB.VoltageMin <= ? AND\r\n                    cascCB.VoltageMax >= ? AND\r\n                    cb.VoltageMin <= ? AND\r\n                    cb.VoltageMax >= ?", parameters);
            foreach (System.Data.DataRow dr in dt.AsEnumerable())
            {
                // Each entry is "range,designation,enhanced capacity,min rating,max rating". The
                // capacity is converted to an integer here, and unlike GetCascsadingCbWithCb it is
                // not rounded down to a multiple of 10.
                strList.Add(dr["Range"].ToString() + "," + dr["DownCBBreaker"].ToString() + "," + Convert.ToInt32(dr["EnhancedBrkCap"]).ToString()
                    + "," + dr["DownCBTripUnitRatingMin"]?.ToString() + "," + dr["DownCBTripUnitRatingMax"]?.ToString());
            }
            ComponentRuntimeDatabase.ConvertDatableToStringList(dt, "DownCBBreaker");
            return strList;
        }

        /// <summary>
        /// Method to return cascaded CB weither CB cascaded or not with the given input
        /// </summary>
        /// <param name="upStreamCB"></param>
        /// <param name="upTripUnitRating"></param>
        /// <param name="downStreamCB"></param>
        /// <param name="downTripUnitRating"></param>
        /// <param name="voltage"></param>
        /// <returns></returns>
        public CascadingCbResult GetCascsadingCbWithCb(string upStreamCB, double upTripUnitRating, string downStreamCB, double downTripUnitRating, int voltage)
        {
            double cascadedBreakingCapacity = Double.NaN;
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_UPSTREAMCB", upStreamCB));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_DOWNSTREAMCB", downStreamCB));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_UPTRIPUNITMIN", upTripUnitRating));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_UPTRIPUNITMAX", upTripUnitRating));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_DOWNTRIPUNITMIN", downTripUnitRating));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_DOWNTRIPUNITMAX", downTripUnitRating));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMINCB", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAXCB", voltage));
            // The "?" placeholders bind by position, not by name, so the parameter list must
            // follow the order of the placeholders in the query text. Up and down ratings are each
            // passed twice so each must fall inside the stored min/max range, and a null bound
            // leaves that side open.
            System.Data.DataTable dtCB = KernelManager.ExecuteQueryToDataTable("SELECT EnhancedBrkCap FROM CascadingCBCB cascCB, CBBReaker cb, CBBreakerRange cbr\r\n                WHERE\r\n                    cb.CBBreakerRangeId = cbr.CBBreakerRangeId AND\r\n                    cascCB.UpCBBreaker = ? AND\r\n                    cascCB.DownCBBreaker= ? AND                    \r\n                    ( UPCBTripUnitRatingMin is null OR UPCBTripUnitRatingMin <= ? )  AND \r\n                    ( UPCBTripUnitRatingMax is null OR UPCBTripUnitRatingMax >= ? ) AND\r\n                    ( DownCBTripUnitRatingMin is null OR DownCBTripUnitRatingMin <= ? )  AND \r\n                    ( DownCBTripUnitRatingMax is null OR DownCBTripUnitRatingMax >= ? ) AND\r\n                    cascCB.VoltageMin <= ? AND\r\n                    cascCB.VoltageMax >= ? AND\r\n                    cb.VoltageMin <= ? AND\r\n                    cb.VoltageMax >= ?", parameters);
            foreach (System.Data.DataRow dr in dtCB.AsEnumerable())
            {
                int enhancedBreakingCapacity = Convert.ToInt32(dr["EnhancedBrkCap"]);
                // Rounds the enhanced breaking capacity down to a multiple of 10; for example 36
                // becomes 30 and 25 becomes 20. Only the first matching row is used, so if several
                // rows match, the result depends on the order the query returns them in.
                cascadedBreakingCapacity = enhancedBreakingCapacity - (enhancedBreakingCapacity % 10);
                break;
            }

            // NaN remains only when no row matched, and that is the only case reported as not
            // cascaded.
            return new CascadingCbResult(cascadedBreakingCapacity, double.IsNaN(cascadedBreakingCapacity) ? CascadingResult.NotOk : CascadingResult.Ok);
        }

        /// <summary>
        /// Logs the query with its parameter values.
        /// </summary>
        /// <param name="oleCommand"></param>
        /// <param name="parameters"></param>
        void LogQuery(IDbCommand oleCommand, List<IDbDataParameter> parameters)
        {
            if (oleCommand == null)
            {
                throw new ArgumentNullException("oleCommand");
            }

            string logQuery = oleCommand.CommandText;

            foreach (IDbDataParameter parameter in parameters)
            {
                // Only the first occurrence of each parameter name is replaced.
                int indexOfParameter = logQuery.IndexOf(parameter.ParameterName, StringComparison.Ordinal);
                if (indexOfParameter != -1)
                {
                    logQuery = logQuery.Substring(0, indexOfParameter) + FormatParameterValueToSql(parameter.Value) + logQuery.Substring(indexOfParameter + parameter.ParameterName.Length);
                }
            }
            Log4NetLogger.Info(GetType(), "   " + logQuery);
        }

        string FormatParameterValueToSql(object parameterValue)
        {
            if (parameterValue == null)
            {
                // A null value is logged as an empty quoted literal.
                return "''";
            }
            else if (Double.TryParse(parameterValue.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out var doubleValue))
            {
                return doubleValue.ToString(CultureInfo.InvariantCulture);
            }
            else if (Boolean.TryParse(parameterValue.ToString(), out var boolValue))
            {
                return boolValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // Embedded quotes are doubled so the logged text stays a single SQL literal, for
                // example O'Neil becomes 'O''Neil'.
                return "'" + parameterValue.ToString().Replace("'", "''") + "'";
            }
        }
    }


}
