using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Network
{
    /// <summary>
    /// Holds the property mappings read from MappingDictionary.xml for one regulation area, keyed
    /// by property key and then by source value.
    /// </summary>
    public static class EcodialXmlMappingUtility
    {
        /// <summary>
        /// Shared by all callers and never cleared here, so calling LoadMappings again merges into
        /// what an earlier call loaded.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> MappingDictionary = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Only the first element named after the regulation area is read; if none exists, nothing
        /// is added and no error is raised.
        /// </summary>
        public static void LoadMappings(string regulationArea)
        {
            var doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the mapping file are not fetched.
            doc.XmlResolver = null;
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MappingDictionary.xml");

            try
            {
                doc.Load(path);

                var nodeList = doc.GetElementsByTagName(regulationArea);

                if (nodeList.Count > 0)
                {
                    // Children other than "Properties" are ignored, and so are "Property" children
                    // that are missing "Keys" or "Mappings".
                    foreach (XmlNode node in nodeList[0])
                    {
                        if (node.Name == "Properties")
                        {
                            foreach (XmlNode property in node.ChildNodes)
                            {
                                if (property.Name != "Property")
                                    continue;

                                var keyList = new List<string>();
                                var mappingDictionary = new Dictionary<string, string>();

                                foreach (var propertyChild in property.ChildNodes)
                                {
                                    var propertyChildNode = (XmlNode)propertyChild;
                                    if (propertyChildNode.Name == "Keys")
                                    {
                                        foreach (XmlNode keyNode in propertyChildNode.ChildNodes)
                                        {
                                            if (keyNode == null || keyNode.Name != "Key" || keyNode.Attributes == null || keyNode.Attributes["Value"] == null)
                                                continue;

                                            keyList.Add(keyNode.Attributes["Value"].Value);
                                        }
                                    }
                                    else if (propertyChildNode.Name == "Mappings")
                                    {
                                        foreach (XmlNode mappingNode in propertyChildNode.ChildNodes)
                                        {
                                            if (mappingNode == null || mappingNode.Name != "Mapping" || mappingNode.Attributes == null ||
                                                mappingNode.Attributes["From"] == null || mappingNode.Attributes["To"] == null)
                                                continue;

                                            // A duplicate From value within one Property makes
                                            // Dictionary.Add throw, and that ends the whole load.
                                            mappingDictionary.Add(mappingNode.Attributes["From"].Value, mappingNode.Attributes["To"].Value);
                                        }
                                    }
                                }

                                // Every key listed in the same Property shares this one inner
                                // dictionary instance, so a later merge into one key also shows
                                // under the others.
                                foreach (var key in keyList)
                                {
                                    // For a key already loaded, existing From values win and only
                                    // new ones are added.
                                    if (MappingDictionary.ContainsKey(key))
                                    {
                                        foreach (var mappingElement in mappingDictionary)
                                        {
                                            if (!MappingDictionary[key].ContainsKey(mappingElement.Key))   // Dictionary has unique keys
                                                MappingDictionary[key].Add(mappingElement.Key, mappingElement.Value);
                                        }
                                        continue;
                                    }

                                    MappingDictionary.Add(key, mappingDictionary);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so a missing file or malformed XML reaches the caller with
                // its stack trace intact.
                throw;
            }
        }
    }
}
