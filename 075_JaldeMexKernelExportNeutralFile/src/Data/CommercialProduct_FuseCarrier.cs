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
    public class CommercialProduct_FuseCarrier
    {
        private ProductManufacturer manufacturerField;

        private FuseRange rangeField;

        private FuseDesignation designationField;

        private string rangeDisplayNameField;

        private string designationDisplayNameField;

        private rangeOfDouble voltageRangeField;

        private MountingMode mountingModeField;

        private bool mountingModeFieldSpecified;

        private string ratingField;

        private SwitchedPoleCount switchedPoleCountField;

        private bool switchedPoleCountFieldSpecified;

        private string protectedPoleCountField;

        private ProtectedNeutralSpecific protectedPoleSpecificNeutralField;

        private bool protectedPoleSpecificNeutralFieldSpecified;

        private double breakingCapacityField;

        private bool breakingCapacityFieldSpecified;

        private string ratedCodeField;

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

        public FuseRange Range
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

        public FuseDesignation Designation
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

        public string Rating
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

        public double BreakingCapacity
        {
            get
            {
                return this.breakingCapacityField;
            }
            set
            {
                this.breakingCapacityField = value;
            }
        }

        [XmlIgnore]
        public bool BreakingCapacitySpecified
        {
            get
            {
                return this.breakingCapacityFieldSpecified;
            }
            set
            {
                this.breakingCapacityFieldSpecified = value;
            }
        }

        public string RatedCode
        {
            get
            {
                return this.ratedCodeField;
            }
            set
            {
                this.ratedCodeField = value;
            }
        }
    }
}
