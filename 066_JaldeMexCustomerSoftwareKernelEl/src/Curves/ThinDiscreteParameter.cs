/*
 * Models a discrete setting parameter that can optionally expose an evenly stepped grid of values
 * instead of its fixed list. The static factory builds the object and loads the fixed values;
 * AddThinSetting later supplies the step and minimum. Once the step is positive,
 * DiscreteValueCollection generates values from FirstValue to LastValue, and FirstValue can extend
 * below the lowest fixed value.
 */
using System;
using System.Collections.Generic;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class ThinDiscreteParameter : DiscreteParameter
    {
        private double minimumThinSettingValue;

        private double stepThinSettingValue;

        public override double FirstValue
        {
            get
            {
                // Reads the base list directly rather than the override, so computing the grid
                // start never re-enters the grid generation; an empty base list makes this indexer
                // throw.
                return Math.Min(this.MinimumThinSettingValue, base.DiscreteValueCollection[0]);
            }
        }

        public override bool IsFirstValue
        {
            get
            {
                // The bound is the smallest positive double, so in practice only an exact match
                // counts as the first value.
                return Math.Abs(this.Value - this.FirstValue) < 4.94065645841247E-324;
            }
        }

        public override bool IsLastValue
        {
            get
            {
                return Math.Abs(this.Value - this.LastValue) < 4.94065645841247E-324;
            }
        }

        public double MinimumThinSettingValue
        {
            get
            {
                return this.minimumThinSettingValue;
            }
        }

        public double StepThinSettingValue
        {
            get
            {
                return this.stepThinSettingValue;
            }
        }

        public override List<double> DiscreteValueCollection
        {
            get
            {
                // The step stays 0 until AddThinSetting is called, so a new parameter keeps
                // returning its fixed values.
                if (this.StepThinSettingValue <= 0)
                {
                    return base.DiscreteValueCollection;
                }
                List<double> list = new List<double>();
                double firstValue = this.FirstValue;
                double lastValue = this.LastValue;
                double gridValue = firstValue;
                // Example: first 0.5, step 0.25, last 1.5 gives 0.5, 0.75, 1, 1.25, 1.5, so this
                // even grid replaces the fixed values.
                while (gridValue <= lastValue)
                {
                    list.Add(gridValue);
                    gridValue += this.StepThinSettingValue;
                }
                return list;
            }
        }

        private ThinDiscreteParameter(string label, ParameterSymbol symbol) : base(label, symbol)
        {
        }

        public static ThinDiscreteParameter CreateThinDiscreteParameter(string label, ParameterSymbol symbol, params double[] values)
        {
            // The constructor is private, so this factory is the only way to build one.
            ThinDiscreteParameter thinDiscreteParameter = new ThinDiscreteParameter(label, symbol);
            thinDiscreteParameter.AddValues(values);
            return thinDiscreteParameter;
        }

        public void AddThinSetting(double step, double minimumValue)
        {
            // Neither value is checked, so a step of 0 or less keeps the fixed list in use.
            this.stepThinSettingValue = step;
            this.minimumThinSettingValue = minimumValue;
        }
    }
}
