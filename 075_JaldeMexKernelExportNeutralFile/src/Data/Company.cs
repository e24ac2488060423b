using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Company {
        public string Name { get; set; }
        public string Website { get; set; }
        public CompanyLogo Logo { get; set; }
        public Address Address { get; set; }
        public PhoneNumberList PhoneNumbers { get; set; }
        [XmlAttribute(DataType="ID")]
        public string id { get; set; }
    }
}
