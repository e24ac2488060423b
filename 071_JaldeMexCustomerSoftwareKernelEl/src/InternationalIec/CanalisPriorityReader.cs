using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using System.Xml;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// InternationalIec reader that loads busbar priorities by name from the CanalisPriority table.
    /// </summary>
    public class CanalisPriorityReader : Neutral.CanalisPriorityReader
    {
        #region Constructors

        protected internal CanalisPriorityReader()
            : base()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the priority values by name from the parameter file.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Parameters.NeutralCanalisPriorityReader.LoadTable(System.String,System.String)",
            Justification = "0 means no regulation area and never happens")]
        public override Dictionary<string, int> ReadPriorityValue()
        {
            Dictionary<string, int> priorityValue = new Dictionary<string, int>();
            try
            {
                const string ParametersFilePath = "CanalisPriority";
                const string XMLNodePath = "/Table/CanalisPriority/Priorities/Priority";
                Log4NetLogger.Info(GetType(), ParametersFilePath);
                LoadTable(ParametersFilePath, XMLNodePath);
                XmlNodeList nodeList = GetNodes(XMLNodePath);

                if ((nodeList != null) && (nodeList.Count != 0))
                {
                    foreach (XmlNode n in nodeList)
                    {
                        // A Priority node without a name attribute throws NullReferenceException.
                        // That is logged below and passed on to the caller.
                        var priorityName = n.Attributes.GetNamedItem("name").Value;
                        Log4NetLogger.Info(GetType(), priorityName);
                        Log4NetLogger.Info(GetType(), n.InnerText);
                        // Add throws on a duplicate name, and Int32.Parse throws on text that is
                        // not an integer. Neither exception is caught here.
                        priorityValue.Add(priorityName, Int32.Parse(n.InnerText, CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    Log4NetLogger.Info(GetType(), "No nodes found");
                }

                return priorityValue;
            }
            catch (NullReferenceException)
            {
                Log4NetLogger.Info(GetType(), "Priority node without name attribute");
                throw;
            }
        }

        #endregion
    }
}
