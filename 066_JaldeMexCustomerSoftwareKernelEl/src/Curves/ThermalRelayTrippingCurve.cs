namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties;
    #endregion
    /// <summary>
    /// The curve class combining a thermal relay curve with a protection tripping curve
    /// </summary>
    [Serializable]
    public class ThermalRelayTrippingCurve : ITrippingCurve
    {
        #region Fields

        /// <summary>
        /// Both inner curves are subscribed to in the constructor, so this curve regenerates
        /// whenever either of them changes.
        /// </summary>
        private ITrippingCurve thermalRelayCurve;
        private ITrippingCurve protectionTrippingCurve;

        /// <summary>
        /// Filled only by Generate. The lists are cleared and refilled in place, so a caller
        /// holding a reference sees the new points.
        /// </summary>
        private List<Point> lowPointCollection;
        private List<Point> highPointCollection;
        private ProtectionFunctionSetting protectionFunctionSetting;

        /// <summary>
        /// Re-entrancy guard for internalCurve_Changed. Generate regenerates the inner curves,
        /// which may raise Changed again.
        /// </summary>
        private bool onGenerating;

        #endregion

        #region construtors
        /// <summary>
        /// Both curves are required. The long fragment comes from the thermal relay; the short and
        /// instantaneous fragments come from the protection device.
        /// </summary>
        public ThermalRelayTrippingCurve(ITrippingCurve thermalRelayCurve, ITrippingCurve protectionTrippingCurve)
        {
            if ((thermalRelayCurve == null) || (protectionTrippingCurve == null))
            {
                throw new NotSupportedException("Curves must not be null");
            }

            this.thermalRelayCurve = thermalRelayCurve;
            this.protectionTrippingCurve = protectionTrippingCurve;

            // The combined setting is built once here from the two inner settings and is not
            // rebuilt on later changes.
            protectionFunctionSetting = new ProtectionFunctionSetting(thermalRelayCurve.ProtectionFunctionSetting, this.protectionTrippingCurve.ProtectionFunctionSetting);

            // These subscriptions keep this object reachable for as long as either inner curve is
            // alive.
            this.thermalRelayCurve.Changed += internalCurve_Changed;
            this.protectionTrippingCurve.Changed += internalCurve_Changed;

            this.lowPointCollection = new List<Point>();
            this.highPointCollection = new List<Point>();

            // The setter pushes true down to both inner curves.
            this.WarnOnChanged = true;
        }


        #endregion

        #region Event handling
        private void internalCurve_Changed(object sender, EventArgs e)
        {
            // Without this flag, a Changed raised by an inner curve during Generate would start a
            // nested Generate.
            if (!onGenerating)
            {
                onGenerating = true;
                this.Generate();
                onGenerating = false;
                // Subscribers are notified only after the flag is cleared, so a handler that
                // changes an inner curve triggers a fresh regeneration.
                this.OnChanged();
            }
        }


        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of settings which can be modified.
        /// </summary>
        public ParameterCollection ParameterCollection
        {
            get
            {
                ParameterCollection parameterCollection;
                parameterCollection = new ParameterCollection();
                // Thermal relay parameters come first, then protection parameters. Duplicates are
                // not filtered.
                foreach (Parameter parameter in thermalRelayCurve.ParameterCollection)
                {
                    parameterCollection.Add(parameter);
                }
                foreach (Parameter parameter in protectionTrippingCurve.ParameterCollection)
                {
                    parameterCollection.Add(parameter);
                }

                return parameterCollection;
            }
        }

        /// <summary>
        /// Gets the long fragment.
        /// </summary>
        /// <value>The long fragment.</value>
        public Fragment LongFragment
        {
            get { return thermalRelayCurve.LongFragment; }
        }

        /// <summary>
        /// Gets the short fragment.
        /// </summary>
        /// <value>The short fragment.</value>
        public Fragment ShortFragment
        {
            get { return protectionTrippingCurve.ShortFragment; }
        }

        /// <summary>
        /// Gets the instantenous fragment.
        /// </summary>
        /// <value>The instantenous fragment.</value>
        public Fragment InstantenousFragment
        {
            get { return protectionTrippingCurve.InstantenousFragment; }
        }

        /// <summary>
        /// Gets the fragment collection.
        /// </summary>
        /// <value>The fragment collection.</value>
        public FragmentCollection FragmentCollection
        {
            get
            {
                // The order long, short, instantaneous matters. GetLowTimeDelay and
                // GetHighTimeDelay walk this order and may stop early with a break.
                FragmentCollection fragmentCollection = new FragmentCollection();
                if (LongFragment != null)
                {
                    fragmentCollection.Add(LongFragment);
                }
                if (ShortFragment != null)
                {
                    fragmentCollection.Add(ShortFragment);
                }
                if (InstantenousFragment != null)
                {
                    fragmentCollection.Add(InstantenousFragment);
                }
                return fragmentCollection;
            }
        }

        /// <summary>
        /// To know computes the tripping delay tripping 
        /// </summary>
        /// <param name="x">x current communication.</param>
        /// <returns>Tripping time average </returns>
        public double GetTimeDelay(double x)
        {
            // This is the midpoint of the band. If either bound is infinite, so is the result,
            // e.g. (2 + inf) / 2 = inf.
            return (GetLowTimeDelay(x) + GetHighTimeDelay(x)) / 2.0;
        }

        /// <summary>
        /// Gets the low time delay.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns></returns>
        public double GetLowTimeDelay(double x)
        {
            // Stays infinite when no fragment applies, meaning no trip at this current.
            double tInstantenous = Double.PositiveInfinity;
            foreach (Fragment fragment in FragmentCollection)
            {
                if (!(fragment.IsInhibited))
                {
                    // Electronic fragments take the minimum over all fragments whose asymptote the
                    // current exceeds.
                    if (fragment is ElectronicFragment)
                    {
                        if (x > ((ElectronicFragment)fragment).LowVerticalAsymptote)
                        {
                            double t = ((ElectronicFragment)fragment).GetLowTimeDelay(x);
                            if (t < tInstantenous)
                            {
                                tInstantenous = t;
                            }
                        }
                    }
                    else if (fragment is ThermalMagneticFragment)
                    {
                        // For thermal-magnetic and Argos fragments, a current below the asymptote
                        // stops the scan. Later fragments are skipped and the value found so far
                        // is kept.
                        if (x < ((ThermalMagneticFragment)fragment).LowVerticalAsymptote)
                        {
                            break;
                        }

                        // This overwrites rather than takes a minimum, so a later applicable
                        // fragment replaces an earlier result.
                        tInstantenous = ((ThermalMagneticFragment)fragment).GetLowTimeDelay(x);
                        // The time is floored at the fragment's horizontal asymptote.
                        if (tInstantenous < ((ThermalMagneticFragment)fragment).LowHorizontalAsymptote)
                        {
                            tInstantenous = ((ThermalMagneticFragment)fragment).LowHorizontalAsymptote;
                        }

                    }
                    else if (fragment is ArgosFragment)
                    {
                        if (x < ((ArgosFragment)fragment).LowVerticalAsymptote)
                        {
                            break;
                        }

                        tInstantenous = ((ArgosFragment)fragment).GetLowTimeDelay(x);

                    }
                    else
                    {
                        // Only non-inhibited fragments of another type reach this branch;
                        // inhibited ones are skipped silently.
                        throw new NotImplementedException("Not an ElectronicFragment or ThermalMagneticFragment or ArgosFragment");
                    }
                }
            }
            return tInstantenous;

        }

        /// <summary>
        /// Gets the high time delay.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns></returns>
        public double GetHighTimeDelay(double x)
        {
            double tInstantenous = Double.PositiveInfinity;
            foreach (Fragment fragment in FragmentCollection)
            {
                if (!(fragment.IsInhibited))
                {
                    if (fragment is ElectronicFragment)
                    {
                        if (!((ElectronicFragment)fragment).IsInhibited && x > ((ElectronicFragment)fragment).HighVerticalAsymptote)
                        {
                            double t = ((ElectronicFragment)fragment).GetHighTimeDelay(x);
                            if (t < tInstantenous)
                            {
                                tInstantenous = t;
                            }
                        }
                    }
                    else if (fragment is ThermalMagneticFragment)
                    {
                        // Same early stop as the low bound, but using the high asymptote.
                        if (x < ((ThermalMagneticFragment)fragment).HighVerticalAsymptote)
                        {
                            break;
                        }
                        tInstantenous = ((ThermalMagneticFragment)fragment).GetHighTimeDelay(x);
                        if (tInstantenous < ((ThermalMagneticFragment)fragment).HighHorizontalAsymptote)
                        {
                            tInstantenous = ((ThermalMagneticFragment)fragment).HighHorizontalAsymptote;
                        }

                    }
                    else if (fragment is ArgosFragment)
                    {
                        if (x < ((ArgosFragment)fragment).HighVerticalAsymptote)
                        {
                            break;
                        }

                        tInstantenous = ((ArgosFragment)fragment).GetHighTimeDelay(x);

                    }
                    else
                    {
                        throw new NotImplementedException("Not an ElectronicFragment or ThermalMagneticFragment or ArgosFragment");
                    }
                }
            }
            return tInstantenous;
        }

       


        /// <param name="locking">If set to <c>true</c> [locking]. if setted to true, It's all submitted parameters 
        /// second(next) minority parameters which are ajusted after operation Corrected (AfterChange) of these minority parameters
        /// </param>
        public void UpdateFragmentParameters(bool locking)
        {
            thermalRelayCurve.UpdateFragmentParameters(locking);
            protectionTrippingCurve.UpdateFragmentParameters(locking);
        }

        public void ResetParameters()
        {
            thermalRelayCurve.ResetParameters();
            protectionTrippingCurve.ResetParameters();
        }
        /// <summary>
        /// Return highest maximum value of Ircc limits in the 1 sec. axis for all fagments.
        /// </summary>
        /// <returns>Return highest maximum value of Ircc limits in the 1 sec. axis for all fagments</returns>
        public double MaximumIcc1s()
        {
            // The larger of the two inner curves' values is taken.
            return Math.Max(this.thermalRelayCurve.MaximumIcc1s(), this.protectionTrippingCurve.MaximumIcc1s());
        }

        /// <summary>
        /// Return highest maximum value of Ircc limits at the breaking time for all fagments.
        /// </summary>
        /// <returns>Return highest maximum value of Ircc limits at the breaking time for all fagments</returns>
        public double MaximumIccAtBreakingTime(double BreakingTime)
        {
            return Math.Max(this.thermalRelayCurve.MaximumIccAtBreakingTime(BreakingTime), this.protectionTrippingCurve.MaximumIccAtBreakingTime(BreakingTime));
        }

        /// <summary>
        /// True when no point of the downstream high band, within the shared current range, lies
        /// above this curve's low band (as for a single tripping curve).
        /// </summary>
        public bool IsAlwaysAbove(Curve downstreamCurve)
        {
            if (this.LowPointCollection.Count == 0 || downstreamCurve.LowPointCollection.Count == 0)
            {
                throw new InvalidOperationException("Curve has no point");
            }

            double xMin = Math.Max(this.LowPointCollection[0].X, downstreamCurve.LowPointCollection[0].X);
            double xMax = Math.Min(this.LowPointCollection[this.LowPointCollection.Count - 1].X, downstreamCurve.LowPointCollection[downstreamCurve.LowPointCollection.Count - 1].X);
            return xMin >= xMax || !downstreamCurve.HighPointCollection.Any(p => p.X >= xMin && p.X <= xMax && p.Y > this.GetLowTimeDelay(p.X));
        }

        /// <summary>
        /// Gets the theoretical breaking time (s) of this curve at the given short-circuit current;
        /// 0.1 s when the vertical line misses the curve.
        /// </summary>
        public double FuseTimeForShortCircuit(double shortCircuit)
        {
            double theoBreakingTime = CurveTools.GetMaxLineIntersectionWithCurve(this, shortCircuit, true, false);
            return double.IsNaN(theoBreakingTime) ? 0.1 : theoBreakingTime;
        }

        #endregion

        #region ICurve Members


        /// <summary>
        /// <para>Occurs when trip curve changes.</para>
        /// <para>Warning : if the event has target method in not serialized assembly,
        /// add <see cref="NotSerializedHandlerAttribute"/> to the target method.
        /// This will avoid serialization exception.</para>
        /// </summary>
        public event EventHandler<EventArgs> Changed
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // A handler goes to the serialized list only when its declaring type is
                // serializable or it is static, and it lacks NotSerializedHandlerAttribute. Every
                // other handler goes to the non-serialized list.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableChangedHandler += value;
                        return;
                    }
                }
                _nonSerializableChangedHandler += value;
            }
            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                    && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
                {
                    _serializableChangedHandler -= value;
                }
                else
                {
                    _nonSerializableChangedHandler -= value;
                }
            }
        }

        /// <summary>
        /// Excluded from serialization so that non-serializable subscribers do not break
        /// serializing the curve.
        /// </summary>
        [NonSerialized]
        private EventHandler<EventArgs> _nonSerializableChangedHandler;
        private EventHandler<EventArgs> _serializableChangedHandler;

        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void ChangedOccured(EventArgs eventArgs)
        {
            // Serializable handlers are invoked before non-serializable ones.
            EventHandler<EventArgs> changedHandler = _serializableChangedHandler;
            if (changedHandler != null)
            {
                changedHandler(this, eventArgs);
            }
            changedHandler = _nonSerializableChangedHandler;
            if (changedHandler != null)
            {
                changedHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Occurs when trip curve is generated. (a delegate is used to run this event)
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Generated;

        /// <summary>
        /// Warn On change property
        /// </summary>
        public bool WarnOnChanged
        {
            get
            {
                // True when either inner curve warns.
                return thermalRelayCurve.WarnOnChanged || protectionTrippingCurve.WarnOnChanged;
            }
            set
            {
                thermalRelayCurve.WarnOnChanged = value;
                protectionTrippingCurve.WarnOnChanged = value;
            }
        }
        /// <summary>
        /// Gets the low point collection.
        /// </summary>
        /// <value>The low point collection.</value>
        public List<Point> LowPointCollection
        {
            get
            {
                return this.lowPointCollection;
            }
        }

        /// <summary>
        /// Gets the high point collection.
        /// </summary>
        /// <value>The high point collection.</value>
        public List<Point> HighPointCollection
        {
            get
            {
                return this.highPointCollection;
            }
        }

        /// <summary>
        /// Gets the protection function setting.
        /// </summary>
        /// <value>The protection function setting.</value>
        public ProtectionFunctionSetting ProtectionFunctionSetting
        {
            get
            {
                return protectionFunctionSetting;
            }
        }

        /// <summary>
        /// Calculates the upper isd.
        /// </summary>
        /// <returns></returns>
        public double CalculateUpperIsd()
        {
            return Math.Max(this.protectionTrippingCurve.CalculateUpperIsd(), this.thermalRelayCurve.CalculateUpperIsd());
        }

        /// <summary>
        /// These caches are not serialized. After deserialization the cached scales read 0, so the
        /// first call with a non-zero scale rebuilds the list.
        /// </summary>
        [NonSerialized]
        private List<Point> lowPointCollectionScaled;
        [NonSerialized]
        private double lowXScale;
        [NonSerialized]
        private double lowYScale;

        [NonSerialized]
        private List<Point> highPointCollectionScaled;
        [NonSerialized]
        private double highXScale;
        [NonSerialized]
        private double highYScale;

        /// <summary>
        /// Generates this instance.
        /// </summary>
        public void Generate()
        {
            // The inner curves are regenerated first, so the fragment asymptotes read below are
            // current.
            this.protectionTrippingCurve.Generate();
            this.thermalRelayCurve.Generate();

            double minX = Double.MaxValue;
            double maxX = 0.0;

            if (this.LongFragment != null)
            {
                if (this.LongFragment.LowVerticalAsymptote > 0)
                {
                    minX = Math.Min(this.LongFragment.LowVerticalAsymptote, minX);
                }
                maxX = Math.Max(this.LongFragment.HighVerticalAsymptote, maxX);
            }
            if (this.ShortFragment != null)
            {
                if (this.ShortFragment is ArgosFragment)
                {
                    ArgosFragment argosFragment = this.ShortFragment as ArgosFragment;
                    if (argosFragment.MinimumPointList.Count > 0 && argosFragment.MaximumPointList.Count > 0)
                    {
                        // A zero X is skipped because sampling cannot start at 0: Log10(0) is
                        // -infinity, the step becomes 0, and x would never advance.
                        if (argosFragment.MinimumPointList[0].X != 0)
                        {
                            minX = Math.Min(argosFragment.MinimumPointList[0].X, minX);
                        }
                        maxX = Math.Max(argosFragment.MaximumPointList[argosFragment.MaximumPointList.Count - 1].X, maxX);
                    }
                }
                else
                {
                    // Same reason as above: only a positive asymptote may lower the sampling
                    // start.
                    if (this.ShortFragment.LowVerticalAsymptote > 0)
                    {
                        minX = Math.Min(this.ShortFragment.LowVerticalAsymptote, minX);
                    }
                    maxX = Math.Max(this.ShortFragment.HighVerticalAsymptote, maxX);
                }
            }

            if (this.InstantenousFragment != null)
            {
                if (this.InstantenousFragment is ArgosFragment)
                {
                    ArgosFragment argosFragment = this.InstantenousFragment as ArgosFragment;
                    if (argosFragment.MinimumPointList.Count > 0 && argosFragment.MaximumPointList.Count > 0)
                    {
                        if (argosFragment.MinimumPointList[0].X != 0)
                        {
                            minX = Math.Min(argosFragment.MinimumPointList[0].X, minX);
                        }
                        maxX = Math.Max(argosFragment.MaximumPointList[argosFragment.MaximumPointList.Count - 1].X, maxX);
                    }
                }
                else
                {
                    if (this.InstantenousFragment.LowVerticalAsymptote > 0)
                    {
                        minX = Math.Min(this.InstantenousFragment.LowVerticalAsymptote, minX);
                    }
                    maxX = Math.Max(this.InstantenousFragment.HighVerticalAsymptote, maxX);
                }
            }

            //To generate the low point a collection
            this.LowPointCollection.Clear();
            this.lowPointCollectionScaled = null;
            Logger.Indent();

            double x = minX;

            // A do-while always emits at least one point, even when minX >= maxX.
            do
            {
                double y = this.GetLowTimeDelay(x);
                Point p = new Point(x, y);

                this.LowPointCollection.Add(p);

                // The step is one tenth of the current decade times 10 / CurvePointsPerDecade.
                // Example with a setting of 10: at x = 3 the step is 1 / 10 * 10 = 1, giving 1, 2,
                // ..., 9, then steps of 10 from 10.
                x += Math.Pow(10, Math.Floor(Math.Log10(x))) / Convert.ToInt32(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties.Settings.Default.CurvePointsPerDecade, System.Globalization.CultureInfo.CurrentCulture) * 10.0;
            } while (x < maxX);
            Logger.Unindent();
            //To generate the low hight collection 
            this.HighPointCollection.Clear();
            this.highPointCollectionScaled = null;
            // The high bound is sampled on exactly the same x grid as the low bound, so the two
            // lists pair point by point.
            x = minX;
            do
            {
                double y = this.GetHighTimeDelay(x);
                Point p = new Point(x, y);

                this.HighPointCollection.Add(p);

                x += Math.Pow(10, Math.Floor(Math.Log10(x))) / Convert.ToInt32(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties.Settings.Default.CurvePointsPerDecade, System.Globalization.CultureInfo.CurrentCulture) * 10.0;
            } while (x < maxX);

            // Raised only after both lists are filled.
            this.OnGenerated();
        }

        /// <summary>
        /// Called when Changed occured.
        /// </summary>
        protected void OnChanged()
        {
            this.ChangedOccured(EventArgs.Empty);
        }

        /// <summary>
        /// Called when generated.
        /// </summary>
        protected void OnGenerated()
        {
            if (Generated != null)
            {
                Generated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Get a copy of LowPointCollection with each point X and Y scaled by the arguments and no log scale
        /// </summary>
        /// <param name="xScale">Real X = point.X*xScale </param>
        /// <param name="yScale">Real Y = point.Y*yScale </param>
        /// <returns>
        /// The list of points
        /// </returns>
        /// <remarks>Use a cache</remarks>
        public List<Point> LowPointCollectionScaled(double xScale, double yScale)
        {
            // The cache is keyed on the scale factors alone.
            if ((xScale != this.lowXScale) || (yScale != this.lowYScale))
            {
                this.lowPointCollectionScaled = null;
                this.lowXScale = xScale;
                this.lowYScale = yScale;
            }
            else if (this.lowPointCollectionScaled != null)
            {
                return this.lowPointCollectionScaled;
            }

            // At unit scale the live LowPointCollection itself is returned rather than a copy, so
            // callers must not modify it.
            if ((lowXScale == 1) && (lowYScale == 1))
            {
                this.lowPointCollectionScaled = this.LowPointCollection;
            }
            else
            {
                this.lowPointCollectionScaled = new List<Point>(this.LowPointCollection.Count);
                for (int i = 0; i < this.LowPointCollection.Count; i++)
                {
                    this.lowPointCollectionScaled.Add(new Point(this.LowPointCollection[i].X * lowXScale, this.LowPointCollection[i].Y * lowYScale));
                }
            }
            return this.lowPointCollectionScaled;
        }


        /// <summary>
        /// Get a copy of HighPointCollection with each point X and Y scaled by the arguments and no log scale
        /// </summary>
        /// <param name="xScale">Real X = point.X*xScale </param>
        /// <param name="yScale">Real Y = point.Y*yScale </param>
        /// <returns>
        /// The list of points
        /// </returns>
        /// <remarks>Use a cache</remarks>
        public List<Point> HighPointCollectionScaled(double xScale, double yScale)
        {
            if ((xScale != this.highXScale) || (yScale != this.highYScale))
            {
                this.highPointCollectionScaled = null;
                this.highXScale = xScale;
                this.highYScale = yScale;
            }
            else if (this.highPointCollectionScaled != null)
            {
                return this.highPointCollectionScaled;
            }

            if ((highXScale == 1) && (highYScale == 1))
            {
                // At unit scale the live HighPointCollection itself is returned rather than a
                // copy, so callers must not modify it.
                this.highPointCollectionScaled = this.HighPointCollection;
            }
            else
            {
                this.highPointCollectionScaled = new List<Point>(this.HighPointCollection.Count);
                for (int i = 0; i < this.HighPointCollection.Count; i++)
                {
                    this.highPointCollectionScaled.Add(new Point(this.HighPointCollection[i].X * highXScale, this.HighPointCollection[i].Y * highYScale));
                }
            }
            return this.highPointCollectionScaled;
        }
        #endregion



        #region ICurve Members


        /// <summary>
        /// Gets the m v tripping setting.
        /// </summary>
        /// <value>The m v tripping setting.</value>
        public MVRelayProtectionFunctionSetting MVRelayProtectionFunctionSetting
        {
            // Always null for this combined curve.
            get { return null; }
        }
        #endregion
    }
}
