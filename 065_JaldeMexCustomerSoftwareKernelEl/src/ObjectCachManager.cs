namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// Cache of objects built from database data.
    /// </summary>
    public class ObjectCachManager : GenericCacheManager<object>
    {
        public ObjectCachManager(string theCacheName, int theMaximumMethodCachedObjectCacheDictionnaryCount, int theMaximumMethodParametersGenericCacheDictionaryCount, bool clearedOnlywhenRegulationAreaChanged)
            : base(theCacheName, theMaximumMethodCachedObjectCacheDictionnaryCount, theMaximumMethodParametersGenericCacheDictionaryCount, clearedOnlywhenRegulationAreaChanged)
        {
        }
    }
}
