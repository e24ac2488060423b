using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class CompanyLogo {
        [XmlAttribute]
        public string ContentType { get; set; }
        [XmlText(DataType="base64Binary")]
        public byte[] Value { get; set; }
    }
}
