using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// Cache manager for solution data of any type. It only overrides how entries are admitted
    /// against the two size limits given to the base class.
    /// </summary>
    public class SolutionCacheManager:GenericCacheManager<object>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theCacheName">The name of the cache mananger</param>
        /// <param name="theMaximumMethodCachedObjectCacheDictionnaryCount">
        /// Indicates the maximum number of elements in the MethodCache dictionnary
        /// </param>
        /// <param name="theMaximumMethodParametersGenericCacheDictionaryCount">
        /// Indicates the maximum number of elements in the MethodParametersGenericCacheDictionary
        /// </param>
        /// <param name="clearedOnlywhenRegulationAreaChanged">
        /// true:Cache is only cleared when the regulation area changed, false:Cache is only cleared when Ecodial is closed.
        /// </param>
        public SolutionCacheManager(string theCacheName,
                                    int theMaximumMethodCachedObjectCacheDictionnaryCount,
                                    int theMaximumMethodParametersGenericCacheDictionaryCount,
                                    bool clearedOnlywhenRegulationAreaChanged):base(theCacheName,
                                    theMaximumMethodCachedObjectCacheDictionnaryCount,
                                    theMaximumMethodParametersGenericCacheDictionaryCount,
                                    clearedOnlywhenRegulationAreaChanged)
        {}

        /// <summary>
        /// Adds the parameters dictionary for a method under its key, but only while the method
        /// cache is below its size limit. Add throws if the key is already present.
        /// </summary>
        protected override void CacheMethod(string key, MethodParametersGenericCacheDictionary methodParametersDictionary)
        {
            // An entry is only added while the count is below the maximum, so the dictionary
            // holds at most the maximum. Once it is full, new keys are dropped without
            // an error and the caller is not told.
            if (MethodCache.Count < MaximumMethodCachedObjectCacheDictionnaryCount)
            {
                MethodCache.Add(key, methodParametersDictionary);
            }
        }

        protected override void CacheMethodParameters(MethodParametersGenericCacheDictionary methodParametersDictionary,
                                                      string key,
                                                      GenericCache<object> methodParameters)
        {
            // The same limit rule applies per method: the count is checked before adding, so no
            // entry beyond the maximum is allowed and later ones are ignored.
            if (methodParametersDictionary.Count < MaximumMethodParametersGenericCacheDictionaryCount)
            {
                methodParametersDictionary.Add(key, methodParameters);
            }
        }
    }
}
