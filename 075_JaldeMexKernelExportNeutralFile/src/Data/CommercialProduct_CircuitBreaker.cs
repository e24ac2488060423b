namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class CommercialProduct_CircuitBreaker {
        
        private ProductManufacturer manufacturerField;
        
        private CircuitBreakerRange rangeField;
        
        private CircuitBreakerDesignation designationField;
        
        private string rangeDisplayNameField;
        
        private string designationDisplayNameField;
        
        private rangeOfDouble voltageRangeField;
        
        private MountingMode mountingModeField;
        
        private bool mountingModeFieldSpecified;
        
        private double ratingField;
        
        private bool ratingFieldSpecified;
        
        private string standardTypeOfField;
        
        private SwitchedPoleCount switchedPoleCountField;
        
        private bool switchedPoleCountFieldSpecified;
        
        private string protectedPoleCountField;
        
        private ProtectedNeutralSpecific protectedPoleSpecificNeutralField;
        
        private bool protectedPoleSpecificNeutralFieldSpecified;
        
        private double breakingCapacityField;
        
        private bool breakingCapacityFieldSpecified;
        
        private ControlType controlTypeField;
        
        private bool controlTypeFieldSpecified;
        
        private CommercialProduct_CircuitBreakerSettings settingsField;
        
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
        public CircuitBreakerDesignation Designation {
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
        public MountingMode MountingMode {
            get {
                return this.mountingModeField;
            }
            set {
                this.mountingModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MountingModeSpecified {
            get {
                return this.mountingModeFieldSpecified;
            }
            set {
                this.mountingModeFieldSpecified = value;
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
        
        /// <remarks/>
        public string StandardTypeOf {
            get {
                return this.standardTypeOfField;
            }
            set {
                this.standardTypeOfField = value;
            }
        }
        
        /// <remarks/>
        public SwitchedPoleCount SwitchedPoleCount {
            get {
                return this.switchedPoleCountField;
            }
            set {
                this.switchedPoleCountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SwitchedPoleCountSpecified {
            get {
                return this.switchedPoleCountFieldSpecified;
            }
            set {
                this.switchedPoleCountFieldSpecified = value;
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
        public double BreakingCapacity {
            get {
                return this.breakingCapacityField;
            }
            set {
                this.breakingCapacityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreakingCapacitySpecified {
            get {
                return this.breakingCapacityFieldSpecified;
            }
            set {
                this.breakingCapacityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ControlType ControlType {
            get {
                return this.controlTypeField;
            }
            set {
                this.controlTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ControlTypeSpecified {
            get {
                return this.controlTypeFieldSpecified;
            }
            set {
                this.controlTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public CommercialProduct_CircuitBreakerSettings Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
    }
}
