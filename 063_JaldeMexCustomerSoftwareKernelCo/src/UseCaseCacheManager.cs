namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

    /// <summary>
    /// Gathers several caches containing objects to be reused.
    /// </summary>
    public class UseCaseCacheManager : GenericCacheManager<KernelUseCase>
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the UseCaseCacheManager class.
        /// </summary>
        /// <param name="theCacheName">the cache name.</param>
        /// <param name="theMaximumMethodCachedObjectCacheDictionnaryCount">the maximum method cached objects cache dictionary count.</param>
        /// <param name="theMaximumMethodParametersGenericCacheDictionaryCount">the maximum method parameters generic cache dictionary count.</param>
        /// <param name="clearedOnlywhenRegulationAreaChanged">forbid to clear cache if true.</param>
        public UseCaseCacheManager(
            string theCacheName,
            int theMaximumMethodCachedObjectCacheDictionnaryCount,
            int theMaximumMethodParametersGenericCacheDictionaryCount,
            bool clearedOnlywhenRegulationAreaChanged)
            : base(
            theCacheName,
            theMaximumMethodCachedObjectCacheDictionnaryCount,
            theMaximumMethodParametersGenericCacheDictionaryCount,
            clearedOnlywhenRegulationAreaChanged)
        {            
        }

        #endregion

        #region redefined methods

        /// <summary>
        /// Cache a methods in the methodCache.
        /// </summary>
        /// <param name="key">the key associated with method.</param>
        /// <param name="methodParametersDictionary">method parameters dictionary to cache.</param>
        protected override void CacheMethod(string key, MethodParametersGenericCacheDictionary methodParametersDictionary)
        {
            // With less-or-equal, the count can reach the maximum plus one, e.g. a limit of 10
            // allows 11 entries. Add throws if the key is already cached.
            if (this.MethodCache.Count <= this.MaximumMethodCachedObjectCacheDictionnaryCount)
            {
                this.MethodCache.Add(key, methodParametersDictionary);
            }
        }

        /// <summary>
        /// Cache a methods in the methodCache.
        /// </summary>
        /// <param name="methodParametersDictionary">method parameters dictionary to cache in.</param>
        /// <param name="key">the key to set for the cache.</param>
        /// <param name="methodParameters">method parameters generic cache dictionary.</param>
        protected override void CacheMethodParameters(
            MethodParametersGenericCacheDictionary methodParametersDictionary,
            string key,
            GenericCache<KernelUseCase> methodParameters)
        {
            // Same bound rule per method: entries are added while the count is at most the
            // maximum, so one extra entry fits; a duplicate key throws.
            if (methodParametersDictionary.Count <= this.MaximumMethodParametersGenericCacheDictionaryCount)
            {
                methodParametersDictionary.Add(key, methodParameters);
            }
        }

        #endregion
        
    }
}
