using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public class ElectricalDevice_Cable {
        private ElectricalDevice_CableProperties propertiesField;
        private string cableField;
        public ElectricalDevice_CableProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string Cable {
            get {
                return this.cableField;
            }
            set {
                this.cableField = value;
            }
        }
    }
}
