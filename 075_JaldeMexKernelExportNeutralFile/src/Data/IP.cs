using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class IP {
        [XmlAttribute]
        public IPSolid Solid { get; set; }
        [XmlAttribute]
        public IPLiquid Liquid { get; set; }
    }
}
