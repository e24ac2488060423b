using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities
{
    /// <summary>
    /// Static, process-wide cache of parameter XML documents and the table nodes taken from them.
    /// Both dictionaries are cleared when the regulation area changes.
    /// </summary>
    public sealed class NormativeElementCache
    {
        #region Attributes

        private static readonly Dictionary<string, XmlNode> _XmlNodeCache = new Dictionary<string, XmlNode>();

        private static readonly Dictionary<string, XmlDocument> _XmlDocumentCache = new Dictionary<string, XmlDocument>();

        #endregion

        #region Constructors

        private NormativeElementCache()
        {
        }

        #endregion

        #region Procedures

        /// <summary>
        /// Clears the cache.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "When reading parameter values, no exception is thrown to avoid crash during runtime")]
        public static void ClearCache()
        {
            // Cached nodes belong to the cached documents, so both caches are cleared together,
            // under the same locks and in the same order as GetTable takes them.
            lock (_XmlNodeCache)
            {
                _XmlNodeCache.Clear();

                lock (_XmlDocumentCache)
                {
                    _XmlDocumentCache.Clear();
                }
            }

            Logger.WriteInfoLogEntry(ModuleEnum.KernelElectricalResources, "Regulation area changed => reset cache");
        }

        /// <summary>
        /// Loads a parameter file once and then serves the cached copy. A missing file returns null
        /// and is not cached, so its existence is checked again on every call.
        /// </summary>
        private static XmlDocument GetXmlDocument(string file)
        {
            XmlDocument result;

            lock (_XmlDocumentCache)
            {
                if (!_XmlDocumentCache.TryGetValue(file, out result))
                {
                    XmlTextReader reader = null;
                    try
                    {
                        if (File.Exists(file))
                        {
                            reader = new XmlTextReader(file);
                            reader.XmlResolver = null;
                            result = new XmlDocument();
                            result.Load(reader);

                            _XmlDocumentCache.Add(file, result);
                        }
                    }
                    finally
                    {
                        if (reader != null)
                        {
                            reader.Close();
                        }
                    }
                }
            }

            return result;
        }

        public static XmlNode GetTable(string path, string table, string xmlRoot)
        {
            // Reads the current regulation area on every call, so a lookup after an area change
            // builds a new cache key.
            return GetTable(ElectricalResourcesResources.Instance.RegulationAreaSetting, path, table, xmlRoot);
        }

        private static XmlNode GetTable(string regulationArea, string path, string table, string xmlRoot)
        {
            // The key includes the area, for example "FranceNfc.X.Y.Table", so entries for
            // different areas never collide.
            string key = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", regulationArea, path, table,
                                       xmlRoot);
            XmlNode result;

            lock (_XmlNodeCache)
            {
                if (!_XmlNodeCache.TryGetValue(key, out result))
                {
                    // The path is ParametersDirectory + area + separator + path + table +
                    // ".param", in the area or else its nearest parent area that has the file.
                    // When no area has it, GetXmlDocument returns null and this SelectSingleNode
                    // call throws.
                    string file = RegulationAreaManager.GetInheritedLocalizedFile(regulationArea, (path + table + ".param").Replace('\\', Path.DirectorySeparatorChar));
                    result = GetXmlDocument(file).SelectSingleNode("/" + xmlRoot);

                    // A null node, from a missing root element, is cached as well, so the document
                    // is not searched again.
                    _XmlNodeCache.Add(key, result);
                }
            }

            return result;
        }

        #endregion
    }
}
