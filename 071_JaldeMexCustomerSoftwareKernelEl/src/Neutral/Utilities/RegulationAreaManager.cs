using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities
{
    /// <summary>
    /// Resolves regulation area inheritance from RegulationAreas.xml, where a parent area is the
    /// enclosing RegulationArea element. It also creates the class that matches the current area,
    /// or the nearest ancestor that has one.
    /// </summary>
    public sealed class RegulationAreaManager
    {
        #region Attributes

        private static Dictionary<string, string> parentRegulationAreaCache =
            new Dictionary<string, string>();
        private static XmlNode regulationAreasTree;

        /// <summary>
        /// Lists the current area first and then each ancestor up to the root. For example:
        /// FranceNfc, then its parent, and so on. The list is built again on every read.
        /// </summary>
        public static Collection<string> RegulationAreaInheritanceList
        {
            get
            {
                Collection<string> inheritanceList = new Collection<string>();
                string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;
                while (regulationArea != null)
                {
                    inheritanceList.Add(regulationArea);
                    regulationArea = GetParentRegulationArea(regulationArea);
                }

                return inheritanceList;
            }
        }

        #endregion

        #region Constructors

        private RegulationAreaManager()
        {
        }

        #endregion

        #region Procedures

        /// <summary>
        /// Gets the file with full path in the parameter directory of the given regulation area.
        /// </summary>
        /// <param name="regulationArea">The regulation area.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>File with full path associated to the specified regulation area</returns>
        public static string GetLocalizedFile(string regulationArea, string fileName)
        {
            StringBuilder localizedFile = new StringBuilder(GetLocalizedParameterDirectoryPath(regulationArea));
            localizedFile.Append(fileName);
            return localizedFile.ToString();
        }

        /// <summary>
        /// Gets the file with full path in the parameter directory of the given regulation area or, when that
        /// area has none, of its nearest parent area that has it (the root area's path when none has it).
        /// </summary>
        /// <param name="regulationArea">The regulation area.</param>
        /// <param name="fileName">Name of the file.</param>
        public static string GetInheritedLocalizedFile(string regulationArea, string fileName)
        {
            string file = GetLocalizedFile(regulationArea, fileName);
            while (!File.Exists(file) && GetParentRegulationArea(regulationArea) != null)
            {
                regulationArea = GetParentRegulationArea(regulationArea);
                file = GetLocalizedFile(regulationArea, fileName);
            }
            return file;
        }

        /// <summary>
        /// Gets the localized parameter directory path.
        /// </summary>
        /// <param name="regulationArea">The regulation area.</param>
        /// <returns></returns>
        private static string GetLocalizedParameterDirectoryPath(string regulationArea)
        {
            return string.Concat(ElectricalResourcesResources.ParametersDirectory, regulationArea, Path.DirectorySeparatorChar.ToString());
        }

        /// <summary>
        /// Creates a new instance of className found in the executing assembly 
        /// for the current Regulation context (including regulation inheritance).
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="namespaceFormat">The namespace FORMAT.</param>
        /// <param name="assemblyName">Name of the library assembly.</param>
        /// <returns></returns>
        public static object CreateNewClassInstance(string className, string namespaceFormat, string assemblyName)
        {
            object o = TryCreateNewClassInstance(className, namespaceFormat, assemblyName);
            if (o == null)
            {
                throw new InvalidOperationException(
                    String.Format(CultureInfo.CurrentUICulture,
                                  "There is no class with name '{0}' in assembly {1} for current regulation area",
                                  className, assemblyName));
            }
            return o;
        }

        /// <summary>
        /// Returns null for the root area. Results, including null, are cached per child name, and
        /// the tree is loaded lazily on the first call. An area name missing from the tree throws
        /// NullReferenceException when ParentNode is read.
        /// </summary>
        public static string GetParentRegulationArea(string childRegulationArea)
        {
            string result = null;

            lock (parentRegulationAreaCache)
            {
                if (!parentRegulationAreaCache.TryGetValue(childRegulationArea, out result))
                {
                    if (regulationAreasTree == null)
                    {
                        Load();
                    }

                    XmlNode parentNode =
                        regulationAreasTree.SelectSingleNode("//RegulationArea[@name = '" + childRegulationArea + "']").ParentNode;

                    if (parentNode != null)
                    {
                        // The root RegulationAreas element has no name attribute, so top-level
                        // areas get null as their parent.
                        XmlAttribute attribute = parentNode.Attributes["name"];

                        if (attribute != null)
                        {
                            result = attribute.Value;
                        }
                    }

                    parentRegulationAreaCache.Add(childRegulationArea, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Tries to create a new instance of className found in the loaded assembly (assemblyName) 
        /// for the current Regulation context (including regulation inheritance). This method acts
        /// as TryParse() in facts it tries to create returning null instead of throwing an exception
        /// when there is no such class name within the current regulation context.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="namespaceFormat">The namespace FORMAT.</param>
        /// <param name="assemblyName">Name of the library assembly.</param>
        /// <returns></returns>
        public static object TryCreateNewClassInstance(string className, string namespaceFormat, string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
            {
                throw new ArgumentNullException("assemblyName", "These method does not support default assembly");
            }
            // The path is resolved against the binaries directory, so assemblyName must be a file
            // name there.
            Assembly assembly = Assembly.LoadFrom(AbstractAssemblyResources.BinariesDirectory + assemblyName);
            return TryCreateNewClassInstance(className, namespaceFormat, assembly);
        }

        /// <summary>
        /// Tries to create a new instance of className found in the given assembly 
        /// for the current Regulation context (including regulation inheritance). This method acts
        /// as TryParse() in facts it tries to create returning null instead of throwing an exception
        /// when there is no such class name within the current regulation context.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="namespaceFormat">The namespace format.</param>
        /// <param name="assembly">The assembly in which to search for className.</param>
        /// <returns></returns>
        public static object TryCreateNewClassInstance(string className, string namespaceFormat, Assembly assembly)
        {
            if (string.IsNullOrEmpty(className))
            {
                throw new ArgumentNullException("className", "Must be a real class within the assembly");
            }
            if (string.IsNullOrEmpty(namespaceFormat))
            {
                throw new ArgumentNullException("namespaceFormat", "Must be the part of the namespace before the area part (without ending dot)");
            }
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly", "Cannot create an object from no assembly");
            }
            // The most specific area wins. The class name is namespaceFormat with the area put in
            // for {0}, then ".className". For example, format "A.{0}" with area "FranceNfc" and
            // class "R" gives "A.FranceNfc.R".
            foreach (string regulation in RegulationAreaInheritanceList)
            {
                string regulationClassName = string.Format(CultureInfo.InvariantCulture, namespaceFormat + ".{1}",
                                                           regulation, className);
                Type regulationClass = assembly.GetType(regulationClassName);
                if (regulationClass != null) return Activator.CreateInstance(regulationClass, true);
            }
            return null;
        }

        [
            SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "'reader' will be closed in a 'finally' section.")]
        private static void Load()
        {
            XmlTextReader reader = null;
            try
            {
                reader =
                    new XmlTextReader(ElectricalResourcesResources.ParametersDirectory + "RegulationAreas.xml");
                // A null resolver stops external entities or DTDs from being resolved.
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);

                regulationAreasTree = doc.SelectSingleNode("/RegulationAreas");
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion
    }
}
