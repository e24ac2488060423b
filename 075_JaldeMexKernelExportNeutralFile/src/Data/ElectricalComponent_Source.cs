namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxo" +
        "nomy")]
    public class ElectricalComponent_Source {
        
        private ElectricalComponent_SourceProperties propertiesField;
        
        private object itemField;
        
        public ElectricalComponent_SourceProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MvLvTransformer", typeof(ElectricalComponent_MvLvTransformer))]
        [System.Xml.Serialization.XmlElementAttribute("SynchronousGenerator", typeof(ElectricalComponent_SynchronousGenerator))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
