using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class CableMethodOfInstallation {
        [XmlAttribute]
        public string AdditionalTouchingCircuitsNumberOf { get; set; }
        [XmlAttribute]
        public double AmbientTemperatureAir { get; set; }
        [XmlAttribute]
        public double AmbientTemperatureGround { get; set; }
        [XmlAttribute]
        public string ArrangementTouchingCircuit { get; set; }
        [XmlAttribute]
        public string Description { get; set; }
        [XmlAttribute]
        public double F2TouchingConductorsForOneCable { get; set; }
        [XmlAttribute]
        public double GroundThermalResistivity { get; set; }
        [XmlAttribute]
        public string InstallationMethodNumber { get; set; }
        [XmlAttribute]
        public string InstallationSystem { get; set; }
        [XmlAttribute]
        public double NeutralThdi3FactorF3 { get; set; }
        [XmlAttribute]
        public string NumberOfTrays { get; set; }
        [XmlAttribute]
        public double ProtectionCoefficientK3 { get; set; }
        [XmlAttribute]
        public string ReferenceMethod { get; set; }
        [XmlAttribute]
        public string Situation { get; set; }
        [XmlAttribute]
        public double SoilThermalResistivityFactorF3 { get; set; }
        [XmlAttribute]
        public string SubInstallationSystem { get; set; }
        [XmlAttribute]
        public double TemperatureFactorF1 { get; set; }
        [XmlAttribute]
        public double TouchingConductorsFactorF2 { get; set; }
        [XmlIgnore]
        public bool AmbientTemperatureAirSpecified { get; set; }
        [XmlIgnore]
        public bool AmbientTemperatureGroundSpecified { get; set; }
        [XmlIgnore]
        public bool F2TouchingConductorsForOneCableSpecified { get; set; }
        [XmlIgnore]
        public bool GroundThermalResistivitySpecified { get; set; }
        [XmlIgnore]
        public bool NeutralThdi3FactorF3Specified { get; set; }
        [XmlIgnore]
        public bool ProtectionCoefficientK3Specified { get; set; }
        [XmlIgnore]
        public bool SoilThermalResistivityFactorF3Specified { get; set; }
        [XmlIgnore]
        public bool TemperatureFactorF1Specified { get; set; }
        [XmlIgnore]
        public bool TouchingConductorsFactorF2Specified { get; set; }
    }
}
