namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// This class allow the cache readonly access to the normative values of the capacitors behaviour.
    /// </summary>
    public class CapacitorReader : NormativeElementReader
    {
        /// <summary>
        /// Initializes a new instance of the CapacitorReader class.
        /// </summary>
        public CapacitorReader()
        {
            // The trailing backslash is kept because the folder name is joined directly with the
            // table name.
            this.Folder = @"Capacitor\";
        }

        /// <summary>
        /// Based on the normative element, create the threshold collection matching the capacitor type with a threshold.
        /// </summary>
        /// <returns>Returns a collection of threshold with its matching capacitor type.</returns>
        /// <remarks>The threshold collection is sorted. Use immediately.</remarks>
        public List<CapacitorTypeThreshold> ReadCapacitorTypeThresholds()
        {
            List<CapacitorTypeThreshold> currentValues = new List<CapacitorTypeThreshold>();

            XmlNodeList xmlCapacitorTypeThresholds = this.ReadTypeThresholdConfigurationFile();
            // An empty or missing table gives an empty list, not null.
            if ((xmlCapacitorTypeThresholds != null) && (xmlCapacitorTypeThresholds.Count != 0))
            {
                foreach (XmlNode node in xmlCapacitorTypeThresholds)
                {
                    CapacitorTypeThreshold threshold = GetThresholdTypeConfiguration(node);

                    currentValues.Add(threshold);
                }
            }
            
            return currentValues;
        }

        /// <summary>
        /// Based on the normative element, get the current threshold between non self-dynamo capacitor.
        /// </summary>
        /// <returns>Returns a the threshold value.</returns>
        public double ReadCapacitorNatureThreshold()
        {
            const String header = "Capacitor";
            const String tableName = "/Table/CapacitorParameters/NatureThreshold";

            this.LoadTable(header, tableName);
            XmlNodeList nodes = this.GetNodes(tableName);
            // Exactly one node is required; none or several give Double.MaxValue, meaning no
            // threshold.
            if ((nodes != null) && (nodes.Count == 1))
            {
                // The table stores a percentage, so 15 becomes 0.15.
                return GetThresholdNature(nodes[0]) / 100;
            }

            return Double.MaxValue;
        }



        /// <summary>
        /// Read the threshold settings.
        /// </summary>
        /// <returns>Returns an xml list of node.</returns>
        protected XmlNodeList ReadTypeThresholdConfigurationFile()
        {
            const String header = "Capacitor";
            const String tableName = "/Table/CapacitorParameters/TypeThresholds/TypeThreshold";

            this.LoadTable(header, tableName);
            return this.GetNodes(tableName);
        }

        /// <summary>
        /// Based on the normative element, readout the threshold value and matching capacitor type.
        /// </summary>
        /// <param name="navigable">"InnerXml" node</param>
        /// <returns>Returns a threshold matching a capacitor type.</returns>
        protected static CapacitorTypeThreshold GetThresholdTypeConfiguration(IXPathNavigable navigable)
        {
            // A null node gives a type of None with an unbounded threshold.
            if (navigable == null) return new CapacitorTypeThreshold(Double.MaxValue, CapacitorType.None);

            XmlNode node = (XmlNode)navigable;
            Double value = Double.Parse(node.FirstChild.Value, CultureInfo.InvariantCulture.NumberFormat);
            String typeName = node.Attributes.GetNamedItem("name").Value;
            // Enum.Parse is case-sensitive here, so an unknown type name throws.
            CapacitorType type = (CapacitorType)Enum.Parse(typeof(CapacitorType), typeName);

            return new CapacitorTypeThreshold(value, type);
        }

        /// <summary>
        /// Returns the value in % between the self-dynamo capacitors and other.
        /// </summary>
        /// <param name="navigable">The xml object.</param>
        /// <returns>Returns the value.</returns>
        protected static double GetThresholdNature(IXPathNavigable navigable)
        {
            // Returns Double.MaxValue when there is no node, so dividing by 100 still gives a very
            // large value.
            if (navigable == null) return Double.MaxValue;

            return Double.Parse(((XmlNode)navigable).FirstChild.Value, CultureInfo.InvariantCulture.NumberFormat);
        }
    }
}
