using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Implements the protection function logic associated to the IrAbs_ImRel protection function.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Dependency on namespace Events not revelant.")]
    public class IrAbsImRelProtectionFunction : ThermalMagneticProtectionFunction
    {
        #region Construction

        /// <summary>
        /// Creates a specialized protection function based on the IrAbs_ImRel logic.
        /// </summary>
        public IrAbsImRelProtectionFunction()
        {

        }
        #endregion

        #region Properties

        /// <inheritdoc />
        public override double I1MinValue
        { get { return TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K].FirstValue; } }

        /// <inheritdoc />
        public override double I1MaxValue
        { get { return TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K].LastValue; } }

        /// <see cref="ProtectionFunction.I2Value" />
        public override double I2Value
        { get { return TrippingCurve.FragmentCollection.Count > 1 ? ((ThermalMagneticFragment)TrippingCurve.ShortFragment).Threshold : 0; } }

        /// <inheritdoc />
        public override double I2MinValue
        {
            get
            {
                // Without a short fragment there is no second threshold, so 0 is returned. The
                // same 0 is returned while the short band has no points yet.
                if (TrippingCurve.FragmentCollection.Count > 1)
                {
                    if (((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count > 0)
                    {
                        // Tests the high list but reads the low list, so both lists are taken to
                        // be filled together.
                        return ((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X;
                    }
                    return 0;
                }
                return 0;
            }
        }

        /// <inheritdoc />
        public override double I2MaxValue
        {
            get
            {
                if (TrippingCurve.FragmentCollection.Count > 1)
				{
                    int ind = ((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count;
                    if (ind > 0)
                    {
                        // The highest short current is the X of the last point in the high band.
                        return ((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap[ind - 1].X;
                    }
                    return 0;
				}
                return 0;
            }
        }

        #endregion


        /// <see cref="ProtectionFunction.Subscribe" />
        protected override void Subscribe(Parameter parameter)
        {
            // Every parameter change rebuilds both bands in full, not just the part the parameter
            // touches.
            parameter.Changed += UpdateIrAbs_ImRelProtectionFunctionAfterParameterChanging;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            // Both arguments are null because the handler does not use them; a first run builds
            // the bands before any setting has changed.
            UpdateIrAbs_ImRelProtectionFunctionAfterParameterChanging(null, null);
        }

        /// <summary>
        /// Load Ir threshold from K parameter for IrAbs_ImRel protection function
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">e</param>
        private void UpdateIrAbs_ImRelProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
            ThermalMagneticFragment longFragment = (ThermalMagneticFragment)TrippingCurve.LongFragment;
            Parameter parameter = longFragment.ParameterCollection[ParameterSymbol.K];

            longFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            longFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

            // Change warnings are off while the points are rebuilt so that listeners do not see a
            // half-built band; they are turned back on at the end.
            longFragment.WarnOnChanged = false;

            longFragment.Threshold = parameter.Value;
            for (int index = 0; index < longFragment.MaxAdjustmentWrap.PointListHighWrap.Count; index++)
            {
                // Long band X values are multiples of the threshold, so multiplying by K gives
                // absolute currents. Example: K 40 and a stored X of 1.05 give 42.
                Point point = new Point(parameter.Value * longFragment.MaxAdjustmentWrap.PointListHighWrap[index].X,
                                    longFragment.MaxAdjustmentWrap.PointListHighWrap[index].Y);
                longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);

                point = new Point(parameter.Value * longFragment.MaxAdjustmentWrap.PointListLowWrap[index].X,
                                    longFragment.MaxAdjustmentWrap.PointListLowWrap[index].Y);
                longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
            }

            // Refinement runs before the asymptotes are read, because it may change the points at
            // both ends of the lists.
            longFragment.RefineLowCurve();
            longFragment.RefineHighCurve();

            // The first point's current gives the vertical asymptote and the last point's time
            // gives the horizontal one. Both lists must not be empty here, or the index throws.
            longFragment.LowVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            longFragment.HighVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

            int last = longFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
            longFragment.LowHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[last].Y;
            longFragment.HighHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last].Y;
            // IMax is the current at the end of the high band. The join step below may move it to
            // the start of the short band.
            longFragment.IMax = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last].X;
            longFragment.Temporization = T1Value;

            // A single-fragment curve has no short band, so only the long band is built and the
            // short-delay settings are cleared later.
            if (TrippingCurve.FragmentCollection.Count > 1)
            {
                ThermalMagneticFragment shortFragment = (ThermalMagneticFragment)TrippingCurve.ShortFragment;
                Parameter para = shortFragment.ParameterCollection[ParameterSymbol.K];

                shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

                shortFragment.WarnOnChanged = false;

                // In this style the short setting is relative to the rating. Example: K 8 and
                // Rating 100 give a threshold of 800.
                shortFragment.Threshold = para.Value * Rating;

                for (int index = 0; index < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; index++)
                {
                    // Short band X values are stored for the largest K setting, so dividing by
                    // para.LastValue and multiplying by para.Value rescales them to the chosen
                    // setting, then Rating makes them absolute. Example: stored X 10, Rating 100,
                    // K range up to 10, K set to 5 gives 100 * 10 / 10 * 5 = 500.
                    double xs = Rating * shortFragment.MaxAdjustmentWrap.PointListHighWrap[index].X / para.LastValue * para.Value;
                    Point point = new Point(xs, shortFragment.MaxAdjustmentWrap.PointListHighWrap[index].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);

                    xs = Rating * shortFragment.MaxAdjustmentWrap.PointListLowWrap[index].X / para.LastValue * para.Value;
                    point = new Point(xs, shortFragment.MaxAdjustmentWrap.PointListLowWrap[index].Y);
                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
                }

                shortFragment.LowVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                shortFragment.HighVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

                last = shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
                shortFragment.LowHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[last].Y;
                shortFragment.HighHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[last].Y;
                shortFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[last].X;
                shortFragment.Temporization = T2Value;
                last = longFragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1;
                // When the long band ends to the left of where the short band starts, the long
                // band is extended up to the short band's first current so the two bands join
                // without a gap. The new time comes from the last two long points, which needs at
                // least two points in the long list.
                if (longFragment.CurrentAdjustmentWrap.PointListHighWrap[last].X < shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X)
                {
                    Point pinf = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last - 1];
                    Point psup = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last];
                    double ys = GetY(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, pinf, psup);
                    longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, ys));
                    longFragment.HighHorizontalAsymptote = ys;
                    longFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                }
                // This reuses last from the high list, so it assumes both long lists hold the same
                // number of points after refinement. The low check runs apart from the high one,
                // and IMax follows only the high band.
                if (longFragment.CurrentAdjustmentWrap.PointListLowWrap[last].X < shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X)
                {
                    Point pinf = longFragment.CurrentAdjustmentWrap.PointListLowWrap[last - 1];
                    Point psup = longFragment.CurrentAdjustmentWrap.PointListLowWrap[last];
                    double ys = GetY(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, pinf, psup);
                    longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, ys));
                    longFragment.LowHorizontalAsymptote = ys;
                }

                // The short band never shows a time above the long band's end time: each short
                // time is capped at the matching long horizontal asymptote, found after any join
                // above. Example: a short point at 20 s against a long end of 8 s becomes 8 s.
                for (int index = 0; index < shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count; index++)
                {
                    if (shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y > longFragment.HighHorizontalAsymptote)
                    {
                        shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y = longFragment.HighHorizontalAsymptote;
                    }
                    if (shortFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y > longFragment.LowHorizontalAsymptote)
                    {
                        shortFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y = longFragment.LowHorizontalAsymptote;
                    }
                }

                shortFragment.WarnOnChanged = true;
                // Writing the threshold back onto itself after warnings are turned back on raises
                // a single change notice now that the band is complete.
                shortFragment.Threshold = shortFragment.Threshold;
            }

            longFragment.WarnOnChanged = true;
            // Same reassignment for the long band; it comes after the short band work so that the
            // notice goes out once both bands are joined and capped.
            longFragment.Threshold = longFragment.Threshold;
            // The setting lists are rebuilt only after both bands are done, since they read the
            // final thresholds.
            BuilCurveSettingsFromParameters();
        }

        /// <inheritdoc />
        protected override void BuilCurveSettingsFromParameters()
        {
            ThermalMagneticFragment thermalMagneticFragment = (ThermalMagneticFragment)TrippingCurve.LongFragment;
            IrAbsSimple(TrippingCurve, thermalMagneticFragment);
            // Passing null and -1 clears the list, since the time delays are not settings in this
            // style.
            TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);

            if (TrippingCurve.FragmentCollection.Count > 1)
            {
                ThermalMagneticFragment thermalMagneticFragmentShort = (ThermalMagneticFragment)TrippingCurve.ShortFragment;
                ImRelToRating(TrippingCurve, thermalMagneticFragmentShort, Rating);
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            }
            else
            {
                // Without a short fragment the short threshold list is cleared along with its
                // delay.
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            }
            // These protection styles have no instantaneous band, so its lists are always cleared.
            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }

    /// <summary>
    /// Implements the protection function logic associated to the IrRel_FixAbs protection function.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Dependency on namespace Events not revelant.")]
    public class IrRelFixAbsProtectionFunction : ThermalMagneticProtectionFunction
    {
        #region Construction

        /// <summary>
        /// Creates a specialized protection function based on the IrRel_FixAbs logic.
        /// </summary>
        public IrRelFixAbsProtectionFunction()
        {
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override double I1MinValue
        {
            get
            {
                Parameter parameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K];
                // The long setting range is K times the rating. Example: K from 0.4 to 1 with
                // Rating 100 gives 40 to 100.
                return Rating * parameter.FirstValue;
            }
        }

        /// <inheritdoc />
        public override double I1MaxValue
        {
            get
            {
                Parameter parameter = TrippingCurve.LongFragment.ParameterCollection[ParameterSymbol.K];
                return Rating * parameter.LastValue;
            }
        }

        /// <see cref="ProtectionFunction.I2Value" />
        public override double I2Value
        {
            get
            {
                if (TrippingCurve.FragmentCollection.Count > 1)
				{
                    // Without a short fragment there is no short threshold, so 0 is returned.
                    return ((ThermalMagneticFragment)TrippingCurve.ShortFragment).Threshold;
				}
                return 0;
            }
        }

        /// <inheritdoc />
        public override double I2MinValue
        {
            get
            {
                if (TrippingCurve.FragmentCollection.Count > 1)
                {
                    if (((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count > 0)
                    {
                        return ((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListLowWrap[0].X;
                    }
                    return 0;
                }
                return 0;
            }
        }

        /// <inheritdoc />
        public override double I2MaxValue
        {
            get
            {
                if (TrippingCurve.FragmentCollection.Count > 1)
                {
                    int ind = ((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap.Count;
                    if (ind > 0)
                    {
                        return ((ThermalMagneticFragment)TrippingCurve.ShortFragment).CurrentAdjustmentWrap.PointListHighWrap[ind - 1].X;
                    }
                    return 0;
                }
                return 0;
            }
        }

        #endregion


        /// <see cref="ProtectionFunction.Subscribe" />
        protected override void Subscribe(Parameter parameter)
        {
            parameter.Changed += UpdateIrRel_FixAbsProtectionFunctionAfterParameterChanging;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            UpdateIrRel_FixAbsProtectionFunctionAfterParameterChanging(null, null);
        }

        /// <summary>
        /// Load Ir threshold from K parameter for IrRelFixAbs protection function
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">e</param>
        private void UpdateIrRel_FixAbsProtectionFunctionAfterParameterChanging(object sender, ParameterEventArgs e)
        {
            ThermalMagneticFragment longFragment = (ThermalMagneticFragment)TrippingCurve.LongFragment;
            Parameter parameter = longFragment.ParameterCollection[ParameterSymbol.K];

            longFragment.WarnOnChanged = false;
            // In this style the long setting K is a multiple of the rating, and the band's X
            // values are multiples of the resulting threshold. Example: K 0.8 and Rating 100 give
            // a threshold of 80, and a stored X of 1.2 gives 96.
            longFragment.Threshold = parameter.Value * Rating;

            longFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
            longFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

            for (int index = 0; index < longFragment.MaxAdjustmentWrap.PointListHighWrap.Count; index++)
            {
                Point point = new Point(longFragment.Threshold * longFragment.MaxAdjustmentWrap.PointListHighWrap[index].X,
                                    longFragment.MaxAdjustmentWrap.PointListHighWrap[index].Y);
                longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);

                point = new Point(longFragment.Threshold * longFragment.MaxAdjustmentWrap.PointListLowWrap[index].X,
                                    longFragment.MaxAdjustmentWrap.PointListLowWrap[index].Y);
                longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
            }

            longFragment.RefineLowCurve();
            longFragment.RefineHighCurve();

            longFragment.LowVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
            longFragment.HighVerticalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

            int last = longFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
            longFragment.LowHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListLowWrap[last].Y;
            longFragment.HighHorizontalAsymptote = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last].Y;
            longFragment.IMax = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last].X;
            longFragment.Temporization = T1Value;

            if (TrippingCurve.FragmentCollection.Count > 1)
            {
                ThermalMagneticFragment shortFragment = (ThermalMagneticFragment)TrippingCurve.ShortFragment;
                // The short band is emptied and rebuilt on every change, so its threshold follows
                // the current settings. Its points are copied unscaled from the max band.
                shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                if (shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count == 0)
                {
                    shortFragment.WarnOnChanged = false;
                    // K below the rating is taken as a multiple of the long threshold; otherwise K
                    // is already an absolute current. Example: K 10 with a long threshold of 80
                    // gives 800, while K 1000 with Rating 100 stays 1000.
                    if (shortFragment.ParameterCollection[ParameterSymbol.K].Value < Rating)
                    {
                        shortFragment.Threshold = shortFragment.ParameterCollection[ParameterSymbol.K].Value * longFragment.Threshold;
                    }
                    else
                    {
                        shortFragment.Threshold = shortFragment.ParameterCollection[ParameterSymbol.K].Value;
                    }

                    shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Clear();
                    shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Clear();

                    for (int index = 0; index < shortFragment.MaxAdjustmentWrap.PointListHighWrap.Count; index++)
                    {
                        Point point = new Point(shortFragment.MaxAdjustmentWrap.PointListHighWrap[index].X,
                                            shortFragment.MaxAdjustmentWrap.PointListHighWrap[index].Y);
                        shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(point);

                        point = new Point(shortFragment.MaxAdjustmentWrap.PointListLowWrap[index].X,
                                            shortFragment.MaxAdjustmentWrap.PointListLowWrap[index].Y);
                        shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(point);
                    }

                    shortFragment.LowVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X;
                    shortFragment.HighVerticalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;

                    last = shortFragment.CurrentAdjustmentWrap.PointListLowWrap.Count - 1;
                    shortFragment.LowHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListLowWrap[last].Y;
                    shortFragment.HighHorizontalAsymptote = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[last].Y;
                    shortFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[last].X;
                    shortFragment.Temporization = T2Value;

                    // Warnings come back on without writing the threshold again, so building the
                    // short band alone raises no notice; the long threshold write at the end
                    // raises it.
                    shortFragment.WarnOnChanged = true;
                }
                // Join and cap run on every change, because the long band has been rebuilt from
                // scratch.
                last = longFragment.CurrentAdjustmentWrap.PointListHighWrap.Count - 1;
                if (longFragment.CurrentAdjustmentWrap.PointListHighWrap[last].X < shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X)
                {
                    Point pinf = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last - 1];
                    Point psup = longFragment.CurrentAdjustmentWrap.PointListHighWrap[last];
                    double ys = GetY(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, pinf, psup);
                    longFragment.CurrentAdjustmentWrap.PointListHighWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X, ys));
                    longFragment.HighHorizontalAsymptote = ys;
                    longFragment.IMax = shortFragment.CurrentAdjustmentWrap.PointListHighWrap[0].X;
                }
                if (longFragment.CurrentAdjustmentWrap.PointListLowWrap[last].X < shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X)
                {
                    Point pinf = longFragment.CurrentAdjustmentWrap.PointListLowWrap[last - 1];
                    Point psup = longFragment.CurrentAdjustmentWrap.PointListLowWrap[last];
                    double ys = GetY(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, pinf, psup);
                    longFragment.CurrentAdjustmentWrap.PointListLowWrap.Add(new Point(shortFragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, ys));
                    longFragment.LowHorizontalAsymptote = ys;
                }

                // The cap only lowers times, so it can be repeated safely on a short band that was
                // already capped.
                for (int index = 0; index < shortFragment.CurrentAdjustmentWrap.PointListHighWrap.Count; index++)
                {
                    if (shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y > longFragment.HighHorizontalAsymptote)
                    {
                        shortFragment.CurrentAdjustmentWrap.PointListHighWrap[index].Y = longFragment.HighHorizontalAsymptote;
                    }
                    if (shortFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y > longFragment.LowHorizontalAsymptote)
                    {
                        shortFragment.CurrentAdjustmentWrap.PointListLowWrap[index].Y = longFragment.LowHorizontalAsymptote;
                    }
                }
            }

            longFragment.WarnOnChanged = true;
            longFragment.Threshold = longFragment.Threshold;
            BuilCurveSettingsFromParameters();
        }

        /// <inheritdoc />
        protected override void BuilCurveSettingsFromParameters()
        {
            ThermalMagneticFragment thermalMagneticFragment = (ThermalMagneticFragment)TrippingCurve.LongFragment;
            IrRelToRating(TrippingCurve, thermalMagneticFragment, Rating);
            TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);

            if (TrippingCurve.FragmentCollection.Count > 1)
            {
                ThermalMagneticFragment thermalMagneticFragmentShort = (ThermalMagneticFragment)TrippingCurve.ShortFragment;

                // A discrete K gets a list of settings built with the same relative or absolute
                // rule as the threshold. Any other kind of parameter shows only the current
                // threshold as its single entry.
                DiscreteParameter parameterK = (thermalMagneticFragmentShort.ParameterCollection[ParameterSymbol.K] as DiscreteParameter);
                if (parameterK != null)
                {
                    if (parameterK.Value < Rating)
                    {
                        // The short setting list is scaled from the long threshold, matching the
                        // relative case used when the band was built.
                        ImRelToI1(TrippingCurve, thermalMagneticFragmentShort, thermalMagneticFragment.Threshold);
                    }
                    else
                    {
                        ImAbsSimple(TrippingCurve, thermalMagneticFragmentShort);
                    }
                }
                else
                {
                    if (TrippingCurve.ShortFragment != null)
                    {
                        SortedList<double, ParameterValueEntry> settingList = new SortedList<double, ParameterValueEntry>();
                        ParameterValueEntry entry = new ParameterValueEntry();
                        entry.AddShortParameter(ParameterSymbol.K, TrippingCurve.ShortFragment.Threshold);
                        // SortedList keys must be unique; this list holds a single entry, so that
                        // cannot clash.
                        settingList.Add(TrippingCurve.ShortFragment.Threshold, entry);
                        TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settingList, TrippingCurve.ShortFragment.Threshold);
                    }
                    else
                    {
                        TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
                    }
                }
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            }
            else
            {
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
                TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
            }
            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
            TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
        }
    }

}
