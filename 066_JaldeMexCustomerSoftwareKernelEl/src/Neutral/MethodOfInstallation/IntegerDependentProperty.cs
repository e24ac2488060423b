using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    [Serializable]
    public class IntegerDependentProperty : DependentPropertyTyped<IntegerElectricalProperty>
    {
        public IntegerDependentProperty(IntegerElectricalProperty property)
            : base(property)
        {
        }

        /// <summary>
        /// Range cells such as "1..9" become Min 1 and Max 9.
        /// </summary>
        private static IntBounds ParseIntBounds(string value)
        {
            return new IntBounds(ParseBoundsAsString(value));
        }

        protected override bool DoesPropertyEqualsValue(string elementValue)
        {
            // A range cell matches only if the property's current limits equal it exactly, not if
            // the value falls inside it.
            if (elementValue.Contains(".."))
            {
                return DoesPropertyBoundsEqualsValue(elementValue);
            }

            return base.DoesPropertyEqualsValue(elementValue);
        }

        private bool DoesPropertyBoundsEqualsValue(string elementValue)
        {
            IntBounds bounds = ParseIntBounds(elementValue);
            return this.TypedProperty.Minimum == bounds.Min && this.TypedProperty.Maximum == bounds.Max;
        }

        protected override void SetApplicableValues(List<string> values)
        {
            if (values[0].Contains(".."))
            {
                // Several distinct ranges leave the property unchanged.
                if (values.Count > 1)
                {
                    return;
                }
                SetApplicableValues(values[0]);
                return;
            }
            TypedProperty.Value = int.Parse(values[0], CultureInfo.InvariantCulture);
        }

        protected void SetApplicableValues(string bounds)
        {
            IntBounds intBounds = ParseIntBounds(bounds);
            // The value is clamped with events muted, for example 12 with range 1..9 becomes 9, so
            // no cascade starts before the new limits are set.
            TypedProperty.IsEventEnabled = false;
            if (TypedProperty.Value < intBounds.Min)
            {
                TypedProperty.Value = intBounds.Min;
            }
            else if (TypedProperty.Value > intBounds.Max)
            {
                TypedProperty.Value = intBounds.Max;
            }
            TypedProperty.IsEventEnabled = true;
            TypedProperty.IsMaximumAuthorized = true;
            TypedProperty.IsMinimumAuthorized = true;
            TypedProperty.Minimum = intBounds.Min;
            TypedProperty.Maximum = intBounds.Max;
        }


        internal override void LoadApplicableDefaultValue(string defaultValue)
        {
            // Uses the current culture, unlike the invariant parse in SetApplicableValues.
            TypedProperty.Value = int.Parse(defaultValue, CultureInfo.CurrentCulture);
        }
    }
}
