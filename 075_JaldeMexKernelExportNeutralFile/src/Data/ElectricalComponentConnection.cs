using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponentConnection {
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public string EndpointA { get; set; }
        [XmlAttribute]
        public string EndpointB { get; set; }
        public ConnectionOrientationList Orientations { get; set; }
    }
}
