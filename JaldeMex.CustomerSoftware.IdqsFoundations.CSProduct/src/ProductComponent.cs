using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.ProductData;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSProduct
{
    /// <summary>
    /// A node of a configured product: the part it stands for, its characteristics (loose or in groups)
    /// and the components it is made of.
    /// </summary>
    public class ProductComponent
    {
        private readonly PartId partId;
        private readonly IGlobalObject<string> name;
        private readonly List<ConfiguredCharacteristic> characteristics = new List<ConfiguredCharacteristic>();
        private readonly List<CharacteristicGroup> characteristicGroups = new List<CharacteristicGroup>();
        private readonly List<ProductComponent> children = new List<ProductComponent>();

        public ProductComponent(PartId partId, IGlobalObject<string> name)
        {
            this.partId = partId;
            this.name = name;
        }

        public PartId PartId
        {
            get { return partId; }
        }

        public IGlobalObject<string> Name
        {
            get { return name; }
        }

        public IList<ConfiguredCharacteristic> Characteristics
        {
            get { return characteristics; }
        }

        public IList<CharacteristicGroup> CharacteristicGroups
        {
            get { return characteristicGroups; }
        }

        public IList<ProductComponent> Children
        {
            get { return children; }
        }
    }
}
