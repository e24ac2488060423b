using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Equiment_BusbarTrunkingSystemProperties {
        [XmlAttribute]
        public BtsRange Range { get; set; }
        [XmlIgnore]
        public bool RangeSpecified { get; set; }
    }
}
