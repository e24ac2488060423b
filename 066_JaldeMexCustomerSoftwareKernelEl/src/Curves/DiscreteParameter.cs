using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Class concretizing electrical discrete parameters
    /// </summary>
    [Serializable]
    public class DiscreteParameter : AdjustableParameter
    {
        /// <summary>
        /// Discrete parameter values collection
        /// </summary>
        private List<DiscreteValue> discreteValueCollectionItem;

        #region constructors

        /// <summary>
        /// Protected
        /// </summary>
        /// <param name="label">Parameter name</param>
        /// <param name="symbol">Symbol name</param>
        protected DiscreteParameter(string label, ParameterSymbol symbol)
            : base(label, symbol)
        {
            this.discreteValueCollectionItem = new List<DiscreteValue>();
        }

        /// <summary>
        /// Create discrete parameter
        /// </summary>
        /// <param name="label">Parameter name</param>
        /// <param name="symbol">Symbol name</param>
        /// <param name="values">Parameter values</param>
        /// <returns>Instance discrete parameter</returns>
        public static DiscreteParameter CreateDiscreteParameter(string label, ParameterSymbol symbol, params double[] values)
        {
            // The first given value becomes the current value; callers should pass the values in
            // ascending order, since first and last are read as bounds.
            DiscreteParameter discreteParameter = new DiscreteParameter(label, symbol);
            discreteParameter.AddValues(values);
            return discreteParameter;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// This parameter may be adjusted or not
        /// </summary>
        public override bool IsAdjustable
        {
            // A single value, or a list whose first and last values match, makes the parameter not
            // adjustable.
            get { return this.FirstValue != this.LastValue; }
        }

        /// <summary>
        /// This parameter's associated wrap
        /// </summary>
        public override Wrap Wrap
        {
            get
            {
                // The wrap is found by exact match on the current value; with no match the result
                // is null.
                foreach (DiscreteValue discreteValue in this.discreteValueCollectionItem)
                {
                    if (this.Value == discreteValue.Value)
                    {
                        return discreteValue.Wrap;
                    }
                }

                return null;
            }
        }

        /// <summary>
        ///  indicates if Values equals firstValue 
        /// </summary>
        public override bool IsFirstValue
        {
            // These read from index 0 and Count - 1 and throw on an empty value list.
            get { return Value == discreteValueCollectionItem[0].Value; }
        }

        /// <summary>
        /// indicates if Values equals lastValue
        /// </summary>
        public override bool IsLastValue
        {
            get { return Value == discreteValueCollectionItem[discreteValueCollectionItem.Count - 1].Value; }
        }

        /// <summary>
        /// The lower allowed value
        /// </summary>
        public override double FirstValue
        {
            get { return this.discreteValueCollectionItem[0].Value; }
        }

        /// <summary>
        /// The greater allowed value
        /// </summary>
        public override double LastValue
        {
            get
            {
                return this.discreteValueCollectionItem[this.discreteValueCollectionItem.Count - 1].Value;
            }
        }

        /// <summary>
        /// Sorted list of possible discrete value
        /// </summary>
        public override List<double> DiscreteValueCollection
        {
            get
            {
                List<double> values = new List<double>();
                foreach (DiscreteValue discreteValue in discreteValueCollectionItem)
                {
                    values.Add(discreteValue.Value);
                }
                return values;
            }
        }

        /// <summary>
        /// add a collection of values to this instance discreate value collection
        /// </summary>
        /// <param name="values">Colection of values</param>
        public override void AddValues(double[] values)
        {
            // Existing values are replaced, not appended, and any wraps or displayed values set
            // earlier are lost.
            this.discreteValueCollectionItem.Clear();
            for (int i = 0; i < values.Length; i++)
            {
                this.discreteValueCollectionItem.Add(new DiscreteValue(values[i]));
                // Only the first value added sets the current value; an empty array leaves the
                // current value unchanged.
                if (this.discreteValueCollectionItem.Count == 1)
                {
                    this.Value = values[i];
                }
            }
        }
        #endregion

        /// <summary>
        /// add a collection of values to this instance discrete value collection
        /// </summary>
        /// <param name="inferiorValues">inferior values</param>
        /// <param name="superiorValues">superior value</param>
        public override void AddWraps(double[] inferiorValues, double[] superiorValues)
        {
            if (inferiorValues == null)
            {
                throw new ArgumentNullException(null, ElectricalEquipmentExceptionResources.GetString("Equipment.Curve.Error.MissingValues", "Tinf"));
            }

            if (superiorValues == null)
            {
                throw new ArgumentNullException(null, ElectricalEquipmentExceptionResources.GetString("Equipment.Curve.Error.MissingValues", "Tsup"));
            }

            // Both arrays must have one entry per discrete value, in the same order.
            if (inferiorValues.Length != this.discreteValueCollectionItem.Count)
            {
                throw new ArgumentException(ElectricalEquipmentExceptionResources.GetString("Equipment.Curve.Error.DifferingValuesNumber", "Tinf", "parameter"));
            }

            if (superiorValues.Length != this.discreteValueCollectionItem.Count)
            {
                throw new ArgumentException(ElectricalEquipmentExceptionResources.GetString("Equipment.Curve.Error.DifferingValuesNumber", "Tsup", "parameter"));
            }

            for (int i = 0; i < this.discreteValueCollectionItem.Count; i++)
            {
                DiscreteValue discreteValue = discreteValueCollectionItem[i];

                double tabValues = discreteValue.Value;
                // A zero value cannot serve as a divisor, so the first superior value is used as
                // the reference and passed along, for example bounds 0.1 and 0.2 over 0.2 give 0.5
                // and 1.
                if (tabValues == 0)
                {
                    tabValues = superiorValues[0];
                    discreteValue.Wrap = Wrap.CreateInstance("RelativeTolerance", inferiorValues[i] / tabValues, superiorValues[i] / tabValues, tabValues);
                }
                else
                {
                    // Bounds are stored as ratios to the value, for example 9 and 11 over 10 give
                    // 0.9 and 1.1.
                    discreteValue.Wrap = Wrap.CreateInstance("RelativeTolerance", inferiorValues[i] / tabValues, superiorValues[i] / tabValues);
                }
            }
        }

        /// <summary>
        /// add a collection of displayed values to this instance discrete values
        /// </summary>
        /// <param name="displayedValues">collection of displayed values</param>
        public override void AddDisplayedValues(string[] displayedValues)
        {
            if (displayedValues == null)
            {
                throw new ArgumentNullException(null, ElectricalEquipmentExceptionResources.GetString("Equipment.Curve.Error.MissingValues", "displayed"));
            }

            if (displayedValues.Length != this.discreteValueCollectionItem.Count)
            {
                throw new ArgumentException(ElectricalEquipmentExceptionResources.GetString("Equipment.Curve.Error.DifferingValuesNumber", "displayed", "parameter"));
            }

            for (int i = 0; i < this.discreteValueCollectionItem.Count; i++)
            {
                DiscreteValue discreteValue = discreteValueCollectionItem[i];

                // An empty string keeps the default display, which is the number formatted for the
                // current culture.
                if (displayedValues[i].Length > 0)
                {
                    discreteValue.DisplayedValue = displayedValues[i];
                }
            }
        }
    }
}
