using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public class CommercialProduct_VariableSpeedDrive {
        [XmlAttribute]
        public VariableSpeedDriveDesignation Designation { get; set; }
        [XmlAttribute]
        public string DesignationDisplayName { get; set; }
        [XmlAttribute]
        public ProductManufacturer Manufacturer { get; set; }
        [XmlAttribute]
        public ProductRange Range { get; set; }
        [XmlAttribute]
        public Polarity Polarity { get; set; }
        [XmlAttribute]
        public double IscMax { get; set; }
        [XmlAttribute]
        public double IscMaxWithInductor { get; set; }
        [XmlAttribute]
        public double MotorPower { get; set; }
        [XmlAttribute]
        public double ITransientMAx { get; set; }
        [XmlAttribute]
        public PermissibleTransientOvertorque PermissibleTransientOvertorque { get; set; }
        [XmlAttribute]
        public double TransientOvertoque { get; set; }
        public IP IP { get; set; }
    }
}
