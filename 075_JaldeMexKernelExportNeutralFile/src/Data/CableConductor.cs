namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class CableConductor {
        
        private ConductorCore conductorCoreField;
        
        private string conductorCountField;
        
        private double conductorCrossSectionField;
        
        /// <remarks/>
        public ConductorCore ConductorCore {
            get {
                return this.conductorCoreField;
            }
            set {
                this.conductorCoreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ConductorCount {
            get {
                return this.conductorCountField;
            }
            set {
                this.conductorCountField = value;
            }
        }
        
        /// <remarks/>
        public double ConductorCrossSection {
            get {
                return this.conductorCrossSectionField;
            }
            set {
                this.conductorCrossSectionField = value;
            }
        }
    }
}
