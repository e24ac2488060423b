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
    public class CommercialProduct_ThermalRelay
    {
        private ProductManufacturer manufacturerField;

        private ProductRange rangeField;

        private ProductDesignation designationField;

        private string rangeDisplayNameField;

        private string designationDisplayNameField;

        private rangeOfDouble voltageRangeField;

        private double ratingField;

        private bool ratingFieldSpecified;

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

        public ProductDesignation Designation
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

        public double Rating
        {
            get
            {
                return this.ratingField;
            }
            set
            {
                this.ratingField = value;
            }
        }

        [XmlIgnore]
        public bool RatingSpecified
        {
            get
            {
                return this.ratingFieldSpecified;
            }
            set
            {
                this.ratingFieldSpecified = value;
            }
        }
    }
}
