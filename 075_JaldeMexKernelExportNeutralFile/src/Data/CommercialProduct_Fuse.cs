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
    public class CommercialProduct_Fuse
    {
        private ProductManufacturer manufacturerField;

        private ProductRange rangeField;

        private ProductDesignation designationField;

        private string rangeDisplayNameField;

        private string designationDisplayNameField;

        private rangeOfDouble voltageRangeField;

        private FuseSize fuseSizeField;

        private bool fuseSizeFieldSpecified;

        private FuseTechnology fuseTechnologyField;

        private bool fuseTechnologyFieldSpecified;

        private FuseType fuseTypeField;

        private bool fuseTypeFieldSpecified;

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

        public FuseSize FuseSize
        {
            get
            {
                return this.fuseSizeField;
            }
            set
            {
                this.fuseSizeField = value;
            }
        }

        [XmlIgnore]
        public bool FuseSizeSpecified
        {
            get
            {
                return this.fuseSizeFieldSpecified;
            }
            set
            {
                this.fuseSizeFieldSpecified = value;
            }
        }

        public FuseTechnology FuseTechnology
        {
            get
            {
                return this.fuseTechnologyField;
            }
            set
            {
                this.fuseTechnologyField = value;
            }
        }

        [XmlIgnore]
        public bool FuseTechnologySpecified
        {
            get
            {
                return this.fuseTechnologyFieldSpecified;
            }
            set
            {
                this.fuseTechnologyFieldSpecified = value;
            }
        }

        public FuseType FuseType
        {
            get
            {
                return this.fuseTypeField;
            }
            set
            {
                this.fuseTypeField = value;
            }
        }

        [XmlIgnore]
        public bool FuseTypeSpecified
        {
            get
            {
                return this.fuseTypeFieldSpecified;
            }
            set
            {
                this.fuseTypeFieldSpecified = value;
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
