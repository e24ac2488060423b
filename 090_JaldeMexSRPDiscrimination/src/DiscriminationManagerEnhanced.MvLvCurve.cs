/*
 * Builds a ProtectionCouple that pairs an MV protection (fuse, generic digital relay or VIP relay)
 * on the primary of a D/yn transformer with an LV fuse or circuit breaker. GetMvLvCurve drives the
 * whole path. It derives an LV-to-MV scale factor from a transformer built for the given voltages,
 * fills an MVProtectionSolution from the MV device, resolves the breaker trip class against the
 * catalogue and builds the LV solution. It then generates both curves and lays over them either
 * the user's settings or values taken from the ends of the breaker's setting lists. Database
 * helpers look up the MV fuse id, the VIP relay ratings and the catalogue trip classes, while the
 * relay helpers write device settings into a relay curve that has first been reset. The LV
 * solution is kept in downstreamDeviceSolution, which is not a local, so each call overwrites it.
 */
namespace JaldeMex.SRP.Discrimination
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using log4net;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using System.Linq;
    using PowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.PowerTransformer;

    #endregion
    /// <summary>
    /// This class represents the ElectricalSelectivity manager.
    /// It allows to create the model with the ProtectionDevices and create ProtectionCouple from it.
    /// </summary>
    public partial class DiscriminationManagerEnhanced : DiscriminationManager
    {
        /// <summary>
        /// the log
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Default LV voltage of 400; inside GetMvLvCurve and GetTripClassValue a parameter of the
        /// same name hides it, so those methods use the value passed in.
        /// </summary>
        private int voltage = 400;
        ///<summary>
        /// Get the protection couple from MvLv protection device and Lv protection device
        ///</summary>
        /// <param name="mvProtectionDevice">the mv protection device</param>
        /// <param name="protectionDevice">the LV protection device</param>
        /// <param name="mvVoltage">the mv voltage</param>
        /// <param name="powerTransfo">the transformer power</param>
        /// <param name="standard">the standard</param>
        /// <param name="voltage">the voltage</param>
        /// <param name="isUpSetting">indicates whether the upstream settings applied</param>
        /// <param name="isDownSetting">indicates whether the downstream settings applied</param>
        /// <returns>returns the protection couple</returns>
        public ProtectionCouple GetMvLvCurve(IMVProtectionDevice mvProtectionDevice,
                                                IProtectionDevice protectionDevice,
                                                string mvVoltage,
                                                double powerTransfo,
                                                string standard,
                                                int voltage,
                                                bool isUpSetting,
                                                bool isDownSetting)
        {
            // Starts as an empty solution; only the branch matching the MV device type below fills
            // it, and it is returned inside the couple either way.
            MVProtectionSolution mvSolution = ElectricalSolutionRessources.Instance.MVProtectionSolutionFactory.CreateSolution();
            // These three defaults survive when the MV device is none of the three handled types,
            // giving a couple marked NotLVToMV with no upstream protection kind.
            WishesMVProtectionType upstreamProtectionType = WishesMVProtectionType.None;
            WishesMVProtectionRelayType upstreamProtectionRelayType = WishesMVProtectionRelayType.None;
            LVToMVCoupleInformation lvToMVCoupleInformation = LVToMVCoupleInformation.NotLVToMV;
            // Maps the LV voltage to the transformer's no-load secondary voltage; if nothing is
            // found the nullable is null and Convert.ToInt32 on it yields 0.
            double? voltageAssociated = TransformerSearch.ReadNoLoadVoltageAssociatedToVrOfTransformer(voltage, false);
            // A throwaway source block holding only a transformer, used just to compute the scale
            // factor; its other choices do not affect that calculation here.
            SourceBlock MVSourceBlock2 = SourceBlock.CreateSourceBlock(SourceChoice.OnlyTransformer, MVProtectionChoice.FuseProtection, MVCableChoice.None, WiringSystemChoice.NoWiring, SwitchgearChoice.NoSwitchgear); // use the only transformer option
            PowerTransformer powerTransformer = (PowerTransformer)ElectricalComponentFactory.Instance.CreateHVLVPowerTransformer();
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
            // neighbour, so a value of 410.5 would be stored as 410.
            powerTransformer.VrOutputNoLoad.Value = Convert.ToInt32(voltageAssociated);
            powerTransformer.VrInput.Value = Convert.ToInt32(GetMVVoltageValue(mvVoltage));
            powerTransformer.ConnectionInput.Value = "D";
            powerTransformer.ConnectionOutput.Value = "yn";
            MVSourceBlock2.InnerTransformer = new NetPowerTransformer(powerTransformer, null);
            // The factor depends only on the inner transformer's primary and secondary voltages
            // set above, so those must be assigned before this call.
            double lvToMVScaleFactor = MVSourceBlock2.CalculateLVToMVScaleFactor();
            // Converted once here and reused for the trip class lookups and the switchgear
            // solution below.
            SwitchgearStandardTypeOf switchgearStandardType = this.GetValueToStandardType(standard);

            // Stays NotApplicable for an LV fuse; only the breaker branch replaces it with the
            // parsed catalogue trip class.
            ThermalRelayStartClass thermalRelayStartClass = ThermalRelayStartClass.NotApplicable;

            // The three type checks are independent ifs rather than else-ifs; each fills a
            // different subset of mvSolution.
            if (mvProtectionDevice is MVFuseDevice)
            {
                // The five properties set in this branch are exactly the columns GetMVFuseId
                // filters on, so BddId must be assigned last.
                lvToMVCoupleInformation = LVToMVCoupleInformation.LVToMVForFuse(lvToMVScaleFactor);
                upstreamProtectionType = WishesMVProtectionType.Fuse;
                mvSolution.FuseType = (mvProtectionDevice as MVFuseDevice).MvFuseTechnology;
                mvSolution.DesignVoltage = GetMVVoltageValue(mvVoltage);
                mvSolution.Range = (mvProtectionDevice as MVFuseDevice).MvFuseRange;
                mvSolution.Rating = (mvProtectionDevice as MVFuseDevice).MvFuseRating;
                mvSolution.ProtectedTransformerPower = GetPowerValue(powerTransfo);
                mvSolution.BddId = GetMVFuseId(mvSolution);
            }

            if (mvProtectionDevice is MvDigitalRelay)
            {
                // The generic relay is the only case built with the relay form of the couple
                // information; it carries just a rating here, and its stage settings are applied
                // later when isUpSetting is true.
                lvToMVCoupleInformation = LVToMVCoupleInformation.LVToMVForRelay(lvToMVScaleFactor);
                upstreamProtectionType = WishesMVProtectionType.Relay;
                upstreamProtectionRelayType = WishesMVProtectionRelayType.Generic;
                mvSolution.Rating = (mvProtectionDevice as MvDigitalRelay).MvDigitalRelayRating;
            }

            if (mvProtectionDevice is MvVIPRelay)
            {
                // The VIP relay uses the fuse form of the couple information while being typed as
                // a relay of Vip kind below.
                lvToMVCoupleInformation = LVToMVCoupleInformation.LVToMVForFuse(lvToMVScaleFactor);
                upstreamProtectionType = WishesMVProtectionType.Relay;
                upstreamProtectionRelayType = WishesMVProtectionRelayType.Vip;
                mvSolution.Range = (mvProtectionDevice as MvVIPRelay).MvVIPRelayRange;
                // Range holds the relay designation, which is the key used to fetch the list of
                // possible VIP ratings.
                mvSolution.VIPRelayRatings = GetVipRelayRatings(mvSolution.Range);
            }

            // Any device that is not a FuseDevice is cast straight to CircuiBreakerDevice below,
            // so other types would throw InvalidCastException.
            if (protectionDevice is FuseDevice)
            {
                downstreamDeviceSolution = FuseManualChoiceController.BuildDbSolutionFromUserSelection(protectionDevice as IFuseProtectionChoice) as SwitchgearSolution;
            }
            else
            {
                // Matches designations that start with "Micrologic" and have an uppercase M in the
                // remaining text, e.g. "Micrologic 2.2 M" gives " 2.2 M" and matches, while
                // "Micrologic 5.0" does not; both checks are case-sensitive.
                if (((CircuiBreakerDevice)protectionDevice).ProtectionDesignation.StartsWith("Micrologic", StringComparison.Ordinal) && ((CircuiBreakerDevice)protectionDevice).ProtectionDesignation.Substring("Micrologic".Length).Contains("M"))
                {
                    // With downstream settings, the long-delay time text (for example "20") picks
                    // the catalogue class whose name ends with it; without settings the breaker
                    // takes its first catalogue class.
                    if (isDownSetting)
                    {
                        (protectionDevice as CircuiBreakerDevice).TripClass = GetTripClassValue(standard, voltage, (CircuiBreakerDevice)protectionDevice, ((ICircuitBreakerSettings)protectionDevice).ThermalSettings.TLongDelay.ToString());
                    }
                    else
                    {
                        (protectionDevice as CircuiBreakerDevice).TripClass = GetTripClassForProtectionMicroEM((CircuiBreakerDevice)protectionDevice, switchgearStandardType);
                    }
                }
                else
                {
                    (protectionDevice as CircuiBreakerDevice).TripClass = GetTripClassValue(standard, voltage, (CircuiBreakerDevice)protectionDevice, (protectionDevice as CircuiBreakerDevice).TripClass);
                }
                // The trip class resolved above must already be on the device here, because the
                // database solution is built from the device's current selection.
                downstreamDeviceSolution = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(protectionDevice as IProtectionChoice, switchgearStandardType, voltage) as SwitchgearSolution;
                // Enum.Parse throws if the catalogue trip class text is not a
                // ThermalRelayStartClass member name, so the catalogue names must match the enum
                // exactly.
                thermalRelayStartClass = (ThermalRelayStartClass) Enum.Parse(typeof(ThermalRelayStartClass), downstreamDeviceSolution.IBreakDevice.CircuitBreakerComponent.TripClass.Value);
            }  

            // Both curves are generated from catalogue defaults first; every settings step below
            // changes these generated curves.
            CurveController.UpdateSolutionCurve(mvSolution, upstreamProtectionType, upstreamProtectionRelayType);
            // An LV fuse keeps thermalRelayStartClass as NotApplicable here.
            CurveController.UpdateSolutionCurve(downstreamDeviceSolution, false, (ThermalRelaySolution)null, thermalRelayStartClass);

            // A fuse has a fixed curve, so only relays go through the reset and settings path.
            if (upstreamProtectionType == WishesMVProtectionType.Relay)
            {
                // Reset mode ignores the three zero values; the curve goes back to its default
                // parameters and is regenerated before any user value is written.
                this.UpdateMVProtectionCurveSetting(default(double), default(double), default(double), true, mvSolution, upstreamProtectionType, upstreamProtectionRelayType);
                // Without upstream settings the relay keeps the default curve produced by the
                // reset.
                if (isUpSetting)
                {
                    if (upstreamProtectionRelayType == WishesMVProtectionRelayType.Generic)
                    {
                        this.ApplyMVRelayGenericSettings(mvProtectionDevice as MvDigitalRelay, mvSolution);
                    }
                    else
                    {
                        this.ApplyMVRelayVipSettings(mvProtectionDevice as MvVIPRelay, mvSolution);
                    }
                    // The settings written just above only change parameters, so the curve is
                    // regenerated to reflect them.
                    mvSolution.RelayCurve.Generate();
                }
            }

            // A fuse device does not implement ICircuitBreakerSettings and skips this step.
            if (isDownSetting && protectionDevice is ICircuitBreakerSettings)
            {
                CurveController.ApplyCurveSettings(downstreamDeviceSolution, protectionDevice as ICircuitBreakerSettings);
            }

            if (protectionDevice is IProtectionChoiceSettings)
            {
                // Applied whether isDownSetting is true or false, so the device's choice settings
                // always reach the solution.
                this.ApplySettings((IProtectionChoiceSettings)protectionDevice as IProtectionChoiceSettings, downstreamDeviceSolution);
            }

            // Without user settings the breaker is driven to set values: the last entry of each
            // current list and, for the long delay, the second-to-last entry when there is more
            // than one. Each change is applied to the curve and the solution before the next one.
            // The casts assume ThermalSettings, MagneticSettings and InstantaneousSettings; any
            // other type yields null and throws.
            if (!isDownSetting && protectionDevice is ICircuitBreakerSettings)
            {
                CircuiBreakerDevice downStreamDevice = protectionDevice as CircuiBreakerDevice;
                // An empty list leaves that setting unchanged and skips the re-apply.
                if ((downStreamDevice.ThermalSettings as ThermalSettings).ILongDelayValues.Count > 0)
                {
                    (downStreamDevice.ThermalSettings as ThermalSettings).ILongDelay = (downStreamDevice.ThermalSettings as ThermalSettings).ILongDelayValues[(downStreamDevice.ThermalSettings as ThermalSettings).ILongDelayValues.Count - 1];
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, downStreamDevice as ICircuitBreakerSettings);
                    this.ApplySettings(downStreamDevice, downstreamDeviceSolution);
                }

                // Example: delay values [4, 8, 16] select 8, while a single value [4] selects 4.
                if ((downStreamDevice.ThermalSettings as ThermalSettings).TLongDelayValues.Count > 0)
                {
                    if ((downStreamDevice.ThermalSettings as ThermalSettings).TLongDelayValues.Count == 1)
                        (downStreamDevice.ThermalSettings as ThermalSettings).TLongDelay = (downStreamDevice.ThermalSettings as ThermalSettings).TLongDelayValues[(downStreamDevice.ThermalSettings as ThermalSettings).TLongDelayValues.Count - 1];
                    else
                        (downStreamDevice.ThermalSettings as ThermalSettings).TLongDelay = (downStreamDevice.ThermalSettings as ThermalSettings).TLongDelayValues[(downStreamDevice.ThermalSettings as ThermalSettings).TLongDelayValues.Count - 2];
                    // Pushes the chosen long delay into the curve and the solution before the
                    // short-delay step reads them.
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, downStreamDevice as ICircuitBreakerSettings);
                    this.ApplySettings(downStreamDevice, downstreamDeviceSolution);
                }

                // Takes the last short-delay current entry when the list is not empty.
                if ((downStreamDevice.MagneticSettings as MagneticSettings).IShortDelayValues.Count > 0)
                {
                    (downStreamDevice.MagneticSettings as MagneticSettings).IShortDelay = (downStreamDevice.MagneticSettings as MagneticSettings).IShortDelayValues[(downStreamDevice.MagneticSettings as MagneticSettings).IShortDelayValues.Count - 1];
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, downStreamDevice as ICircuitBreakerSettings);
                    this.ApplySettings(downStreamDevice, downstreamDeviceSolution);
                }

                (downStreamDevice.MagneticSettings as MagneticSettings).IsI2T = false;
                // I2T is switched off unconditionally in this branch, so this re-apply runs even
                // when every list above was empty.
                CurveController.ApplyCurveSettings(downstreamDeviceSolution, downStreamDevice as ICircuitBreakerSettings);
                this.ApplySettings(downStreamDevice, downstreamDeviceSolution);
                
                // The instantaneous threshold is set last, after the thermal and magnetic values
                // are already in place.
                if ((downStreamDevice.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Count > 0)
                {
                    (downStreamDevice.InstantaneousSettings as InstantaneousSettings).IInstantaneous = (downStreamDevice.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues[(downStreamDevice.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Count - 1];
                    CurveController.ApplyCurveSettings(downstreamDeviceSolution, downStreamDevice as ICircuitBreakerSettings);
                    this.ApplySettings(downStreamDevice, downstreamDeviceSolution);
                }
            }


            // Pairs the LV solution, stored in shared instance state, with the MV solution at the
            // LV voltage passed in.
            return new ProtectionCouple(downstreamDeviceSolution, mvSolution, voltage, lvToMVCoupleInformation, true);
        }               


        #region GetMVFuseID
        /// <summary>
        /// Retrieves the MVFuseId from the database
        /// </summary>
        /// <param name="mvFuseDevice">The mvfuse solution</param>
        /// <returns>returns the id of the fuse</returns>
        public int GetMVFuseId(MVProtectionSolution mvFuseDevice)
        {
            // Holds the MVFuseId column of every matching row as strings.
            List<string> mvFuseIdList = new List<string>();
            List<IDbDataParameter> parameterList = new List<IDbDataParameter>();
            // The query uses positional ? placeholders, so the parameters must be added in the
            // same order as the WHERE conditions: type, range, voltage, power, rating.
            parameterList.Add(KernelManager.CreateDBDataParameter("PARAM_FuseType", mvFuseDevice.FuseType));
            parameterList.Add(KernelManager.CreateDBDataParameter("PARAM_FuseRange", mvFuseDevice.Range));
            parameterList.Add(KernelManager.CreateDBDataParameter("PARAM_RatedVolatge", mvFuseDevice.DesignVoltage));
            parameterList.Add(KernelManager.CreateDBDataParameter("PARAM_PowerTransfo", mvFuseDevice.ProtectedTransformerPower));
            parameterList.Add(KernelManager.CreateDBDataParameter("PARAM_Rating", mvFuseDevice.Rating));
            mvFuseIdList = ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT MVFuseId
                FROM MVFuse
                WHERE FuseType = ?
                AND Range = ?
                AND RatedVoltage = ?
                AND TransformerPower = ?
                AND rating = ?", parameterList), "MVFuseId");

            // Takes the first matching row; with no match the list is empty and indexing throws
            // ArgumentOutOfRangeException, and when several rows match the others are ignored.
            return Convert.ToInt32(mvFuseIdList[0]);
        }
        #endregion

        /// <summary>
        /// Applies the MV relay vip settings.
        /// </summary>
        /// <param name="mvVipRelay">The mv vip relay.</param>
        /// <param name="mvProtectionSolution">The mv protection solution.</param>
        private void ApplyMVRelayVipSettings(MvVIPRelay mvVipRelay, MVProtectionSolution mvProtectionSolution)
        {
            // A missing curve or function setting makes this a no-op, leaving the reset defaults
            // in place.
            if (mvProtectionSolution.RelayCurve != null && mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting != null)
            {
                // Only the rating setting and the third stage's inhibition are copied for a VIP
                // relay; the other stages keep their defaults.
                mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.RatingCurrentValue.Value = mvVipRelay.MvVIPRelayRatingSetting;
                mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.ThirdFragmentSettings.IsInhibited.Value = mvVipRelay.ThirdFragmentSettings.IsInhibited;
            }
        }

        /// <summary>
        /// Applies the MV relay generic settings: the rating, then each of the four stages.
        /// </summary>
        /// <param name="mvDigitalRelay">The mv digital relay.</param>
        /// <param name="mvProtectionSolution">The mv protection solution.</param>
        private void ApplyMVRelayGenericSettings(MvDigitalRelay mvDigitalRelay, MVProtectionSolution mvProtectionSolution)
        {
            // Like the VIP case, nothing is written if the curve or its function setting is
            // absent.
            if (mvProtectionSolution.RelayCurve != null && mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting != null)
            {
                MVRelayProtectionFunctionSetting setting = mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting;
                // The rating is written before the stages, whose thresholds it presumably scales;
                // the curve is regenerated by the caller afterwards.
                setting.RatingCurrentValue.Value = mvDigitalRelay.MvDigitalRelayRating;
                ApplyMVRelayFragmentSettings(mvDigitalRelay.FirstFragmentSettings, setting.FirstFragmentSettings);
                ApplyMVRelayFragmentSettings(mvDigitalRelay.SecondFragmentSettings, setting.SecondFragmentSettings);
                ApplyMVRelayFragmentSettings(mvDigitalRelay.ThirdFragmentSettings, setting.ThirdFragmentSettings);
                ApplyMVRelayFragmentSettings(mvDigitalRelay.FourthFragmentSettings, setting.FourthFragmentSettings);
            }
        }

        /// <summary>
        /// One stage: inhibition and curve type first, since they decide the thresholds and delays offered.
        /// </summary>
        private static void ApplyMVRelayFragmentSettings(MvRelayFragmentSettings stage, JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings curveSettings)
        {
            // The curve settings must be MVRelayCurveFragmentSettings; any other type throws
            // InvalidCastException.
            MVRelayCurveFragmentSettings fragmentSettings = (MVRelayCurveFragmentSettings)curveSettings;
            fragmentSettings.IsInhibited.Value = stage.IsInhibited;
            fragmentSettings.SelectedModuleIndex.Value = stage.SelectedModuleIndex;
            fragmentSettings.ILongThreshold.Value = stage.ILongThreshold;
            fragmentSettings.TLongDelay.Value = stage.TLongDelay;
        }

        /// <summary>
        /// Resets the relay curve of the solution to its default settings, or sets its rating and
        /// the threshold and delay of its first stage; then redraws it. A fuse has no relay curve.
        /// </summary>
        private void UpdateMVProtectionCurveSetting(double rating, double threshold, double delay, bool isReset, MVProtectionSolution mvProtectionSolution, WishesMVProtectionType protectionType, WishesMVProtectionRelayType relayType)
        {
            // The as-cast yields null for any curve that is not an MVRelayCurve, which the guard
            // below treats like a fuse.
            MVRelayCurve relayCurve = mvProtectionSolution.RelayCurve as MVRelayCurve;
            if (protectionType != WishesMVProtectionType.Relay || relayCurve == null)
            {
                return;
            }
            // Reset mode ignores rating, threshold and delay; otherwise only the rating and the
            // first stage change, and the other stages keep their values.
            if (isReset)
            {
                relayCurve.ResetCurveParameters();
            }
            else
            {
                MVRelayCurveFragmentSettings firstFragment = (MVRelayCurveFragmentSettings)relayCurve.MVRelayProtectionFunctionSetting.FirstFragmentSettings;
                relayCurve.MVRelayProtectionFunctionSetting.RatingCurrentValue.Value = rating;
                firstFragment.ILongThreshold.Value = threshold;
                firstFragment.TLongDelay.Value = delay;
            }
            // Regenerated in both modes so the curve points match the parameters just changed.
            relayCurve.Generate();
        }

        /// <summary>
        /// The trip classes (ThermalRelayStartClass names) the catalogue gives the breaker's trip unit.
        /// </summary>
        private static List<string> GetTripClasses(CircuiBreakerDevice device, SwitchgearStandardTypeOf standardType)
        {
            // Pole data is derived from the device's pole text and supplies the interrupted poles,
            // detected poles and neutral-to-phase ratio used as lookup keys.
            Polarity polarity = new Polarity(PolesConvertor.GetString(device.Poles));
            // The query is keyed by standard type, breaker range, designation and rating, pole
            // data, and the protection unit's designation and rating.
            return ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearTripClass(standardType, device.CircuitBreakerRange, device.CircuitBreakerDesignation, device.CircuitBreakerRating, polarity.InterruptedPoles, polarity.DetectedPoles, polarity.NeutralPhaseCsaRatio, device.ProtectionDesignation, device.ProtectionRating);
        }

        /// <summary>
        /// The catalogue trip class of the breaker that the text names: the class itself, or the
        /// class ending with that number, as a long-delay time "10" names Type_10. Otherwise the
        /// breaker's first class; a breaker without classes keeps the text.
        /// </summary>
        public string GetTripClassValue(string standard, int voltage, CircuiBreakerDevice device, string tripClass)
        {
            // The voltage parameter does not enter this lookup; only the standard and the device
            // select the classes.
            List<string> tripClasses = GetTripClasses(device, GetValueToStandardType(standard));
            if (!string.IsNullOrEmpty(tripClass))
            {
                // An exact match anywhere in the list wins over any suffix match, even one earlier
                // in the list.
                foreach (string item in tripClasses)
                {
                    if (item == tripClass)
                    {
                        return item;
                    }
                }
                // Falls back to the first class in catalogue order whose name ends with the text,
                // e.g. "20" among [Type_10, Type_20, Type_30] returns Type_20. A short text such
                // as "0" would match Type_10 first.
                foreach (string item in tripClasses)
                {
                    if (item.EndsWith(tripClass, StringComparison.Ordinal))
                    {
                        return item;
                    }
                }
            }
            // Covers an empty or null text and a text that matches nothing; the result here must
            // still parse as a ThermalRelayStartClass in GetMvLvCurve.
            return tripClasses.Count > 0 ? tripClasses[0] : tripClass;
        }

        /// <summary>
        /// A Micrologic E-M or M trip unit used without settings starts on its first catalogue trip
        /// class; a breaker without classes keeps its own.
        /// </summary>
        public string GetTripClassForProtectionMicroEM(CircuiBreakerDevice device, SwitchgearStandardTypeOf standardType)
        {
            // Gives the same result as GetTripClassValue called with empty text, but takes an
            // already converted standard type.
            List<string> tripClasses = GetTripClasses(device, standardType);
            return tripClasses.Count > 0 ? tripClasses[0] : device.TripClass;
        }

        /// <summary>
        /// Get the vip relay rating from relay designation.
        /// </summary>
        /// <param name="relayDesignation">The relay designation in mv protection topology.</param>
        /// <returns>returns the ratings</returns>
        public List<double> GetVipRelayRatings(string relayDesignation)
        {
            // Stays empty when no row matches the designation, and keeps the row order the query
            // returns.
            List<double> ratings = new List<double>();
            List<IDbDataParameter> parameterList = new List<IDbDataParameter>();
            // The single positional ? placeholder receives the designation.
            parameterList.Add(KernelManager.CreateDBDataParameter("PARAM_RelayDesignation", relayDesignation));
            foreach (string rate in ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable("SELECT Rating FROM VIPMVRelayRatings WHERE RelayDesignation=?", parameterList), "Rating"))
            {
                // Parsed with the current culture, so the stored rating text must follow that
                // culture's decimal separator; text that cannot be parsed throws FormatException.
                ratings.Add(double.Parse(rate, System.Globalization.CultureInfo.CurrentCulture));
            }

            return ratings;
        }
    }
}
