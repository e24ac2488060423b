using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class FuseCartridgeLink {
        [XmlAttribute]
        public string FuseSize { get; set; }
        [XmlAttribute]
        public FuseTechnology1 FuseTechnology { get; set; }
        [XmlIgnore]
        public bool FuseTechnologySpecified { get; set; }
        [XmlAttribute]
        public FuseType1 FuseType { get; set; }
        [XmlIgnore]
        public bool FuseTypeSpecified { get; set; }
        [XmlAttribute]
        public double RatedCurrent { get; set; }
        [XmlIgnore]
        public bool RatedCurrentSpecified { get; set; }
    }
}
