namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class CommercialProduct_Cable {
        
        private ProductManufacturer manufacturerField;
        
        private ProductRange rangeField;
        
        private ProductDesignation designationField;
        
        private string rangeDisplayNameField;
        
        private string designationDisplayNameField;
        
        private rangeOfDouble voltageRangeField;
        
        private CableInsulation insulationField;
        
        private bool insulationFieldSpecified;
        
        private CableConstitution constitutionField;
        
        private bool constitutionFieldSpecified;
        
        private string phaseCountField;
        
        private CableConductor pENField;
        
        private CableConductor peField;
        
        private CableConductor phaseField;
        
        private CableConductor neutralField;
        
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
        public ProductRange Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        /// <remarks/>
        public ProductDesignation Designation {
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
        public CableInsulation Insulation {
            get {
                return this.insulationField;
            }
            set {
                this.insulationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsulationSpecified {
            get {
                return this.insulationFieldSpecified;
            }
            set {
                this.insulationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public CableConstitution Constitution {
            get {
                return this.constitutionField;
            }
            set {
                this.constitutionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConstitutionSpecified {
            get {
                return this.constitutionFieldSpecified;
            }
            set {
                this.constitutionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string PhaseCount {
            get {
                return this.phaseCountField;
            }
            set {
                this.phaseCountField = value;
            }
        }
        
        /// <remarks/>
        public CableConductor PEN {
            get {
                return this.pENField;
            }
            set {
                this.pENField = value;
            }
        }
        
        /// <remarks/>
        public CableConductor PE {
            get {
                return this.peField;
            }
            set {
                this.peField = value;
            }
        }
        
        /// <remarks/>
        public CableConductor Phase {
            get {
                return this.phaseField;
            }
            set {
                this.phaseField = value;
            }
        }
        
        /// <remarks/>
        public CableConductor Neutral {
            get {
                return this.neutralField;
            }
            set {
                this.neutralField = value;
            }
        }
    }
}
