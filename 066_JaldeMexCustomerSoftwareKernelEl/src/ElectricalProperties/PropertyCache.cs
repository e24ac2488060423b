using System;
using System.Xml;
using System.IO;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// PropertyCache, mainly used to stock included Nodes
    /// </summary>
    public class PropertyCache
    {
        /// <summary>
        /// Singleton.
        /// </summary>
        private PropertyCache()
        {
            // events management
            ElectricalResourcesResources.Instance.RegulationAreaChanged     -= Settings_RegulationAreaChanged;
            // Removing the handler before adding it keeps a single subscription, so one region
            // change clears the caches once rather than once per construction.
            ElectricalResourcesResources.Instance.RegulationAreaChanged     += Settings_RegulationAreaChanged;
        }

        /// <summary>
        /// Clear cache
        /// </summary>
        public static void Clear()
        {
            RuntimeDatabaseManager.XmlNodeCachingManager.ClearCache();
            RuntimeDatabaseManager.XmlDocumentCachingManager.ClearCache();
        }

        /// <summary>
        /// Cached nodes and documents belong to the old regulation area, so both caches are dropped
        /// whenever the area changes.
        /// </summary>
        private void Settings_RegulationAreaChanged(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Get property node
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="propertyKey">Property key</param>
        /// <returns>Property node</returns>
        public static IXPathNavigable GetPropertyNode(Type type, string propertyKey)
        {
            // The cache key combines regulation area, property key and type name, e.g. area "EU",
            // key "Rating", type Breaker gives "EU.Rating.Breaker"; two types sharing a Name in
            // different namespaces share one entry.
            string identifier = ElectricalResourcesResources.Instance.RegulationAreaSetting + "." + propertyKey + "." + type.Name;
            XmlNode node = RuntimeDatabaseManager.XmlNodeCachingManager.RetrieveCachedObject(MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, true, new string[] { identifier });
            if (node == null)
            {
                // On a miss the walk starts at the requested type and climbs base types; a
                // property missing from every level throws FileNotFoundException rather than
                // returning null.
                node = instance.GetXmlNode(ElectricalResourcesResources.Instance.RegulationAreaSetting, type, type, propertyKey);

                // The found node is cached under the same identifier, so later lookups skip both
                // the hierarchy walk and the XPath queries until Clear runs.
                RuntimeDatabaseManager.XmlNodeCachingManager.AddCachedObject(MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, node, new string[] { identifier });
            }

            return node;
        }
        /// <summary>
        /// Gets the property XML node from file.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        private static XmlNode GetPropertyXmlNodeFromFile(Type currentType, string key, string file)
        {
            XmlDocument document = GetXmlDocument(file);
            if (document == null)
                return null;

            // The document root element must be named after the type, with any generic arity
            // suffix removed by ToGenericTypeString.
            XmlNode rootNode = document.SelectSingleNode("/" + ToGenericTypeString(currentType));
            if (rootNode == null)
                return null;

            // The key is concatenated into the XPath literal, so a key containing an apostrophe
            // breaks the expression.
            return rootNode.SelectSingleNode("ElectricalPropertyAttribute[@Id='" + key + "']");
        }

        /// <summary>
        /// Exists the property XML node in file.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        public static bool ExistsPropertyXmlNodeInFile(Type currentType, string key, string file)
        {
            XmlDocument document = GetXmlDocument(file);
            if (document == null)
                return false;

            XmlNode rootNode = document.SelectSingleNode("/" + ToGenericTypeString(currentType));
            if (rootNode == null)
                return false;

            XmlNode theNode = rootNode.SelectSingleNode("ElectricalPropertyAttribute[@Id='" + key + "']");
            return theNode != null;
        }
        public static XmlDocument GetXmlDocument(string file)
        {
            // Documents are cached per full file path; a missing file is never cached, so every
            // lookup for it checks the disk again.
            XmlDocument document = RuntimeDatabaseManager.XmlDocumentCachingManager.RetrieveCachedObject(MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, true, new string[] { file });

            if (document == null)
            {
                XmlTextReader reader = null;
                try
                {
                    // A missing file returns null instead of throwing, which lets GetXmlNode move
                    // on to the base type's file.
                    if (System.IO.File.Exists(file))
                    {
                        reader = new XmlTextReader(file);
                        // With no resolver, DTDs and external entities in the parameter file are
                        // not fetched.
                        reader.XmlResolver = null;
                        document = new XmlDocument();
                        document.Load(reader);

                        // Only a document that loaded successfully is cached; a parse failure
                        // propagates after the reader is closed by the finally block.
                        RuntimeDatabaseManager.XmlDocumentCachingManager.AddCachedObject(MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, document, new string[] { file });
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            return document;
        }
        /// <summary>
        /// Prepare Name for GenericType xxx<,,>
        /// xxx<,>.Name=xxx<,>
        /// Used by XPath
        /// </summary>
        /// <param name="theType">The type.</param>
        /// <returns></returns>
        public static string ToGenericTypeString(Type theType)
        {
            if (theType.IsGenericType)
            {
                string genericTypeName = theType.GetGenericTypeDefinition().Name;
                // Keeps the text before the backtick, so a definition named "Foo`2" becomes "Foo";
                // Foo<int> and Foo<int,string> therefore share one file and root element.
                genericTypeName = genericTypeName.Substring(0, genericTypeName.IndexOf('`'));

                return genericTypeName;
            }

            return theType.Name;
        }

        #region private methods
        /// <summary>
        /// Gets the XML node.
        /// </summary>
        /// <param name="regulationArea">The regulation area.</param>
        /// <param name="realType">The real type.</param>
        /// <param name="currentType">The current type.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        private XmlNode GetXmlNode(string regulationArea, Type realType, Type currentType, string key)
        {
            XmlNode node = null;
            string file = null;

            // One file per type level, laid out as ParametersDirectory + area + separator + type
            // name + ".xml"; ParametersDirectory must end with a separator. An area without the
            // type's file reads its nearest parent area's.
            file = RegulationAreaManager.GetInheritedLocalizedFile(regulationArea, ToGenericTypeString(currentType) + ".xml");
            node = GetPropertyXmlNodeFromFile(currentType, key, file);

            if (node == null)
            {
                Type type = currentType;
                type = type.BaseType;
                // The search stops below Object, so the walk never reads an "Object.xml" file.
                if (type == typeof(Object))
                    throw new FileNotFoundException("Electrical property \"" + key + "\" was not found in the defined regulation areas.");

                // Recurses with the base type while realType stays the original type; recursion
                // depth equals the inheritance depth.
                node = GetXmlNode(regulationArea, realType, type, key);
            }

            return node;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static PropertyCache Instance
        {
            get
            {
                return PropertyCache.instance;
            }
            set
            {
                PropertyCache.instance = value;
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// PropertyCache instance.
        /// </summary>
        private static PropertyCache instance = new PropertyCache();
        #endregion
    }
}
