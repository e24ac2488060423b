using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Configuration
{
    /// <summary>
    /// A characteristic as a characteristic group lists it: one that is configured on the product, with
    /// its current values.
    /// </summary>
    public class ConfigurableCharacteristic : ConfiguredCharacteristic
    {
        public ConfigurableCharacteristic(string identifier, Descriptor descriptor, IEnumerable<ValueDescriptor> currentValues)
            : base(identifier, descriptor, currentValues)
        {
        }
    }
}
