using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public abstract class MVRelayCurve : ICurve
    {
        private MVRelayProtectionFunctionSetting mvRelayProtectionFunctionSetting;

        private List<MVRelayCurveFragment> mvRelayCurveFragment;

        private List<Point> lowPointCollection;

        private List<Point> highPointCollection;

        /// <summary>
        /// An MV relay curve has no short-time fragment, so it sets no upper Isd limit
        /// (double.MinValue, as a tripping curve without short fragment).
        /// </summary>
        public virtual double CalculateUpperIsd()
        {
            return double.MinValue;
        }

        #region NonSerialized objects

        /// <summary>
        /// Low PointCollection scaled according to the x and y scales.
        /// </summary>
        [NonSerialized]
        private List<Point> lowPointCollectionScaled;

        /// <summary>
        /// Low curve X axis scale value.
        /// Only scaled points are up to date (not the whole fragment).
        /// </summary>
        [NonSerialized]
        private double lowXScale;

        /// <summary>
        /// Low curve Y axis scale value.
        /// Only scaled points are up to date (not the whole fragment).
        /// </summary>
        [NonSerialized]
        private double lowYScale;

        /// <summary>
        /// High PointCollection scaled according to the x and y scales.
        /// </summary>
        [NonSerialized]
        private List<Point> highPointCollectionScaled;

        /// <summary>
        /// High curve X axis scale value.
        /// Only scaled points are up to date (not the whole fragment).
        /// </summary>
        [NonSerialized]
        private double highXScale;

        /// <summary>
        /// High curve Y axis scale value.
        /// Only scaled points are up to date (not the whole fragment).
        /// </summary>
        [NonSerialized]
        private double highYScale;

        #endregion

        protected abstract void AddParticularPointToCurrentList(SortedList<double, double> list);

        /// <summary>
        /// Minimum Curve Fragment Delay
        /// </summary>
        private double minCurveFragmentDelay = 0.05;

        /// <summary>
        /// The fragment order is fixed, and derived curves read them by index 0 to 3. Settings that
        /// do not implement IMVRelayCurveSettings are passed as null.
        /// </summary>
        protected MVRelayCurve(MVRelayCurveFragment firstFragment, MVRelayCurveFragment secondFragment, MVRelayCurveFragment thirdFragment, MVRelayCurveFragment fourthFragment)
        {
            mvRelayCurveFragment = new List<MVRelayCurveFragment>();
            mvRelayCurveFragment.Add(firstFragment);
            mvRelayCurveFragment.Add(secondFragment);
            mvRelayCurveFragment.Add(thirdFragment);
            mvRelayCurveFragment.Add(fourthFragment);

            lowPointCollection = new List<Point>();
            highPointCollection = new List<Point>();
            PossibleRatings = getRatingList();
            mvRelayProtectionFunctionSetting = new MVRelayProtectionFunctionSetting(firstFragment.Owner,
                                                                                       firstFragment.CurveSettings as IMVRelayCurveSettings,
                                                                                       secondFragment.CurveSettings as IMVRelayCurveSettings,
                                                                                       thirdFragment.CurveSettings as IMVRelayCurveSettings,
                                                                                       fourthFragment.CurveSettings as IMVRelayCurveSettings);       
        }

        /// <summary>
        /// List of possible ratings for curve.
        /// </summary>
        protected List<double> PossibleRatings
        {
            get;
            private set;
        }

        /// <summary>
        /// Ratings 1 to 6250 in steps of 1, giving 6250 entries.
        /// </summary>
        private static List<double> getRatingList()
        {
            List<double> ratingList = new List<double>();
            for (int i = 1; i <= 6250; i++)
            {
                ratingList.Add(i);
            }
            return ratingList;
        }

        /// <summary>
        /// Occurs when curve change.
        /// </summary>
        public event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Occurs when curve generated.
        /// </summary>
        public event EventHandler Generated;

        /// <summary>
        /// Always false. Assignments are ignored.
        /// </summary>
        public bool WarnOnChanged
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public List<Point> LowPointCollection
        {
            get
            {
                return lowPointCollection;
            }
        }

        public List<Point> HighPointCollection
        {
            get
            {
                return highPointCollection;
            }
        }

        /// <summary>
        /// Returns next LowPointCollection points scaled according to "xScale" and "yScale".
        /// </summary>
        public List<Point> LowPointCollectionScaled(double xScale, double yScale)
        {
            if (xScale != lowXScale || yScale != lowYScale)
            {
                lowPointCollectionScaled = null;
                lowXScale = xScale;
                lowYScale = yScale;
            }
            else
            {
                if (lowPointCollectionScaled != null)
                {
                    return lowPointCollectionScaled;
                }
            }

            if (lowXScale == 1 && lowYScale == 1)
            {
                lowPointCollectionScaled = LowPointCollection;
            }
            else
            {
                lowPointCollectionScaled = new List<Point>(LowPointCollection.Count);
                for (int i = 0; i < LowPointCollection.Count; i++)
                {
                    lowPointCollectionScaled.Add(new Point((LowPointCollection[i].X * lowXScale), LowPointCollection[i].Y * lowYScale));
                }
            }

            return lowPointCollectionScaled;
        }

        /// <summary>
        /// Returns next HighPointCollection points scaled according to "xScale" and "yScale".
        /// </summary>
        public List<Point> HighPointCollectionScaled(double xScale, double yScale)
        {
            if (xScale != highXScale || yScale != highYScale)
            {
                highPointCollectionScaled = null;
                highXScale = xScale;
                highYScale = yScale;
            }
            else
            {
                if (highPointCollectionScaled != null)
                {
                    return highPointCollectionScaled;
                }
            }

            if (highXScale == 1 && highYScale == 1)
            {
                highPointCollectionScaled = HighPointCollection;
            }
            else
            {
                highPointCollectionScaled = new List<Point>(HighPointCollection.Count);
                for (int i = 0; i < HighPointCollection.Count; i++)
                {
                    highPointCollectionScaled.Add(new Point((HighPointCollection[i].X * highXScale), HighPointCollection[i].Y * highYScale));
                }
            }

            return highPointCollectionScaled;
        }

        public ProtectionFunctionSetting ProtectionFunctionSetting
        {
            get
            {
                // Always null. Relay settings are reached through
                // MVRelayProtectionFunctionSetting.
                return null;
            }
        }

        public MVRelayProtectionFunctionSetting MVRelayProtectionFunctionSetting
        {
            get
            {
                return mvRelayProtectionFunctionSetting;
            }
        }

        public List<MVRelayCurveFragment> MVRelayCurveFragments
        {
            get
            {
                return mvRelayCurveFragment;
            }
        }

        /// <summary>
        /// Built once, when the class is first used, and shared by all curves.
        /// </summary>
        private static List<double> currentPointListLogs = instanciateCurrentPointListLogs();

        /// <summary>
        /// List of log values of current between 1 and 10^5.
        /// </summary>
        private static List<double> instanciateCurrentPointListLogs()
        {
            List<double> temp = new List<double>();
            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    temp.Add(j * Math.Pow(10, i));
                }
            }
            return temp;
        }

        /// <summary>
        /// Gets the list of CurrentPointListLogs.
        /// </summary>
        public static List<double> CurrentPointListLogs
        {
            get
            {
                return currentPointListLogs;
            }
        }

        /// <summary>
        /// Builds the envelope of the active fragments. For each current at or above the smallest
        /// active MinCurrent, it plots the shortest time among fragments that have an equation.
        /// </summary>
        public virtual void Generate()
        {
            double minCurrent = double.PositiveInfinity;
            double maxCurrent = double.NegativeInfinity;
            foreach (var fragment in mvRelayCurveFragment)
            {
                if (fragment.IsActive)
                {
                    minCurrent = Math.Min(minCurrent, fragment.MinCurrent);
                    maxCurrent = Math.Max(maxCurrent, fragment.MaxCurrent);
                }
            }
            lowPointCollection.Clear();
            highPointCollection.Clear();
            lowPointCollectionScaled = null;
            highPointCollectionScaled = null;

            MVRelayCurveFragment previousFragmentUsed = null;
            MVRelayCurveFragment nextFragmentUsed = null;

            SortedList<double, double> currentPointList = new SortedList<double, double>();
            foreach (var item in CurrentPointListLogs)
            {
                if (!currentPointList.ContainsKey(item))
                {
                    currentPointList.Add(item, item);
                }
            }
            // Derived curves add their own points here, and the list keys must stay unique.
            this.AddParticularPointToCurrentList(currentPointList);

            // Keys equal values in this list, so a value found at infinity can be removed by key.
            if (currentPointList.IndexOfValue(double.PositiveInfinity) != -1)
            {
                currentPointList.Remove(double.PositiveInfinity);
            }

            foreach (double current in currentPointList.Keys)
            {
                if (current >= minCurrent)
                {
                    double tsdTemp = double.PositiveInfinity;
                    foreach (var fragment in MVRelayCurveFragments)
                    {
                        if (fragment.IsActive && fragment.FragmentEquation != null)
                        {
                            double timeTemp = fragment.GetTimeFromCurrent(current);
                            if (tsdTemp > timeTemp)
                            {
                                tsdTemp = timeTemp;
                                nextFragmentUsed = fragment;
                            }
                        }
                    }

                    // On the first point, a vertical segment runs from the fragment's MaxDelay
                    // down to its first computed time at MinCurrent.
                    if (previousFragmentUsed == null && nextFragmentUsed != null)
                    {
                        Point minCurrentPoint = new Point(nextFragmentUsed.MinCurrent, nextFragmentUsed.MaxDelay);
                        lowPointCollection.Add(minCurrentPoint);
                        highPointCollection.Add(minCurrentPoint);
                        lowPointCollection.Add(new Point(nextFragmentUsed.MinCurrent, tsdTemp));
                        highPointCollection.Add(new Point(nextFragmentUsed.MinCurrent, tsdTemp));
                    }
                    else if (previousFragmentUsed != nextFragmentUsed)
                    {
                        // Bisects between the last plotted current and this one, down to a 0.01
                        // width, to place the switch between fragments.
                        double minStep = 0.01;
                        double switchingCurrent = FindSwitchingCurrent(previousFragmentUsed, nextFragmentUsed, lowPointCollection.Last().X, current, minStep, false);
                        Point switchingPoint = new Point(switchingCurrent, previousFragmentUsed.GetTimeFromCurrent(switchingCurrent));
                        Point newPoint = new Point(switchingCurrent + minStep, nextFragmentUsed.GetTimeFromCurrent(switchingCurrent + minStep));
                        lowPointCollection.Add(switchingPoint);
                        highPointCollection.Add(switchingPoint);
                        lowPointCollection.Add(newPoint);
                        highPointCollection.Add(newPoint);    
                    }
                    if (tsdTemp < minCurveFragmentDelay)
                    {
                        tsdTemp = minCurveFragmentDelay;
                    }
                    Point lowPoint = new Point(current, tsdTemp);
                    lowPointCollection.Add(lowPoint);
                    highPointCollection.Add(lowPoint);
                    previousFragmentUsed = nextFragmentUsed;
                }
            }

            this.SignalCurveChanged();
        }

        public void UpdateLock(bool locking)
        {
            mvRelayProtectionFunctionSetting.IsLocked.Value = locking;
        }

        #region NpmmonEvents

        /// <summary>
        /// Changed is raised before Generated.
        /// </summary>
        protected void SignalCurveChanged()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }

            if (Generated != null)
            {
                Generated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Recursive bisection. It halves the interval until its width is at most minStep, then
        /// returns the previousCurrent end. Depth is about log2(width / minStep), so a width of 1e6
        /// at 0.01 needs about 27 calls. A midpoint that overflows to infinity returns 1.
        /// </summary>
        protected double FindSwitchingCurrent(MVRelayCurveFragment previousFragmentUsed, MVRelayCurveFragment nextFragmentUsed, double previousCurrent, double nextCurrent, double minStep, bool isPreviousAboveNext)
        {
            if (Math.Abs(previousCurrent - nextCurrent) > minStep)
            {
                double upCurrent = previousCurrent;
                double downCurrent = nextCurrent;
                double currentToTest = (previousCurrent + nextCurrent) / 2;
                if (double.IsPositiveInfinity(currentToTest))
                {
                    return 1;
                }
                if (previousFragmentUsed.GetTimeFromCurrent(currentToTest) >= nextFragmentUsed.GetTimeFromCurrent(currentToTest))
                {
                    if (isPreviousAboveNext)
                    {
                        upCurrent = currentToTest;
                    }
                    else
                    {
                        downCurrent = currentToTest;
                    }
                }
                else
                {
                    if (isPreviousAboveNext)
                    {
                        downCurrent = currentToTest;
                    }
                    else
                    {
                        upCurrent = currentToTest;
                    }
                }
                return FindSwitchingCurrent(previousFragmentUsed, nextFragmentUsed, upCurrent, downCurrent, minStep, isPreviousAboveNext);
            }

            return previousCurrent;
        }
        #endregion

        /// <summary>
        /// Settings of every fragment are reset, but VIP fragments do not get their initial values
        /// restored.
        /// </summary>
        public void ResetCurveParameters()
        {
            foreach (var fragment in MVRelayCurveFragments)
            {
                fragment.CurveSettings.ResetValues();
                if (!(fragment is MVRelayVIPCurveFragment))
                {
                    fragment.RestoreInitialValues();
                }
            }
        }

        /// <summary>
        /// Fragments are initialized first, then the protection function settings.
        /// </summary>
        public void SetInitialSettingValues()
        {
            foreach (var fragment in MVRelayCurveFragments)
            {
                fragment.InitializeInitialValues();
            }

            MVRelayProtectionFunctionSetting.SetInitialSettingValues();
        }

    }
    
}
