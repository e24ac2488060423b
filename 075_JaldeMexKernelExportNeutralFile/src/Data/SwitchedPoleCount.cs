using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public enum SwitchedPoleCount {
        [XmlEnum("1P")]
        Item1P,
        [XmlEnum("2P")]
        Item2P,
        [XmlEnum("3P")]
        Item3P,
        [XmlEnum("4P")]
        Item4P
    }
}
