using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ThreePhasesCurrent {
        [XmlAttribute]
        public double Phase1 { get; set; }
        [XmlIgnore]
        public bool Phase1Specified { get; set; }
        [XmlAttribute]
        public double Phase2 { get; set; }
        [XmlIgnore]
        public bool Phase2Specified { get; set; }
        [XmlAttribute]
        public double Phase3 { get; set; }
        [XmlIgnore]
        public bool Phase3Specified { get; set; }
    }
}
