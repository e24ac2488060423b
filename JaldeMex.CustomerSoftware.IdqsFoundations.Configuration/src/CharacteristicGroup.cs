using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Configuration
{
    /// <summary>
    /// A named group of the characteristics of a product or part, shown or hidden as a whole.
    /// </summary>
    public class CharacteristicGroup
    {
        private readonly IGlobalObject<string> name;
        private readonly IList<ConfigurableCharacteristic> characteristics;
        private readonly bool visible;
        private readonly string id;

        public CharacteristicGroup(IGlobalObject<string> name, IList<ConfigurableCharacteristic> characteristics, bool visible, string id, bool expanded)
        {
            if (characteristics == null)
                throw new ArgumentNullException("characteristics");

            this.name = name;
            this.characteristics = characteristics;
            this.visible = visible;
            this.id = id;
        }

        public IGlobalObject<string> Name
        {
            get { return name; }
        }

        public IList<ConfigurableCharacteristic> Characteristics
        {
            get { return characteristics; }
        }

        public bool Visible
        {
            get { return visible; }
        }

        public string Id
        {
            get { return id; }
        }
    }
}
