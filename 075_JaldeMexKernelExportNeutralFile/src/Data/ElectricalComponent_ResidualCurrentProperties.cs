using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_ResidualCurrentProperties {
        [XmlAttribute]
        public string EarthLeakageClass { get; set; }
        [XmlAttribute]
        public string EarthLeakageImplementation { get; set; }
        [XmlAttribute]
        public double EarthLeakageSensitivity { get; set; }
        [XmlIgnore]
        public bool EarthLeakageSensitivitySpecified { get; set; }
        [XmlAttribute]
        public bool HasDirectContactProtection { get; set; }
        [XmlIgnore]
        public bool HasDirectContactProtectionSpecified { get; set; }
        [XmlAttribute]
        public bool HasProtectionAgainstFire { get; set; }
        [XmlIgnore]
        public bool HasProtectionAgainstFireSpecified { get; set; }
    }
}
