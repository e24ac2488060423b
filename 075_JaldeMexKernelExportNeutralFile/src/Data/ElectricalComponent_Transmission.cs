using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_Transmission {
        public ElectricalComponent_TransmissionProperties Properties { get; set; }
        [XmlElement("TransmissionBusbarTrunkingSystem", typeof(ElectricalComponent_TransmissionBusbarTrunkingSystem))]
        [XmlElement("Cable", typeof(ElectricalComponent_Cable))]
        public object Item { get; set; }
    }
}
