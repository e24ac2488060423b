namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc
{
    using System;
    using System.Globalization;
    using System.Xml;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// French residual-current device rules, which read sensitivity and break-time limits from the
    /// "RcdBounds" table.
    /// </summary>
    public class RcdNormativeElements : InternationalIec.RcdNormativeElements
    {
        public override RcdNormativeBounds ReadNormativesBounds(ISensitivityAndBreaktimeNormativeInfo sensitivityAndBreaktimeInfo)
        {
            RcdNormativeBounds bounds = new RcdNormativeBounds();
            
            // The table must be loaded before the query, because GetRcdBoundsNode reads
            // CurrentTable.
            LoadTable ("RcdBounds");
            XmlNode boundsNode = this.GetRcdBoundsNode(sensitivityAndBreaktimeInfo.FromFunctionnalBlock, sensitivityAndBreaktimeInfo.HasAdditionnalProtection);
            // Children are taken by position, so the table must list sensitivity first and break
            // time second.
            XmlNode sensistyNode = boundsNode.ChildNodes.Item(0);
            bounds.Sensitivity = ReadSensitivityBounds(sensistyNode, sensitivityAndBreaktimeInfo.DefaultCurrent);
            XmlNode breakNode = boundsNode.ChildNodes.Item(1);
            bounds.BreakTime = this.ReadBreakTimeBounds(breakNode, sensitivityAndBreaktimeInfo);

            return bounds;
        }

        /// <summary>
        /// Additional protection is always assumed here, so the best sensitivity comes from the
        /// additional-protection row.
        /// </summary>
        public override Double ReadBestSentivity(RcdFunctionnalBlock fromFunctionnalBlock, Double defaultCurrent) 
        {
            LoadTable ("RcdBounds");
            XmlNode boundsNode = this.GetRcdBoundsNode(fromFunctionnalBlock, true);
            XmlNode sensistyNode = boundsNode.ChildNodes.Item(0);
            DoubleBounds sensitivity = ReadSensitivityBounds(sensistyNode, defaultCurrent);
            return sensitivity.Max;
        }

        private XmlNode GetRcdBoundsNode(RcdFunctionnalBlock fromFunctionnalBlock, Boolean additionnalProtection)
        {
            string query = GetRcdQuery(fromFunctionnalBlock, additionnalProtection);
            return CurrentTable.SelectSingleNode(query);
        }

        private static string GetRcdQuery(RcdFunctionnalBlock fromFunctionnalBlock, Boolean additionnalProtection)
        {
            string query;
            string rcdFunctionnalBlockString;
            // The source, busbar and other blocks share one "Other" row, and that row has no
            // additional-protection attribute.
            if ((fromFunctionnalBlock == RcdFunctionnalBlock.MLVS_Source) || (fromFunctionnalBlock == RcdFunctionnalBlock.MLVS_Busbar) || (fromFunctionnalBlock == RcdFunctionnalBlock.Other))
            {
                rcdFunctionnalBlockString = "Other";
                query = String.Format(CultureInfo.InvariantCulture, "Bounds[@FB='{0}']", rcdFunctionnalBlockString);
            }
            else
            {
                rcdFunctionnalBlockString = fromFunctionnalBlock.ToString();
                // A Boolean formats as "True" or "False", so the table attribute must use that
                // exact capitalisation.
                query = String.Format(CultureInfo.InvariantCulture, "Bounds[@FB='{0}' and @AdditionalProtection='{1}']", rcdFunctionnalBlockString, additionnalProtection);
            }
            return query;
        }

        private DoubleBounds ReadBreakTimeBounds(XmlNode breakNode, ISensitivityAndBreaktimeNormativeInfo normativeInfo)
        {
            // The break-time lookup filters on the earthing arrangement, so an undefined one is
            // rejected first.
            if (normativeInfo.Sea == SystemEarthingArrangementEnumeration.Undefined)
                throw new ArgumentException("SEA shoult not be Undefined");

            DoubleBounds breakTimeBounds = new DoubleBounds();
            breakTimeBounds.Min = Double.Parse((breakNode.Attributes["Min"]).Value, CultureInfo.InvariantCulture.NumberFormat);
            breakTimeBounds.Max = this.GetBreakTimeMax(normativeInfo.Sea, breakNode, normativeInfo.ISize, normativeInfo.Voltage, normativeInfo.IsTerminal);

            return breakTimeBounds;
        }

        private double GetBreakTimeMax(SystemEarthingArrangementEnumeration sea, XmlNode breakNode, double iSize, double voltage, Boolean isTerminal)
        {
            Double result;
            // The phase-to-neutral voltage is cut to a whole number, e.g. 400 / √3 = 230.9 gives
            // 230, which matches integer Uo ranges.
            Double ph = (Int32)(voltage / Math.Sqrt(3));
            // A maximum is read from the table only for terminal circuits of 32 A or less; all
            // others get 5.
            if (iSize <= 32 & isTerminal)
            {
                string maxString = (breakNode.Attributes["Max"]).Value;
                if (maxString == "ToRead")
                {
                    LoadTable ("RcdMaxBreakingTime");
                    XmlNode tableNode = null;
                    XmlNodeList tableNodeList = CurrentTable.SelectNodes("MaxBreakingTime");
                    foreach (XmlNode subNode in tableNodeList)
                    {
                        DoubleBounds uoBounds = DoubleBounds.Parse(subNode.Attributes["Uo"].Value);
                        if (ph >= uoBounds.Min && ph <= uoBounds.Max)
                        {
                            // The SEA test is a substring match, so a name that is contained in
                            // another name can also match.
                            if ((subNode.Attributes["SEA"].Value).Contains(sea.ToString()))
                            {
                                tableNode = subNode;
                                break;
                            }
                        }
                    }
                    if (tableNode == null)
                    {
                        // No row fits the voltage and earthing arrangement together.
                        throw new NotSupportedException();
                    }

                    maxString = tableNode.InnerText;
                }
                result = Double.Parse(maxString, CultureInfo.InvariantCulture.NumberFormat);

            }
            else
            {
                result = 5;
            }

            return result;
        }

        private static DoubleBounds ReadSensitivityBounds(XmlNode sensistyNode, Double defaultCurrent)
        {
            DoubleBounds sensitivity = new DoubleBounds();
            sensitivity.Min = Double.Parse((sensistyNode.Attributes["Min"]).Value, CultureInfo.InvariantCulture.NumberFormat);
            string maxString = (sensistyNode.Attributes["Max"]).Value;
            // "id/2" means half the default current; for example, a current of 0.5 gives a maximum
            // of 0.25.
            if (maxString == "id/2")
            {
                sensitivity.Max = defaultCurrent / 2;
            }
            else
            {
                sensitivity.Max = Double.Parse(maxString, CultureInfo.InvariantCulture.NumberFormat);
            }
            // The maximum never goes above the default current, whatever the table says.
            sensitivity.Max = Math.Min(defaultCurrent, sensitivity.Max);
            return sensitivity;
        }
    }
}
