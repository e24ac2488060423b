using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public class ElectricalDevice_CircuitBreaker {
        private ElectricalDevice_CircuitBreakerProperties propertiesField;
        private string motorMechanismField;
        private string voltageReleaseField;
        private string impulsePushActuatorField;
        private string toggleActuatorField;
        private string turnActuatorField;
        private string circuitBreakerField;
        private string residualCurrentField;
        private string auxiliaryElectricContactField;
        public ElectricalDevice_CircuitBreakerProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string MotorMechanism {
            get {
                return this.motorMechanismField;
            }
            set {
                this.motorMechanismField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string VoltageRelease {
            get {
                return this.voltageReleaseField;
            }
            set {
                this.voltageReleaseField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string ImpulsePushActuator {
            get {
                return this.impulsePushActuatorField;
            }
            set {
                this.impulsePushActuatorField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string ToggleActuator {
            get {
                return this.toggleActuatorField;
            }
            set {
                this.toggleActuatorField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string TurnActuator {
            get {
                return this.turnActuatorField;
            }
            set {
                this.turnActuatorField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string CircuitBreaker {
            get {
                return this.circuitBreakerField;
            }
            set {
                this.circuitBreakerField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string ResidualCurrent {
            get {
                return this.residualCurrentField;
            }
            set {
                this.residualCurrentField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string AuxiliaryElectricContact {
            get {
                return this.auxiliaryElectricContactField;
            }
            set {
                this.auxiliaryElectricContactField = value;
            }
        }
    }
}
