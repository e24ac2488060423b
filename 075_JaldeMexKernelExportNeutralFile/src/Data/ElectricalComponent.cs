namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ElectricalComponent {
        
        private string functionalNameField;
        
        private ElectricalComponent_Source sourceComponentField;
        
        private ElectricalComponent_UPS uPSComponentField;
        
        private ElectricalComponent_Capacitor capacitorComponentField;
        
        private ElectricalComponent_Load loadComponentField;
        
        private ElectricalComponent_Distribution distributionComponentField;
        
        private ElectricalComponent_Transmission transmissionComponentField;
        
        private ElectricalComponent_Switching switchComponentField;
        
        private ElectricalComponent_Ammeter ammeterComponentField;
        
        private ElectricalComponent_Control controlComponentField;
        
        private ElectricalComponent_Counter counterComponentField;
        
        private ElectricalComponent_CurrentTransformer currentTransformerField;
        
        private ElectricalComponent_Display displayComponentField;
        
        private ElectricalComponent_ElectricContact electricContactComponentField;
        
        private ElectricalComponent_Frequency frequencyComponentField;
        
        private ElectricalComponent_LightBlock lightBlockComponentField;
        
        private ElectricalComponent_Kilowatthourmeter kilowatthourmeterComponentField;
        
        private ElectricalComponent_PowerMeter powerMeterComponentField;
        
        private ElectricalComponent_SoundBlock soundBlockComponentField;
        
        private ElectricalComponent_SurgeArrester surgeArresterComponentField;
        
        private ElectricalComponent_Terminal terminalComponentField;
        
        private ElectricalComponent_Voltmeter voltmeterComponentField;
        
        private ElectricalComponentTerminals terminalsField;
        
        private Entity_ExtensionList extensionsField;
        
        private string idField;
        
        public string FunctionalName {
            get {
                return this.functionalNameField;
            }
            set {
                this.functionalNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Source SourceComponent {
            get {
                return this.sourceComponentField;
            }
            set {
                this.sourceComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_UPS UPSComponent {
            get {
                return this.uPSComponentField;
            }
            set {
                this.uPSComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Capacitor CapacitorComponent {
            get {
                return this.capacitorComponentField;
            }
            set {
                this.capacitorComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Load LoadComponent {
            get {
                return this.loadComponentField;
            }
            set {
                this.loadComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Distribution DistributionComponent {
            get {
                return this.distributionComponentField;
            }
            set {
                this.distributionComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Transmission TransmissionComponent {
            get {
                return this.transmissionComponentField;
            }
            set {
                this.transmissionComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Switching SwitchComponent {
            get {
                return this.switchComponentField;
            }
            set {
                this.switchComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Ammeter AmmeterComponent {
            get {
                return this.ammeterComponentField;
            }
            set {
                this.ammeterComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Control ControlComponent {
            get {
                return this.controlComponentField;
            }
            set {
                this.controlComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Counter CounterComponent {
            get {
                return this.counterComponentField;
            }
            set {
                this.counterComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_CurrentTransformer CurrentTransformer {
            get {
                return this.currentTransformerField;
            }
            set {
                this.currentTransformerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Display DisplayComponent {
            get {
                return this.displayComponentField;
            }
            set {
                this.displayComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_ElectricContact ElectricContactComponent {
            get {
                return this.electricContactComponentField;
            }
            set {
                this.electricContactComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Frequency FrequencyComponent {
            get {
                return this.frequencyComponentField;
            }
            set {
                this.frequencyComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_LightBlock LightBlockComponent {
            get {
                return this.lightBlockComponentField;
            }
            set {
                this.lightBlockComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Kilowatthourmeter KilowatthourmeterComponent {
            get {
                return this.kilowatthourmeterComponentField;
            }
            set {
                this.kilowatthourmeterComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_PowerMeter PowerMeterComponent {
            get {
                return this.powerMeterComponentField;
            }
            set {
                this.powerMeterComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_SoundBlock SoundBlockComponent {
            get {
                return this.soundBlockComponentField;
            }
            set {
                this.soundBlockComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_SurgeArrester SurgeArresterComponent {
            get {
                return this.surgeArresterComponentField;
            }
            set {
                this.surgeArresterComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Terminal TerminalComponent {
            get {
                return this.terminalComponentField;
            }
            set {
                this.terminalComponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalComponent_Voltmeter VoltmeterComponent {
            get {
                return this.voltmeterComponentField;
            }
            set {
                this.voltmeterComponentField = value;
            }
        }
        
        public ElectricalComponentTerminals Terminals {
            get {
                return this.terminalsField;
            }
            set {
                this.terminalsField = value;
            }
        }
        
        public Entity_ExtensionList Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
