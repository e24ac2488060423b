using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Configuration
{
    /// <summary>
    /// A characteristic of a product or part with the values it holds now.
    /// </summary>
    public class ConfiguredCharacteristic
    {
        private readonly string identifier;
        private readonly Descriptor descriptor;
        private readonly IEnumerable<ValueDescriptor> currentValues;

        public ConfiguredCharacteristic(string identifier, Descriptor descriptor, IEnumerable<ValueDescriptor> currentValues)
        {
            if (identifier == null)
                throw new ArgumentNullException("identifier");
            if (descriptor == null)
                throw new ArgumentNullException("descriptor");

            this.identifier = identifier;
            this.descriptor = descriptor;
            this.currentValues = currentValues;
        }

        /// <summary>
        /// Identifies the characteristic among those of a product; a characteristic that stands in
        /// several groups has the same identifier in each.
        /// </summary>
        public string Identifier
        {
            get { return identifier; }
        }

        public Descriptor Descriptor
        {
            get { return descriptor; }
        }

        /// <summary>
        /// The values the characteristic holds, or null when it holds none.
        /// </summary>
        public IEnumerable<ValueDescriptor> CurrentValues
        {
            get { return currentValues; }
        }
    }
}
