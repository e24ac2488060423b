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
    public class CommercialProduct_Transformer
    {
        private ProductManufacturer manufacturerField;

        private TransformerRange rangeField;

        private ProductDesignation designationField;

        private string rangeDisplayNameField;

        private string designationDisplayNameField;

        private rangeOfDouble voltageRangeField;

        private TransformerInsulation insulationField;

        private bool insulationFieldSpecified;

        private LossesType lossesTypeField;

        private bool lossesTypeFieldSpecified;

        private double srField;

        private bool srFieldSpecified;

        private double inputVoltageField;

        private bool inputVoltageFieldSpecified;

        private double usageOutputVoltageField;

        private bool usageOutputVoltageFieldSpecified;

        private double outputVoltageNoLoadField;

        private bool outputVoltageNoLoadFieldSpecified;

        private TransformerPrimaryConnection primaryConnectionField;

        private bool primaryConnectionFieldSpecified;

        private TransformerSecondaryConnection secondaryConnectionField;

        private bool secondaryConnectionFieldSpecified;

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

        public TransformerRange Range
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

        public TransformerInsulation Insulation
        {
            get
            {
                return this.insulationField;
            }
            set
            {
                this.insulationField = value;
            }
        }

        [XmlIgnore]
        public bool InsulationSpecified
        {
            get
            {
                return this.insulationFieldSpecified;
            }
            set
            {
                this.insulationFieldSpecified = value;
            }
        }

        public LossesType LossesType
        {
            get
            {
                return this.lossesTypeField;
            }
            set
            {
                this.lossesTypeField = value;
            }
        }

        [XmlIgnore]
        public bool LossesTypeSpecified
        {
            get
            {
                return this.lossesTypeFieldSpecified;
            }
            set
            {
                this.lossesTypeFieldSpecified = value;
            }
        }

        public double Sr
        {
            get
            {
                return this.srField;
            }
            set
            {
                this.srField = value;
            }
        }

        [XmlIgnore]
        public bool SrSpecified
        {
            get
            {
                return this.srFieldSpecified;
            }
            set
            {
                this.srFieldSpecified = value;
            }
        }

        public double InputVoltage
        {
            get
            {
                return this.inputVoltageField;
            }
            set
            {
                this.inputVoltageField = value;
            }
        }

        [XmlIgnore]
        public bool InputVoltageSpecified
        {
            get
            {
                return this.inputVoltageFieldSpecified;
            }
            set
            {
                this.inputVoltageFieldSpecified = value;
            }
        }

        public double UsageOutputVoltage
        {
            get
            {
                return this.usageOutputVoltageField;
            }
            set
            {
                this.usageOutputVoltageField = value;
            }
        }

        [XmlIgnore]
        public bool UsageOutputVoltageSpecified
        {
            get
            {
                return this.usageOutputVoltageFieldSpecified;
            }
            set
            {
                this.usageOutputVoltageFieldSpecified = value;
            }
        }

        public double OutputVoltageNoLoad
        {
            get
            {
                return this.outputVoltageNoLoadField;
            }
            set
            {
                this.outputVoltageNoLoadField = value;
            }
        }

        [XmlIgnore]
        public bool OutputVoltageNoLoadSpecified
        {
            get
            {
                return this.outputVoltageNoLoadFieldSpecified;
            }
            set
            {
                this.outputVoltageNoLoadFieldSpecified = value;
            }
        }

        public TransformerPrimaryConnection PrimaryConnection
        {
            get
            {
                return this.primaryConnectionField;
            }
            set
            {
                this.primaryConnectionField = value;
            }
        }

        [XmlIgnore]
        public bool PrimaryConnectionSpecified
        {
            get
            {
                return this.primaryConnectionFieldSpecified;
            }
            set
            {
                this.primaryConnectionFieldSpecified = value;
            }
        }

        public TransformerSecondaryConnection SecondaryConnection
        {
            get
            {
                return this.secondaryConnectionField;
            }
            set
            {
                this.secondaryConnectionField = value;
            }
        }

        [XmlIgnore]
        public bool SecondaryConnectionSpecified
        {
            get
            {
                return this.secondaryConnectionFieldSpecified;
            }
            set
            {
                this.secondaryConnectionFieldSpecified = value;
            }
        }
    }
}
