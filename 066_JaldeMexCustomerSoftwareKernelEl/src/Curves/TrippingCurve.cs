namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Linq;
    using System.Collections.Specialized;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Base for tripping curves split into long, short and instantaneous fragments. Any change to a
    /// fragment, or to the curve itself, makes the curve regenerate.
    /// </summary>
    [Serializable]
    public abstract class TrippingCurve<TFragment> : Curve, ITrippingCurve where TFragment : Fragment
    {
        #region Members

        /// <summary>
        /// contains all Fragment.
        /// </summary>
        private FragmentCollection fragmentCollectionItem;

        /// <summary>
        /// Fragments whose Changed event is currently wired to this curve. Not saved, so a
        /// project file keeps its layout; it is rebuilt from the fragments after loading.
        /// </summary>
        [NonSerialized]
        private List<Fragment> subscribedFragments = new List<Fragment>();

        /// <summary>
        /// def parameters collection of the curve
        /// </summary>
        private ParameterCollection parameterCollectionItem;
        #endregion
        #region Constructors

        /// <summary>
        /// Changed is subscribed last, after both collections exist, so a regeneration it triggers
        /// never sees a null collection.
        /// </summary>
        protected TrippingCurve(IHasCurves owner)
            : base(owner)
        {
            this.parameterCollectionItem = new ParameterCollection();

            this.fragmentCollectionItem = new FragmentCollection();
            // Fragments added later get their Changed event wired through this handler. Fragments
            // must therefore go into the collection, not be set another way, or their edits will
            // not refresh the curve.
            this.fragmentCollectionItem.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.FragmentCollection_Changed);

            this.Changed += new EventHandler<EventArgs>(this.TrippingCurve_Changed);
        }
        #endregion
        #region Accessors

        /// <summary>
        /// Gets the ParameterCollection collection
        /// </summary>
        public ParameterCollection ParameterCollection
        {
            get { return this.parameterCollectionItem; }
        }

        #endregion

        #region Fragments accessors

        /// <summary>
        /// Gets LongFragment Member
        /// </summary>
		public Fragment LongFragment
        {
            // The indexer is keyed by fragment type. Callers below treat a null result as "this
            // curve has no long fragment".
            get { return (Fragment)this.FragmentCollection[FragmentTypeEnum.Long]; }
        }

        /// <summary>
        /// Gets ShortFragment Member
        /// </summary>
		public Fragment ShortFragment
        {
            get { return (Fragment)this.FragmentCollection[FragmentTypeEnum.Short]; }
        }

        /// <summary>
        /// Gets InstantenousFragment Member
        /// </summary>
		public Fragment InstantenousFragment
        {
            get { return (Fragment)this.FragmentCollection[FragmentTypeEnum.Instantaneous]; }
        }

        /// <summary>
        /// Gets FragmentCollection Member
        /// </summary>
        public FragmentCollection FragmentCollection
        {
            get { return this.fragmentCollectionItem; }
        }

        #endregion

        #region Abstract Method(s)

        #region Graph

        /// <summary>
        /// Returns the trip time (Y) for a current x on the plotted curve.
        /// </summary>
        public abstract double GetTimeDelay(double x);
        #endregion

        #region Bound (for selectivity graph)

        /// <summary>
        /// The low and high bounds form the tolerance band used for selectivity. The upstream low
        /// bound is checked against the downstream high bound.
        /// </summary>
        public abstract double GetLowTimeDelay(double x);

        public abstract double GetHighTimeDelay(double x);

        #endregion

        #endregion

        #region Methods
        #region Public
        #region Graph

        /// <summary>
        /// True when no point of the downstream high band, within the shared current range, lies
        /// above this curve's low band. Both low point lists must be sorted by X, because the first
        /// and last entries are taken as the range ends.
        /// </summary>
        public bool IsAlwaysAbove(Curve downstreamCurve)
        {
            // An empty curve has no range to compare, so it throws rather than answering true.
            if (this.LowPointCollection.Count == 0 || downstreamCurve.LowPointCollection.Count == 0)
            {
                throw new InvalidOperationException("Curve has no point");
            }

            // Overlap range example: this curve spans 10 to 1000 and the downstream curve spans 5
            // to 400, giving xMin 10 and xMax 400.
            double xMin = Math.Max(this.LowPointCollection[0].X, downstreamCurve.LowPointCollection[0].X);
            double xMax = Math.Min(this.LowPointCollection[this.LowPointCollection.Count - 1].X, downstreamCurve.LowPointCollection[downstreamCurve.LowPointCollection.Count - 1].X);

            // Curves whose current ranges do not overlap can never cross, so they count as
            // selective.
            if (xMin >= xMax)
            {
                return true;
            }

            // This breaks early on the first X past xMax, which relies on HighPointCollection
            // being sorted by X.
            foreach (Point p in downstreamCurve.HighPointCollection)
            {
                if (p.X < xMin)
                {
                    continue;
                }

                if (p.X > xMax)
                {
                    break;
                }

                // A strictly greater time means the downstream device could still be tripping
                // after the upstream one has already tripped. Equal times pass.
                if (p.Y > this.GetLowTimeDelay(p.X))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        #endregion

        #region Protected
        #region Event Handler

        /// <summary>
        /// Subscribes to added fragments and unsubscribes from removed ones, so a removed fragment
        /// no longer triggers regeneration. On Reset, every tracked fragment is unsubscribed and the
        /// items still present are subscribed again. Move is ignored.
        /// </summary>
        private void FragmentCollection_Changed(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Fragment fragment in e.NewItems)
                    {
                        fragment.Changed += new EventHandler<EventArgs>(this.Fragment_Changed);
                        this.subscribedFragments.Add(fragment);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (Fragment fragment in e.OldItems)
                    {
                        fragment.Changed -= new EventHandler<EventArgs>(this.Fragment_Changed);
                        this.subscribedFragments.Remove(fragment);
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // In a Replace, old and new items are handled separately. If the same instance
                    // appears in both, it ends up unsubscribed, because the removal runs last.
                    foreach (Fragment fragment in e.NewItems)
                    {
                        fragment.Changed += new EventHandler<EventArgs>(this.Fragment_Changed);
                        this.subscribedFragments.Add(fragment);
                    }

                    foreach (Fragment fragment in e.OldItems)
                    {
                        fragment.Changed -= new EventHandler<EventArgs>(this.Fragment_Changed);
                        this.subscribedFragments.Remove(fragment);
                    }

                    break;

                case NotifyCollectionChangedAction.Reset:
                    foreach (Fragment fragment in this.subscribedFragments)
                    {
                        fragment.Changed -= new EventHandler<EventArgs>(this.Fragment_Changed);
                    }

                    this.subscribedFragments.Clear();

                    foreach (Fragment fragment in this.fragmentCollectionItem)
                    {
                        fragment.Changed += new EventHandler<EventArgs>(this.Fragment_Changed);
                        this.subscribedFragments.Add(fragment);
                    }

                    break;

                default:
                    break;
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.subscribedFragments = new List<Fragment>(this.fragmentCollectionItem.OfType<Fragment>());
        }

        private void Fragment_Changed(object sender, EventArgs e)
        {
            // A fragment edit is raised as a curve change, which in turn calls Generate.
            this.OnChanged();
        }

        private void TrippingCurve_Changed(object sender, EventArgs e)
        {
            this.Generate();
        }

        #endregion
        #endregion
        #region Parameters

        /// <summary>
        /// Copies the current protection settings into the fragment parameters. Warnings are
        /// suppressed while the many parameter writes run, then a single Warn is issued. The locked
        /// flag is written last.
        /// </summary>
        public virtual void UpdateFragmentParameters(bool locking)
        {
            this.WarnOnChanged = false;

            ParameterValueEntry pveILongThreshold = this.ProtectionFunctionSetting.ThermalSettings.GetILongThresholdParameterValueEntryFromValue();
            ParameterValueEntry pveTLongDelay = this.ProtectionFunctionSetting.ThermalSettings.GetTLongDelayParameterValueEntryFromValue();
            ParameterValueEntry pveIShortThreshold = this.ProtectionFunctionSetting.MagneticSettings.GetIShortThresholdParameterValueEntryFromValue();
            ParameterValueEntry pveTShortDelay = this.ProtectionFunctionSetting.MagneticSettings.GetTShortDelayParameterValueEntryFromValue();
            ParameterValueEntry pveInstantenousThreshold = this.ProtectionFunctionSetting.InstantaneousSettings.GetIInstaneousThresholdParameterValueEntryFromValue();
            ParameterValueEntry pveTInstantenousThreshold = this.ProtectionFunctionSetting.InstantaneousSettings.GetTInstaneousDelayParameterValueEntryFromValue();

            // Each entry may be null. The update methods below skip a null entry and leave those
            // parameters unchanged.
            this.UpdateCurveMainParameters(pveILongThreshold, pveTLongDelay, pveIShortThreshold, pveTShortDelay, pveInstantenousThreshold, pveTInstantenousThreshold);

            this.UpdateFragmentActivablilityParameters();

            this.WarnOnChanged = true;
            this.Warn();

            this.ProtectionFunctionSetting.IsLocked.Value = locking;
        }

        public void UpdateCurveMainParameters(
            ParameterValueEntry pveILongDelay,
            ParameterValueEntry pveTLongDelay,
            ParameterValueEntry pveIShortThreshold,
            ParameterValueEntry pveTShortDelay,
            ParameterValueEntry pveIInstantaneousDelay,
            ParameterValueEntry pveTInstantaneousDelay)
        {
            this.UpdateILongParameter(pveILongDelay);
            this.UpdateTLongParameter(pveTLongDelay);
            this.UpdateIShortParameter(pveIShortThreshold);
            this.UpdateTShortParameter(pveTShortDelay);
            this.UpdateIInstParameter(pveIInstantaneousDelay);
            this.UpdateTInstParameter(pveTInstantaneousDelay);
        }

        public void UpdateTInstParameter(ParameterValueEntry pveTInstantaneousDelay)
        {
            if (pveTInstantaneousDelay != null && this.InstantenousFragment != null)
            {
                foreach (Parameter param in this.InstantenousFragment.ParameterCollection)
                {
                    // NaN means the entry has no value for this symbol. That parameter keeps its
                    // current value.
                    double newValue = pveTInstantaneousDelay.GetInstantaneousParameter(param.Symbol);
                    if (!double.IsNaN(newValue))
                    {
                        param.Value = newValue;
                    }
                }
            }
        }

        public void UpdateIInstParameter(ParameterValueEntry pveIInstantaneousDelay)
        {
            if (pveIInstantaneousDelay != null && this.InstantenousFragment != null)
            {
                foreach (Parameter param in this.InstantenousFragment.ParameterCollection)
                {
                    double newValue = pveIInstantaneousDelay.GetInstantaneousParameter(param.Symbol);
                    if (!double.IsNaN(newValue))
                    {
                        param.Value = newValue;
                    }
                }
            }
        }

        public void UpdateTShortParameter(ParameterValueEntry pveTShortDelay)
        {
            if (pveTShortDelay != null && this.ShortFragment != null)
            {
                foreach (Parameter param in this.ShortFragment.ParameterCollection)
                {
                    double newValue = pveTShortDelay.GetShortParameter(param.Symbol);
                    // Unlike the other updates, the short delay is only applied when it is one of
                    // the parameter's allowed discrete values. Any other value is silently
                    // ignored.
                    if (!double.IsNaN(newValue) && param.DiscreteValueCollection.Contains(newValue))
                    {
                        param.Value = newValue;
                    }
                }
            }
        }

        /// <summary>
        /// Get current short fragment parameter
        /// </summary>
        /// <param name="parameterSymbol">parameter symb</param>
        /// <returns>the parameter current value</returns>
        public double GetCurrentTShortParameter(ParameterSymbol parameterSymbol)
        {
            if (this.ShortFragment != null && this.ShortFragment.ParameterCollection != null)
            {
                foreach (Parameter param in this.ShortFragment.ParameterCollection)
                {
                    if (parameterSymbol == param.Symbol)
                    {
                        return param.Value;
                    }
                }
            }

            // double.MinValue is the sentinel for "no short fragment or no such symbol". Callers
            // must test for it, not for NaN or 0.
            return double.MinValue;
        }

        public void UpdateIShortParameter(ParameterValueEntry pveIShortThreshold)
        {
            if (pveIShortThreshold != null && this.ShortFragment != null)
            {
                foreach (Parameter param in this.ShortFragment.ParameterCollection)
                {
                    double newValue = pveIShortThreshold.GetShortParameter(param.Symbol);
                    if (!double.IsNaN(newValue))
                    {
                        param.Value = newValue;
                    }
                }
            }
        }

        public void UpdateTLongParameter(ParameterValueEntry pveTLongDelay)
        {
            if (pveTLongDelay != null && this.LongFragment != null)
            {
                foreach (Parameter param in this.LongFragment.ParameterCollection)
                {
                    double newValue = pveTLongDelay.GetLongParameter(param.Symbol);
                    if (!double.IsNaN(newValue))
                    {
                        param.Value = newValue;
                    }
                }
            }
        }

        public void UpdateILongParameter(ParameterValueEntry pveILongDelay)
        {
            if (pveILongDelay != null && this.LongFragment != null)
            {
                foreach (Parameter param in this.LongFragment.ParameterCollection)
                {
                    double newValue = pveILongDelay.GetLongParameter(param.Symbol);
                    if (!double.IsNaN(newValue))
                    {
                        param.Value = newValue;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the settings, then re-applies the fragment parameters unlocked. After that, each
        /// initial value is pushed explicitly, overriding what UpdateFragmentParameters derived
        /// from the reset values.
        /// </summary>
        public virtual void ResetParameters()
        {
            this.ProtectionFunctionSetting.ResetValues();
            this.UpdateFragmentParameters(false);
            this.UpdateILongParameter(this.ProtectionFunctionSetting.ThermalSettings.ILongThresholdInitialValue);
            this.UpdateTLongParameter(this.ProtectionFunctionSetting.ThermalSettings.TLongDelayInitialValue);
            this.UpdateIShortParameter(this.ProtectionFunctionSetting.MagneticSettings.IShortThresholdInitialValue);
            this.UpdateTShortParameter(this.ProtectionFunctionSetting.MagneticSettings.TShortDelayInitialValue);
            this.UpdateIInstParameter(this.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdInitialValue);
            this.UpdateTInstParameter(this.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayInitialValue);
        }

        #endregion

        #region Fragments

        /// <summary>
        /// Only fragments that allow inhibition take the flag from settings. The short fragment is
        /// never touched here.
        /// </summary>
        public virtual void UpdateFragmentActivablilityParameters()
        {
            if (this.LongFragment != null && this.LongFragment.CanBeInhibited)
            {
                this.LongFragment.IsInhibited = this.ProtectionFunctionSetting.ThermalSettings.IsInhibited.Value;
            }

            if (this.InstantenousFragment != null && this.InstantenousFragment.CanBeInhibited)
            {
                this.InstantenousFragment.IsInhibited = this.ProtectionFunctionSetting.InstantaneousSettings.IsInhibited.Value;
            }
        }

        #endregion

        #region Result Maximum

        /// <summary>
        /// Gets maximum theorical current(A) on Curve (in 1 sec)
        /// </summary>
        /// <returns>the maximum current</returns>
        public double MaximumIcc1s()
        {
            // Current at which a horizontal line at 1 s meets the curve, at its maximum.
            return CurveTools.GetMaxLineIntersectionWithCurve(this, 1, false, true);
        }

        /// <summary>
        /// Gets maximum theorical current(A) on Curve (at breaking time)
        /// </summary>
        /// <param name="BreakingTime">the given breakingTime</param>
        /// <returns>the maximum current</returns>
        public double MaximumIccAtBreakingTime(double BreakingTime)
        {
            return CurveTools.GetMaxLineIntersectionWithCurve(this, BreakingTime, false, true);
        }

        /// <summary>
        /// Gets Maximum time theorical on Curve (A)
        /// </summary>
        /// <param name="shortCircuit">short circuit value</param>
        /// <returns>theorical breaking time</returns>
        public double FuseTimeForShortCircuit(double shortCircuit)
        {
            double theoBreakingTime;

            // This intersects a vertical line at the given current to read a breaking time.
            theoBreakingTime = CurveTools.GetMaxLineIntersectionWithCurve(this, shortCircuit, true, false);

            if (double.IsNaN(theoBreakingTime))
            {
                // When the line misses the curve, 0.1 s is used as the breaking time instead of
                // NaN.
                theoBreakingTime = 0.1;
            }

            return theoBreakingTime;
        }

        #endregion

        #endregion
    }
}
