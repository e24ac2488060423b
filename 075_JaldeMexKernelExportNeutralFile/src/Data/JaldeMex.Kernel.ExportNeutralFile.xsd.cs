namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_DistributionBusbarTrunkingSystemProperties {
        
        private double deltaUMaxField;
        
        private bool deltaUMaxFieldSpecified;
        
        private ConductorCore_Elec neutralConductorCoreField;
        
        private bool neutralConductorCoreFieldSpecified;
        
        private ConductorCore_Elec pEConductorCoreField;
        
        private bool pEConductorCoreFieldSpecified;
        
        private ConductorCore_Elec phaseConductorCoreField;
        
        private bool phaseConductorCoreFieldSpecified;
        
        private double userCorrectionFactorField;
        
        private bool userCorrectionFactorFieldSpecified;
        
        private double ambientTemperatureAirField;
        
        private bool ambientTemperatureAirFieldSpecified;
        
        private string busbarTrunkingSystemTypeField;
        
        private bool coordinationWithCircuitBreakerField;
        
        private bool coordinationWithCircuitBreakerFieldSpecified;
        
        private string fixingDistanceField;
        
        private string powerSupplyLocationField;
        
        public double DeltaUMax {
            get {
                return this.deltaUMaxField;
            }
            set {
                this.deltaUMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeltaUMaxSpecified {
            get {
                return this.deltaUMaxFieldSpecified;
            }
            set {
                this.deltaUMaxFieldSpecified = value;
            }
        }

        public ConductorCore_Elec NeutralConductorCore {
            get {
                return this.neutralConductorCoreField;
            }
            set {
                this.neutralConductorCoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NeutralConductorCoreSpecified {
            get {
                return this.neutralConductorCoreFieldSpecified;
            }
            set {
                this.neutralConductorCoreFieldSpecified = value;
            }
        }
        
        public ConductorCore_Elec PEConductorCore {
            get {
                return this.pEConductorCoreField;
            }
            set {
                this.pEConductorCoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PEConductorCoreSpecified {
            get {
                return this.pEConductorCoreFieldSpecified;
            }
            set {
                this.pEConductorCoreFieldSpecified = value;
            }
        }
        
        public ConductorCore_Elec PhaseConductorCore {
            get {
                return this.phaseConductorCoreField;
            }
            set {
                this.phaseConductorCoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhaseConductorCoreSpecified {
            get {
                return this.phaseConductorCoreFieldSpecified;
            }
            set {
                this.phaseConductorCoreFieldSpecified = value;
            }
        }

        public double UserCorrectionFactor {
            get {
                return this.userCorrectionFactorField;
            }
            set {
                this.userCorrectionFactorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserCorrectionFactorSpecified {
            get {
                return this.userCorrectionFactorFieldSpecified;
            }
            set {
                this.userCorrectionFactorFieldSpecified = value;
            }
        }
        
        public double AmbientTemperatureAir {
            get {
                return this.ambientTemperatureAirField;
            }
            set {
                this.ambientTemperatureAirField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmbientTemperatureAirSpecified {
            get {
                return this.ambientTemperatureAirFieldSpecified;
            }
            set {
                this.ambientTemperatureAirFieldSpecified = value;
            }
        }

        public string BusbarTrunkingSystemType {
            get {
                return this.busbarTrunkingSystemTypeField;
            }
            set {
                this.busbarTrunkingSystemTypeField = value;
            }
        }
        
        public bool CoordinationWithCircuitBreaker {
            get {
                return this.coordinationWithCircuitBreakerField;
            }
            set {
                this.coordinationWithCircuitBreakerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CoordinationWithCircuitBreakerSpecified {
            get {
                return this.coordinationWithCircuitBreakerFieldSpecified;
            }
            set {
                this.coordinationWithCircuitBreakerFieldSpecified = value;
            }
        }

        public string FixingDistance {
            get {
                return this.fixingDistanceField;
            }
            set {
                this.fixingDistanceField = value;
            }
        }
        
        public string PowerSupplyLocation {
            get {
                return this.powerSupplyLocationField;
            }
            set {
                this.powerSupplyLocationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_Distribution {
        
        private ElectricalComponent_DistributionProperties propertiesField;
        
        private object itemField;
        
        public ElectricalComponent_DistributionProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Busbar", typeof(ElectricalComponent_Busbar))]
        [System.Xml.Serialization.XmlElementAttribute("BusbarTrunkingSystem", typeof(ElectricalComponent_DistributionBusbarTrunkingSystem))]
        [System.Xml.Serialization.XmlElementAttribute("CombBusbar", typeof(ElectricalComponent_CombBusbar))]
        [System.Xml.Serialization.XmlElementAttribute("DistributionBlock", typeof(ElectricalComponent_DistributionBlock))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_DistributionProperties {
        
        private double ksField;
        
        private bool ksFieldSpecified;

        private IK_Elec requestedIKField;
        
        private bool requestedIKFieldSpecified;

        private IP_Elec requestedIPField;

        public double Ks {
            get {
                return this.ksField;
            }
            set {
                this.ksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KsSpecified {
            get {
                return this.ksFieldSpecified;
            }
            set {
                this.ksFieldSpecified = value;
            }
        }

        public IK_Elec RequestedIK {
            get {
                return this.requestedIKField;
            }
            set {
                this.requestedIKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedIKSpecified {
            get {
                return this.requestedIKFieldSpecified;
            }
            set {
                this.requestedIKFieldSpecified = value;
            }
        }
        
        public IP_Elec RequestedIP {
            get {
                return this.requestedIPField;
            }
            set {
                this.requestedIPField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class IP_Elec {
        
        private IP_ElecSolid solidField;
        
        private IP_ElecLiquid liquidField;
        
        private IP_ElecAccessToHazardousParts accessToHazardousPartsField;
        
        private bool accessToHazardousPartsFieldSpecified;
        
        private IP_ElecOther otherField;
        
        private bool otherFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IP_ElecSolid Solid {
            get {
                return this.solidField;
            }
            set {
                this.solidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IP_ElecLiquid Liquid {
            get {
                return this.liquidField;
            }
            set {
                this.liquidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IP_ElecAccessToHazardousParts AccessToHazardousParts {
            get {
                return this.accessToHazardousPartsField;
            }
            set {
                this.accessToHazardousPartsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessToHazardousPartsSpecified {
            get {
                return this.accessToHazardousPartsFieldSpecified;
            }
            set {
                this.accessToHazardousPartsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IP_ElecOther Other {
            get {
                return this.otherField;
            }
            set {
                this.otherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherSpecified {
            get {
                return this.otherFieldSpecified;
            }
            set {
                this.otherFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_Socket {
        
        private ElectricalComponent_SocketProperties propertiesField;

        public ElectricalComponent_SocketProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_SocketProperties {
        
        private string pEPositionField;

        private string pinPositionField;

        private string polesDescriptionField;

        private double ratedCurrentField;
        
        private bool ratedCurrentFieldSpecified;
        
        private ElectricCircuitProperties[] operationalVoltagesField;

        private string voltageField;

        public string PEPosition {
            get {
                return this.pEPositionField;
            }
            set {
                this.pEPositionField = value;
            }
        }
        
        public string PinPosition {
            get {
                return this.pinPositionField;
            }
            set {
                this.pinPositionField = value;
            }
        }
        
        public string PolesDescription {
            get {
                return this.polesDescriptionField;
            }
            set {
                this.polesDescriptionField = value;
            }
        }
        
        public double RatedCurrent {
            get {
                return this.ratedCurrentField;
            }
            set {
                this.ratedCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RatedCurrentSpecified {
            get {
                return this.ratedCurrentFieldSpecified;
            }
            set {
                this.ratedCurrentFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Voltage", IsNullable=false)]
        public ElectricCircuitProperties[] OperationalVoltages {
            get {
                return this.operationalVoltagesField;
            }
            set {
                this.operationalVoltagesField = value;
            }
        }
        
        public string Voltage {
            get {
                return this.voltageField;
            }
            set {
                this.voltageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_Lighting {
        
        private ElectricalComponent_LightingProperties propertiesField;

        public ElectricalComponent_LightingProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_LightingProperties {
        
        private string typeOfLampField;
        
        private double rmsActivePowerField;
        
        private bool rmsActivePowerFieldSpecified;
        
        private double activePowerBallastField;
        
        private bool activePowerBallastFieldSpecified;
        
        private string lampCountField;

        private string lightCountField;

        private double powerFactorField;

        private bool powerFactorFieldSpecified;

        private double ignitionCurrentField;

        private bool ignitionCurrentFieldSpecified;

        public string TypeOfLamp {
            get {
                return this.typeOfLampField;
            }
            set {
                this.typeOfLampField = value;
            }
        }
        
        public double RmsActivePower {
            get {
                return this.rmsActivePowerField;
            }
            set {
                this.rmsActivePowerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RmsActivePowerSpecified {
            get {
                return this.rmsActivePowerFieldSpecified;
            }
            set {
                this.rmsActivePowerFieldSpecified = value;
            }
        }
        
        public double ActivePowerBallast {
            get {
                return this.activePowerBallastField;
            }
            set {
                this.activePowerBallastField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivePowerBallastSpecified {
            get {
                return this.activePowerBallastFieldSpecified;
            }
            set {
                this.activePowerBallastFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string LampCount {
            get {
                return this.lampCountField;
            }
            set {
                this.lampCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string LightCount {
            get {
                return this.lightCountField;
            }
            set {
                this.lightCountField = value;
            }
        }
        
        public double PowerFactor {
            get {
                return this.powerFactorField;
            }
            set {
                this.powerFactorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerFactorSpecified {
            get {
                return this.powerFactorFieldSpecified;
            }
            set {
                this.powerFactorFieldSpecified = value;
            }
        }
        
        public double IgnitionCurrent {
            get {
                return this.ignitionCurrentField;
            }
            set {
                this.ignitionCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IgnitionCurrentSpecified {
            get {
                return this.ignitionCurrentFieldSpecified;
            }
            set {
                this.ignitionCurrentFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_PassiveLoad {
        
        private ElectricalComponent_PassiveLoadProperties propertiesField;
        
        private object itemField;
        
        public ElectricalComponent_PassiveLoadProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Lighting", typeof(ElectricalComponent_Lighting))]
        [System.Xml.Serialization.XmlElementAttribute("Socket", typeof(ElectricalComponent_Socket))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_PassiveLoadProperties {
        
        private bool isHarmonicDistortingField;
        
        private bool isHarmonicDistortingFieldSpecified;
        
        private bool isTerminalField;
        
        private bool isTerminalFieldSpecified;
        
        public bool IsHarmonicDistorting {
            get {
                return this.isHarmonicDistortingField;
            }
            set {
                this.isHarmonicDistortingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsHarmonicDistortingSpecified {
            get {
                return this.isHarmonicDistortingFieldSpecified;
            }
            set {
                this.isHarmonicDistortingFieldSpecified = value;
            }
        }
        
        public bool IsTerminal {
            get {
                return this.isTerminalField;
            }
            set {
                this.isTerminalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsTerminalSpecified {
            get {
                return this.isTerminalFieldSpecified;
            }
            set {
                this.isTerminalFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_Motor {
        
        private ElectricalComponent_MotorProperties propertiesField;

        public ElectricalComponent_MotorProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_MotorProperties {
        
        private double ratedMechanicalPowerField;
        
        private bool ratedMechanicalPowerFieldSpecified;
        
        private string startupTypeOfField;
        
        private double startingCurrentDividedByRatedCurrentField;
        
        private bool startingCurrentDividedByRatedCurrentFieldSpecified;
        
        public double RatedMechanicalPower {
            get {
                return this.ratedMechanicalPowerField;
            }
            set {
                this.ratedMechanicalPowerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RatedMechanicalPowerSpecified {
            get {
                return this.ratedMechanicalPowerFieldSpecified;
            }
            set {
                this.ratedMechanicalPowerFieldSpecified = value;
            }
        }
        
        public string StartupTypeOf {
            get {
                return this.startupTypeOfField;
            }
            set {
                this.startupTypeOfField = value;
            }
        }
        
        public double StartingCurrentDividedByRatedCurrent {
            get {
                return this.startingCurrentDividedByRatedCurrentField;
            }
            set {
                this.startingCurrentDividedByRatedCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartingCurrentDividedByRatedCurrentSpecified {
            get {
                return this.startingCurrentDividedByRatedCurrentFieldSpecified;
            }
            set {
                this.startingCurrentDividedByRatedCurrentFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_Load {
        
        private ElectricalComponent_LoadProperties propertiesField;
        
        private object itemField;
        
        public ElectricalComponent_LoadProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Motor", typeof(ElectricalComponent_Motor))]
        [System.Xml.Serialization.XmlElementAttribute("PassiveLoad", typeof(ElectricalComponent_PassiveLoad))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_LoadProperties {
        
        private double deltaUMaxField;
        
        private bool deltaUMaxFieldSpecified;
        
        private double srField;
        
        private bool srFieldSpecified;
        
        private double prField;
        
        private bool prFieldSpecified;
        
        private double powerFactorField;
        
        private bool powerFactorFieldSpecified;
        
        private double irField;
        
        private bool irFieldSpecified;
        
        private string coherenceModeField;
        
        private double kuField;
        
        private bool kuFieldSpecified;
        
        public double DeltaUMax {
            get {
                return this.deltaUMaxField;
            }
            set {
                this.deltaUMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeltaUMaxSpecified {
            get {
                return this.deltaUMaxFieldSpecified;
            }
            set {
                this.deltaUMaxFieldSpecified = value;
            }
        }
        
        public double Sr {
            get {
                return this.srField;
            }
            set {
                this.srField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SrSpecified {
            get {
                return this.srFieldSpecified;
            }
            set {
                this.srFieldSpecified = value;
            }
        }
        
        public double Pr {
            get {
                return this.prField;
            }
            set {
                this.prField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrSpecified {
            get {
                return this.prFieldSpecified;
            }
            set {
                this.prFieldSpecified = value;
            }
        }
        
        public double PowerFactor {
            get {
                return this.powerFactorField;
            }
            set {
                this.powerFactorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerFactorSpecified {
            get {
                return this.powerFactorFieldSpecified;
            }
            set {
                this.powerFactorFieldSpecified = value;
            }
        }
        
        public double Ir {
            get {
                return this.irField;
            }
            set {
                this.irField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrSpecified {
            get {
                return this.irFieldSpecified;
            }
            set {
                this.irFieldSpecified = value;
            }
        }
        
        public string CoherenceMode {
            get {
                return this.coherenceModeField;
            }
            set {
                this.coherenceModeField = value;
            }
        }
        
        public double Ku {
            get {
                return this.kuField;
            }
            set {
                this.kuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KuSpecified {
            get {
                return this.kuFieldSpecified;
            }
            set {
                this.kuFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_Capacitor {
        
        private ElectricalComponent_CapacitorProperties propertiesField;

        public ElectricalComponent_CapacitorProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_CapacitorProperties {
        
        private double cosPhiAfterCompensationField;
        
        private double cosPhiBeforeCompensationField;
        
        private double downstreamActivePowerToCompensateField;
        
        private double downstreamReactivePowerToCompensateField;
        
        private string installationTypeField;
        
        private double networkPollutionField;
        
        private double reactivePowerAfterCompensationField;
        
        private double targetCosPhiField;
        
        private double totalReactivePowerToCompensateField;
        
        private double upstreamReactivePowerToCompensateField;
        
        private string capacitorNatureField;

        public double CosPhiAfterCompensation {
            get {
                return this.cosPhiAfterCompensationField;
            }
            set {
                this.cosPhiAfterCompensationField = value;
            }
        }
        
        public double CosPhiBeforeCompensation {
            get {
                return this.cosPhiBeforeCompensationField;
            }
            set {
                this.cosPhiBeforeCompensationField = value;
            }
        }
        
        public double DownstreamActivePowerToCompensate {
            get {
                return this.downstreamActivePowerToCompensateField;
            }
            set {
                this.downstreamActivePowerToCompensateField = value;
            }
        }
        
        public double DownstreamReactivePowerToCompensate {
            get {
                return this.downstreamReactivePowerToCompensateField;
            }
            set {
                this.downstreamReactivePowerToCompensateField = value;
            }
        }
        
        public string InstallationType {
            get {
                return this.installationTypeField;
            }
            set {
                this.installationTypeField = value;
            }
        }
        
        public double NetworkPollution {
            get {
                return this.networkPollutionField;
            }
            set {
                this.networkPollutionField = value;
            }
        }
        
        public double ReactivePowerAfterCompensation {
            get {
                return this.reactivePowerAfterCompensationField;
            }
            set {
                this.reactivePowerAfterCompensationField = value;
            }
        }
        
        public double TargetCosPhi {
            get {
                return this.targetCosPhiField;
            }
            set {
                this.targetCosPhiField = value;
            }
        }
        
        public double TotalReactivePowerToCompensate {
            get {
                return this.totalReactivePowerToCompensateField;
            }
            set {
                this.totalReactivePowerToCompensateField = value;
            }
        }
        
        public double UpstreamReactivePowerToCompensate {
            get {
                return this.upstreamReactivePowerToCompensateField;
            }
            set {
                this.upstreamReactivePowerToCompensateField = value;
            }
        }
        
        public string CapacitorNature {
            get {
                return this.capacitorNatureField;
            }
            set {
                this.capacitorNatureField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_UPS {
        
        private ElectricalComponent_UPSProperties propertiesField;

        public ElectricalComponent_UPSProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_UPSProperties {
        
        private string nbR1Field;
        
        private string nbR2Field;
        
        private bool r1R2MutualizedField;
        
        private bool hasInternalTransfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string nbR1 {
            get {
                return this.nbR1Field;
            }
            set {
                this.nbR1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string nbR2 {
            get {
                return this.nbR2Field;
            }
            set {
                this.nbR2Field = value;
            }
        }
        
        public bool R1R2Mutualized {
            get {
                return this.r1R2MutualizedField;
            }
            set {
                this.r1R2MutualizedField = value;
            }
        }
        
        public bool HasInternalTransfo {
            get {
                return this.hasInternalTransfoField;
            }
            set {
                this.hasInternalTransfoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_SynchronousGenerator {
        
        private ElectricalComponent_SynchronousGeneratorProperties propertiesField;

        public ElectricalComponent_SynchronousGeneratorProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electric" +
        "al-taxonomy")]
    public partial class ElectricalComponent_SynchronousGeneratorProperties {
        
        private decimal zeroSequenceReactanceX0PercentageField;
        
        private decimal subtransientReactanceXsubdPercentageField;

        private decimal transientDirectReactanceXpdPercentageField;

        public decimal ZeroSequenceReactanceX0Percentage {
            get {
                return this.zeroSequenceReactanceX0PercentageField;
            }
            set {
                this.zeroSequenceReactanceX0PercentageField = value;
            }
        }
        
        public decimal SubtransientReactanceXsubdPercentage {
            get {
                return this.subtransientReactanceXsubdPercentageField;
            }
            set {
                this.subtransientReactanceXsubdPercentageField = value;
            }
        }
        
        public decimal TransientDirectReactanceXpdPercentage {
            get {
                return this.transientDirectReactanceXpdPercentageField;
            }
            set {
                this.transientDirectReactanceXpdPercentageField = value;
            }
        }
    }
}
