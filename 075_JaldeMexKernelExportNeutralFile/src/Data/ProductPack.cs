namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ProductPack {
        
        private ProductPackProduct productField;
        
        private ProductPackInstances instancesField;
        
        private Entity_ExtensionList extensionsField;
        
        private string idField;
        
        private string descriptorField;

        private string compFieldId;
                
        /// <remarks/>
        public string CompId {
            get {
                return this.compFieldId;
            }
            set {
                this.compFieldId = value;
            }
        }

        /// <remarks/>
        public ProductPackProduct Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        /// <remarks/>
        public ProductPackInstances Instances {
            get {
                return this.instancesField;
            }
            set {
                this.instancesField = value;
            }
        }
        
        /// <remarks/>
        public Entity_ExtensionList Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string Descriptor {
            get {
                return this.descriptorField;
            }
            set {
                this.descriptorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ProductPackProduct {
        
        private ProductPackProductBTS[] bTSField;
        
        private ProductPackProductCable[] cableField;
        
        private ProductPackProductCapacitor[] capacitorField;
        
        private ProductPackProductCircuitBreaker[] circuitBreakerField;
        
        private ProductPackProductContactor[] contactorField;
        
        private ProductPackProductFuseCombinationUnit[] fuseCombinationUnitField;
        
        private ProductPackProductResidualCurrentDevice[] residualCurrentDeviceField;
        
        private ProductPackProductSoftStarter[] softStarterField;
        
        private ProductPackProductSwitch[] switchField;
        
        private ProductPackProductThermalRelay[] thermalRelayField;
        
        private ProductPackProductTransformer[] transformerField;
        
        private ProductPackProductUPS[] uPSField;
        
        private ProductPackProductVariableSpeedDrive[] variableSpeedDriveField;
        
        private ProductPackProductSurgeArrester[] surgeArresterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BTS", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/co" +
            "mmercial-taxonomy")]
        public ProductPackProductBTS[] BTS {
            get {
                return this.bTSField;
            }
            set {
                this.bTSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Cable", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/co" +
            "mmercial-taxonomy")]
        public ProductPackProductCable[] Cable {
            get {
                return this.cableField;
            }
            set {
                this.cableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Capacitor", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/c" +
            "ommercial-taxonomy")]
        public ProductPackProductCapacitor[] Capacitor {
            get {
                return this.capacitorField;
            }
            set {
                this.capacitorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CircuitBreaker", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductCircuitBreaker[] CircuitBreaker {
            get {
                return this.circuitBreakerField;
            }
            set {
                this.circuitBreakerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Contactor", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/co" +
            "mmercial-taxonomy")]
        public ProductPackProductContactor[] Contactor {
            get {
                return this.contactorField;
            }
            set {
                this.contactorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FuseCombinationUnit", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductFuseCombinationUnit[] FuseCombinationUnit {
            get {
                return this.fuseCombinationUnitField;
            }
            set {
                this.fuseCombinationUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ResidualCurrentDevice", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductResidualCurrentDevice[] ResidualCurrentDevice {
            get {
                return this.residualCurrentDeviceField;
            }
            set {
                this.residualCurrentDeviceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SoftStarter", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductSoftStarter[] SoftStarter {
            get {
                return this.softStarterField;
            }
            set {
                this.softStarterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Switch", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/co" +
            "mmercial-taxonomy")]
        public ProductPackProductSwitch[] Switch {
            get {
                return this.switchField;
            }
            set {
                this.switchField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ThermalRelay", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductThermalRelay[] ThermalRelay {
            get {
                return this.thermalRelayField;
            }
            set {
                this.thermalRelayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Transformer", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductTransformer[] Transformer {
            get {
                return this.transformerField;
            }
            set {
                this.transformerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UPS", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/" +
            "commercial-taxonomy")]
        public ProductPackProductUPS[] UPS {
            get {
                return this.uPSField;
            }
            set {
                this.uPSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("VariableSpeedDrive", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductVariableSpeedDrive[] VariableSpeedDrive {
            get {
                return this.variableSpeedDriveField;
            }
            set {
                this.variableSpeedDriveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SurgeArrester", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format" +
            "/commercial-taxonomy")]
        public ProductPackProductSurgeArrester[] SurgeArrester {
            get {
                return this.surgeArresterField;
            }
            set {
                this.surgeArresterField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class ProductPackProductBTS {
        
        private CommercialProduct_BTS bTSField;
        
        /// <remarks/>
        public CommercialProduct_BTS BTS {
            get {
                return this.bTSField;
            }
            set {
                this.bTSField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class ProductPackProductCable {
        
        private CommercialProduct_Cable cableField;
        
        /// <remarks/>
        public CommercialProduct_Cable Cable {
            get {
                return this.cableField;
            }
            set {
                this.cableField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class ProductPackProductCapacitor {
        
        private CommercialProduct_Capacitor capacitorField;
        
        /// <remarks/>
        public CommercialProduct_Capacitor Capacitor {
            get {
                return this.capacitorField;
            }
            set {
                this.capacitorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public class ProductPackProductCircuitBreaker {
        
        private CommercialProduct_CircuitBreaker circuitBreakerField;
        
        private CommercialProduct_TripUnit tripUnitField;
        
        private CommercialProduct_MotorMechanism motorMechanismField;
        
        private CommercialProduct_ResidualCurrentDevice residualCurrentDeviceField;
        
        /// <remarks/>
        public CommercialProduct_CircuitBreaker CircuitBreaker {
            get {
                return this.circuitBreakerField;
            }
            set {
                this.circuitBreakerField = value;
            }
        }
        
        /// <remarks/>
        public CommercialProduct_TripUnit TripUnit {
            get {
                return this.tripUnitField;
            }
            set {
                this.tripUnitField = value;
            }
        }
        
        /// <remarks/>
        public CommercialProduct_MotorMechanism MotorMechanism {
            get {
                return this.motorMechanismField;
            }
            set {
                this.motorMechanismField = value;
            }
        }
        
        /// <remarks/>
        public CommercialProduct_ResidualCurrentDevice ResidualCurrentDevice {
            get {
                return this.residualCurrentDeviceField;
            }
            set {
                this.residualCurrentDeviceField = value;
            }
        }
    }
}
