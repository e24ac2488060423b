namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class CommercialProduct_CircuitBreakerSettings {
        
        private double ildField;
        
        private bool ildFieldSpecified;
        
        private double tldField;
        
        private bool tldFieldSpecified;
        
        private double isdField;
        
        private bool isdFieldSpecified;
        
        private bool i2tField;
        
        private bool i2tFieldSpecified;
        
        private double tsdField;
        
        private bool tsdFieldSpecified;
        
        private bool inhibitedField;
        
        private bool inhibitedFieldSpecified;
        
        private double iidField;
        
        private bool iidFieldSpecified;
        
        private double tiField;
        
        private bool tiFieldSpecified;

        /// <remarks/>
        public double Ild {
            get {
                return this.ildField;
            }
            set {
                this.ildField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IldSpecified {
            get {
                return this.ildFieldSpecified;
            }
            set {
                this.ildFieldSpecified = value;
            }
        }

        /// <remarks/>
        public double Tld {
            get {
                return this.tldField;
            }
            set {
                this.tldField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TldSpecified {
            get {
                return this.tldFieldSpecified;
            }
            set {
                this.tldFieldSpecified = value;
            }
        }

        /// <remarks/>
        public double Isd {
            get {
                return this.isdField;
            }
            set {
                this.isdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsdSpecified {
            get {
                return this.isdFieldSpecified;
            }
            set {
                this.isdFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool I2t {
            get {
                return this.i2tField;
            }
            set {
                this.i2tField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool I2tSpecified {
            get {
                return this.i2tFieldSpecified;
            }
            set {
                this.i2tFieldSpecified = value;
            }
        }

        /// <remarks/>
        public double Tsd {
            get {
                return this.tsdField;
            }
            set {
                this.tsdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TsdSpecified {
            get {
                return this.tsdFieldSpecified;
            }
            set {
                this.tsdFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool Inhibited {
            get {
                return this.inhibitedField;
            }
            set {
                this.inhibitedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InhibitedSpecified {
            get {
                return this.inhibitedFieldSpecified;
            }
            set {
                this.inhibitedFieldSpecified = value;
            }
        }

        /// <remarks/>
        public double Iid {
            get {
                return this.iidField;
            }
            set {
                this.iidField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IidSpecified {
            get {
                return this.iidFieldSpecified;
            }
            set {
                this.iidFieldSpecified = value;
            }
        }

        /// <remarks/>
        public double Ti {
            get {
                return this.tiField;
            }
            set {
                this.tiField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TiSpecified {
            get {
                return this.tiFieldSpecified;
            }
            set {
                this.tiFieldSpecified = value;
            }
        }
    }
}
