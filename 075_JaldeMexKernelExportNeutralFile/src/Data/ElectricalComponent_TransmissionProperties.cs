using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_TransmissionProperties {
        [XmlAttribute]
        public double DeltaUMax { get; set; }
        [XmlAttribute]
        public double UserCorrectionFactor { get; set; }
        [XmlIgnore]
        public bool DeltaUMaxSpecified { get; set; }
        [XmlIgnore]
        public bool UserCorrectionFactorSpecified { get; set; }
        [XmlAttribute]
        public ConductorCore_Elec NeutralConductorCore { get; set; }
        [XmlIgnore]
        public bool NeutralConductorCoreSpecified { get; set; }
        [XmlAttribute]
        public ConductorCore_Elec PEConductorCore { get; set; }
        [XmlIgnore]
        public bool PEConductorCoreSpecified { get; set; }
        [XmlAttribute]
        public ConductorCore_Elec PhaseConductorCore { get; set; }
        [XmlIgnore]
        public bool PhaseConductorCoreSpecified { get; set; }
    }
}
