using System;
using System.Globalization;
using System.Xml.Xsl;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SaudiArabiaCenelec
{
    [CoverageExclude]
    public class CableNormativeElement : EuropeCenelec.CableNormativeElement
    {
        protected internal CableNormativeElement()
            : base()
        {
        }

        /// <summary>
        /// Returns the derating factor for the given burial depth and conductor section, read from
        /// the reloaded DepthFactor table.
        /// </summary>
        public double ReadDepthFactor(double depth, double section)
        {
            // NaN stands for a missing value here, so it is rejected before any table lookup.
            if (double.IsNaN(depth))
            {
                throw new ArgumentNullException("depth", "A value is mandatory");
            }
            if (double.IsNaN(section))
            {
                throw new ArgumentNullException("section", "A value is mandatory");
            }

            // new table must be taken in account here => re-load it
            LoadTable("DepthFactor");
            string xPath = string.Format(CultureInfo.InvariantCulture, "Depths");

            // needed for exact value
            double depthValue = DetermineNotEqualPreviousOrLowestNormativeValue(xPath, "value", depth);
            // NaN means no listed depth applies, so the last Depth entry of the table is used.
            if (double.IsNaN(depthValue))
            {
                xPath += "/Depth[position()=last()]";
            }
            else
            {
                // Invariant culture keeps the decimal point in the XPath literal, so it matches
                // the table attribute whatever the current culture.
                xPath += "/Depth" + "[@value='" + depthValue.ToString(CultureInfo.InvariantCulture) + "']";
            }

            // needed for exact value
            double sectionValue = DeterminePreviousOrLowestNormativeValue(xPath, "value", section);
            if (double.IsNaN(sectionValue))
            {
                xPath += "/Section[position()=last()]";
            }
            else
            {
                xPath += "/Section[@value='" + sectionValue.ToString(CultureInfo.InvariantCulture) + "']";
            }
            return Convert.ToDouble(GetNode(xPath).InnerText, CultureInfo.InvariantCulture);
        }
    }
}
