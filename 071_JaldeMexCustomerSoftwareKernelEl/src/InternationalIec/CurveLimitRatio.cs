using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// InternationalIec reader for the curve limit ratio threshold.
    /// </summary>
    public class CurveLimitRatio : Neutral.CurveLimitRatio
    {
        #region Constructors

        protected internal CurveLimitRatio()
            : base()
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Gets the CurveLimitRatio value from the config file
        /// </summary>
        /// <returns>Current limit value</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Parameters.NeutralCanalisPriorityReader.LoadTable(System.String,System.String)",
            Justification = "0 means no regulation area and never happens")]
        public override double ReadLimitValue()
        {
            // Stays 1 unless exactly one Threshold node exists. There is no try/catch here, so a
            // Threshold with no child node throws.
            double limitValue = 1;
            const string ParametersFilePath = "CurveLimitRatio";
            const string XMLNodePath = "/Table/CurveLimit/Threshold";
            LoadTable(ParametersFilePath, XMLNodePath);
            XmlNodeList nodeList = GetNodes(XMLNodePath);

            if ((nodeList != null) && (nodeList.Count == 1))
            {
                limitValue = Double.Parse(nodeList[0].FirstChild.Value, CultureInfo.InvariantCulture);
            }

            return limitValue;
        }

        #endregion
    }
}
