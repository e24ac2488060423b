using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Equipment {
        [XmlAttribute]
        public string id { get; set; }
        public EquipmentProperties Properties { get; set; }
        public Equipment_Electrical Electrical { get; set; }
        public Equipment_Commercial Commercial { get; set; }
    }
}
