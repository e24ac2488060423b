using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalFunction_Receiver {
        [XmlIgnore]
        public bool TypeSpecified { get; set; }
        [XmlAttribute]
        public ElectricalFunction_ReceiverType Type { get; set; }
    }
}
