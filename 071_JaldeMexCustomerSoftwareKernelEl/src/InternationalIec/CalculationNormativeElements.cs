using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// International-standard overrides of the neutral normative lookups. Each read loads its
    /// table, snaps the input to a tabulated key, then reads that key's value.
    /// </summary>
    public class CalculationNormativeElements : Neutral.CalculationNormativeElements
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="CalculationNormativeElements"/> class from being created.
        /// </summary>
        protected internal CalculationNormativeElements()
        {
        }

        /// <summary>
        /// Reads the cable temperature.
        /// </summary>
        /// <param name="whichTheta">The which theta.</param>
        /// <param name="section">The section.</param>
        /// <param name="insulation">The insulation.</param>
        /// <returns>return the cable temperature</returns>
        public override int ReadTheta(
            ShortCircuitCableTheta whichTheta,
            double section,
            CableInsulation insulation
            )
        {
            // Any failure along the way, including a missing node or a value that will not parse,
            // is rethrown as ArgumentException carrying only the message.
            int returnValue;

            try
            {
                var cableMaterialMatchingReader =
                    ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateInsulationMatchingReader();

                // Map the insulation first, since the table is keyed on the equivalent material
                // and not the raw enum name.
                string material = cableMaterialMatchingReader.GetInsulationEquivalence(insulation.ToString());
                // The table is loaded by name, so Convert.ToString(2) gives the name "2".
                LoadTable(Convert.ToString(2, System.Globalization.CultureInfo.InvariantCulture));

                string xpathSingle = "/Table/Insulation[@value='"
                    + material + "']/" + whichTheta.ToString();

                // Snap the section to a tabulated value. The XPath below only matches exact
                // Section values, so an untabulated section such as 17 must be turned into a
                // listed one first.
                double normativeSection = DetermineNextOrHighestNormativeValue(xpathSingle, "value", section);
                // normativeSection is formatted with the invariant culture, so that under a
                // comma-decimal culture a fractional section still matches the attribute text.
                string xpathCalcul = "/Table/Insulation[@value='"
                                     + material + "']/" + whichTheta.ToString() + "/Section[@value='"
                                     + normativeSection.ToString(System.Globalization.CultureInfo.InvariantCulture) + "']";

                returnValue = Convert.ToInt32(
                        ReadXmlNodeInnerText(
                        xpathCalcul),
                        System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the breaking delay.
        /// </summary>
        /// <param name="vn">The vn.</param>
        /// <param name="slt">The SLT.</param>
        /// <param name="isNeutralDistributed">if set to <c>true</c> [is neutral distributed].</param>
        /// <returns>Return the breaking delay.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public override double ReadBreakingDelay(
            SystemEarthingArrangementEnumeration slt,
            double vn,
            bool isNeutralDistributed)
        {
            // Earthing arrangements other than IT, TNC and TNS fall through and return 0.
            double returnValue = 0;

            try
            {
                if (slt == SystemEarthingArrangementEnumeration.IT)
                {
                    LoadTable(Convert.ToString(8, System.Globalization.CultureInfo.InvariantCulture));

                    // The attribute holds lowercase "true" or "false", while bool.ToString() gives
                    // "True" or "False", hence the lowering.
                    string xpathSlt = "/Table/Neutral[@isDistributed='"
                                  + isNeutralDistributed.ToString().ToLowerInvariant() + "']";

                    // Snap vn to a tabulated voltage under the chosen neutral node, so that the
                    // exact-match lookup below can find it.
                    double normativeNominalVoltage = DetermineNextOrHighestNormativeValue(
                        xpathSlt, "value", vn);
                    string xpathReturn = "/Table/Neutral[@isDistributed='"
                        + isNeutralDistributed.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture)
                        + "']/Vn[@value='" + normativeNominalVoltage.ToString() + "']";
                    returnValue = Convert.ToDouble(
                        ReadXmlNodeInnerText(
                        xpathReturn),
                        System.Globalization.CultureInfo.InvariantCulture);
                }

                else if (slt == SystemEarthingArrangementEnumeration.TNC ||
                         slt == SystemEarthingArrangementEnumeration.TNS)
                {
                    // TN systems use table "7", which is keyed only by voltage and not by whether
                    // the neutral is distributed.
                    LoadTable(Convert.ToString(7, System.Globalization.CultureInfo.InvariantCulture));

                    string xpathTnSlt = "/Table";
                    double normativeNominalVoltageTn = DetermineNextOrHighestNormativeValue(xpathTnSlt, "value", vn);
                    string xpathReturn3 = "/Table/Vn[@value='" + normativeNominalVoltageTn.ToString() + "']";
                    returnValue = Convert.ToDouble(
                        ReadXmlNodeInnerText(
                        xpathReturn3),
                        System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the peak short circuit current
        /// </summary>
        /// <param name="ik3max">The ik3 max value (in kA)</param>
        /// <returns>Return the Peak short circuit current</returns>
        public override double ReadN(double ik3max)
        {
            double returnValue = 0;

            try
            {
                // Table "6" gives the peak factor, keyed by the upper bound "valueMax" of an
                // ik3max band. The input is snapped onto the band it falls into.
                LoadTable(Convert.ToString(6, System.Globalization.CultureInfo.InvariantCulture));

                string xpathSlt = "/Table/PeakFactorTable";
                double normativeNominalVoltage = DetermineNextOrHighestNormativeValue(xpathSlt, "valueMax", ik3max);

                string xpathReturn = "/Table/PeakFactorTable/EfficientShortCircuitCurrent[@valueMax='"
                    + normativeNominalVoltage.ToString() + "']";
                returnValue = Convert.ToDouble(
                    ReadXmlNodeInnerText(
                    xpathReturn),
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Read If2Max ratio
        /// </summary>
        /// <param name="ik3max">ik3 max value (in kA)</param>
        /// <returns>Return the If2Max ratio</returns>
        public override double ReadIf2MaxRatio(double ik3max)
        {
            double returnValue = 0;

            try
            {
                // Unlike the numbered tables above, this one is loaded by the name "ShortCircuit".
                LoadTable("ShortCircuit");

                string xpath = "/Table/If2Max";
                double normativeIk3Maxvalue = DetermineNextOrHighestNormativeValue(xpath, "ik3Value", ik3max);

                string xpathReturn = "/Table/If2Max/Ik3MaxRatio[@ik3Value='"
                    + normativeIk3Maxvalue.ToString() + "']";
                returnValue = Convert.ToDouble(
                    ReadXmlNodeInnerText(
                    xpathReturn),
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }

            return returnValue;
        }
    }				//class

}				//namespace
