using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// One measured property of an equipment. The value is kept as text; MultiCoeff defaults to 1.
    /// </summary>
    public class EcodialXmlElectricalProperty
    {
        private string code;
        private EcodialXmlElectricalPropertyTypes type;
        private string value;
        private MKSAUnits mksaUnit;
        private string shortLabel;
        private string longLabel;

        public string Code { get { return code; } }
        public EcodialXmlElectricalPropertyTypes Type { get { return type; } }
        public string Value { get { return value; } internal set { this.value = value; } }
        public MKSAUnits MKSAUnit { get { return mksaUnit; } }
        public string ShortLabel { get { return shortLabel; } }
        public string LongLabel { get { return longLabel; } }
        public double MultiCoeff { get { return multiCoeff; } }

        private double multiCoeff = 1;

        public EcodialXmlElectricalProperty(IXPathNavigable xmlData)
        {
            XmlNode node = xmlData as XmlNode;
            if (node != null)
            {
                // Code, Type, Value, MKSAUnit, ShortLabel and LongLabel are required; a missing
                // one throws NullReferenceException.
                code = node.Attributes["Code"].Value;
                // The Type attribute gets the suffix "EcodialXml" before it is parsed as an enum
                // member, so the XML must hold the bare name.
                type = (EcodialXmlElectricalPropertyTypes)Enum.Parse(typeof(EcodialXmlElectricalPropertyTypes), node.Attributes["Type"].Value + "EcodialXml");
                value = node.Attributes["Value"].Value;
                mksaUnit = (MKSAUnits)Enum.Parse(typeof(MKSAUnits), node.Attributes["MKSAUnit"].Value);
                shortLabel = node.Attributes["ShortLabel"].Value;
                longLabel = node.Attributes["LongLabel"].Value;

                // MultiCoeff is optional; when it is absent or empty it stays at 1, and otherwise
                // it is parsed with the invariant culture.
                if (node.Attributes["MultiCoeff"] != null && !string.IsNullOrEmpty(node.Attributes["MultiCoeff"].Value))
                    multiCoeff = double.Parse(node.Attributes["MultiCoeff"].Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// This constructor leaves the unit and both labels at their defaults.
        /// </summary>
        public EcodialXmlElectricalProperty(string code, EcodialXmlElectricalPropertyTypes type, string value, double multiCoeff)
        {
            this.code = code;
            this.type = type;
            this.value = value;
            this.multiCoeff = multiCoeff;
        }
    }
}
