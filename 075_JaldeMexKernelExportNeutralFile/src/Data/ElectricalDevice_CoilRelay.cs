namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxo" +
        "nomy")]
    public class ElectricalDevice_CoilRelay {
        
        private ElectricalDevice_CoilRelayProperties propertiesField;
        
        private ElectricalDevice_ElementaryCoilRelay itemField;
        
        private string controlCoilField;
        
        public ElectricalDevice_CoilRelayProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ElementaryCoilRelay")]
        public ElectricalDevice_ElementaryCoilRelay Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string ControlCoil {
            get {
                return this.controlCoilField;
            }
            set {
                this.controlCoilField = value;
            }
        }
    }
}
