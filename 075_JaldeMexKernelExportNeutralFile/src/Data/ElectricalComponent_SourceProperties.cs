namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxo" +
        "nomy")]
    public class ElectricalComponent_SourceProperties {
        
        private double earthingMassResistanceRaField;
        
        private bool earthingMassResistanceRaFieldSpecified;
        
        private double secondaryEarthingResistanceRbField;
        
        private bool secondaryEarthingResistanceRbFieldSpecified;
        
        public double EarthingMassResistanceRa {
            get {
                return this.earthingMassResistanceRaField;
            }
            set {
                this.earthingMassResistanceRaField = value;
            }
        }

        [XmlIgnore()]
        public bool EarthingMassResistanceRaSpecified {
            get {
                return this.earthingMassResistanceRaFieldSpecified;
            }
            set {
                this.earthingMassResistanceRaFieldSpecified = value;
            }
        }
        
        public double SecondaryEarthingResistanceRb {
            get {
                return this.secondaryEarthingResistanceRbField;
            }
            set {
                this.secondaryEarthingResistanceRbField = value;
            }
        }

        [XmlIgnore()]
        public bool SecondaryEarthingResistanceRbSpecified {
            get {
                return this.secondaryEarthingResistanceRbFieldSpecified;
            }
            set {
                this.secondaryEarthingResistanceRbFieldSpecified = value;
            }
        }
    }
}
