using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class MVRelayVIPCurve : MVRelayCurve
    {
        private MVRelayVIPCurve(MVRelayCurveFragment firstFragment, MVRelayCurveFragment secondFragment, MVRelayCurveFragment thirdFragment, MVRelayCurveFragment fourthFragment, List<double> ratings)
            : base(firstFragment, secondFragment, thirdFragment, fourthFragment)
        {
            // The handler is attached before the rating list is applied. Any value change made by
            // UpdateAuthorizedValues therefore already reaches the fragment equations.
            MVRelayProtectionFunctionSetting.RatingCurrentValue.ValueChanged += RatingCurrentValue_ValueChanged;
            // Null or empty ratings leave the rating property as the base constructor set it.
            if (ratings != null && ratings.Count > 0)
            { 
                MVRelayProtectionFunctionSetting.RatingCurrentValue.UpdateAuthorizedValues(ratings, ratings.First()); 
            }
       }

        void RatingCurrentValue_ValueChanged(object sender, EventArgs e)
        {
            // Expects the rating property as sender. Its value becomes the threshold of every
            // fragment equation.
            var ratingProperty = sender as DoubleCollectionElectricalProperty;
            foreach (var mvRelayCurveFragment in MVRelayCurveFragments)
            {
                mvRelayCurveFragment.FragmentEquation.SetThreshold(ratingProperty.Value);
            }
        }

        /// <summary>
        /// The order matters. Generate reads indexes 0, 1 and 3 by these concrete types.
        /// </summary>
        public static MVRelayVIPCurve CreateMVRelayVIPCurve(IHasCurves owner, List<double> ratings)
        {
            MVRelayVIPFirstCurveFragment virFragment = new MVRelayVIPFirstCurveFragment(owner);
            MVRelayCurveFragment vivFragment = new MVRelayVIPSecondCurveFragment(owner);
            MVRelayCurveFragment fragmentDt = new MVRelayVIPThirdCurveFragment(owner, 0.6);
            MVRelayCurveFragment vipFourth = new MVRelayVIPFourthCurveFragment(owner, 0.02);
            return new MVRelayVIPCurve(virFragment, vivFragment, fragmentDt, vipFourth, ratings);
        }

        protected override void AddParticularPointToCurrentList(SortedList<double, double> list)
        {
            foreach (var fragment in MVRelayCurveFragments)
            {
                if (fragment.IsActive)
                {
                    fragment.AddParticularPointToCurrentList(list);
                }
            }
        }

        /// <summary>
        /// Method used to compute curve points 
        /// </summary>
        public override void Generate()
        {
            SortedList<double, double> currentPointList = new SortedList<double, double>();

            LowPointCollection.Clear();
            HighPointCollection.Clear();

            // These are positional casts, so a fragment of another type at that index yields null
            // here.
            MVRelayVIPFirstCurveFragment firstFragment = MVRelayCurveFragments[0] as MVRelayVIPFirstCurveFragment;
            MVRelayVIPSecondCurveFragment secondFragment = MVRelayCurveFragments[1] as MVRelayVIPSecondCurveFragment;
            MVRelayVIPFourthCurveFragment fourthFragment = MVRelayCurveFragments[3] as MVRelayVIPFourthCurveFragment;

            // generation of current points sorted list 
            var intervalRange = (firstFragment.MaxCurrent - firstFragment.MinCurrent) / 10;
            // Ten points per fragment, from MinCurrent up with MaxCurrent excluded. For example,
            // 10 to 110 gives 10, 20, ... 100.
            for (int i = 0; i < 10; i++)
            {
                double currentValue = firstFragment.MinCurrent + i * intervalRange;
                if (!currentPointList.ContainsKey(currentValue))
                {
                    currentPointList.Add(currentValue, currentValue);
                }
            }

            intervalRange = (secondFragment.MaxCurrent - secondFragment.MinCurrent) / 10;
            for (int i = 0; i < 10; i++)
            {
                double currentValue = secondFragment.MinCurrent + i * intervalRange;
                if (!currentPointList.ContainsKey(currentValue))
                {
                    currentPointList.Add(currentValue, currentValue);
                }
            }

            // The last fragment's own maximum is not used. Points run from its MinCurrent towards
            // 1,000,000 in tenths.
            intervalRange = (1000000 - fourthFragment.MinCurrent) / 10;
            for (int i = 0; i < 10; i++)
            {
                double currentValue = fourthFragment.MinCurrent + i * intervalRange;
                if (!currentPointList.ContainsKey(currentValue))
                {
                    currentPointList.Add(currentValue, currentValue);
                }
            }

            MVRelayCurveFragment previousFragmentUsed = null;
            MVRelayCurveFragment nextFragmentUsed = null;

            foreach (var current in currentPointList.Keys)
            {
                // Starts at infinity, so a current covered by no fragment is plotted at infinity.
                double tsdTemp = double.PositiveInfinity;
                foreach (var fragment in MVRelayCurveFragments)
                {
                    MVRelayVIPThirdCurveFragment thirdFragment = fragment as MVRelayVIPThirdCurveFragment;
                    // Only active fragments covering this current are candidates. For the third
                    // fragment, a time replaces the best only if it is larger; for the others,
                    // only if it is smaller.
                    if (fragment.IsActive && fragment.MinCurrent <= current && fragment.MaxCurrent >= current)
                    {
                        if (thirdFragment == null || (thirdFragment != null && thirdFragment.IsActive))
                        {
                            double timeTemp = fragment.GetTimeFromCurrent(current);
                            if (thirdFragment != null && thirdFragment.IsActive)
                            {
                                if (tsdTemp < timeTemp)
                                {
                                    tsdTemp = timeTemp;
                                    nextFragmentUsed = fragment;
                                }
                            }
                            else
                            {
                                if (tsdTemp > timeTemp)
                                {
                                    tsdTemp = timeTemp;
                                    nextFragmentUsed = fragment;
                                }
                            }
                        }
                    }
                }

                // When the governing fragment changes, a bisection locates the crossing. Two
                // points 0.01 apart are inserted so that the change is drawn as a near-vertical
                // step.
                if (previousFragmentUsed != null && previousFragmentUsed != nextFragmentUsed)
                {
                    double minStep = 0.01;
                    double switchingCurrent = FindSwitchingCurrent(previousFragmentUsed, nextFragmentUsed, LowPointCollection.Last().X, current, minStep, false);
                    Point switchingPoint = new Point(switchingCurrent, previousFragmentUsed.GetTimeFromCurrent(switchingCurrent));
                    Point newPoint = new Point(switchingCurrent + minStep, nextFragmentUsed.GetTimeFromCurrent(switchingCurrent + minStep));
                    LowPointCollection.Add(switchingPoint);
                    HighPointCollection.Add(switchingPoint);
                    LowPointCollection.Add(newPoint);
                    HighPointCollection.Add(newPoint);
                }

                Point nextPoint = new Point(current, tsdTemp);
                LowPointCollection.Add(nextPoint);
                HighPointCollection.Add(nextPoint);

                previousFragmentUsed = nextFragmentUsed;
            }

            this.SignalCurveChanged();
        }
    }
}
