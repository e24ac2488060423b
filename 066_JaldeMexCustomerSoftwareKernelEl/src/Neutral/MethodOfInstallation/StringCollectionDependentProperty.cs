using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    [Serializable]
    public class StringCollectionDependentProperty : DependentPropertyTyped<StringCollectionElectricalProperty>
    {
        private StringCollectionElectricalProperty propertyAsStringCollection;

        public StringCollectionDependentProperty(
            StringCollectionElectricalProperty property) : base(property)
        {
            propertyAsStringCollection = property;
        }

        /// <summary>
        /// Keeps the current value when it is still among the new choices, otherwise falls back to
        /// the first one. An empty list throws, because values[0] is read before anything else.
        /// </summary>
        protected override void SetApplicableValues(List<string> values)
        {
            var newValue = values[0];
            if (values.Contains(propertyAsStringCollection.Value))
            {
                newValue = propertyAsStringCollection.Value;
            }
            propertyAsStringCollection.UpdateAuthorizedValues(values, newValue);
        }
    }
}
