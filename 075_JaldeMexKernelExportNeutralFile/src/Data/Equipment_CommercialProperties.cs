using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Equipment_CommercialProperties {
        [XmlIgnore]
        public bool RangeSpecified { get; set; }
        [XmlIgnore]
        public bool BreakingCapacitySpecified { get; set; }
        [XmlIgnore]
        public bool FrequencySpecified { get; set; }
        [XmlIgnore]
        public bool RatingSpecified { get; set; }
        [XmlAttribute]
        public IK IK { get; set; }
        [XmlIgnore]
        public bool IKSpecified { get; set; }
        [XmlAttribute]
        public double Frequency { get; set; }
        [XmlAttribute]
        public EquipmentRange Range { get; set; }
        [XmlAttribute]
        public double Rating { get; set; }
        public rangeOfDouble VoltageRange { get; set; }
        public IP IP { get; set; }
        [XmlAttribute]
        public bool FirePreventionWish { get; set; }
        [XmlAttribute]
        public ConnectivityType Connectivity { get; set; }
    }
}
