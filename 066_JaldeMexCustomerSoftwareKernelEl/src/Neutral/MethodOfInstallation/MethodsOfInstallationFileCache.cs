using System.Reflection;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    /// <summary>
    /// Process-wide singleton that hands out the regional XML files through the shared runtime
    /// cache.
    /// </summary>
    public class MethodsOfInstallationFileCache
    {
        private const string ALLOWED_METHODS_FILE_NAME = "MethodOfInstallation.AllowedMethods.xml";
        private const string METHOD_DESCRIPTION_FILE_NAME = "MethodOfInstallation.Descriptions.xml";
        private static MethodsOfInstallationFileCache instance = new MethodsOfInstallationFileCache();

        private MethodsOfInstallationFileCache()
        {
        }

        public static MethodsOfInstallationFileCache Instance
        {
            get
            {
                return instance;
            }
        }

        public XDocument FindAllowedMethodOfInstallationFile()
        {
            return GetCachedFile(ElectricalResourcesResources.Instance.RegulationAreaSetting, ALLOWED_METHODS_FILE_NAME);
        }

        public XDocument FindMethodOfInstallationParamFile(CableMethodOfInstallation methodOfInstallation)
        {
            // The file is chosen by the runtime type name, so each subclass needs its own
            // "<TypeName>.xml" in every region.
            return GetCachedFile(ElectricalResourcesResources.Instance.RegulationAreaSetting, methodOfInstallation.GetType().Name + ".xml");
        }

        public XDocument FindMethodOfInstallationDescriptionFile()
        {
            return GetCachedFile(ElectricalResourcesResources.Instance.RegulationAreaSetting, METHOD_DESCRIPTION_FILE_NAME);
        }

        private XDocument GetCachedFile(string regulationArea, string filename)
        {
            XDocument document = null;
            // The lock makes lookup and insert one step, so two threads do not both load and add
            // the same file.
            lock (this) //Locking for thread safety.
            {
                string filePath = regulationArea + System.IO.Path.DirectorySeparatorChar + filename;
                MethodBase methodInfo = MethodInfo.GetCurrentMethod();
                // The key is built from the region and file name, so a region change loads other
                // files.
                string key = BaseCacheManager.BuildParameterKey(methodInfo.GetParameters(), new object[] { regulationArea, filename });
                document = RuntimeDatabaseManager.XDocumentCachingManager.RetrieveCachedObject(this.GetType().Name, "GetCachedFile", true, new string[] { key });
                if (document == null)
                {
                    // Loaded only on a cache miss; a missing file throws here.
                    document = XDocument.Load(ElectricalResourcesResources.ParametersDirectory + filePath);
                    RuntimeDatabaseManager.XDocumentCachingManager.AddCachedObject(this.GetType().Name, "GetCachedFile", document, new string[] { key });
                }
            }
            // The same XDocument instance is shared by all callers that get this cached entry.
            return document;
        }
    }
}
