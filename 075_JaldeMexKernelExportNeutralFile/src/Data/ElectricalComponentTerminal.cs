using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponentTerminal {
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public PolarityType Polarity { get; set; }
        [XmlIgnore]
        public bool PolaritySpecified { get; set; }
        [XmlAttribute]
        public EarthingSystem SystemEarthingManagement { get; set; }
        [XmlIgnore]
        public bool SystemEarthingManagementSpecified { get; set; }
        [XmlAttribute]
        public double Voltage { get; set; }
        [XmlIgnore]
        public bool VoltageSpecified { get; set; }
    }
}
