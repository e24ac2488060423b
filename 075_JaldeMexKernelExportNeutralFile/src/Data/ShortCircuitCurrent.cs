using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ShortCircuitCurrent {
        [XmlAttribute]
        public double IK3Max { get; set; }
        [XmlIgnore]
        public bool IK3MaxSpecified { get; set; }
        [XmlAttribute]
        public double IK1Max { get; set; }
        [XmlIgnore]
        public bool IK1MaxSpecified { get; set; }
        [XmlAttribute]
        public double IK1Min { get; set; }
        [XmlIgnore]
        public bool IK1MinSpecified { get; set; }
        [XmlAttribute]
        public double IK2Max { get; set; }
        [XmlIgnore]
        public bool IK2MaxSpecified { get; set; }
        [XmlAttribute]
        public double IK2Min { get; set; }
        [XmlIgnore]
        public bool IK2MinSpecified { get; set; }
        [XmlAttribute]
        public double If2Max { get; set; }
        [XmlIgnore]
        public bool If2MaxSpecified { get; set; }
        [XmlAttribute]
        public double If2Min { get; set; }
        [XmlIgnore]
        public bool If2MinSpecified { get; set; }
        [XmlAttribute]
        public double If { get; set; }
        [XmlIgnore]
        public bool IfSpecified { get; set; }
        [XmlAttribute]
        public double IP3 { get; set; }
        [XmlIgnore]
        public bool IP3Specified { get; set; }
    }
}
