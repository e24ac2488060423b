using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Thermal-magnetic fragment whose low and high curves come from two equations rather than
    /// point tables.
    /// </summary>
    [Serializable]
    public class EquationThermalMagneticFragment : ThermalMagneticFragment
    {
        /// <summary>
        /// Number of log-spaced intervals between the first two points of a curve.
        /// </summary>
        private const double PointNumber = 18;
        private ThermalMagneticEquation highEquationItem;
        private ThermalMagneticEquation lowEquationItem;

        public EquationThermalMagneticFragment(ThermalMagneticEquation lowEquation, ThermalMagneticEquation highEquation)
        {
            highEquationItem = highEquation;
            lowEquationItem = lowEquation;
        }


        #region ITemporizedFragment Members

        /// <summary>
        /// Resamples the high curve between its first two point X values on a log scale, replacing
        /// all stored points. At least two points must exist beforehand, and both X values must be
        /// positive for Log10. minX ends up in the list twice, once explicitly and once as i = 0.
        /// </summary>
        public override void RefineHighCurve()
        {

            List<Point> highPointList = CurrentAdjustmentWrap.PointListHighWrap;
            double minX = highPointList[0].X;
            double maxX = highPointList[1].X;
            double logMinX = Math.Log10(minX);
            double deltaX = (Math.Log10(maxX) - logMinX) / PointNumber;
            List<double> pointXList = new List<double>();
            pointXList.Add(minX);
            for (int i = 0; i <= PointNumber; i++)
            {
                pointXList.Add(Math.Pow(10, logMinX + i * deltaX));
            }

            highPointList.Clear();
            foreach (double pointX in pointXList)
            {
                highPointList.Add(new Point(pointX, GetHighTimeDelay(pointX)));
            }
        }

        /// <summary>
        /// Same resampling for the low curve. For example, with X from 10 to 10000, each step is
        /// 3/18 of a decade and 20 points result.
        /// </summary>
        public override void RefineLowCurve()
        {

            List<Point> lowPointList = CurrentAdjustmentWrap.PointListLowWrap;
            double minX = lowPointList[0].X;
            double maxX = lowPointList[1].X;
            double logMinX = Math.Log10(minX);
            double deltaX = (Math.Log10(maxX) - logMinX) / PointNumber;
            List<double> pointXList = new List<double>();
            pointXList.Add(minX);
            for (int i = 0; i <= PointNumber; i++)
            {
                pointXList.Add(Math.Pow(10, logMinX + i * deltaX));
            }

            lowPointList.Clear();
            foreach (double pointX in pointXList)
            {
                lowPointList.Add(new Point(pointX, GetLowTimeDelay(pointX)));
            }
        }

        #endregion

        /// <summary>
        /// Nominal delay is the midpoint of the low and high tolerance delays.
        /// </summary>
        internal override double GetTimeDelay(double x)
        {
            double timeDelayBottom = GetLowTimeDelay(x);
            double timeDelayTop = GetHighTimeDelay(x);
            return (timeDelayBottom + timeDelayTop) / 2;
        }

        internal override double GetHighTimeDelay(double x)
        {
            return highEquationItem.GetTimeDelay(x);
        }

        internal override double GetLowTimeDelay(double x)
        {
            return lowEquationItem.GetTimeDelay(x);
        }
    }
}
