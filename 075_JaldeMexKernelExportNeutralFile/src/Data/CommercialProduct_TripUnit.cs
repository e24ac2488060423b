namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class CommercialProduct_TripUnit {
        
        private ProductManufacturer manufacturerField;
        
        private CircuitBreakerRange rangeField;
        
        private TripUnitDesignation designationField;
        
        private string rangeDisplayNameField;
        
        private string designationDisplayNameField;
        
        private rangeOfDouble voltageRangeField;
        
        private string protectedPoleCountField;
        
        private ProtectedNeutralSpecific protectedPoleSpecificNeutralField;
        
        private bool protectedPoleSpecificNeutralFieldSpecified;
        
        private string protectionField;
        
        private double ratingField;
        
        private bool ratingFieldSpecified;
        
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
        public CircuitBreakerRange Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        /// <remarks/>
        public TripUnitDesignation Designation {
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProtectedPoleCount {
            get {
                return this.protectedPoleCountField;
            }
            set {
                this.protectedPoleCountField = value;
            }
        }
        
        /// <remarks/>
        public ProtectedNeutralSpecific ProtectedPoleSpecificNeutral {
            get {
                return this.protectedPoleSpecificNeutralField;
            }
            set {
                this.protectedPoleSpecificNeutralField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtectedPoleSpecificNeutralSpecified {
            get {
                return this.protectedPoleSpecificNeutralFieldSpecified;
            }
            set {
                this.protectedPoleSpecificNeutralFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string Protection {
            get {
                return this.protectionField;
            }
            set {
                this.protectionField = value;
            }
        }
        
        /// <remarks/>
        public double Rating {
            get {
                return this.ratingField;
            }
            set {
                this.ratingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RatingSpecified {
            get {
                return this.ratingFieldSpecified;
            }
            set {
                this.ratingFieldSpecified = value;
            }
        }
    }
}
