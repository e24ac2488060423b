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
    [XmlType(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    [DesignerCategory("code")]
    public class CommercialProduct_ResidualCurrentDeviceSettings
    {
        private double seField;

        private bool seFieldSpecified;

        private double tpField;

        private bool tpFieldSpecified;

        public double Se
        {
            get
            {
                return this.seField;
            }
            set
            {
                this.seField = value;
            }
        }

        [XmlIgnore]
        public bool SeSpecified
        {
            get
            {
                return this.seFieldSpecified;
            }
            set
            {
                this.seFieldSpecified = value;
            }
        }

        public double Tp
        {
            get
            {
                return this.tpField;
            }
            set
            {
                this.tpField = value;
            }
        }

        [XmlIgnore]
        public bool TpSpecified
        {
            get
            {
                return this.tpFieldSpecified;
            }
            set
            {
                this.tpFieldSpecified = value;
            }
        }
    }
}
