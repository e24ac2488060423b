using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Equipment_Electrical {
        public Equipment_ElectricalProperties Properties { get; set; }
        [XmlElement("Switchboard", typeof(Equipment_Switchboard))]
        [XmlElement("BusbarTrunkingSystem", typeof(Equiment_BusbarTrunkingSystem))]
        public object Item { get; set; }
        public string[] Devices { get; set; }
        public string[] Functions { get; set; }
    }
}
