using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    [Serializable]
    public class StringDependentProperty : DependentPropertyTyped<StringElectricalProperty>
    {
        public StringDependentProperty(StringElectricalProperty property) : base(property)
        {
        }

        /// <summary>
        /// Always takes the first choice, even when the current value is still listed. An empty
        /// list throws.
        /// </summary>
        protected override void SetApplicableValues(List<string> values)
        {
            TypedProperty.Value = values[0];
        }
    }
}
