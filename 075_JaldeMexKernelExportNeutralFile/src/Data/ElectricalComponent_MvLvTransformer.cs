namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxo" +
        "nomy")]
    public class ElectricalComponent_MvLvTransformer {
        
        private ElectricalComponent_MvLvTransformerProperties propertiesField;
        
        private ElectricalComponent_LvLvTransformer itemField;
        
        public ElectricalComponent_MvLvTransformerProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LvLvTransformer")]
        public ElectricalComponent_LvLvTransformer Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
