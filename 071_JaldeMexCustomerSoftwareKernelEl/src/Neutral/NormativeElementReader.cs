#region Using directives



#region Using directives
using System;
using System.Xml.XPath;
using System.Xml;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
#endregion

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral {
    /// <summary>
    /// Abstract class that provides access to part of the application's normative elements defined in XML format
    /// </summary>
    /// <remarks>
    /// Documentation review status: Draft
    /// </remarks>
    public class NormativeElementReader {
        #region Static data members
        /// <summary>
        /// The builder is static and shared by every reader in the process.
        /// </summary>
        private static IParameterBuilder parameterBuilder = DefaultParameterBuilder.CreateDefaultParameterBuilder();
        #endregion

        #region Data members
        /// <summary>
        /// The table is null until LoadTable runs. Every query helper dereferences it, so calling
        /// one earlier throws NullReferenceException. Each LoadTable replaces it, so a later query
        /// on the same instance sees the most recently loaded table.
        /// </summary>
        private XmlNode currentTable;
        #endregion

        #region Static methods

        /// <summary>
        /// Modify used parameter builder. To be used with property configurations specific to the client.
        /// </summary>
        /// <param name="parameterBuilder">Specific implementation of IParameterbuilder</param>
        public static void SetParameterBuilder(IParameterBuilder parameterBuilder) {
            // This replaces the builder for all readers, including instances created earlier,
            // because ParameterBuilder reads the static field on every access. A null argument is
            // stored as is.
            NormativeElementReader.parameterBuilder = parameterBuilder;
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes an instance of the NormativeElementReader.
        /// </summary>
        public NormativeElementReader() {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the folder which is the path into the normative elements root path.
        /// </summary>
        /// <value>the folder</value>
        protected string Folder { get; set; }

        /// <summary>
        /// Gets the table that contains the normative elements.
        /// </summary>
        /// <value>the table</value>
        protected XmlNode CurrentTable {
            get {
                return currentTable;
            }
        }

        /// <summary>
        /// Gets the ParameterBuilder used to transform raw values into INotifyingParameters
        /// </summary>
        /// <value>the current parameter builder</value>
        protected static IParameterBuilder ParameterBuilder {
            get {
                return parameterBuilder;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads a normative element table.
        /// </summary>
        /// <param name="fileName">the table to load</param>
        /// <exception cref="ArgumentNullException">if the fileName is null or an empty string</exception>
        protected void LoadTable(string fileName) {
            // Tables loaded through this overload must have a root element named "Table".
            LoadTable(fileName, "Table");
        }

        /// <summary>
        /// Loads a normative element table.
        /// </summary>
        /// <param name="fileName">the table to load</param>
        /// <param name="rootNode">the root node</param>
        /// <exception cref="ArgumentNullException">if the fileName is null or an empty string</exception>
        protected void LoadTable(string fileName, string rootNode) {
            // This is logged on every call, before the cache lookup.
            Logger.WriteWarnLogEntry(ModuleEnum.ApplicationServices, "Reading " + Folder + fileName);
            currentTable = NormativeElementCache.GetTable(Folder, fileName, rootNode);
        }


        /// <summary>
        /// Make an xpath request and returns all the child nodes.
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <returns>the child nodes</returns>
        protected XmlNodeList GetChildNodes(string xpath) {
            // Only the first match in document order is used. No match gives null rather than an
            // empty list, so callers must check for null.
            XmlNode node = currentTable.SelectSingleNode(xpath);
            if (node == null) {
                return null;
            }
            return node.ChildNodes;
        }

        /// <summary>
        /// Make an xpath request and returns the value of the selected node.
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <returns>the node's value or null if absent</returns>
        protected string ReadXmlNodeInnerText(string xpath) {
            XmlNode node = currentTable.SelectSingleNode(xpath);
            if (node == null) {
                return null;
            }
            // InnerText joins the text of all descendants of the node, not only its direct text.
            return node.InnerText;
        }

        /// <summary>
        /// Make an xpath request and returns the value of the selected node.
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <param name="defaultValue">the default value if the node is not found</param>
        ///  <returns>the node's value or the defaultValue if absent</returns>
        protected string ReadXmlNodeValue(string xpath, string defaultValue) {
            XmlNode node = currentTable.SelectSingleNode(xpath);
            if (node == null) {
                return defaultValue;
            }
            // Value is null for element nodes, so the xpath should select an attribute or a text
            // node. A matching element returns null, not defaultValue.
            return node.Value;
        }

        /// <summary>
        /// Makes an xpath request and returns the value of the selected node.
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <param name="defaultValue">the default value if the node is not found</param>
        ///  <returns>the node's value or the defaultValue if absent</returns>
        protected double ReadXmlNodeValueAsDouble(string xpath, double defaultValue) {
            XmlNode node = currentTable.SelectSingleNode(xpath);
            if (node == null) {
                return defaultValue;
            }
            return Convert.ToDouble(node.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Get nodes list based on an xpath request
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <returns>an XmlNodeList of all matching nodes</returns>
        protected XmlNodeList GetNodes(string xpath) {
            return currentTable.SelectNodes(xpath);
        }

        /// <summary>
        /// Get the number of nodes based on an xpath request
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <returns>the number of child nodes</returns>
        protected int GetNodesCount(string xpath) {
            XmlNodeList nodes = currentTable.SelectNodes(xpath);
            if (nodes != null) {
                return nodes.Count;
            }
            return 0;
        }

        /// <summary>
        /// Detect if nodes match an xpath request
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <returns>true if at least one matching node exists, otherwise false</returns>
        protected bool HasNodes(string xpath) {
            return (GetNodesCount(xpath) > 0);
        }

        /// <summary>
        /// Make an xpath request and returns the selected node.
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <returns>the XmlNode or null if absent</returns>
        protected XmlNode GetNode(string xpath) {
            return currentTable.SelectSingleNode(xpath);
        }

        /// <summary>
        /// Make an xpath request, select one node based on its value and read the value of the specified attribute.
        /// </summary>
        /// <param name="xpath">the xpath request</param>
        /// <param name="attribute">the attribute</param>
        /// <returns>the attribute</returns>
        protected string ReadXmlAttribute(string xpath, string attribute) {
            XmlNode node = currentTable.SelectSingleNode(xpath);
            // The xpath must select an element, because other node kinds carry no attribute
            // collection. A missing node or attribute gives null.
            if (node != null && node.Attributes.Count > 0 && node.Attributes[attribute] != null) {
                return node.Attributes.GetNamedItem(attribute).Value;
            }
            return null;
        }

        /// <summary>
        /// Determine the next highest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="query">The query to use in the table</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected double DetermineNextOrHighestNormativeValue(string query, string attribute, double valueToCompare) {
            // The query selects one parent node and its children are the candidates. A query with
            // no match passes null, which yields NaN.
            return DetermineNextOrHighestNormativeValue(this.GetChildNodes(query), attribute, valueToCompare);
        }

        /// <summary>
        /// Determine the next highest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="nodeList">The node list on which to check for values</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected static double DetermineNextOrHighestNormativeValue(XmlNodeList nodeList, string attribute, double valueToCompare) {
            // Walks the children once. An exact match returns at once. Otherwise it keeps the
            // smallest value above valueToCompare and the largest below it. With 1.5, 2.5, 4 and
            // 6, comparing 3 gives 4, 7 gives 6 (the highest), and 2.5 gives 2.5. If no child has
            // the attribute, the result is NaN.
            double next = double.NaN;
            double previous = double.NaN;
            if (nodeList != null && nodeList.Count > 0) {
                foreach (XmlNode tmpNode in nodeList) {
                    if (tmpNode.Attributes.GetNamedItem(attribute) != null) {
                        double value = Convert.ToDouble(tmpNode.Attributes.GetNamedItem(attribute).Value, CultureInfo.InvariantCulture);

                        // Double.Epsilon is the smallest positive double, so this amounts to exact
                        // equality. 2.4999 does not match 2.5.
                        if (Math.Abs(value - valueToCompare) <= Double.Epsilon) {
                            return valueToCompare;
                        }
                        if (value > valueToCompare) {
                            if (value < next || Double.IsNaN(next)) {
                                next = value;
                            }
                        }
                        else if (value < valueToCompare) {
                            if (value > previous || Double.IsNaN(previous)) {
                                previous = value;
                            }
                        }
                    }
                }
            }
            if (!Double.IsNaN(next)) {
                return next;
            }
            return previous;
        }

        /// <summary>
        /// Determine the next highest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="query">The query to use in the table</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or 0 if not found.</returns>
        protected int DetermineNextOrHighestNormativeValue(string query, string attribute, int valueToCompare) {
            return DetermineNextOrHighestNormativeValue(this.GetChildNodes(query), attribute, valueToCompare);
        }

        /// <summary>
        /// Determine the next highest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="nodeList">The node list on which to check for values</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or 0 if not found.</returns>
        protected static int DetermineNextOrHighestNormativeValue(XmlNodeList nodeList, string attribute, int valueToCompare) {
            // 0 doubles as the 'not found' marker. A stored 0 is therefore only returned on an
            // exact match, and 0 comes back when nothing is found.
            int next = 0;
            int previous = 0;
            if (nodeList != null) {
                foreach (XmlNode tmpNode in nodeList) {
                    if (tmpNode.Attributes.GetNamedItem(attribute) != null) {
                        int value = Convert.ToInt32(tmpNode.Attributes.GetNamedItem(attribute).Value,
                            CultureInfo.InvariantCulture);

                        if (Math.Abs(value - valueToCompare) <= 0) {
                            return valueToCompare;
                        }
                        if (value > valueToCompare) {
                            if (value < next || next == 0) {
                                next = value;
                            }
                        }
                        else if (value < valueToCompare) {
                            if (value > previous || previous == 0) {
                                previous = value;
                            }
                        }
                    }
                }
            }
            if (next != 0) {
                return next;
            }
            return previous;
        }

        /// <summary>
        /// Determine the next asserted normative value if the value to compare is found.
        /// </summary>
        /// <param name="query">The query to use in the table</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected double DetermineNextNormativeValue(string query, string attribute, double valueToCompare) {
            return DetermineNextNormativeValue(this.GetChildNodes(query), attribute, valueToCompare);
        }

        /// <summary>
        /// Determine the next asserted normative value if the value to compare is found.
        /// </summary>
        /// <param name="nodeList">The node list on which to check for values</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected static double DetermineNextNormativeValue(XmlNodeList nodeList, string attribute, double valueToCompare) {
            // Values equal to valueToCompare count. There is no fall-back to a lower value: with
            // 1.5, 2.5, 4 and 6, comparing 3 gives 4, 4 gives 4, and 7 gives NaN.
            double next = double.NaN;
            if (nodeList != null && nodeList.Count > 0) {
                foreach (XmlNode tmpNode in nodeList) {
                    if (tmpNode.Attributes.GetNamedItem(attribute) != null) {
                        double value = Convert.ToDouble(tmpNode.Attributes.GetNamedItem(attribute).Value, CultureInfo.InvariantCulture);
                        if (value >= valueToCompare) {
                            if (double.IsNaN(next) || value < next) {
                                next = value;
                            }
                        }
                    }
                }
            }
            return next;
        }

        /// <summary>
        /// Determine the next lowest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="query">The query to use in the table</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected double DeterminePreviousOrLowestNormativeValue(string query, string attribute, double valueToCompare) {
            return DeterminePreviousOrLowestNormativeValue(this.GetChildNodes(query), attribute, valueToCompare);
        }

        /// <summary>
        /// Determine the next lowest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="nodeList">The node list on which to check for values</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected static double DeterminePreviousOrLowestNormativeValue(XmlNodeList nodeList, string attribute, double valueToCompare) {
            // On an exact match this returns the largest lower value seen so far in document
            // order, or NaN if the match comes first. With ascending children 1.5, 2.5, 4 and 6,
            // comparing 4 gives 2.5, comparing 3 gives 2.5, and comparing 1 gives 1.5, the lowest,
            // because nothing lies below it.
            double next = double.NaN;
            double previous = double.NaN;
            if (nodeList != null && nodeList.Count > 0) {
                foreach (XmlNode tmpNode in nodeList) {
                    if (tmpNode.Attributes.GetNamedItem(attribute) != null) {
                        double value = Convert.ToDouble(tmpNode.Attributes.GetNamedItem(attribute).Value, CultureInfo.InvariantCulture);

                        if (Math.Abs(value - valueToCompare) <= double.Epsilon) {
                            return previous;
                        }
                        if (value > valueToCompare) {
                            if (value < next || double.IsNaN(next)) {
                                next = value;
                            }
                        }
                        else if (value < valueToCompare) {
                            if (value > previous || double.IsNaN(previous)) {
                                previous = value;
                            }
                        }
                    }
                }
            }
            if (!Double.IsNaN(previous)) {
                return previous;
            }
            return next;
        }

        /// <summary>
        /// Determine the next lowest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="query">The query to use in the table</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected double DetermineNotEqualPreviousOrLowestNormativeValue(string query, string attribute, double valueToCompare) {
            return DetermineNotEqualPreviousOrLowestNormativeValue(this.GetChildNodes(query), attribute, valueToCompare);
        }

        /// <summary>
        /// Determine the next lowest normative value if the value to compare is not found.
        /// </summary>
        /// <param name="nodeList">The node list on which to check for values</param>
        /// <param name="attribute">The attribute in which to check for the value</param>
        /// <param name="valueToCompare">The value to compare with the attribute</param>
        /// <returns>The next normative value or NaN if not found.</returns>
        protected static double DetermineNotEqualPreviousOrLowestNormativeValue(XmlNodeList nodeList, string attribute, double valueToCompare) {
            // Values equal to valueToCompare count as lower, so an exact match is returned. With
            // 1.5, 2.5, 4 and 6, comparing 4 gives 4, comparing 3 gives 2.5, and comparing 1 gives
            // 1.5.
            double next = double.NaN;
            double previous = double.NaN;
            if (nodeList != null && nodeList.Count > 0) {
                foreach (XmlNode tmpNode in nodeList) {
                    if (tmpNode.Attributes.GetNamedItem(attribute) != null) {
                        double value = Convert.ToDouble(tmpNode.Attributes.GetNamedItem(attribute).Value, CultureInfo.InvariantCulture);

                        if (value > valueToCompare) {
                            if (value < next || double.IsNaN(next)) {
                                next = value;
                            }
                        }
                        else if (value <= valueToCompare) {
                            if (value >= previous || double.IsNaN(previous)) {
                                previous = value;
                            }
                        }
                    }
                }
            }
            if (!Double.IsNaN(previous)) {
                return previous;
            }
            return next;
        }
        #endregion Methods
    }

    /// <summary>
    /// Default parameter builder
    /// </summary>
    class DefaultParameterBuilder : IParameterBuilder {
        /// <summary>
        /// Creates the default parameter builder
        /// </summary>
        public static IParameterBuilder CreateDefaultParameterBuilder() {
            return new DefaultParameterBuilder();
        }

        /// <summary>
        /// Builds a INotifierParameter from the specified value. 
        /// </summary>
        /// <param name="value">The wrapped value</param>
        /// <returns>The built parameter</returns>
        public INotifyingParameter Build(object value) {
            // Defaults to the unit power of ten and no MKSA unit.
            return Build(value, Power10Ratio.Unit);
        }

        /// <summary>
        /// Builds a INotifierParameter from the specified value and the specified unit. 
        /// </summary>
        /// <param name="value">The wrapped value</param>
        /// <param name="power">Which power to apply to the wrapped value</param>
        /// <returns>The built parameter</returns>
        public INotifyingParameter Build(object value, Power10Ratio power) {
            return Build(value, power, MksaUnit.None);
        }

        /// <summary>
        /// Builds a INotifierParameter from the specified value and the specified unit. 
        /// </summary>
        /// <param name="value">The wrapped value</param>
        /// <param name="power">Which power to apply to the wrapped value</param>
        /// <param name="mksaUnit">Which unit to apply to the wrapped value</param>
        /// <returns>The built parameter</returns>
        public INotifyingParameter Build(object value, Power10Ratio power, MksaUnit mksaUnit) {
            // power and mksaUnit do not affect the result. The value is stored as its ToString()
            // text, which uses the current culture for numbers. A null value becomes an empty
            // string.
            if (value != null) {
                return new StringParameter(value.ToString());
            }
            return new StringParameter(string.Empty);
        }
    }
}
