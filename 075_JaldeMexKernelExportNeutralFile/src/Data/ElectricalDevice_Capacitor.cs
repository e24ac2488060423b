using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public class ElectricalDevice_Capacitor {
        private ElectricalDevice_CapacitorProperties propertiesField;
        private string capacitorField;
        public ElectricalDevice_CapacitorProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string Capacitor {
            get {
                return this.capacitorField;
            }
            set {
                this.capacitorField = value;
            }
        }
    }
}
