namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    [DesignerCategory("code")]
    public class CommercialProduct_SoftStarter
    {
        private ProductManufacturer manufacturerField;

        private ProductRange rangeField;

        private SoftStarterDesignation designationField;

        private string rangeDisplayNameField;

        private string designationDisplayNameField;

        private rangeOfDouble voltageRangeField;

        public ProductManufacturer Manufacturer
        {
            get
            {
                return this.manufacturerField;
            }
            set
            {
                this.manufacturerField = value;
            }
        }

        public ProductRange Range
        {
            get
            {
                return this.rangeField;
            }
            set
            {
                this.rangeField = value;
            }
        }

        public SoftStarterDesignation Designation
        {
            get
            {
                return this.designationField;
            }
            set
            {
                this.designationField = value;
            }
        }

        public string RangeDisplayName
        {
            get
            {
                return this.rangeDisplayNameField;
            }
            set
            {
                this.rangeDisplayNameField = value;
            }
        }

        public string DesignationDisplayName
        {
            get
            {
                return this.designationDisplayNameField;
            }
            set
            {
                this.designationDisplayNameField = value;
            }
        }

        public rangeOfDouble VoltageRange
        {
            get
            {
                return this.voltageRangeField;
            }
            set
            {
                this.voltageRangeField = value;
            }
        }
    }
}
