namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Point = JaldeMex.CustomerSoftware.Kernel.Mathematics.Point;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// Defines the general information of an electronic trip Device.
    /// </summary>
    [Serializable]
    public class ElectronicTrippingCurve : TrippingCurve<ElectronicFragment>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectronicTrippingCurve"/> class.
        /// </summary>
        /// <param name="owner">The parent object of the fragment..</param>
        public ElectronicTrippingCurve(IHasCurves owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the long fragment.
        /// </summary>
        /// <value>The long fragment.</value>
        public ElectronicFragment LongFragment
        {
            get
            {
                // The cast fails with InvalidCastException if the stored fragment is not an
                // ElectronicFragment; whether a missing key yields null depends on
                // FragmentCollection's indexer.
                return (ElectronicFragment)this.FragmentCollection[FragmentTypeEnum.Long];
            }
        }

        /// <summary>
        /// Gets the short fragment.
        /// </summary>
        /// <value>The short fragment.</value>
        public ElectronicFragment ShortFragment
        {
            get
            {
                return (ElectronicFragment)this.FragmentCollection[FragmentTypeEnum.Short];
            }
        }

        /// <summary>
        /// Gets the instantenous fragment.
        /// </summary>
        /// <value>The instantenous fragment.</value>
        public ElectronicFragment InstantenousFragment
        {
            get
            {
                return (ElectronicFragment)this.FragmentCollection[FragmentTypeEnum.Instantaneous];
            }
        }

        #region Methods

        /// <summary>
        /// Gets the time delay.
        /// </summary>
        /// <param name="x">The current absissa.</param>
        /// <returns>Corresponding Time.</returns>
        public override double GetTimeDelay(double x)
        {
            // The curve is the lower envelope of the active fragments, so the answer is the
            // shortest delay among them. It stays PositiveInfinity when no fragment applies,
            // meaning no trip at this current.
            double minorant = double.PositiveInfinity;
            foreach (ElectronicFragment fragment in this.FragmentCollection)
            {
                // The comparison is strict, so at exactly the vertical asymptote a fragment does
                // not contribute. Inhibited fragments never contribute.
                if (!fragment.IsInhibited && (x > fragment.VerticalAsymptote))
                {
                    double candidate = fragment.GetTimeDelay(x);
                    if (candidate < minorant)
                    {
                        minorant = candidate;
                    }
                }
            }

            return minorant;
        }

        /// <summary>
        /// Gets the low time delay.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns>Low time delay.</returns>
        public override double GetLowTimeDelay(double x)
        {
            // This is the same lower-envelope rule as GetTimeDelay, applied to the low band and
            // its own low asymptote.
            double minorant = double.PositiveInfinity;
            foreach (ElectronicFragment fragment in this.FragmentCollection)
            {
                if (!fragment.IsInhibited && (x > fragment.LowVerticalAsymptote))
                {
                    double candidate = fragment.GetLowTimeDelay(x);
                    if (candidate < minorant)
                    {
                        minorant = candidate;
                    }
                }
            }

            return minorant;
        }

        /// <summary>
        /// Gets the high time delay.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns>High time delay.</returns>
        public override double GetHighTimeDelay(double x)
        {
            // This is the same lower-envelope rule, applied to the high band; a fragment only
            // counts above its high asymptote.
            double minorant = double.PositiveInfinity;
            foreach (ElectronicFragment fragment in this.FragmentCollection)
            {
                if (!fragment.IsInhibited && (x > fragment.HighVerticalAsymptote))
                {
                    double candidate = fragment.GetHighTimeDelay(x);
                    if (candidate < minorant)
                    {
                        minorant = candidate;
                    }
                }
            }

            return minorant;
        }

        /// <summary>
        /// Generates this instance.
        /// </summary>
        public override void Generate()
        {
            Logger.Indent();
            // Sampling starts at the smallest low asymptote of the active fragments. If every
            // fragment is inhibited, this stays PositiveInfinity and Log10 then yields an infinite
            // step.
            double minimumCurrent = double.PositiveInfinity;
            double maximumCurrent = 0;
            double current;

            foreach (ElectronicFragment fragment in this.FragmentCollection)
            {
                if (!fragment.IsInhibited && (fragment.LowVerticalAsymptote < minimumCurrent))
                {
                    minimumCurrent = fragment.LowVerticalAsymptote;
                }

                // An inhibited instantaneous fragment still extends the sampled range; other
                // inhibited fragments do not.
                if (fragment.HighVerticalAsymptote > maximumCurrent)
                {
                    if ((fragment.Type == FragmentTypeEnum.Instantaneous) || !fragment.IsInhibited)
                    {
                        maximumCurrent = fragment.HighVerticalAsymptote;
                    }
                }
            }

            this.LowPointCollection.Clear();
            this.HighPointCollection.Clear();

            Logger.Indent();

            current = minimumCurrent;

            // The do/while form always records at least one point, even when minimumCurrent is
            // already at or above maximumCurrent.
            do
            {
                double timeDelay = this.GetLowTimeDelay(current);

                Point lowPoint = new Point(current, timeDelay);

                this.LowPointCollection.Add(lowPoint);

                double highTimeDelay = this.GetHighTimeDelay(current);

                Point highPoint = new Point(current, highTimeDelay);

                this.HighPointCollection.Add(highPoint);

                // checks the point limit for the Power of 10 and rounded down
                // for example current = "53" code make an incremental step of "1"
                // for example current = "9" code make an incremental step of "0.1"
                // for example current = "500" code make an incremental step of "10"
                current += (Math.Pow(10, Math.Floor(Math.Log10(current))) / Convert.ToInt32(
                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties.Settings.Default.CurvePointsPerDecade, CultureInfo.CurrentCulture)) * 10;
            }
            while (current < maximumCurrent);

            Logger.Unindent();
            Logger.Unindent();

            this.OnGenerated();
        }

        /// <summary>
        /// Updates the fragment parameters.
        /// </summary>
        /// <param name="locking">Define equal current</param>
        public override void UpdateFragmentParameters(bool locking)
        {
            // Save Short Setting \ I2T On
            ThermalSettings thermalDelaySettings = new ThermalSettings(null);
            // Snapshots are taken before the fragments are updated, because the I2T branch below
            // rewrites the time-delay entries. The settings are restored from these copies at the
            // end.
            thermalDelaySettings.CopyFrom(this.ProtectionFunctionSetting.ThermalSettings, false);

            MagneticSettings magneticDelaySettings = new MagneticSettings(null);
            magneticDelaySettings.CopyFrom(this.ProtectionFunctionSetting.MagneticSettings, false);

            InstantaneousSettings instantaneousDelaySettings = new InstantaneousSettings(null);
            instantaneousDelaySettings.CopyFrom(this.ProtectionFunctionSetting.InstantaneousSettings, false);

            if (this.LongFragment != null)
            {
                UpdateFragmentCurve(this.LongFragment, this.ProtectionFunctionSetting.ThermalSettings);
            }

            if (this.ShortFragment != null)
            {
                // With I2T applicable, the module is chosen by the I2T flag rather than by
                // SelectedModuleIndex.
                if (this.ProtectionFunctionSetting.MagneticSettings.I2T.IsApplicable)
                {
                    UpdateModuleFromI2t(this.ShortFragment, this.ProtectionFunctionSetting.MagneticSettings.I2T.Value);
                    double currentTShort = this.GetCurrentTShortParameter(ParameterSymbol.T);
                    ParameterValueEntry alternativeParameterValueEntry = null;
                    ParameterValueEntry presetTShortDelayParamVE = this.ProtectionFunctionSetting.MagneticSettings.GetTShortDelayParameterValueEntryFromValue();

                    // In visual style, this 'bypass' is needed to ensure value update. Possible workaround is been described in details 
                    // on internal documentation. Basically, it relies upon the fact that the UI is bound only on Isd (and Ii) and does not
                    // reflect the state of associated "composite" time delay property (ex: TsdPropertyDisplayString)
                    // Until a smarter workaround is found, please read "2t on (visual style)" section of the internal documentation to get further information.
                    bool firstShot = true;
                    // When there are more than two entries, the first one is skipped. The first
                    // entry that differs from both the preset entry and the current T is then
                    // taken as the alternative.
                    foreach (KeyValuePair<double, ParameterValueEntry> paraPair in this.ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues)
                    {
                        if (firstShot && this.ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues.Count > 2)
                        {
                            firstShot = false;
                        }
                        else if ((paraPair.Value != presetTShortDelayParamVE) && (paraPair.Key != currentTShort))
                        {
                            alternativeParameterValueEntry = paraPair.Value;
                            break;
                        }
                    }

                    // Same than above, disable notification mechanism because
                    // "alternative" TShortDelayParameterValueEntry might be inconsistent versus current settings.
                    this.WarnOnChanged = false;

                    // Applying a different entry first forces a real change of value, so that
                    // re-applying the preset afterwards is seen as an update.
                    // alternativeParameterValueEntry can be null here if no entry qualified.
                    this.UpdateTShortParameter(alternativeParameterValueEntry);                    
                    // This falls back to the first listed entry when the preset is missing or its
                    // T key is no longer present.
                    if (presetTShortDelayParamVE != null && this.ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues.ContainsKey(presetTShortDelayParamVE.GetShortParameter(ParameterSymbol.T)))
                    {
                        this.UpdateTShortParameter(presetTShortDelayParamVE);
                    }
                    else
                    {
                        foreach (KeyValuePair<double, ParameterValueEntry> paraPair in this.ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues)
                        {
                            this.UpdateTShortParameter(paraPair.Value);
                            break;
                        }
                    }

                    this.WarnOnChanged = true;
                }
                else
                {
                    UpdateFragmentCurve(this.ShortFragment, this.ProtectionFunctionSetting.MagneticSettings);
                }
            }

            if (this.InstantenousFragment != null)
            {
                UpdateFragmentCurve(this.InstantenousFragment, this.ProtectionFunctionSetting.InstantaneousSettings);
            }

            // Restore Short Setting \ I2T On
            this.ProtectionFunctionSetting.ThermalSettings.CopyFrom(thermalDelaySettings, false);
            this.ProtectionFunctionSetting.MagneticSettings.CopyFrom(magneticDelaySettings, false);
            this.ProtectionFunctionSetting.InstantaneousSettings.CopyFrom(instantaneousDelaySettings, false);

            base.UpdateFragmentParameters(locking);
        }

        /// <summary>
        /// Reset parameters.
        /// </summary>
        public override void ResetParameters()
        {
            if (this.ShortFragment != null)
            {
                if (this.ProtectionFunctionSetting.MagneticSettings.I2T.IsApplicable)
                {
                    this.ProtectionFunctionSetting.MagneticSettings.I2T.Value = this.ProtectionFunctionSetting.MagneticSettings.I2TInitialValue;
                    // This re-runs the full update so that the reset I2T value selects the
                    // matching module and delay.
                    this.UpdateFragmentParameters(false);
                }
                else
                {
                    UpdateFragmentCurve(this.ShortFragment, this.ProtectionFunctionSetting.MagneticSettings);
                }
            }

            base.ResetParameters();
        }

        /// <summary>
        /// Updates the module from i2t.
        /// </summary>
        /// <param name="electronicFragment">The electronic fragment.</param>
        /// <param name="i2tOn">if set to <c>true</c> [i2T on].</param>
        private static void UpdateModuleFromI2t(ElectronicFragment electronicFragment, bool i2tOn)
        {
            FragmentModule fixedModule = null;
            FragmentModule thermalModule = null;

            foreach (FragmentModule module in electronicFragment.ModuleCollection)
            {
                // Any non-DT equation is treated as the thermal module. If several exist, the last
                // one in the collection wins. A missing module leaves the corresponding variable
                // null.
                if (module.Equation is DTEquation)
                {
                    fixedModule = module;
                }
                else
                {
                    thermalModule = module;
                }
            }

            if (i2tOn)
            {
                electronicFragment.Module = thermalModule;
            }
            else
            {
                electronicFragment.Module = fixedModule;
            }
        }

        /// <summary>
        /// Updates the fragment curve.
        /// </summary>
        /// <param name="electronicFragment">The electronic fragment.</param>
        /// <param name="curveSettings">The curve settings.</param>
        private static void UpdateFragmentCurve(ElectronicFragment electronicFragment, CurveSettings curveSettings)
        {
            // The module is switched only when there is a choice, the index differs, and it is not
            // -1. An index beyond the collection would throw.
            if ((electronicFragment.ModuleCollection.Count > 1) && (electronicFragment.SelectedModuleIndexValue != curveSettings.SelectedModuleIndex.Value) && (curveSettings.SelectedModuleIndex.Value > -1))
            {
                electronicFragment.Module = electronicFragment.ModuleCollection[curveSettings.SelectedModuleIndex.Value];
            }
        }

        #region Upper of balanced current limit
        /// <summary>
        /// Returns the upper limit of the balanced current.
        /// </summary>
        /// <returns>Double.</returns>
        public override double CalculateUpperIsd()
        {
            // double.MinValue signals "no limit" both when there is no short fragment and when no
            // steep segment is found.
            if (this.ShortFragment == null)
            {
                return double.MinValue;
            }

            if (this.InstantenousFragment == null)
            {
                return this.ShortFragment.HighVerticalAsymptote;
            }

            double upperIsd = double.MinValue;
            double maxSlope = double.MinValue;
            int figure = -1;

            double shortFragmentLowVerticalAsymptote = this.ShortFragment.LowVerticalAsymptote;

            double shortFragmentHighVerticalAsymptote = this.ShortFragment.HighVerticalAsymptote;

            // This scans the high curve from the short fragment's low asymptote and picks the
            // steepest segment. The scan stops after the first point beyond its high asymptote.
            // Two points with equal X give an infinite or NaN slope.
            for (int i = 1; i < this.HighPointCollection.Count; i++)
            {
                if (shortFragmentLowVerticalAsymptote <= this.HighPointCollection[i].X)
                {
                    double slope = Math.Abs((this.HighPointCollection[i].Y - this.HighPointCollection[i - 1].Y) / (this.HighPointCollection[i].X - this.HighPointCollection[i - 1].X));

                    if (slope > maxSlope)
                    {
                        maxSlope = slope;
                        figure = i;
                    }

                    if (shortFragmentHighVerticalAsymptote < this.HighPointCollection[i].X)
                    {
                        break;
                    }
                }
            }

            if (figure >= 0)
            {
                upperIsd = this.HighPointCollection[figure].X;
            }

            return upperIsd;
        }
        #endregion

        #endregion
    }
}
