using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_Protection {
        public ElectricalComponent_ProtectionProperties Properties { get; set; }
        [XmlElement("CircuitBreaker", typeof(ElectricalComponent_CircuitBreaker))]
        [XmlElement("Fuse", typeof(ElectricalComponent_Fuse))]
        [XmlElement("ResidualCurrent", typeof(ElectricalComponent_ResidualCurrent))]
        [XmlElement("ThermalOverloadRelay", typeof(ElectricalComponent_ThermalOverloadRelay))]
        public object Item { get; set; }
    }
}
