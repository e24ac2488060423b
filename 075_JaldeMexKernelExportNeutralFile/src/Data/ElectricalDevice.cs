using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ElectricalDevice {
        private string functionalNameField;
        private ElectricalDevice_Busbar busbarDeviceField;
        private ElectricalDevice_Cable cableDeviceField;
        private ElectricalDevice_Capacitor capacitorDeviceField;
        private ElectricalDevice_CircuitBreaker circuitBreakerDeviceField;
        private ElectricalDevice_CombBusbar combBusbarDeviceField;
        private ElectricalDevice_Contactor contactorDeviceField;
        private ElectricalDevice_DistributionBlock distributionBlockDeviceField;
        private ElectricalDevice_DistributionBusbarTrunking distributionBusbarTrunkingDeviceField;
        private ElectricalDevice_FuseCombination fuseCombinationDeviceField;
        private ElectricalDevice_Lightning lightningDeviceField;
        private ElectricalDevice_LightningBusbarDistribution lightningBusbarDistributionDeviceField;
        private ElectricalDevice_LvLvTransformer lvLvTransformerDeviceField;
        private ElectricalDevice_MagneticShortCircuitRelay magneticShortCircuitRelayDeviceField;
        private ElectricalDevice_Motor motorDeviceField;
        private ElectricalDevice_MvLvTransformer mvLvTransformerDeviceField;
        private ElectricalDevice_PassiveLoad passiveLoadDeviceField;
        private ElectricalDevice_ResidualCurrent residualCurrentDeviceField;
        private ElectricalDevice_Socket socketDeviceField;
        private ElectricalDevice_SwitchDisconnector switchDisconnectorDeviceField;
        private ElectricalDevice_SynchronousGenerator synchronousGeneratorDeviceField;
        private ElectricalDevice_ThermalOverloadRelay thermalOverloadRelayDeviceField;
        private ElectricalDevice_TransmissionBusbarTrunking transmissionBusbarTrunkingDeviceField;
        private ElectricalDevice_UPS uPSDeviceField;
        private ElectricalDevice_HsiAndMonitoring hsiAndMonitoringDeviceField;
        private ElectricalDevice_SurgeArrester surgeArresterDeviceField;
        private ElectricalDevice_Switching switchingDeviceField;
        private ElectricalDevice_Terminal terminalDeviceField;
        private Entity_ExtensionList extensionsField;
        private string idField;
        private string productInstanceField;
        private string[] componentsField;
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
        public ElectricalDevice_Busbar BusbarDevice {
            get {
                return this.busbarDeviceField;
            }
            set {
                this.busbarDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Cable CableDevice {
            get {
                return this.cableDeviceField;
            }
            set {
                this.cableDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Capacitor CapacitorDevice {
            get {
                return this.capacitorDeviceField;
            }
            set {
                this.capacitorDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_CircuitBreaker CircuitBreakerDevice {
            get {
                return this.circuitBreakerDeviceField;
            }
            set {
                this.circuitBreakerDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_CombBusbar CombBusbarDevice {
            get {
                return this.combBusbarDeviceField;
            }
            set {
                this.combBusbarDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Contactor ContactorDevice {
            get {
                return this.contactorDeviceField;
            }
            set {
                this.contactorDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_DistributionBlock DistributionBlockDevice {
            get {
                return this.distributionBlockDeviceField;
            }
            set {
                this.distributionBlockDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_DistributionBusbarTrunking DistributionBusbarTrunkingDevice {
            get {
                return this.distributionBusbarTrunkingDeviceField;
            }
            set {
                this.distributionBusbarTrunkingDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_FuseCombination FuseCombinationDevice {
            get {
                return this.fuseCombinationDeviceField;
            }
            set {
                this.fuseCombinationDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Lightning LightningDevice {
            get {
                return this.lightningDeviceField;
            }
            set {
                this.lightningDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_LightningBusbarDistribution LightningBusbarDistributionDevice {
            get {
                return this.lightningBusbarDistributionDeviceField;
            }
            set {
                this.lightningBusbarDistributionDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_LvLvTransformer LvLvTransformerDevice {
            get {
                return this.lvLvTransformerDeviceField;
            }
            set {
                this.lvLvTransformerDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_MagneticShortCircuitRelay MagneticShortCircuitRelayDevice {
            get {
                return this.magneticShortCircuitRelayDeviceField;
            }
            set {
                this.magneticShortCircuitRelayDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Motor MotorDevice {
            get {
                return this.motorDeviceField;
            }
            set {
                this.motorDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_MvLvTransformer MvLvTransformerDevice {
            get {
                return this.mvLvTransformerDeviceField;
            }
            set {
                this.mvLvTransformerDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_PassiveLoad PassiveLoadDevice {
            get {
                return this.passiveLoadDeviceField;
            }
            set {
                this.passiveLoadDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_ResidualCurrent ResidualCurrentDevice {
            get {
                return this.residualCurrentDeviceField;
            }
            set {
                this.residualCurrentDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Socket SocketDevice {
            get {
                return this.socketDeviceField;
            }
            set {
                this.socketDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_SwitchDisconnector SwitchDisconnectorDevice {
            get {
                return this.switchDisconnectorDeviceField;
            }
            set {
                this.switchDisconnectorDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_SynchronousGenerator SynchronousGeneratorDevice {
            get {
                return this.synchronousGeneratorDeviceField;
            }
            set {
                this.synchronousGeneratorDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_ThermalOverloadRelay ThermalOverloadRelayDevice {
            get {
                return this.thermalOverloadRelayDeviceField;
            }
            set {
                this.thermalOverloadRelayDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_TransmissionBusbarTrunking TransmissionBusbarTrunkingDevice {
            get {
                return this.transmissionBusbarTrunkingDeviceField;
            }
            set {
                this.transmissionBusbarTrunkingDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_UPS UPSDevice {
            get {
                return this.uPSDeviceField;
            }
            set {
                this.uPSDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_HsiAndMonitoring HsiAndMonitoringDevice {
            get {
                return this.hsiAndMonitoringDeviceField;
            }
            set {
                this.hsiAndMonitoringDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_SurgeArrester SurgeArresterDevice {
            get {
                return this.surgeArresterDeviceField;
            }
            set {
                this.surgeArresterDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Switching SwitchingDevice {
            get {
                return this.switchingDeviceField;
            }
            set {
                this.switchingDeviceField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
            "l-taxonomy")]
        public ElectricalDevice_Terminal TerminalDevice {
            get {
                return this.terminalDeviceField;
            }
            set {
                this.terminalDeviceField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string ProductInstance {
            get {
                return this.productInstanceField;
            }
            set {
                this.productInstanceField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string[] Components {
            get {
                return this.componentsField;
            }
            set {
                this.componentsField = value;
            }
        }
    }
}
