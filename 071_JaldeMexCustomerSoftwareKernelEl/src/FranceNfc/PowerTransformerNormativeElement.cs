namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc
{
    using System;
    using System.Xml;
    using System.Xml.XPath;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// French variant of the transformer element; it reads the rated-power rows from the French
    /// sizing tables held in the normative cache.
    /// </summary>
    public class PowerTransformerNormativeElement : EuropeCenelec.PowerTransformerNormativeElement
    {
        protected internal PowerTransformerNormativeElement()
        {
        }


        /// <summary>
        /// Any insulation string other than the cast-resin name selects the second table, so an
        /// unknown or misspelled value never fails here.
        /// </summary>
        public static IXPathNavigable DetermineTableToRead(string insulation)
        {
            IXPathNavigable listOfTransformers = null;
            string powerTransformerSizing = @"PowerTransformerSizing\";

            // The comparison is ordinal and case-sensitive against the enum name, so the caller
            // must pass exactly that text.
            if (insulation == MvLvPowerTransformerInsulation.CastResin.ToString())
            {
                listOfTransformers = NormativeElementCache.GetTable(powerTransformerSizing, "C-21-23-CD", "Table");
            }
            else
            {
                listOfTransformers = NormativeElementCache.GetTable(powerTransformerSizing, "C-21-23-CC", "Table");
            }

            return listOfTransformers;
        }



        /// <summary>
        /// Both branches give 50, so every value read from either table is taken as given at 50 Hz.
        /// </summary>
        public static int DetermineFrequencyUsedForTableValues(string insulation)
        {
            int frequency = 50;

            if (insulation == MvLvPowerTransformerInsulation.CastResin.ToString())
            {
                frequency = 50;
            }
            else
            {
                frequency = 50;
            }

            return frequency;
        }



        /// <summary>
        /// Returns NaN and raises a faulted notification when no row matches the rated power, so
        /// callers must test for NaN rather than catch an exception.
        /// </summary>
        public static double ReadR1FromTable(MvLvPowerTransformerInsulation insulation, double sr)
        {

            // Read the R1 value
            double r1 = Double.NaN;
            // The match is textual: sr is formatted with the current culture, so 1000.5 becomes
            // "1000,5" under a French culture and a fractional power may find no row.
            XmlNode xml_sr = ((XmlNode)DetermineTableToRead(insulation.ToString())).SelectSingleNode("SrT[@value='" + sr.ToString() + "']");
            if (xml_sr != null)
            {
                // A matching row without an R1 child makes the indexer return null, and reading
                // InnerText then throws.
                r1 = XmlConvert.ToDouble(xml_sr["R1"].InnerText);
            }
            else
            {
                IMessageLocalizer localizer = ElectricalResourcesResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(MessageBehavior.Faulted, new LocalizedMessage("ID0005", localizer, NormativeElementReader.ParameterBuilder.Build(sr, Power10Ratio.Unit, MksaUnit.VoltAmps)));
            }
            return r1;
        }



        /// <summary>
        /// Same lookup as ReadR1FromTable, returning NaN with a faulted notice for a missing power.
        /// </summary>
        public static double ReadX1FromTable(MvLvPowerTransformerInsulation insulation, double sr)
        {

            // Read the X1 value
            double x1 = Double.NaN;
            XmlNode xml_sr = ((XmlNode)DetermineTableToRead(insulation.ToString())).SelectSingleNode("SrT[@value='" + sr.ToString() + "']");
            if (xml_sr != null)
            {
                x1 = XmlConvert.ToDouble(xml_sr["X1"].InnerText);
            }
            else
            {
                IMessageLocalizer localizer = ElectricalResourcesResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(MessageBehavior.Faulted, new LocalizedMessage("ID0005", localizer, NormativeElementReader.ParameterBuilder.Build(sr, Power10Ratio.Unit, MksaUnit.VoltAmps)));
            }
            return x1;
        }



        /// <summary>
        /// Same lookup as ReadR1FromTable, but it reads the UkrT child element rather than Ukr.
        /// </summary>
        public static double ReadUkrFromTable(MvLvPowerTransformerInsulation insulation, double sr)
        {

            // Read the Ukr value
            double ukr = Double.NaN;
            XmlNode xml_sr = ((XmlNode)DetermineTableToRead(insulation.ToString())).SelectSingleNode("SrT[@value='" + sr.ToString() + "']");
            if (xml_sr != null)
            {
                ukr = XmlConvert.ToDouble(xml_sr["UkrT"].InnerText);
            }
            else
            {
                IMessageLocalizer localizer = ElectricalResourcesResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(MessageBehavior.Faulted, new LocalizedMessage("ID0005", localizer, NormativeElementReader.ParameterBuilder.Build(sr, Power10Ratio.Unit, MksaUnit.VoltAmps)));
            }
            return ukr;
        }

    }

}
