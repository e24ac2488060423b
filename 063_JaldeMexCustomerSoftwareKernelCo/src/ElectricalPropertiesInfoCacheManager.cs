namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

    /// <summary>
    /// Cache of property-name to PropertyInfo maps, bounded by the two maximum counts given at
    /// construction.
    /// </summary>
    public class ElectricalPropertiesInfoCacheManager : GenericCacheManager<Dictionary<string, PropertyInfo>>
    {
        #region Constructors

        public ElectricalPropertiesInfoCacheManager(string theCacheName, int theMaximumMethodCachedObjectCacheDictionnaryCount, int theMaximumMethodParametersGenericCacheDictionaryCount, bool clearedOnlywhenRegulationAreaChanged)
            : base(theCacheName, theMaximumMethodCachedObjectCacheDictionnaryCount, theMaximumMethodParametersGenericCacheDictionaryCount, clearedOnlywhenRegulationAreaChanged) {}

        #endregion

        #region Methods

        protected override void CacheMethod(string key, MethodParametersGenericCacheDictionary methodParametersDictionary)
        {
            // The check uses <=, so the cache may hold one entry more than the maximum; once over,
            // new keys are silently not cached.
            if (MethodCache.Count <= MaximumMethodCachedObjectCacheDictionnaryCount)
            {
                MethodCache.Add(key, methodParametersDictionary);
            }
        }

        protected override void CacheMethodParameters(MethodParametersGenericCacheDictionary methodParametersDictionary, string key, GenericCache<Dictionary<string, PropertyInfo>> methodParameters)
        {
            // Same bound rule per method: up to the maximum plus one parameter entries, further
            // keys are skipped rather than evicting.
            if (methodParametersDictionary.Count <= MaximumMethodParametersGenericCacheDictionaryCount)
            {
                methodParametersDictionary.Add(key, methodParameters);
            }
        }

        #endregion
    }
}
