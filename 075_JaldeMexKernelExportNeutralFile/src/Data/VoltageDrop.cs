using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class VoltageDrop {
        [XmlAttribute]
        public double Phase1Neutral { get; set; }
        [XmlIgnore]
        public bool Phase1NeutralSpecified { get; set; }
        [XmlAttribute]
        public double Phase1Phase2 { get; set; }
        [XmlIgnore]
        public bool Phase1Phase2Specified { get; set; }
        [XmlAttribute]
        public double Phase1Phase3 { get; set; }
        [XmlIgnore]
        public bool Phase1Phase3Specified { get; set; }
        [XmlAttribute]
        public double Phase2Neutral { get; set; }
        [XmlIgnore]
        public bool Phase2NeutralSpecified { get; set; }
        [XmlAttribute]
        public double Phase2Phase3 { get; set; }
        [XmlIgnore]
        public bool Phase2Phase3Specified { get; set; }
        [XmlAttribute]
        public double Phase3Neutral { get; set; }
        [XmlIgnore]
        public bool Phase3NeutralSpecified { get; set; }
        [XmlAttribute]
        public double ThreePhases { get; set; }
        [XmlIgnore]
        public bool ThreePhasesSpecified { get; set; }
    }
}
