/*
 * Models a parameter whose allowed values run from a minimum to a maximum in fixed steps, given as
 * a three-element array {min, max, step}. The bounds and step are kept as decimals, so stepping
 * and equality checks are exact. The factory builds an instance and passes its values to
 * AddValues, which stores the range and sets Value to the minimum. The Value setter accepts only
 * values on the step grid, checked by a binary search over step indices.
 */
using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class StepComputedParameter : AdjustableParameter
    {
        private decimal minValue;
        private decimal maxValue;
        private decimal stepValue;

        private StepComputedParameter(string label, ParameterSymbol symbol)
            : base(label, symbol)
        {
        }

        public static StepComputedParameter CreateStepComputedParameter(string label, ParameterSymbol symbol, params double[] values)
        {
            var result = new StepComputedParameter(label, symbol);
            result.AddValues(values);
            return result;
        }

        /// <summary>
        /// Builds a new list on each access by adding the step in decimal, so the last value lands
        /// exactly on the maximum. For example, 0 to 1 with step 0.1 gives 11 entries.
        /// </summary>
        public override List<double> DiscreteValueCollection
        {
            get
            {
                var result = new List<double>();
                for (var i = minValue; i <= maxValue; i += stepValue)
                {
                    result.Add((double)i);
                }
                return result;
            }
        }

        public override Wrap Wrap
        {
            get { return Wrap.CreateInstance("RelativeTolerance", 1, 1); }
        }

        public override double Value
        {
            get { return base.Value; }
            // Rejects any value that is not reachable as min + k * step, throwing
            // ArgumentOutOfRangeException.
            set
            {
                if (IsValidValue((decimal)value))
                {
                    base.Value = value;
                }
                else
                    throw new ArgumentOutOfRangeException("Unable to set the value (" + value + ") according to allowed values list");
            }
        }

        public override bool IsFirstValue
        {
            get { return Value == (double)minValue; }
        }

        public override bool IsLastValue
        {
            get { return Value == (double)maxValue; }
        }

        public override double FirstValue
        {
            get { return Convert.ToDouble(minValue); }
        }

        public override double LastValue
        {
            get { return (double)maxValue; }
        }

        /// <summary>
        /// Searches indices 0..floor((max-min)/step). Trace with min 0, max 10, step 2.5 and an
        /// asked value of 7.5: index 2 gives 5, so rankMin becomes 3. Convert.ToInt32(3.5) rounds
        /// to even, giving 4, whose value 10 is too large, so rankMax becomes 3. The loop ends, and
        /// the final check at index 3 matches 7.5.
        /// </summary>
        private bool IsValidValue(decimal askedValue)
        {
            // dichotomy search in rank list
            var initialMax = Convert.ToInt32(Math.Floor((maxValue - minValue) / stepValue));
            double rankMin = 0;
            double rankMax = initialMax;
            int currentIndex;

            decimal result;
            do
            {
                currentIndex = Convert.ToInt32((rankMin + rankMax) / 2);
                result = minValue + currentIndex * stepValue;
                if (askedValue > result)
                    rankMin = currentIndex + 1;
                else if (askedValue == result)
                    return true;
                else
                    rankMax = currentIndex - 1;
            } while (rankMin < rankMax);
            currentIndex = Convert.ToInt32((rankMin + rankMax) / 2);
            result = minValue + currentIndex * stepValue;
            return (askedValue == result);
        }

        public override void AddValues(double[] values)
        {
            // An empty array leaves the range unchanged.
            if (values.Length != 0 && values.Length != 3)
            {
                throw new ArgumentException("Invalid values count. Should be 3 values : {min ; max ; step }", "values");
            }

            if (values.Length == 3)
            {
                minValue = (decimal)values[0];
                maxValue = (decimal)values[1];
                // The step is checked before it is stored, and Value is set last, because the
                // setter's validation divides by the step.
                if (values[2] == 0)
                    throw new ArgumentException("Invalid step value. Can not be zero", "values");
                stepValue = (decimal)values[2];
                Value = (double)minValue;
            }
        }

        public override void AddWraps(double[] inferiorValues, double[] superiorValues)
        {
            // Calling this always throws.
            throw new NotImplementedException("AddWraps() not used");
        }
        public override void AddDisplayedValues(string[] displayedValues)
        {
            //not supported
        }
    }
}
