namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class CommercialProduct_BTS {
        
        private ProductManufacturer manufacturerField;
        
        private BtsRange rangeField;
        
        private BtsDesignation designationField;
        
        private string rangeDisplayNameField;
        
        private string designationDisplayNameField;
        
        private rangeOfDouble voltageRangeField;
        
        private string btsConstitutionField;
        
        private ConductorCore conductorCoreField;
        
        private bool conductorCoreFieldSpecified;
        
        private Polarity polarityField;
        
        private bool polarityFieldSpecified;
        
        /// <remarks/>
        public ProductManufacturer Manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        /// <remarks/>
        public BtsRange Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        /// <remarks/>
        public BtsDesignation Designation {
            get {
                return this.designationField;
            }
            set {
                this.designationField = value;
            }
        }
        
        /// <remarks/>
        public string RangeDisplayName {
            get {
                return this.rangeDisplayNameField;
            }
            set {
                this.rangeDisplayNameField = value;
            }
        }
        
        /// <remarks/>
        public string DesignationDisplayName {
            get {
                return this.designationDisplayNameField;
            }
            set {
                this.designationDisplayNameField = value;
            }
        }
        
        /// <remarks/>
        public rangeOfDouble VoltageRange {
            get {
                return this.voltageRangeField;
            }
            set {
                this.voltageRangeField = value;
            }
        }
        
        /// <remarks/>
        public string BtsConstitution {
            get {
                return this.btsConstitutionField;
            }
            set {
                this.btsConstitutionField = value;
            }
        }
        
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConductorCoreSpecified {
            get {
                return this.conductorCoreFieldSpecified;
            }
            set {
                this.conductorCoreFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public Polarity Polarity {
            get {
                return this.polarityField;
            }
            set {
                this.polarityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PolaritySpecified {
            get {
                return this.polarityFieldSpecified;
            }
            set {
                this.polarityFieldSpecified = value;
            }
        }
    }
}
