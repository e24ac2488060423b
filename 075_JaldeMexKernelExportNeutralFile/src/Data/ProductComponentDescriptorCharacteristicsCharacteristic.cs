using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public class ProductComponentDescriptorCharacteristicsCharacteristic {
        [XmlAttribute]
        public string Id { get; set; }
        public ProductComponentDescriptorCharacteristicsCharacteristicSetValues SetValues { get; set; }
    }
}
