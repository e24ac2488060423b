using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ElectricalNetwork {
        private double frequencyField;
        private bool frequencyFieldSpecified;
        private ElectricalNetworkDevices devicesField;
        private ElectricalNetworkDeviceFunctionalLinks deviceFunctionalLinksField;
        private ElectricalNetworkComponents componentsField;
        private ElectricalNetworkPowerConnections powerConnectionsField;
        private ElectricalNetworkMonitoringControlCommandConnections monitoringControlCommandConnectionsField;
        private ElectricalNetworkFunctions functionsField;
        private ElectricalNetworkFunctionConnections functionConnectionsField;
        private ElectricalNetworkExploitationModes exploitationModesField;
        private Entity_ExtensionList extensionsField;
        public double Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FrequencySpecified {
            get {
                return this.frequencyFieldSpecified;
            }
            set {
                this.frequencyFieldSpecified = value;
            }
        }
        public ElectricalNetworkDevices Devices {
            get {
                return this.devicesField;
            }
            set {
                this.devicesField = value;
            }
        }
        public ElectricalNetworkDeviceFunctionalLinks DeviceFunctionalLinks {
            get {
                return this.deviceFunctionalLinksField;
            }
            set {
                this.deviceFunctionalLinksField = value;
            }
        }
        public ElectricalNetworkComponents Components {
            get {
                return this.componentsField;
            }
            set {
                this.componentsField = value;
            }
        }
        public ElectricalNetworkPowerConnections PowerConnections {
            get {
                return this.powerConnectionsField;
            }
            set {
                this.powerConnectionsField = value;
            }
        }
        public ElectricalNetworkMonitoringControlCommandConnections MonitoringControlCommandConnections {
            get {
                return this.monitoringControlCommandConnectionsField;
            }
            set {
                this.monitoringControlCommandConnectionsField = value;
            }
        }
        public ElectricalNetworkFunctions Functions {
            get {
                return this.functionsField;
            }
            set {
                this.functionsField = value;
            }
        }
        public ElectricalNetworkFunctionConnections FunctionConnections {
            get {
                return this.functionConnectionsField;
            }
            set {
                this.functionConnectionsField = value;
            }
        }
        public ElectricalNetworkExploitationModes ExploitationModes {
            get {
                return this.exploitationModesField;
            }
            set {
                this.exploitationModesField = value;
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
    }
}
