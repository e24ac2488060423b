namespace JaldeMex.SRP.Discrimination
{
    using System;
    using System.IO;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Implements <c>IDiscriminationManager</c> interface.
    /// </summary>
    public class DiscriminationManager : IDiscriminationManager
    {
        /// <summary>
        /// The test mode
        /// </summary>
        private DiscriminationTestMode _testMode;

        /// <summary>
        /// Boolean indicating whether a session is opened or not
        /// </summary>
        private bool _isSessionOpen;

        /// <summary>
        /// Password for the database
        /// </summary>
        private string _dbPassword;

        /// <summary>
        /// Username for the database
        /// </summary>
        private string _dbUsername;

        /// <summary>
        /// Path of the database
        /// </summary>
        private string _dbPath;

        /// <summary>
        /// Options for Discrimination test mode
        /// </summary>
        public enum DiscriminationTestMode
        {
            /// <summary>
            /// Default mode, call core service
            /// </summary>
            None,

            /// <summary>
            /// Raise discrimination exception mode
            /// </summary>
            DiscriminationException,

            /// <summary>
            /// Update message with random value of discrimination limit
            /// </summary>
            LimitedDiscrimination,

            /// <summary>
            /// Return full discrimination result
            /// </summary>
            FullDiscrimination,

            /// <summary>
            /// Return no discrimination result
            /// </summary>
            NoDiscrimination
        }

        /// <summary>
        /// Gets or sets the test mode
        /// </summary>
        public DiscriminationTestMode TestMode
        {
            get { return this._testMode; }
            set { this._testMode = value; }
        }

        /// <summary>
        /// Opens current loaded connection
        /// </summary>
        /// <param name="databaseInfo">
        /// <c>IDatabaseInfo</c> type object containing database access informations
        /// </param>
        /// <returns>
        /// A boolean value indicating whether file is opened or not
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// If a null argument is passed to the method
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If path in databaseInfo is null
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// Exception database not found
        /// </exception>
        public bool Open(IDatabaseInfo databaseInfo)
        {
            // A second Open while a session is open returns false and leaves the first database
            // settings in place. Close must be called first to switch databases.
            if (this._isSessionOpen)
            {
                return false;
            }

            if (databaseInfo == null)
            {
                throw new ArgumentNullException("databaseInfo", "databaseInfo can not be null");
            }

            if (null == databaseInfo.Path)
            {
                throw new ArgumentException("databaseInfo.Path can not be null");
            }

            // The path is checked for existence only, so an existing path to a file that is not a
            // database passes this check.
            if (!File.Exists(databaseInfo.Path))
            {
                throw new FileNotFoundException("Database not found");
            }

            this._dbPath = databaseInfo.Path;
            this._dbUsername = databaseInfo.UserName;
            this._dbPassword = databaseInfo.Password;

            // Regulation area support is turned off for the whole session and turned back on by
            // Close. The resources object is a shared singleton, so this affects every other user
            // of it.
            ElectricalResourcesResources.Instance.IsRegulationAreaSupported = false;

            ElectricalResourcesResources.Instance.DatabasePath = this._dbPath;

            // A null user name or password leaves whatever value the shared resources already
            // hold, rather than clearing it.
            if (null != this._dbUsername)
            {
                ElectricalResourcesResources.Instance.DatabaseUserID = this._dbUsername;
            }

            if (null != this._dbPassword)
            {
                ElectricalResourcesResources.Instance.DatabasePassword = this._dbPassword;
            }

            this._isSessionOpen = true;
            return this._isSessionOpen;
        }

        /// <summary>
        /// Closes current opened connection
        /// </summary>
        /// <returns>
        /// A boolean value indicating whether connection is closed or not
        /// </returns>
        public bool Close()
        {
            // Close without an open session returns false and leaves the shared resources
            // untouched.
            if (!this._isSessionOpen)
            {
                return false;
            }

            this._isSessionOpen = false;
            this._dbPath = null;
            this._dbUsername = null;
            this._dbPassword = null;

            // The shared resources are reset to regulation area support on and no database,
            // whatever values they held before Open.
            ElectricalResourcesResources.Instance.IsRegulationAreaSupported = true;

            ElectricalResourcesResources.Instance.DatabasePath = null;
            ElectricalResourcesResources.Instance.DatabaseUserID = null;
            ElectricalResourcesResources.Instance.DatabasePassword = null;

            return true;
        }

        /// <summary>
        /// Calculates the discrimination based on the electrical values given
        /// </summary>
        /// <param name="upstreamDevice">Upstream protection device having switchgear properties</param>
        /// <param name="downstreamDevice">Downstream protection device having switchgear properties</param>
        /// <param name="voltage">Voltage value in (V)</param>
        /// <param name="ikMax">Maximum Short Circuit Current in (A)</param>
        /// <returns>
        /// List of values object containing 2 sub objects 
        /// Discrimination Limit value in (kA)
        /// Discrimination State value, one of DiscriminationStateEnum enumeration values
        /// </returns>
        public IDiscriminationResult GetDiscriminationResult(IProtectionChoiceSettings upstreamDevice, IProtectionChoiceSettings downstreamDevice, double voltage, double ikMax)
        {
            // Every mode other than None answers before the session and argument checks. A test
            // mode therefore gives a result, or throws, even with no database open and with null
            // or NaN arguments.
            switch (this.TestMode)
            {
                case DiscriminationTestMode.DiscriminationException:
                    throw new DiscriminationException("Session not opened");

                case DiscriminationTestMode.FullDiscrimination:
                    return new DiscriminationResult(DiscriminationStateEnum.Full, double.PositiveInfinity);

                case DiscriminationTestMode.LimitedDiscrimination:
                    // Random.Next(4000) gives a whole number from 0 to 3999, so this test limit is
                    // never 4000 or more.
                    return new DiscriminationResult(DiscriminationStateEnum.Limited, new Random().Next(4000));

                case DiscriminationTestMode.NoDiscrimination:
                    return new DiscriminationResult(DiscriminationStateEnum.None, double.NegativeInfinity);
            }

            // The session must be open because the device lookups below read from the database
            // path that Open sets on the shared resources instance.
            if (!this._isSessionOpen)
            {
                throw new DiscriminationException("Session not opened");
            }

            if (null == upstreamDevice)
            {
                throw new ArgumentNullException("upstreamDevice", "All arguments are required");
            }

            if (null == downstreamDevice)
            {
                throw new ArgumentNullException("downstreamDevice", "All arguments are required");
            }

            // NaN is rejected as a missing value, so it is reported as ArgumentNullException like
            // the null devices. Infinity passes this check and the zero check.
            if (double.IsNaN(voltage))
            {
                throw new ArgumentNullException("voltage", "All arguments are required");
            }

            if (double.IsNaN(ikMax))
            {
                throw new ArgumentNullException("ikMax", "All arguments are required");
            }

            // Voltage is truncated to int for the database lookup and the protection couple. For
            // example, 399.9 V is used as 399 V, and a voltage between 0 and 1 becomes 0 even
            // though it passes this check.
            if (0 == voltage)
            {
                throw new ArgumentException("Voltage can not be zero");
            }

            if (0 == ikMax)
            {
                throw new ArgumentException("Max short circuit current can not be zero");
            }

            // Retrieve first solution from the upstream device input value (provided by HMI)
            SwitchgearSolution upstream = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(upstreamDevice, SwitchgearStandardTypeOf.Unknown, (int)voltage) as SwitchgearSolution;

            // Retrieve first solution from the downstream device input value (provided by HMI)
            SwitchgearSolution downstream = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(downstreamDevice, SwitchgearStandardTypeOf.Unknown, (int)voltage) as SwitchgearSolution;

            // Update upstream device curve based on provided data
            CurveController.UpdateSolutionCurve(upstream, false);

            // Update downstream device curve based on provided data
            CurveController.UpdateSolutionCurve(downstream, false);

            // Change upstream device curve properties based on provided data (ex: thermal threshold value)
            CurveController.ApplyCurveSettings(upstream, upstreamDevice);

            // Change downstream device curve properties based on provided data (ex: thermal threshold value)
            CurveController.ApplyCurveSettings(downstream, downstreamDevice);

            // Build protection curve couple from upstream and downstream devices and calculate discrimination limit
            ProtectionCouple curveCouple = new ProtectionCouple(downstream, upstream, (int)voltage, ikMax);

            // If the selectivity state matches none of the cases, the result stays None with a
            // limit of negative infinity.
            DiscriminationResult result = new DiscriminationResult(DiscriminationStateEnum.None, double.NegativeInfinity);
            switch (curveCouple.Selectivity)
            {
                case SelectivityStates.Total:
                    // Full selectivity has no limit, so positive infinity is used. No selectivity
                    // uses negative infinity, which lets a caller compare any limit with a plain
                    // less-than or greater-than.
                    result = new DiscriminationResult(DiscriminationStateEnum.Full, double.PositiveInfinity);
                    break;

                case SelectivityStates.Limited:
                    result = new DiscriminationResult(DiscriminationStateEnum.Limited, curveCouple.SelectivityLimit);
                    break;

                case SelectivityStates.None:
                    result = new DiscriminationResult(DiscriminationStateEnum.None, double.NegativeInfinity);                   
                    break;
            }

            return result;
        }

        /// <summary>
        /// Calculates the discrimination based on the electrical values given
        /// </summary>
        /// <param name="upstreamDevice">Upstream protection device having switchgear properties</param>
        /// <param name="downstreamDevice">Downstream protection device having switchgear properties</param>
        /// <param name="voltage">Voltage value in (V)</param>
        /// <param name="ikMax">Maximum Short Circuit Current in (A)</param>
        /// <param name="withDefaultSettings">Default setting use</param>
        /// <returns>
        /// List of values object containing 2 sub objects
        /// Discrimination Limit value in (kA)
        /// Discrimination State value, one of DiscriminationStateEnum enumeration values
        /// </returns>
        public IDiscriminationResult GetDiscriminationResult(IProtectionChoiceSettings upstreamDevice, IProtectionChoiceSettings downstreamDevice, double voltage, double ikMax, bool withDefaultSettings)
        {
            switch (this.TestMode)
            {
                case DiscriminationTestMode.DiscriminationException:
                    throw new DiscriminationException("Session not opened");

                case DiscriminationTestMode.FullDiscrimination:
                    return new DiscriminationResult(DiscriminationStateEnum.Full, double.PositiveInfinity);

                case DiscriminationTestMode.LimitedDiscrimination:
                    return new DiscriminationResult(DiscriminationStateEnum.Limited, new Random().Next(4000));

                case DiscriminationTestMode.NoDiscrimination:
                    return new DiscriminationResult(DiscriminationStateEnum.None, double.NegativeInfinity);
            }

            if (!this._isSessionOpen)
            {
                throw new DiscriminationException("Session not opened");
            }

            if (null == upstreamDevice)
            {
                throw new ArgumentNullException("upstreamDevice", "All arguments are required");
            }

            if (null == downstreamDevice)
            {
                throw new ArgumentNullException("downstreamDevice", "All arguments are required");
            }

            if (double.IsNaN(voltage))
            {
                throw new ArgumentNullException("voltage", "All arguments are required");
            }

            if (double.IsNaN(ikMax))
            {
                throw new ArgumentNullException("ikMax", "All arguments are required");
            }

            if (0 == voltage)
            {
                throw new ArgumentException("Voltage can not be zero");
            }

            if (0 == ikMax)
            {
                throw new ArgumentException("Max short circuit current can not be zero");
            }

            // Retrieve first solution from the upstream device input value (provided by HMI)
            SwitchgearSolution upstream = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(upstreamDevice, SwitchgearStandardTypeOf.Unknown, (int)voltage) as SwitchgearSolution;

            // Retrieve first solution from the downstream device input value (provided by HMI)
            SwitchgearSolution downstream = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(downstreamDevice, SwitchgearStandardTypeOf.Unknown, (int)voltage) as SwitchgearSolution;

            // The trip class is looked up by range, designation, rating, polarity and protection.
            // Because it is fed into the curve update below, it has to be known before the curves
            // are built.
            Polarity polarityUpstream = new Polarity(PolesConvertor.GetString(upstreamDevice.Poles));
            System.Collections.Generic.List<string> listForPolarityUpstream = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearTripClass(((CircuitBreakerSolution)upstream).StandardTypeOf, upstreamDevice.CircuitBreakerRange, upstreamDevice.CircuitBreakerDesignation, upstreamDevice.CircuitBreakerRating, polarityUpstream.InterruptedPoles, polarityUpstream.DetectedPoles, polarityUpstream.NeutralPhaseCsaRatio, upstreamDevice.ProtectionDesignation, upstreamDevice.ProtectionRating);

            Polarity polarityDownstream = new Polarity(PolesConvertor.GetString(downstreamDevice.Poles));
            System.Collections.Generic.List<string> listForPolarityDownstream = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearTripClass(((CircuitBreakerSolution)downstream).StandardTypeOf, downstreamDevice.CircuitBreakerRange, downstreamDevice.CircuitBreakerDesignation, downstreamDevice.CircuitBreakerRating, polarityDownstream.InterruptedPoles, polarityDownstream.DetectedPoles, polarityDownstream.NeutralPhaseCsaRatio, downstreamDevice.ProtectionDesignation, downstreamDevice.ProtectionRating);

            // An empty trip-class list, or an empty first entry, maps to the zero value of
            // ThermalRelayStartClass. Otherwise the first entry is parsed by name, and Enum.Parse
            // throws if the text is not a member name. For example, a list holding only an empty
            // string yields (ThermalRelayStartClass)0.
            ThermalRelayStartClass trscUpstream = (ThermalRelayStartClass)((listForPolarityUpstream.Count == 0) || ((listForPolarityUpstream.Count >= 0) && (listForPolarityUpstream[0] == string.Empty)) ? (ThermalRelayStartClass)0 : Enum.Parse(typeof(ThermalRelayStartClass), listForPolarityUpstream[0]));

            ThermalRelayStartClass trscDownstream = (ThermalRelayStartClass)((listForPolarityDownstream.Count == 0) || ((listForPolarityDownstream.Count >= 0) && (listForPolarityDownstream[0] == string.Empty)) ? (ThermalRelayStartClass)0 : Enum.Parse(typeof(ThermalRelayStartClass), listForPolarityDownstream[0]));

            // Update upstream device curve based on provided data
            CurveController.UpdateSolutionCurve(upstream, false, null, trscUpstream);

            // Update downstream device curve based on provided data
            CurveController.UpdateSolutionCurve(downstream, false, null, trscDownstream);

            // ApplySettings overwrites InstantaneousSettings.IsEnabled on the upstream device, so
            // the caller's value is saved and put back here. The later check of IsEnabled before
            // the instantaneous threshold is moved therefore reads the caller's flag, not the
            // database value.
            if (upstreamDevice != null)
            {
                var tempIsEnabledSettingsUp = upstreamDevice.InstantaneousSettings.IsEnabled;
                this.ApplySettings(upstreamDevice, upstream);
                upstreamDevice.InstantaneousSettings.IsEnabled = tempIsEnabledSettingsUp;
            }

            if (downstreamDevice != null)
            {
                this.ApplySettings(downstreamDevice, downstream);
            }

            // Only the downstream I2T option is changed. The rest of the downstream settings stay
            // as they were chosen, while the upstream device is pushed to its highest settings so
            // that it trips as late as it can.
            if (withDefaultSettings)
            {
                if (downstreamDevice != null)
                {
                    var downstreamBreaker = downstreamDevice as CircuiBreakerDevice;

                    ((MagneticSettings)downstreamBreaker.MagneticSettings).IsI2T = false;
                    CurveController.ApplyCurveSettings(downstream, downstreamBreaker);
                    this.ApplySettings(downstreamBreaker, downstream);
                }

                if (upstreamDevice != null)
                {
                    var upstreamBreaker = upstreamDevice as CircuiBreakerDevice;
                    // Each upstream setting is pushed to the last entry of its value list, then
                    // the curve is reapplied and the lists are read back before the next setting,
                    // because changing one setting can change the values offered for the others. A
                    // setting whose list is empty keeps its current value.
                    if ((upstreamBreaker.ThermalSettings as ThermalSettings).ILongDelayValues.Count > 0)
                    {
                        ((ThermalSettings)upstreamBreaker.ThermalSettings).ILongDelay = ((ThermalSettings)upstreamBreaker.ThermalSettings).ILongDelayValues[((ThermalSettings)upstreamBreaker.ThermalSettings).ILongDelayValues.Count - 1];
                        CurveController.ApplyCurveSettings(upstream, upstreamBreaker);
                        this.ApplySettings(upstreamBreaker, upstream);
                    }

                    if ((upstreamBreaker.ThermalSettings as ThermalSettings).TLongDelayValues.Count > 0)
                    {
                        ((ThermalSettings)upstreamBreaker.ThermalSettings).TLongDelay = ((ThermalSettings)upstreamBreaker.ThermalSettings).TLongDelayValues[((ThermalSettings)upstreamBreaker.ThermalSettings).TLongDelayValues.Count - 1];
                        CurveController.ApplyCurveSettings(upstream, upstreamBreaker);
                        this.ApplySettings(upstreamBreaker, upstream);
                    }

                    if ((upstreamBreaker.MagneticSettings as MagneticSettings).TShortDelayValues.Count > 0)
                    {
                        ((MagneticSettings)upstreamBreaker.MagneticSettings).TShortDelay = ((MagneticSettings)upstreamBreaker.MagneticSettings).TShortDelayValues[((MagneticSettings)upstreamBreaker.MagneticSettings).TShortDelayValues.Count - 1];
                        CurveController.ApplyCurveSettings(upstream, upstreamBreaker);
                        this.ApplySettings(upstreamBreaker, upstream);
                    }

                    if ((upstreamBreaker.MagneticSettings as MagneticSettings).IShortDelayValues.Count > 0)
                    {
                        ((MagneticSettings)upstreamBreaker.MagneticSettings).IShortDelay = ((MagneticSettings)upstreamBreaker.MagneticSettings).IShortDelayValues[((MagneticSettings)upstreamBreaker.MagneticSettings).IShortDelayValues.Count - 1];
                        CurveController.ApplyCurveSettings(upstream, upstreamBreaker);
                        this.ApplySettings(upstreamBreaker, upstream);
                    }

                    ((MagneticSettings)upstreamBreaker.MagneticSettings).IsI2T = false;
                    CurveController.ApplyCurveSettings(upstream, upstreamBreaker);
                    this.ApplySettings(upstreamBreaker, upstream);

                    // The instantaneous threshold is raised only while the instantaneous function
                    // is not enabled and there are values to choose from. Otherwise it keeps the
                    // value read from the database.
                    if (!upstreamBreaker.InstantaneousSettings.IsEnabled && (upstreamBreaker.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Count > 0)
                    {
                        ((InstantaneousSettings)upstreamBreaker.InstantaneousSettings).IInstantaneous = ((InstantaneousSettings)upstreamBreaker.InstantaneousSettings).IInstantaneousValues[((InstantaneousSettings)upstreamBreaker.InstantaneousSettings).IInstantaneousValues.Count - 1];
                        CurveController.ApplyCurveSettings(upstream, upstreamBreaker);
                        this.ApplySettings(upstreamBreaker, upstream);
                    }
                }
            }

            // Build protection curve couple from upstream and downstream devices and calculate discrimination limit
            ProtectionCouple curveCouple = new ProtectionCouple(downstream, upstream, (int)voltage, ikMax);

            DiscriminationResult result = new DiscriminationResult(DiscriminationStateEnum.None, double.NegativeInfinity);

            switch (curveCouple.Selectivity)
            {
                case SelectivityStates.Total:
                    result = new DiscriminationResult(DiscriminationStateEnum.Full, double.PositiveInfinity);
                    break;

                case SelectivityStates.Limited:
                    result = new DiscriminationResult(DiscriminationStateEnum.Limited, curveCouple.SelectivityLimit);
                    break;

                case SelectivityStates.None:
                    result = new DiscriminationResult(DiscriminationStateEnum.None, double.NegativeInfinity);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Copies the candidate settings of the first ANSI 50/51 tripping curve of the solution
        /// into the device: for each setting, the allowed values (the keys of the parameter table)
        /// and the value currently displayed. The value lists are replaced, never merged, so each
        /// call reflects only the current solution. The solution must have at least one tripping
        /// curve, and the device settings must be of the concrete ThermalSettings, MagneticSettings
        /// and InstantaneousSettings types.
        /// </summary>
        public virtual void ApplySettings(IProtectionChoiceSettings device, SwitchgearSolution solution)
        {
            (device.ThermalSettings as ThermalSettings).ILongDelayValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (var item in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThresholdPropertyParameterValues)
            {
                (device.ThermalSettings as ThermalSettings).ILongDelayValues.Add(item.Key);
            }

            (device.ThermalSettings as ThermalSettings).TLongDelayValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (var item in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues)
            {
                (device.ThermalSettings as ThermalSettings).TLongDelayValues.Add(item.Key);
            }

            if (solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.FragmentModuleCollection != null && solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.FragmentModuleCollection.Count > 0)
            {
                foreach (var item in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.FragmentModuleCollection)
                {
                    (device.ThermalSettings as ThermalSettings).CurveModuleCollection.Add(item.Label);
                }

                (device.ThermalSettings as ThermalSettings).CurveModule = solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.SelectedModule.Label;
            }

            device.ThermalSettings.ILongDelay = Convert.ToDouble(solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.DisplayedValue);
            device.ThermalSettings.TLongDelay = Convert.ToDouble(solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.DisplayedValue);
            device.ThermalSettings.IsEnabled = ((ElectricalPropertyTyped<bool>)solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.IsInhibited).Value;
            ((MagneticSettings)device.MagneticSettings).IsI2T = ((ElectricalPropertyTyped<bool>)solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2T).Value;
            (device.MagneticSettings as MagneticSettings).IShortDelayValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (var item in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThresholdPropertyParameterValues)
            {
                (device.MagneticSettings as MagneticSettings).IShortDelayValues.Add(item.Key);
            }

            (device.MagneticSettings as MagneticSettings).TShortDelayValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (var item in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues)
            {
                (device.MagneticSettings as MagneticSettings).TShortDelayValues.Add(item.Key);
            }

            device.MagneticSettings.IShortDelay = Convert.ToDouble(solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.DisplayedValue);
            device.MagneticSettings.TShortDelay = Convert.ToDouble(solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.DisplayedValue);
            device.MagneticSettings.IsEnabled = ((ElectricalPropertyTyped<bool>)solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IsInhibited).Value;
            (device.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (var item in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues)
            {
                (device.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Add(item.Key);
            }

            (device.InstantaneousSettings as InstantaneousSettings).TInstantaneousValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (var item in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayPropertyParameterValues)
            {
                (device.InstantaneousSettings as InstantaneousSettings).TInstantaneousValues.Add(item.Key);
            }

            device.InstantaneousSettings.IInstantaneous = Convert.ToDouble(solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.DisplayedValue);
            device.InstantaneousSettings.TInstantaneous = Convert.ToDouble(solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.DisplayedValue);
            device.InstantaneousSettings.IsEnabled = Convert.ToBoolean(((ElectricalPropertyTyped<bool>)solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IsInhibited).Value);
        }

        /// <summary>
        /// Calculates the discrimination based on the electrical values given
        /// </summary>
        /// <param name="upstreamDevice">Upstream protection device properties</param>
        /// <param name="downstreamDevice">Downstream protection device properties</param>
        /// <param name="voltage">Voltage value in (V)</param>
        /// <returns>
        /// List of values object containing 2 sub objects
        /// Discrimination Limit value
        /// Discrimination State value, one of DiscriminationStateEnum enumeration values
        /// </returns>
        public IDiscriminationResult GetDiscriminationResult(IProtectionChoiceSettings upstreamDevice, IProtectionChoiceSettings downstreamDevice, double voltage)
        {
            // With no current given, positive infinity is passed as the maximum short-circuit
            // current. It passes both the NaN check and the zero check.
            return this.GetDiscriminationResult(upstreamDevice, downstreamDevice, voltage, double.PositiveInfinity);
        }
    }
}
