using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_SoftStarterProperties {
        [XmlAttribute]
        public double RatedCurrentForMotorSizing { get; set; }
        [XmlIgnore]
        public bool RatedCurrentForMotorSizingSpecified { get; set; }
        [XmlAttribute]
        public double StartingCurrentDividedByRatedCurrent { get; set; }
        [XmlIgnore]
        public bool StartingCurrentDividedByRatedCurrentSpecified { get; set; }
    }
}
