namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxo" +
        "nomy")]
    public class ElectricalComponent_LvLvTransformerProperties {
        
        private double k1Field;
        
        private bool k1FieldSpecified;
        
        private string primaryPolarityField;
        
        private string transformerTypeField;
        
        public double K1 {
            get {
                return this.k1Field;
            }
            set {
                this.k1Field = value;
            }
        }

        [XmlIgnore()]
        public bool K1Specified {
            get {
                return this.k1FieldSpecified;
            }
            set {
                this.k1FieldSpecified = value;
            }
        }
        
        public string PrimaryPolarity {
            get {
                return this.primaryPolarityField;
            }
            set {
                this.primaryPolarityField = value;
            }
        }
        
        public string TransformerType {
            get {
                return this.transformerTypeField;
            }
            set {
                this.transformerTypeField = value;
            }
        }
    }
}
