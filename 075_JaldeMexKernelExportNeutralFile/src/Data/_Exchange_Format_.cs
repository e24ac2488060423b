using System.Xml.Serialization;
using System;
using System.Diagnostics;

namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    [System.Xml.Serialization.XmlRootAttribute("ElectricalProject", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format", IsNullable=false)]
    public class ElectricalProject {
        
        private ProjectDescription descriptionField;
        
        private object[] contactsField;
        
        private ProductList productsField;
        
        private ElectricalProjectEquipments equipmentsField;
        
        private ElectricalNetwork networkField;
        
        private Entity_ExtensionList extensionsField;
        
        private decimal formatVersionField;
        
        private decimal productRangeValuesVersionField;
        
        private decimal commercialTaxonomyVersionField;
        
        private decimal electricalTaxonomyVersionField;
        
        /// <remarks/>
        public ProjectDescription Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(typeof(Company), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute(typeof(Person), IsNullable=false)]
        public object[] Contacts {
            get {
                return this.contactsField;
            }
            set {
                this.contactsField = value;
            }
        }
        
        /// <remarks/>
        public ProductList Products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
            }
        }
        
        /// <remarks/>
        public ElectricalProjectEquipments Equipments {
            get {
                return this.equipmentsField;
            }
            set {
                this.equipmentsField = value;
            }
        }
        
        /// <remarks/>
        public ElectricalNetwork Network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal formatVersion {
            get {
                return this.formatVersionField;
            }
            set {
                this.formatVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal productRangeValuesVersion {
            get {
                return this.productRangeValuesVersionField;
            }
            set {
                this.productRangeValuesVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal commercialTaxonomyVersion {
            get {
                return this.commercialTaxonomyVersionField;
            }
            set {
                this.commercialTaxonomyVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal electricalTaxonomyVersion {
            get {
                return this.electricalTaxonomyVersionField;
            }
            set {
                this.electricalTaxonomyVersionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class ProjectDescription {
        
        private string nameField;
        
        private string numberField;
        
        private string orderNumberField;
        
        private Address siteField;
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private string validityField;
        
        private string durationField;
        
        private PersonREF customerField;
        
        private PersonREF specifierField;
        
        private PersonREF panelBuilderField;
        
        private PersonREF contractorField;
        
        private string commentsField;
        
        private Entity_ExtensionList extensionsField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <remarks/>
        public string OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        /// <remarks/>
        public Address Site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string Validity {
            get {
                return this.validityField;
            }
            set {
                this.validityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        /// <remarks/>
        public PersonREF Customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }
        
        /// <remarks/>
        public PersonREF Specifier {
            get {
                return this.specifierField;
            }
            set {
                this.specifierField = value;
            }
        }
        
        /// <remarks/>
        public PersonREF PanelBuilder {
            get {
                return this.panelBuilderField;
            }
            set {
                this.panelBuilderField = value;
            }
        }
        
        /// <remarks/>
        public PersonREF Contractor {
            get {
                return this.contractorField;
            }
            set {
                this.contractorField = value;
            }
        }
        
        /// <remarks/>
        public string Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public class Address {
        
        private string streetField;
        
        private string postalCodeField;
        
        private string cityField;
        
        private string stateField;
        
        private string countryField;
        
        /// <remarks/>
        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        /// <remarks/>
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        /// <remarks/>
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponentConnectionREF {
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalDeviceFunctionalLinkREF {
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponentTerminalREF {
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponentREF {
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalDeviceREF {
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class TripUnit {
        
        private double tripUnitRatingField;
        
        private bool tripUnitRatingFieldSpecified;
        
        private string tripUnitNameField;
        
        private string protectedPoleNumberField;
        
        /// <remarks/>
        public double TripUnitRating {
            get {
                return this.tripUnitRatingField;
            }
            set {
                this.tripUnitRatingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TripUnitRatingSpecified {
            get {
                return this.tripUnitRatingFieldSpecified;
            }
            set {
                this.tripUnitRatingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string TripUnitName {
            get {
                return this.tripUnitNameField;
            }
            set {
                this.tripUnitNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProtectedPoleNumber {
            get {
                return this.protectedPoleNumberField;
            }
            set {
                this.protectedPoleNumberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_Terminal {
        
        private ElectricalComponent_TerminalProperties propertiesField;
        
        /// <remarks/>
        public ElectricalComponent_TerminalProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical" +
        "-taxonomy")]
    public class ElectricalComponent_TerminalProperties {
        
        private TerminalColor colorField;
        
        private bool colorFieldSpecified;
        
        private int terminalCountField;
        
        private bool terminalCountFieldSpecified;
        
        private TerminalType typeField;
        
        private bool typeFieldSpecified;
        
        private double minimumSectionField;
        
        private bool minimumSectionFieldSpecified;
        
        private TerminalConnectionType downstreamConnectionTypeField;
        
        private bool downstreamConnectionTypeFieldSpecified;
        
        private TerminalConnectionType upstreamConnectionTypeField;
        
        private bool upstreamConnectionTypeFieldSpecified;
        
        /// <remarks/>
        public TerminalColor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ColorSpecified {
            get {
                return this.colorFieldSpecified;
            }
            set {
                this.colorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int TerminalCount {
            get {
                return this.terminalCountField;
            }
            set {
                this.terminalCountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TerminalCountSpecified {
            get {
                return this.terminalCountFieldSpecified;
            }
            set {
                this.terminalCountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public TerminalType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double MinimumSection {
            get {
                return this.minimumSectionField;
            }
            set {
                this.minimumSectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinimumSectionSpecified {
            get {
                return this.minimumSectionFieldSpecified;
            }
            set {
                this.minimumSectionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public TerminalConnectionType DownstreamConnectionType {
            get {
                return this.downstreamConnectionTypeField;
            }
            set {
                this.downstreamConnectionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DownstreamConnectionTypeSpecified {
            get {
                return this.downstreamConnectionTypeFieldSpecified;
            }
            set {
                this.downstreamConnectionTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public TerminalConnectionType UpstreamConnectionType {
            get {
                return this.upstreamConnectionTypeField;
            }
            set {
                this.upstreamConnectionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpstreamConnectionTypeSpecified {
            get {
                return this.upstreamConnectionTypeFieldSpecified;
            }
            set {
                this.upstreamConnectionTypeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
    public class ElectricalComponent_SurgeArrester {
        
        private ElectricalComponent_SurgeArresterProperties propertiesField;
        
        /// <remarks/>
        public ElectricalComponent_SurgeArresterProperties Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrical" +
        "-taxonomy")]
    public class ElectricalComponent_SurgeArresterProperties {
    }
}
    #pragma warning restore 1591
