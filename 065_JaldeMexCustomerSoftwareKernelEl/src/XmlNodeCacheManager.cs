namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// Cache of XML nodes.
    /// </summary>
    public class XmlNodeCacheManager : GenericCacheManager<System.Xml.XmlNode>
    {
        public XmlNodeCacheManager(string theCacheName, int theMaximumMethodCachedObjectCacheDictionnaryCount, int theMaximumMethodParametersGenericCacheDictionaryCount, bool clearedOnlywhenRegulationAreaChanged)
            : base(theCacheName, theMaximumMethodCachedObjectCacheDictionnaryCount, theMaximumMethodParametersGenericCacheDictionaryCount, clearedOnlywhenRegulationAreaChanged)
        {
        }
    }
}
