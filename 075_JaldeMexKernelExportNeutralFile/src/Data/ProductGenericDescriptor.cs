using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public class ProductGenericDescriptor {
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string CompId { get; set; }
        public ProductGenericDescriptorSeed Seed { get; set; }
        public ProductComponentDescriptor Content { get; set; }
    }
}
