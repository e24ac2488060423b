using System;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// Provides all the normative element associated with RCD choice (
    /// </summary>
    public class RcdNormativeElements : Neutral.RcdNormativeElements
    {
        /// <inheritdoc/>
        public override Neutral.RcdNormativeBounds ReadNormativesBounds(Neutral.ISensitivityAndBreaktimeNormativeInfo sensitivityAndBreaktimeInfo)
        {
            // Sensitivity and break-time bounds for the RCD choice, read from the "RcdBounds"
            // table.
            var returnValue = new Neutral.RcdNormativeBounds();

            LoadTable("RcdBounds");
            // The node's first child must be the sensitivity bounds and its second the break-time
            // bounds. Positional access depends on that order in the XML.
            XmlNode node = GetRcdBoundsNode(sensitivityAndBreaktimeInfo.FromFunctionnalBlock, sensitivityAndBreaktimeInfo.HasAdditionnalProtection);

            //Sensitivity Bounds
            XmlNode sensNode = node.ChildNodes[0];
            returnValue.Sensitivity = ReadSensitivityBounds(sensNode, sensitivityAndBreaktimeInfo.DefaultCurrent);

            XmlNode breakNode = node.ChildNodes[1];
            returnValue.BreakTime = ReadBreakTimeBounds(breakNode, sensitivityAndBreaktimeInfo);

            return returnValue;
        }

        /// <inheritdoc/>
        public override double ReadBestSentivity(
            Neutral.Enumerations.RcdFunctionnalBlock fromFunctionnalBlock,
            double defaultCurrent)
        {
            LoadTable("RcdBounds");
            // Always queries with additional protection set to true, since the best sensitivity is
            // the upper sensitivity bound under that condition.
            XmlNode node = GetRcdBoundsNode(fromFunctionnalBlock, true);
            return ReadSensitivityBounds(node.ChildNodes[0], defaultCurrent).Max;
        }

        private XmlNode GetRcdBoundsNode(RcdFunctionnalBlock fromFunctionnalBlock, bool additionnalProtection)
        {
            string xPath =
                GetRcdQuery(fromFunctionnalBlock, additionnalProtection);

            return CurrentTable.SelectSingleNode(xPath);
        }

        private static string GetRcdQuery(RcdFunctionnalBlock fromFunctionnalBlock,
                                         bool additionnalProtection)
        {
            string query;

            String rcdType;

            //The MLVS_Source, MLVS_Busbar and Other have the same parameters
            if (fromFunctionnalBlock == RcdFunctionnalBlock.MLVS_Source ||
                fromFunctionnalBlock == RcdFunctionnalBlock.MLVS_Busbar ||
                fromFunctionnalBlock == RcdFunctionnalBlock.Other)
            {
                // The MLVS source, MLVS busbar and Other blocks share one row with no
                // AdditionalProtection filter.
                rcdType = "Other";
                query = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Bounds[@FB='{0}']", rcdType);
            }
            else
            {
                rcdType = fromFunctionnalBlock.ToString();
                query = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Bounds[@FB='{0}' and @AdditionalProtection='{1}']",
                    rcdType,
                    additionnalProtection);
            }
            return query;
        }

        private DoubleBounds ReadBreakTimeBounds(XmlNode breakNode, Neutral.ISensitivityAndBreaktimeNormativeInfo normativeInfo)
        {
            if (normativeInfo.Sea == SystemEarthingArrangementEnumeration.Undefined)
            {
                throw new ArgumentException("SEA shoult not be Undefined");
            }
            var returnValue = new DoubleBounds();
            returnValue.Min = Double.Parse(breakNode.Attributes["Min"].Value, System.Globalization.CultureInfo.InvariantCulture);
            returnValue.Max = GetBreakTimeMax(normativeInfo.Sea, breakNode, normativeInfo.ISize, normativeInfo.Voltage, normativeInfo.IsTerminal);

            return returnValue;
        }


        private double GetBreakTimeMax(SystemEarthingArrangementEnumeration sea, XmlNode breakNode, double iSize, double voltage, bool isTerminal)
        {
            double returnValue;
            // Convert the line-to-line voltage to phase-to-neutral, truncated to an integer. For
            // example, 400 / √3 ≈ 230.9 gives 230.
            var vPhase = (int)(voltage / Math.Sqrt(3));
            // A tabulated maximum applies only to terminal circuits up to 32 A. Otherwise a fixed
            // value is used: 1.0 for TT, 5.0 for any other arrangement.
            if (iSize <= 32 && isTerminal)
            {
                string max = breakNode.Attributes["Max"].Value; //value to read between (0 and 5) or (0 and 3.5)

                // "ToRead" defers the maximum to the "RcdMaxBreakingTime" table, picked by the Uo
                // range and the SEA list. Loading it replaces CurrentTable.
                if (max=="ToRead")
                {
                    LoadTable("RcdMaxBreakingTime");
                    XmlNode node = null;
                    foreach (XmlNode nodeBreakTime in CurrentTable.SelectNodes("MaxBreakingTime"))
                    {
                        var bounds = DoubleBounds.Parse(nodeBreakTime.Attributes["Uo"].Value);
                        // The SEA match is a substring test. For example, "TN" also matches an
                        // attribute listing only "TNS".
                        if ((vPhase>=bounds.Min)&&(vPhase<=bounds.Max)
                            &&(nodeBreakTime.Attributes["SEA"].Value.Contains(sea.ToString())))
                         {
                          node = nodeBreakTime;
                          break;
                         }                                      
                    }
                    // No row covers this voltage and arrangement.
                    if (node == null)
                    {
                        throw new NotSupportedException();
                    }
                    max = node.InnerText;
              }
                returnValue = Double.Parse(max, System.Globalization.CultureInfo.InvariantCulture);
            }

            else if (sea == SystemEarthingArrangementEnumeration.TT)
            {
                returnValue = 1.0;
            }

            else //TN
            {
                returnValue = 5.0;
            }
            return returnValue;
        }

        private static DoubleBounds ReadSensitivityBounds(XmlNode sensistyNode, double defaultCurrent)
        {
            var returnValue = new DoubleBounds();
            returnValue.Min = Double.Parse(sensistyNode.Attributes["Min"].Value, System.Globalization.CultureInfo.InvariantCulture);
            string max = sensistyNode.Attributes["Max"].Value;
            // "id/2" means half the default current. For example, Id = 30 gives 15.
            if (max == "id/2")
            {
                returnValue.Max = defaultCurrent / 2;
            }
            else
            {
                returnValue.Max = Double.Parse(max, System.Globalization.CultureInfo.InvariantCulture);
            }

            //Max cannot be grater than Id
            returnValue.Max = Math.Min(defaultCurrent, returnValue.Max);

            return returnValue;
        }
    }
}
