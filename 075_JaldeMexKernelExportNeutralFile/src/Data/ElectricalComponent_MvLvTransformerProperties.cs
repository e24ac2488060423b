namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxo" +
        "nomy")]
    public class ElectricalComponent_MvLvTransformerProperties {
        
        private double frequencyField;
        
        private bool frequencyFieldSpecified;
        
        private string insulationField;
        
        private string lossesTypeField;
        
        private string noLoadOutputVoltageField;
        
        private string primaryConnectionTypeField;
        
        private string secondaryConnectionTypeField;
        
        private double ratedPowerField;
        
        private bool ratedPowerFieldSpecified;
        
        private double shortCircuitVoltage;
        
        public double Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }

        [XmlIgnore()]
        public bool FrequencySpecified {
            get {
                return this.frequencyFieldSpecified;
            }
            set {
                this.frequencyFieldSpecified = value;
            }
        }
        
        public string Insulation {
            get {
                return this.insulationField;
            }
            set {
                this.insulationField = value;
            }
        }
        
        public string LossesType {
            get {
                return this.lossesTypeField;
            }
            set {
                this.lossesTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string NoLoadOutputVoltage {
            get {
                return this.noLoadOutputVoltageField;
            }
            set {
                this.noLoadOutputVoltageField = value;
            }
        }
        
        public string PrimaryConnectionType {
            get {
                return this.primaryConnectionTypeField;
            }
            set {
                this.primaryConnectionTypeField = value;
            }
        }
        
        public string SecondaryConnectionType {
            get {
                return this.secondaryConnectionTypeField;
            }
            set {
                this.secondaryConnectionTypeField = value;
            }
        }
        
        public double RatedPower {
            get {
                return this.ratedPowerField;
            }
            set {
                this.ratedPowerField = value;
            }
        }

        [XmlIgnore()]
        public bool RatedPowerSpecified {
            get {
                return this.ratedPowerFieldSpecified;
            }
            set {
                this.ratedPowerFieldSpecified = value;
            }
        }
        
        public double ShortCircuitVoltage {
            get {
                return this.shortCircuitVoltage;
            }
            set {
                this.shortCircuitVoltage = value;
            }
        }
    }
}
