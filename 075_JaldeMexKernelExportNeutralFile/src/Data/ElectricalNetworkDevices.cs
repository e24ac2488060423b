using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ElectricalNetworkDevices {
        private ElectricalDevice[] deviceField;
        [System.Xml.Serialization.XmlElementAttribute("Device")]
        public ElectricalDevice[] Device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
    }
}
