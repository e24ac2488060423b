using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Fragment defined by tabulated min and max point lists, with two alternative parameter sets
    /// for I²t on and off.
    /// </summary>
    [Serializable]
    public class ArgosFragment : Fragment
    {
        #region Field

        private double horizontalAsymptoteValue;
        private ParameterCollection i2tOffParameterCollectionItem;
        private ParameterCollection i2tOnParameterCollectionItem;
        private bool isI2tOnValue;
        private double verticalAsymptoteValue;
        private List<Point> maximumPointListItem = new List<Point>();
        private List<Point> minimumPointListItem = new List<Point>();

        #endregion

        #region Event

        [field: NonSerialized]
        public event EventHandler<EventArgs> I2tModeChanged;

        #endregion

        #region Constructor

        public ArgosFragment()
        {
            verticalAsymptoteValue = double.PositiveInfinity;
            horizontalAsymptoteValue = double.PositiveInfinity;
            i2tOnParameterCollectionItem = new ParameterCollection();
            i2tOffParameterCollectionItem = new ParameterCollection();
            // Any edit to either I²t set reapplies the current mode to the active
            // ParameterCollection.
            i2tOnParameterCollectionItem.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(i2tParameterCollectionItem_CollectionChanged);
            i2tOffParameterCollectionItem.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(i2tParameterCollectionItem_CollectionChanged);
        }

        public ArgosFragment(string label):this()
        {
            Label = label;
        }

        #endregion
        
        public ParameterCollection I2tOnParameterCollection
        {
            get { return i2tOnParameterCollectionItem; }
        }

        public ParameterCollection I2tOffParameterCollection
        {
            get { return i2tOffParameterCollectionItem; }
        }

        /// <summary>
        /// Switching I²t is only possible when both alternative sets are populated.
        /// </summary>
        public bool IsI2tOnOffAllowed
        {
            get { return i2tOnParameterCollectionItem.Count > 0 && i2tOffParameterCollectionItem.Count > 0; }
        }

        public bool IsI2tOn
        {
            get { return isI2tOnValue; }
            set
            {
                // Setting the same value or an unallowed value is ignored, so no event fires.
                if (IsI2tOnOffAllowed && isI2tOnValue != value)
                {
                    isI2tOnValue = value;
                    ChangeI2tMode();
                }
            }
        }

        public List<Point> MaximumPointList
        {
            get { return maximumPointListItem; }
        }

        public List<Point> MinimumPointList
        {
            get { return minimumPointListItem; }
        }

        public override double VerticalAsymptote
        {
            get
            {
                return verticalAsymptoteValue;
            }
            set
            {
                verticalAsymptoteValue = value;
            }
        }

        /// <summary>
        /// Low and high asymptotes both mirror the single asymptote; their setters discard the
        /// value.
        /// </summary>
        public override double LowVerticalAsymptote
        {
            get
            {
                return VerticalAsymptote;
            }
            set{}
        }

        public override double HighVerticalAsymptote
        {
            get
            {
                return VerticalAsymptote;
            }
            set { }
        }

        public double HorizontalAsymptote
        {
            get
            {
                return horizontalAsymptoteValue;
            }
            set
            {
                horizontalAsymptoteValue = value;
            }
        }

        public override double LowHorizontalAsymptote
        {
            get
            {
                return HorizontalAsymptote;
            }
            set { }
        }

        public override double HighHorizontalAsymptote
        {
            get
            {
                return HorizontalAsymptote;
            }
            set { }
        }

        #region Other

        /// <summary>
        /// Removes every parameter of both I²t sets from the active collection first, so exactly
        /// one set is present afterward and repeated calls do not duplicate entries.
        /// </summary>
        private void ChangeI2tMode()
        {
            foreach (Parameter fragmentParameter in I2tOffParameterCollection)
            {
                if (ParameterCollection.Contains(fragmentParameter))
                {
                    ParameterCollection.Remove(fragmentParameter);
                }
            }

            foreach (Parameter fragmentParameter in I2tOnParameterCollection)
            {
                if (ParameterCollection.Contains(fragmentParameter))
                {
                    ParameterCollection.Remove(fragmentParameter);
                }
            }

            if (IsI2tOn)
            {
                foreach (Parameter fragmentParameter in I2tOnParameterCollection)
                {
                    ParameterCollection.Add(fragmentParameter);
                }
            }
            else
            {
                foreach (Parameter fragmentParameter in I2tOffParameterCollection)
                {
                    ParameterCollection.Add(fragmentParameter);
                }
            }

            if (I2tModeChanged != null)
            {
                I2tModeChanged.Invoke(this, new EventArgs());
            }
        }

        private void i2tParameterCollectionItem_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Parameter fragmentParameter in e.OldItems)
                {
                    if (ParameterCollection.Contains(fragmentParameter))
                    {
                        ParameterCollection.Remove(fragmentParameter);
                    }
                }
            }

            ChangeI2tMode();
        }

        /// <summary>
        /// Retrieves the y-coordinate of a point in a point list
        /// </summary>
        /// <param name="x">The x-coordinate of the desired point</param>
        /// <param name="pointList">The list of points from which the desired point is retrieved</param>
        /// <returns>the y-coordinate of the desired point</returns>
        private static double GetY(double x, List<Point> pointList)
        {
            // -1 is the not-found sentinel, so a stored point with Y equal to -1 cannot be told
            // apart from a missing one.
            double y = -1;

            int i = 0;
            // Exact-match lookup, because Double.Epsilon is the smallest positive double.
            while (i < pointList.Count && Math.Abs(x - pointList[i].X) > Double.Epsilon)
            {
                i++;
            }

            if (i < pointList.Count)
            {
                y = pointList[i].Y;
            }

            return y;
        }

        /// <summary>
        /// Calculates the y coordinate of a point situated on the line situated behind two points
        /// </summary>
        /// <param name="x">The x coordinate of the point desired</param>
        /// <param name="p1">The first point of the line</param>
        /// <param name="p2">The second point of the line</param>
        /// <returns>The y coordinate of the point desired</returns>
        private static double GetY(double x, Point p1, Point p2)
        {
            double a = 0;
            double b = 0;
            double y = 0;

            // Vertical or coincident segments return the average Y to avoid dividing by zero.
            if (Math.Abs(p1.X - p2.X) < Double.Epsilon || (Math.Log10(p1.X) - Math.Log10(p2.X)) == 0)
            {
                y = (p1.Y + p2.Y) / 2;
            }
            else
            {
                // Interpolates on a log-log straight line, so all Y values and X values must be
                // positive.
                a = (Math.Log10(p1.Y) - Math.Log10(p2.Y)) / (Math.Log10(p1.X) - Math.Log10(p2.X));
                b = Math.Log10(p1.Y) - a * Math.Log10(p1.X);
                y = Math.Pow(10, a * Math.Log10(x) + b);
            }

            return y;
        }

        /// <summary>
        /// Finds the index where x can be inserted into pointlist
        /// </summary>
        /// <param name="pointList">The list of point</param>
        /// <param name="x">The value which is about to be inserted</param>
        /// <returns>the index where the value can be inserted</returns>
        private static int GetPointIndex(double x, List<Point> pointList)
        {
            int i = 0;

            while (i < pointList.Count && x >= pointList[i].X)
            {
                i++;
            }

            return i;
        }

        internal override double GetTimeDelay(double x)
        {
            double timeDelayBottom = GetLowTimeDelay(x);
            double timeDelayTop = GetHighTimeDelay(x);
            return (timeDelayBottom + timeDelayTop) / 2;
        }

        /// <summary>
        /// returns the time delay of a given amperage value x (y value given x in xy chart)
        /// </summary>
        /// <param name="x">The amperage value of a curve</param>
        /// <returns>The corresponding time delay</returns>
        internal override double GetLowTimeDelay(double x)
        {
            double y = GetY(x, MinimumPointList);

            //if it is not found, it is taken from its neighbours; the list itself is left as it is
            if (Math.Abs(y - (-1)) <= Double.Epsilon)
            {
                int pointIndex = GetPointIndex(x, MinimumPointList);

                if (pointIndex == 0)
                {
                    if (MinimumPointList.Count > 0)
                    {
                        y = MinimumPointList[0].Y;
                    }
                }
                else if (pointIndex == MinimumPointList.Count)
                {
                    y = MinimumPointList[pointIndex - 1].Y;
                }
                else
                {
                    y = GetY(x, MinimumPointList[pointIndex - 1], MinimumPointList[pointIndex]);
                }
            }
            return y;
        }

        /// <summary>
        /// returns the time delay of a given amperage value x (y value given x in xy chart)
        /// </summary>
        /// <param name="x">The amperage value of a curve</param>
        /// <returns>The corresponding time delay</returns>
        internal override double GetHighTimeDelay(double x)
        {
            double y = GetY(x, MaximumPointList);

            //if it is not found, it is taken from its neighbours; the list itself is left as it is
            if (Math.Abs(y - (-1)) <= Double.Epsilon)
            {
                int pointIndex = GetPointIndex(x, MaximumPointList);

                if (pointIndex == 0)
                {
                    if (MaximumPointList.Count > 0)
                    {
                        y = MaximumPointList[0].Y;
                    }
                }
                else if (pointIndex == MaximumPointList.Count)
                {
                    y = MaximumPointList[pointIndex - 1].Y;
                }
                else
                {
                    y = GetY(x, MaximumPointList[pointIndex - 1], MaximumPointList[pointIndex]);
                }
            }
            return y;
        }

        /// <summary>
        /// Returns the X at the right end of the steepest segment of the max curve, or
        /// double.MinValue when there are fewer than two points. Equal X values give an infinite
        /// slope, which wins.
        /// </summary>
        public override double CalculateXOfMostVerticalPart()
        {
            double resultX = double.MinValue;
            double tempSlope = double.MinValue;
            int indexOfMostVerticalPart = -1;

            for (int i = 1; i < MaximumPointList.Count; i++)
            {
                double slope = Math.Abs((MaximumPointList[i].Y - MaximumPointList[i - 1].Y) / (MaximumPointList[i].X - MaximumPointList[i - 1].X));
                if (slope > tempSlope)
                {
                    tempSlope = slope;
                    indexOfMostVerticalPart = i;
                }
            }

            if (indexOfMostVerticalPart >= 0)
            {
                resultX = MaximumPointList[indexOfMostVerticalPart].X;
            }

            return resultX;
        }
        #endregion
    }
}
