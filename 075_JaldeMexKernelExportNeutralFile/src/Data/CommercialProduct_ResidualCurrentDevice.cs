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
    public class CommercialProduct_ResidualCurrentDevice
    {
        private ProductManufacturer manufacturerField;

        private ProductRange rangeField;

        private ResidualCurrentDeviceDesignation designationField;

        private string rangeDisplayNameField;

        private string designationDisplayNameField;

        private rangeOfDouble voltageRangeField;

        private double ratingField;

        private bool ratingFieldSpecified;

        private EarthLeakageClass classField;

        private bool classFieldSpecified;

        private rangeOfDouble sensitivityRangeField;

        private SwitchedPoleCount switchedPoleCountField;

        private bool switchedPoleCountFieldSpecified;

        private TimeDelayType timeDelayTypeField;

        private bool timeDelayTypeFieldSpecified;

        private rangeOfDouble timeDelayRangeField;

        private CommercialProduct_ResidualCurrentDeviceSettings settingsField;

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

        public ResidualCurrentDeviceDesignation Designation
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

        public EarthLeakageClass Class
        {
            get
            {
                return this.classField;
            }
            set
            {
                this.classField = value;
            }
        }

        [XmlIgnore]
        public bool ClassSpecified
        {
            get
            {
                return this.classFieldSpecified;
            }
            set
            {
                this.classFieldSpecified = value;
            }
        }

        public rangeOfDouble SensitivityRange
        {
            get
            {
                return this.sensitivityRangeField;
            }
            set
            {
                this.sensitivityRangeField = value;
            }
        }

        public SwitchedPoleCount SwitchedPoleCount
        {
            get
            {
                return this.switchedPoleCountField;
            }
            set
            {
                this.switchedPoleCountField = value;
            }
        }

        [XmlIgnore]
        public bool SwitchedPoleCountSpecified
        {
            get
            {
                return this.switchedPoleCountFieldSpecified;
            }
            set
            {
                this.switchedPoleCountFieldSpecified = value;
            }
        }

        public TimeDelayType TimeDelayType
        {
            get
            {
                return this.timeDelayTypeField;
            }
            set
            {
                this.timeDelayTypeField = value;
            }
        }

        [XmlIgnore]
        public bool TimeDelayTypeSpecified
        {
            get
            {
                return this.timeDelayTypeFieldSpecified;
            }
            set
            {
                this.timeDelayTypeFieldSpecified = value;
            }
        }

        public rangeOfDouble TimeDelayRange
        {
            get
            {
                return this.timeDelayRangeField;
            }
            set
            {
                this.timeDelayRangeField = value;
            }
        }

        public CommercialProduct_ResidualCurrentDeviceSettings Settings
        {
            get
            {
                return this.settingsField;
            }
            set
            {
                this.settingsField = value;
            }
        }
    }
}
