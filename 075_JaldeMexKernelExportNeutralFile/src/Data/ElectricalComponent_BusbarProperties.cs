using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_BusbarProperties {
        [XmlAttribute]
        public string EquipotentialBoundingTypeOf { get; set; }
        [XmlAttribute]
        public double ReactivePowerForCompensationThreshold { get; set; }
        [XmlIgnore]
        public bool ReactivePowerForCompensationThresholdSpecified { get; set; }
    }
}
