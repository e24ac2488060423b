using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public class CommercialProduct_UPS {
        [XmlAttribute]
        public UpsRange Range { get; set; }
        [XmlAttribute]
        public string RangeDisplayName { get; set; }
        [XmlAttribute]
        public UpsDesignation Designation { get; set; }
        [XmlAttribute]
        public string DesignationDisplayName { get; set; }
        [XmlAttribute]
        public ProductManufacturer Manufacturer { get; set; }
        [XmlAttribute]
        public bool HasInternalTransfo { get; set; }
        [XmlIgnore]
        public bool HasInternalTransfoSpecified { get; set; }
        [XmlAttribute]
        public double Ik1 { get; set; }
        [XmlIgnore]
        public bool Ik1Specified { get; set; }
        [XmlAttribute]
        public double Ik2 { get; set; }
        [XmlIgnore]
        public bool Ik2Specified { get; set; }
        [XmlAttribute]
        public double Ik3 { get; set; }
        [XmlIgnore]
        public bool Ik3Specified { get; set; }
        [XmlAttribute]
        public double Losses { get; set; }
        [XmlIgnore]
        public bool LossesSpecified { get; set; }
        [XmlAttribute]
        public string nbR1 { get; set; }
        [XmlAttribute]
        public string nbR2 { get; set; }
        [XmlAttribute]
        public double OverloadLimit { get; set; }
        [XmlIgnore]
        public bool OverloadLimitSpecified { get; set; }
        [XmlAttribute]
        public double OverloadLimitTime { get; set; }
        [XmlIgnore]
        public bool OverloadLimitTimeSpecified { get; set; }
        [XmlAttribute]
        public bool R1R2Mutualized { get; set; }
        [XmlIgnore]
        public bool R1R2MutualizedSpecified { get; set; }
        [XmlAttribute]
        public double Sr { get; set; }
        [XmlIgnore]
        public bool SrSpecified { get; set; }
        [XmlAttribute]
        public string Type { get; set; }
        public rangeOfDouble VoltageRange { get; set; }
        public rangeOfDouble BatteryBackupTime { get; set; }
    }
}
