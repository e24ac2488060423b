using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_PowerProperties {
        [XmlAttribute]
        public string RatedCurrent { get; set; }
        [XmlAttribute]
        public PoleDescriptionType SwitchedPoleDescription { get; set; }
        [XmlIgnore]
        public bool SwitchedPoleDescriptionSpecified { get; set; }
    }
}
