namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// Cache of loaded XML documents.
    /// </summary>
    public class XmlDocumentCacheManager : GenericCacheManager<System.Xml.XmlDocument>
    {
        public XmlDocumentCacheManager(string theCacheName, int theMaximumMethodCachedObjectCacheDictionnaryCount, int theMaximumMethodParametersGenericCacheDictionaryCount, bool clearedOnlywhenRegulationAreaChanged)
            : base(theCacheName, theMaximumMethodCachedObjectCacheDictionnaryCount, theMaximumMethodParametersGenericCacheDictionaryCount, clearedOnlywhenRegulationAreaChanged)
        {
        }
    }
}
