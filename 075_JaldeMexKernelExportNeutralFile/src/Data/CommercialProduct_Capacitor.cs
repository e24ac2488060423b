namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class CommercialProduct_Capacitor {
        
        private ProductManufacturer manufacturerField;
        
        private CapacitorRange rangeField;
        
        private ProductDesignation designationField;
        
        private string rangeDisplayNameField;
        
        private string designationDisplayNameField;
        
        private rangeOfDouble voltageRangeField;
        
        private CapacitorGradins capacitorGradinsField;
        
        private bool capacitorGradinsFieldSpecified;
        
        private CapacitorNature capacitorNatureField;
        
        private bool capacitorNatureFieldSpecified;
        
        private CapacitorType capacitorTypeField;
        
        private bool capacitorTypeFieldSpecified;
        
        private double qrField;
        
        private bool qrFieldSpecified;
        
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
        public CapacitorRange Range {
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
        public CapacitorGradins CapacitorGradins {
            get {
                return this.capacitorGradinsField;
            }
            set {
                this.capacitorGradinsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapacitorGradinsSpecified {
            get {
                return this.capacitorGradinsFieldSpecified;
            }
            set {
                this.capacitorGradinsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public CapacitorNature CapacitorNature {
            get {
                return this.capacitorNatureField;
            }
            set {
                this.capacitorNatureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapacitorNatureSpecified {
            get {
                return this.capacitorNatureFieldSpecified;
            }
            set {
                this.capacitorNatureFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public CapacitorType CapacitorType {
            get {
                return this.capacitorTypeField;
            }
            set {
                this.capacitorTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapacitorTypeSpecified {
            get {
                return this.capacitorTypeFieldSpecified;
            }
            set {
                this.capacitorTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double Qr {
            get {
                return this.qrField;
            }
            set {
                this.qrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QrSpecified {
            get {
                return this.qrFieldSpecified;
            }
            set {
                this.qrFieldSpecified = value;
            }
        }
    }
}
