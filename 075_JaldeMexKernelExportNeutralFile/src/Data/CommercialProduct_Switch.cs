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
    public class CommercialProduct_Switch
    {
        private ProductManufacturer manufacturerField;

        private SwitchRange rangeField;

        private SwitchDesignation designationField;

        private string rangeDisplayNameField;

        private string designationDisplayNameField;

        private rangeOfDouble voltageRangeField;

        private SwitchedPoleCount switchedPoleCountField;

        private bool switchedPoleCountFieldSpecified;

        private string protectedPoleCountField;

        private ProtectedNeutralSpecific protectedPoleSpecificNeutralField;

        private bool protectedPoleSpecificNeutralFieldSpecified;

        private MountingMode mountingModeField;

        private bool mountingModeFieldSpecified;

        private double ratingField;

        private bool ratingFieldSpecified;

        private bool breakVisibleField;

        private bool breakVisibleFieldSpecified;

        private double icmField;

        private bool icmFieldSpecified;

        private double icwField;

        private bool icwFieldSpecified;

        private ControlType controlTypeField;

        private bool controlTypeFieldSpecified;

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

        public SwitchRange Range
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

        public SwitchDesignation Designation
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

        [XmlElement(DataType="integer")]
        public string ProtectedPoleCount
        {
            get
            {
                return this.protectedPoleCountField;
            }
            set
            {
                this.protectedPoleCountField = value;
            }
        }

        public ProtectedNeutralSpecific ProtectedPoleSpecificNeutral
        {
            get
            {
                return this.protectedPoleSpecificNeutralField;
            }
            set
            {
                this.protectedPoleSpecificNeutralField = value;
            }
        }

        [XmlIgnore]
        public bool ProtectedPoleSpecificNeutralSpecified
        {
            get
            {
                return this.protectedPoleSpecificNeutralFieldSpecified;
            }
            set
            {
                this.protectedPoleSpecificNeutralFieldSpecified = value;
            }
        }

        public MountingMode MountingMode
        {
            get
            {
                return this.mountingModeField;
            }
            set
            {
                this.mountingModeField = value;
            }
        }

        [XmlIgnore]
        public bool MountingModeSpecified
        {
            get
            {
                return this.mountingModeFieldSpecified;
            }
            set
            {
                this.mountingModeFieldSpecified = value;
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

        public bool BreakVisible
        {
            get
            {
                return this.breakVisibleField;
            }
            set
            {
                this.breakVisibleField = value;
            }
        }

        [XmlIgnore]
        public bool BreakVisibleSpecified
        {
            get
            {
                return this.breakVisibleFieldSpecified;
            }
            set
            {
                this.breakVisibleFieldSpecified = value;
            }
        }

        public double Icm
        {
            get
            {
                return this.icmField;
            }
            set
            {
                this.icmField = value;
            }
        }

        [XmlIgnore]
        public bool IcmSpecified
        {
            get
            {
                return this.icmFieldSpecified;
            }
            set
            {
                this.icmFieldSpecified = value;
            }
        }

        public double Icw
        {
            get
            {
                return this.icwField;
            }
            set
            {
                this.icwField = value;
            }
        }

        [XmlIgnore]
        public bool IcwSpecified
        {
            get
            {
                return this.icwFieldSpecified;
            }
            set
            {
                this.icwFieldSpecified = value;
            }
        }

        public ControlType ControlType
        {
            get
            {
                return this.controlTypeField;
            }
            set
            {
                this.controlTypeField = value;
            }
        }

        [XmlIgnore]
        public bool ControlTypeSpecified
        {
            get
            {
                return this.controlTypeFieldSpecified;
            }
            set
            {
                this.controlTypeFieldSpecified = value;
            }
        }
    }
}
