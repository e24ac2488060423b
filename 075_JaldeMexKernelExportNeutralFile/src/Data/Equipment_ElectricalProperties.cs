using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Equipment_ElectricalProperties {
        public rangeOfDouble VoltageRange { get; set; }
        [XmlIgnore]
        public bool BreakingCapacitySpecified { get; set; }
        [XmlIgnore]
        public bool FrequencySpecified { get; set; }
        [XmlIgnore]
        public bool RatingSpecified { get; set; }
        [XmlAttribute]
        public EarthingSystem EarthingSystem { get; set; }
        [XmlIgnore]
        public bool EarthingSystemSpecified { get; set; }
        [XmlAttribute]
        public double Rating { get; set; }
        [XmlAttribute]
        public double Frequency { get; set; }
        public IP IP { get; set; }
    }
}
