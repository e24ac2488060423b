using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class PhoneNumberListPhone {
        [XmlAttribute]
        public PhoneNumberListPhoneKind Kind { get; set; }
        [XmlText]
        public string Value { get; set; }
    }
}
