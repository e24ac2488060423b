using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    [Serializable]
    public class DoubleDependentProperty : DependentPropertyTyped<DoubleElectricalProperty>
    {
        public DoubleDependentProperty(DoubleElectricalProperty property):base(property)
        {
        }

        protected override void SetApplicableValues(List<string> values)
        {
            if (values.Count != 1)
            {
                // A double takes exactly one value; several rows disagreeing on it is a data
                // error.
                throw new MoiParsingException("Set values in double" + string.Join(", ", values));
            }
            // Invariant culture, so "0.5" parses the same on every machine locale.
            TypedProperty.Value = double.Parse(values[0], CultureInfo.InvariantCulture);
        }

        internal override void LoadApplicableDefaultValue(string defaultValue)
        {
            TypedProperty.Value = double.Parse(defaultValue, CultureInfo.InvariantCulture);
        }
    }
}
