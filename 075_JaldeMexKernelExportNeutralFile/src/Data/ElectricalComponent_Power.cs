using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_Power {
        public ElectricalComponent_PowerProperties Properties { get; set; }
        [XmlElement("Protection", typeof(ElectricalComponent_Protection))]
        [XmlElement("Contactor", typeof(ElectricalComponent_Contactor))]
        [XmlElement("Switch", typeof(ElectricalComponent_Switch))]
        public object Item { get; set; }
    }
}
