using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public class ElectricalDevice_ContactorProperties {
        private MountingMode1 mountingModeField;
        private bool mountingModeFieldSpecified;
        public MountingMode1 MountingMode {
            get {
                return this.mountingModeField;
            }
            set {
                this.mountingModeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MountingModeSpecified {
            get {
                return this.mountingModeFieldSpecified;
            }
            set {
                this.mountingModeFieldSpecified = value;
            }
        }
    }
}
