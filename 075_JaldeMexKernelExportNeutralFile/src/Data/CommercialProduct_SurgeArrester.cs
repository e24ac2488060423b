using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public class CommercialProduct_SurgeArrester {
        [XmlIgnore]
        public bool RiskCategorySpecified { get; set; }
        [XmlAttribute]
        public string Polarity { get; set; }
        [XmlAttribute]
        public double Un { get; set; }
        [XmlIgnore]
        public bool UnSpecified { get; set; }
        [XmlAttribute]
        public double Imax { get; set; }
        [XmlIgnore]
        public bool ImaxSpecified { get; set; }
        [XmlAttribute]
        public double Isc { get; set; }
        [XmlIgnore]
        public bool IscSpecified { get; set; }
        [XmlAttribute]
        public ProductManufacturer Manufacturer { get; set; }
        [XmlAttribute]
        public SurgeArresterRange Range { get; set; }
        [XmlAttribute]
        public string RangeDisplayName { get; set; }
        [XmlAttribute]
        public SurgeArresterDesignation Designation { get; set; }
        [XmlAttribute]
        public string DesignationDisplayName { get; set; }
        [XmlAttribute]
        public TypeOfSurgeArrester TypeOfSPD { get; set; }
        [XmlIgnore]
        public bool TypeOfSPDSpecified { get; set; }
        [XmlAttribute]
        public DisconnectorImplementation DisconnectorImplementation { get; set; }
        [XmlIgnore]
        public bool DisconnectorImplementationSpecified { get; set; }
        [XmlAttribute]
        public OverVoltageRiskCategory RiskCategory { get; set; }
    }
}
