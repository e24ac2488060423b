namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxo" +
        "nomy")]
    public class ElectricalDevice_ElementaryCoilRelay {
        
        private ElectricalDevice_ElementaryCoilRelayProperties propertiesField;
        
        private object itemField;
        
        private string mainContactField;
        
        private string[] contactsField;
        
        public ElectricalDevice_ElementaryCoilRelayProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DimmerRelay", typeof(ElectricalDevice_DimmerRelay))]
        [System.Xml.Serialization.XmlElementAttribute("ImpulseRelay", typeof(ElectricalDevice_ImpulseRelay))]
        [System.Xml.Serialization.XmlElementAttribute("InstantaneousRelay", typeof(ElectricalDevice_InstantaneousRelay))]
        [System.Xml.Serialization.XmlElementAttribute("TimeDelayedRelay", typeof(ElectricalDevice_TimeDelayedRelay))]
        [System.Xml.Serialization.XmlElementAttribute("TimerRelay", typeof(ElectricalDevice_TimerRelay))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string MainContact {
            get {
                return this.mainContactField;
            }
            set {
                this.mainContactField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string[] Contacts {
            get {
                return this.contactsField;
            }
            set {
                this.contactsField = value;
            }
        }
    }
}
