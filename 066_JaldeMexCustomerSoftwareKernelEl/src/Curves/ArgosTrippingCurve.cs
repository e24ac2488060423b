using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class ArgosTrippingCurve : TrippingCurve<ArgosFragment>
    {
        private CurveSolutionData curveSolutionItem;
        private ArgosTripUnitDefinition argosDefinition;

        #region Constructor

        /// <summary>
        /// Curve whose points come from CurveSearch tables rather than equations.
        /// </summary>
        public ArgosTrippingCurve(CurveSolutionData curveSolution, IHasCurves owner, ArgosTripUnitDefinition deviceDefinition)
            : base(owner)
        {
            curveSolutionItem = curveSolution;
            argosDefinition = deviceDefinition;
        }

        #endregion

        #region Property

        public ArgosTripUnitDefinition ArgosDefinition
        {
            get { return argosDefinition; }
            set { argosDefinition = value; }
        }

        public CurveSetting SettingType
        {
            get
            {
                if (curveSolutionItem != null && curveSolutionItem.Fragments.Count > 0)
                    return curveSolutionItem.Fragments[0].SettingType;
                return null;
            }
        }

        #endregion

        #region Other

        public override double CalculateUpperIsd()
        {
            return ShortFragment.CalculateXOfMostVerticalPart();
        }

        /// <summary>
        /// Retrieves a curve's time delay
        /// </summary>
        /// <param name="x">The amperage at which the time delay was measured</param>
        /// <returns>The shortest time delay at amperage X</returns>
        public override double GetTimeDelay(double x)
        {
            double minimumTimeDelay = double.PositiveInfinity;

            foreach (ArgosFragment fragment in FragmentCollection)
            {
                if (!fragment.IsInhibited && (x > fragment.VerticalAsymptote))
                {
                    double timeDelay = fragment.GetTimeDelay(x);

                    if (timeDelay < minimumTimeDelay)
                    {
                        minimumTimeDelay = timeDelay;
                    }
                }
            }

            return minimumTimeDelay;
        }

        /// <summary>
        /// Retrieves a curve's time delay
        /// </summary>
        /// <param name="x">The amperage at which the time delay was measured</param>
        /// <returns>The shortest time delay at amperage X</returns>
        public override double GetLowTimeDelay(double x)
        {
            double minimumTimeDelay = double.PositiveInfinity;

            foreach (ArgosFragment fragment in FragmentCollection)
            {
                if (!fragment.IsInhibited && (x > fragment.LowVerticalAsymptote))
                {
                    double timeDelay = fragment.GetLowTimeDelay(x);

                    if (timeDelay < minimumTimeDelay)
                    {
                        minimumTimeDelay = timeDelay;
                    }
                }
            }

            return minimumTimeDelay;
        }

        /// <summary>
        /// Retrieves a curve's time delay
        /// </summary>
        /// <param name="x">The amperage at which the time delay was measured</param>
        /// <returns>The shortest time delay at amperage X</returns>
        public override double GetHighTimeDelay(double x)
        {
            double minimumTimeDelay = double.PositiveInfinity;

            foreach (ArgosFragment fragment in FragmentCollection)
            {
                if (!fragment.IsInhibited && (x > fragment.HighVerticalAsymptote))
                {
                    double timeDelay = fragment.GetHighTimeDelay(x);

                    if (timeDelay < minimumTimeDelay)
                    {
                        minimumTimeDelay = timeDelay;
                    }
                }
            }

            return minimumTimeDelay;
        }

        /// <summary>
        /// Lists are cleared before UpdateCurve refills the fragments, then fragment points are
        /// concatenated in collection order.
        /// </summary>
        public override void Generate()
        {
            Logger.Indent();

            //Clear the current pointlist
            LowPointCollection.Clear();
            HighPointCollection.Clear();

            UpdateCurve();

            foreach (ArgosFragment fragment in FragmentCollection)
            {
                LowPointCollection.AddRange(fragment.MinimumPointList);
                HighPointCollection.AddRange(fragment.MaximumPointList);
            }

            Logger.Unindent();

            OnGenerated();
        }

        private void UpdateCurve()
        {
            DataArgosFragments argosFragments = null;
            // Without an active long fragment, NaN is passed for the long-time inputs.
            bool hasLongFrag = LongFragment != null && !LongFragment.IsInhibited;

            if (hasLongFrag)
            {
                Parameter k0 = LongFragment.ParameterCollection[ParameterSymbol.K0],
                          k = LongFragment.ParameterCollection[ParameterSymbol.K];

                // When K0 exists it becomes the multiplier and K the coefficient; otherwise K
                // alone is the multiplier with coefficient 1.
                double coefficient = 1;
                double multiplier = k.Value;
                if (k0 != null)
                {
                    multiplier = k0.Value;
                    coefficient = k.Value;
                }

                argosFragments = CurveSearch.GetOnlyPointCollectionForCurveArgos(
                    curveSolutionItem, argosDefinition,
                    hasLongFrag, LongFragment.Threshold, multiplier, coefficient,
                    ShortFragment.Threshold, InstantenousFragment.Threshold,
                    LongFragment.Temporization, ShortFragment.Temporization, ((ArgosFragment)ShortFragment).IsI2tOn);
            }
            else
                argosFragments = CurveSearch.GetOnlyPointCollectionForCurveArgos(
                    curveSolutionItem, argosDefinition,
                    false, double.NaN, double.NaN, double.NaN,
                    ShortFragment.Threshold, InstantenousFragment.Threshold,
                    double.NaN, ShortFragment.Temporization, ((ArgosFragment)ShortFragment).IsI2tOn);

            // Assumes FragmentCollection has at least as many entries as argosFragments, in
            // matching order.
            for (int index = 0; index < argosFragments.Count; index++)
            {

                ArgosFragment fragment = (ArgosFragment)FragmentCollection[index];
                
                fragment.MinimumPointList.Clear();
                fragment.MaximumPointList.Clear();

                // If the first points share an X but the minimum lies above the maximum, the
                // tables are swapped so the minimum list always holds the lower curve.
                if (argosFragments.Fragments[index].MinimumPoints.Count > 0 && argosFragments.Fragments[index].MaximumPoints.Count > 0
                    && argosFragments.Fragments[index].MinimumPoints[0].X == argosFragments.Fragments[index].MaximumPoints[0].X
                    && argosFragments.Fragments[index].MinimumPoints[0].Y > argosFragments.Fragments[index].MaximumPoints[0].Y)
                {
                    fragment.MinimumPointList.AddRange(argosFragments.Fragments[index].MaximumPoints);
                    fragment.MaximumPointList.AddRange(argosFragments.Fragments[index].MinimumPoints);
                }
                else
                {
                    fragment.MinimumPointList.AddRange(argosFragments.Fragments[index].MinimumPoints);
                    fragment.MaximumPointList.AddRange(argosFragments.Fragments[index].MaximumPoints);
                }
            }
        }

        public override void UpdateFragmentParameters(bool locking)
        {
            // The I²t mode is applied before base parameter updates, because switching changes the
            // short fragment's ParameterCollection.
            WarnOnChanged = false;
            
            ArgosFragment shortFragment = ShortFragment as ArgosFragment;

            if (shortFragment != null)
            {
                shortFragment.IsI2tOn = ProtectionFunctionSetting.MagneticSettings.I2T.Value;
            }
            
            base.UpdateFragmentParameters(locking);
        }

        public override void ResetParameters()
        {
            ArgosFragment shortFragment = ShortFragment as ArgosFragment;
            if (shortFragment != null)
            {
                // Restores the initial I²t mode before the base reset so the reset works on the
                // matching parameter set.
                shortFragment.IsI2tOn = ProtectionFunctionSetting.MagneticSettings.I2TInitialValue;
            }

            base.ResetParameters();
        }

        #endregion

    }
}
