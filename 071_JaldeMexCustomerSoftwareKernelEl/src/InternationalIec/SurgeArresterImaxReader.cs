using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// InternationalIec reader for surge arrester Imax values from the SurgeArresterImax table.
    /// </summary>
    public class SurgeArresterImaxReader : Neutral.SurgeArresterImaxReader
    {
        #region Methods

        /// <summary>
        /// Gets the Imax value for the risk category and busbar kind.
        /// </summary>
        /// <param name="riskCategory">The risk category.</param>
        /// <param name="isPrimaryBusbar">Whether the busbar is the primary one.</param>
        /// <returns></returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Parameters.NeutralSurgeArresterImaxReader.LoadTable(System.String)",
            Justification = "0 means no regulation area and never happens")]
        public override double ReadImaxValue(RiskCategoryEnumeration riskCategory, bool isPrimaryBusbar)
        {
            double imaxValue = 0;
            try
            {
                LoadTable("SurgeArresterImax");

                string query;
                XmlNodeList nodeList;

                // Only primary busbars filter by risk category. A non-primary busbar ignores
                // riskCategory and expects a single Value.
                if (isPrimaryBusbar)
                {
                    query =
                        string.Format(CultureInfo.InvariantCulture,
                                      "Busbar[@isPrimary='{0}']/Values/Value[@name='{1}']", bool.TrueString,
                                      riskCategory.ToString());
                    nodeList = GetChildNodes(query);
                }
                else
                {
                    query = string.Format(CultureInfo.InvariantCulture,
                                          "Busbar[@isPrimary='{0}']/Values/Value", bool.FalseString);
                    nodeList = GetChildNodes(query);
                }

                // There can be only one result
                if ((nodeList != null) && (1 == nodeList.Count))
                {
                    // Parsed with the en-US culture, so the file must use '.' as its decimal
                    // separator.
                    imaxValue = double.Parse(nodeList[0].Value, new CultureInfo("en-US"));
                }
            }
            catch (NullReferenceException)
            {
            }

            // Returns 0 when no node matches, when more than one matches, or when a
            // NullReferenceException occurs.
            return imaxValue;
        }

        #endregion
    }
}
