using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class rangeOfDoubleMaximum {
        [XmlAttribute]
        public double Value { get; set; }
        [XmlAttribute]
        public bool IsInclusive { get; set; }
    }
}
