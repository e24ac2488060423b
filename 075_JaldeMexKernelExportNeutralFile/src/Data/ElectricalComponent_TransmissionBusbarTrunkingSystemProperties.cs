using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_TransmissionBusbarTrunkingSystemProperties {
        [XmlAttribute]
        public double AmbientTemperatureAir { get; set; }
        [XmlIgnore]
        public bool AmbientTemperatureAirSpecified { get; set; }
        [XmlAttribute]
        public string BusbarTrunkingSystemType { get; set; }
        [XmlAttribute]
        public bool CoordinationWithCircuitBreaker { get; set; }
        [XmlIgnore]
        public bool CoordinationWithCircuitBreakerSpecified { get; set; }
    }
}
