namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ElectricalComponentTerminals {
        
        private ElectricalComponentTerminal[] terminalField;
        
        [System.Xml.Serialization.XmlElementAttribute("Terminal")]
        public ElectricalComponentTerminal[] Terminal {
            get {
                return this.terminalField;
            }
            set {
                this.terminalField = value;
            }
        }
    }
}
