using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Person {
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public CompanyREF Company { get; set; }
        public Address Address { get; set; }
        public PhoneNumberList PhoneNumbers { get; set; }
        [XmlAttribute(DataType="ID")]
        public string id { get; set; }
    }
}
