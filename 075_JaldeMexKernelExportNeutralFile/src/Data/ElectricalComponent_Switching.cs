using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_Switching {
        public ElectricalComponent_SwitchingProperties Properties { get; set; }
        [XmlElement("Power", typeof(ElectricalComponent_Power))]
        [XmlElement("SoftStarter", typeof(ElectricalComponent_SoftStarter))]
        [XmlElement("VariableSpeedDrive", typeof(ElectricalComponent_VariableSpeedDrive))]
        public object Item { get; set; }
    }
}
