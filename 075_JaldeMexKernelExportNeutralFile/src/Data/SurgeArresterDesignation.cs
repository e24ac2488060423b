using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public enum SurgeArresterDesignation {
        Item,
        PRD125r,
        PRD1Master,
        PRF1Master,
        iPF20,
        iPF40,
        iPF40r,
        iPF65,
        iPF65r,
        iPF8,
        iPRD20,
        iPRD20r,
        iPRD20rIT,
        iPRD40,
        iPRD40r,
        iPRD40rIT,
        iPRD65r,
        iPRD65rIT,
        iPRD8,
        iPRD8IT,
        iPRD8r,
        iPRF1125r,
        iQuickPF10,
        iQuickPRD20r,
        iQuickPRD40r,
        iQuickPRD8r
    }
}
