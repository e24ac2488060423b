using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalFunction {
        public ElectricalFunction_Capacitor CapacitorFunction { get; set; }
        public string[] Components { get; set; }
        public ElectricalFunction_Coupling CouplingFunction { get; set; }
        public ElectricalFunctionExploitationModes ExploitationModes { get; set; }
        public ElectricalFunction_Distribution DistributionFunction { get; set; }
        public ElectricalFunction_Converter ConverterFunction { get; set; }
        public ElectricalFunction_Transmission TransmissionFunction { get; set; }
        public ElectricalFunction_Source SourceFunction { get; set; }
        public ElectricalFunction_Receiver ReceiverFunction { get; set; }
        public ElectricalFunction_Switchgear SwitchgearFunction { get; set; }
        [XmlAttribute]
        public string id { get; set; }
    }
}
