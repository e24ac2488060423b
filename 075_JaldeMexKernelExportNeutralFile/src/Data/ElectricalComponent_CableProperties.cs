using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_CableProperties {
        [XmlAttribute]
        public double Length { get; set; }
        [XmlIgnore]
        public bool LengthSpecified { get; set; }
        [XmlIgnore]
        public bool PEConductorTypeSpecified { get; set; }
        public CableMethodOfInstallation InstallationMethod { get; set; }
        [XmlAttribute]
        public CableInsulation1 Insulation { get; set; }
        [XmlIgnore]
        public bool InsulationSpecified { get; set; }
        [XmlAttribute]
        public ConductorType LiveConductorType { get; set; }
        [XmlIgnore]
        public bool LiveConductorTypeSpecified { get; set; }
        [XmlAttribute]
        public ConductorType PEConductorType { get; set; }
    }
}
