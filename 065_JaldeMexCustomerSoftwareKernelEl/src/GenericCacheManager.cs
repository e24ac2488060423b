namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A cache of results of type T. Results are filed first by object and method name, then by a
    /// key built from the call's parameters. The cache registers itself so that
    /// BaseCacheManager.ClearAllCacheManager reaches it.
    /// </summary>
    /// <typeparam name="T">The type of the cached results</typeparam>
    public class GenericCacheManager<T> : BaseCacheManager
    {
        /// <summary>
        /// The cached results of one method, by parameter key.
        /// </summary>
        public class MethodParametersGenericCacheDictionary : Dictionary<string, GenericCache<T>>
        {
        }

        private readonly Dictionary<string, MethodParametersGenericCacheDictionary> methodCacheProperty = new Dictionary<string, MethodParametersGenericCacheDictionary>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericCacheManager{T}"/> class.
        /// </summary>
        /// <param name="theCacheName">the cache name</param>
        /// <param name="theMaximumMethodCachedObjectCacheDictionnaryCount">The max number of cached methods</param>
        /// <param name="theMaximumMethodParametersGenericCacheDictionaryCount">The max number of parameter keys for a given method</param>
        /// <param name="clearedOnlywhenRegulationAreaChanged">Should cache be cleared only when regulation area changed</param>
        public GenericCacheManager(string theCacheName, int theMaximumMethodCachedObjectCacheDictionnaryCount, int theMaximumMethodParametersGenericCacheDictionaryCount, bool clearedOnlywhenRegulationAreaChanged)
            : base(theCacheName, theMaximumMethodCachedObjectCacheDictionnaryCount, theMaximumMethodParametersGenericCacheDictionaryCount, clearedOnlywhenRegulationAreaChanged)
        {
            AddCacheManager(this);
        }

        /// <summary>
        /// the cached methods, by object and method key
        /// </summary>
        protected Dictionary<string, MethodParametersGenericCacheDictionary> MethodCache
        {
            get { return this.methodCacheProperty; }
        }

        /// <summary>
        /// the current reader session; results read or stored while it is set are marked with it
        /// </summary>
        public string CurrentReaderSessionKey { get; set; }

        /// <summary>
        /// Gets a cached result.
        /// </summary>
        /// <param name="objectName">the object name</param>
        /// <param name="methodName">the method name</param>
        /// <param name="useMemoryCache">false skips the cache and gives no result</param>
        /// <param name="parameterKeys">the keys of the call's parameters</param>
        /// <returns>The cached result, or the default of T when none is cached</returns>
        public T RetrieveCachedObject(string objectName, string methodName, bool useMemoryCache, params string[] parameterKeys)
        {
            if (!this.CacheEnabled || !useMemoryCache)
            {
                return default(T);
            }

            lock (this.methodCacheProperty)
            {
                MethodParametersGenericCacheDictionary methodParametersDictionary;
                GenericCache<T> cachedObject;
                if (!this.methodCacheProperty.TryGetValue(BuildObjectMethodKey(objectName, methodName), out methodParametersDictionary)
                    || !methodParametersDictionary.TryGetValue(BuildParameterKey(parameterKeys), out cachedObject))
                {
                    return default(T);
                }

                if (this.CurrentReaderSessionKey != null)
                {
                    cachedObject.ReaderSessionKey = this.CurrentReaderSessionKey;
                }

                return cachedObject.CachedObject;
            }
        }

        /// <summary>
        /// Stores a result; a result already stored under the same keys is replaced.
        /// </summary>
        /// <param name="objectName">the object name</param>
        /// <param name="methodName">the method name</param>
        /// <param name="theObject">the result to store</param>
        /// <param name="parameterKeys">the keys of the call's parameters</param>
        public void AddCachedObject(string objectName, string methodName, T theObject, params string[] parameterKeys)
        {
            if (!this.CacheEnabled)
            {
                return;
            }

            lock (this.methodCacheProperty)
            {
                string methodKey = BuildObjectMethodKey(objectName, methodName);
                MethodParametersGenericCacheDictionary methodParametersDictionary;
                if (!this.methodCacheProperty.TryGetValue(methodKey, out methodParametersDictionary))
                {
                    methodParametersDictionary = new MethodParametersGenericCacheDictionary();
                    this.CacheMethod(methodKey, methodParametersDictionary);
                }

                string parameterKey = BuildParameterKey(parameterKeys);
                if (methodParametersDictionary.ContainsKey(parameterKey))
                {
                    methodParametersDictionary[parameterKey] = new GenericCache<T>(theObject, this.CurrentReaderSessionKey);
                }
                else
                {
                    this.CacheMethodParameters(methodParametersDictionary, parameterKey, new GenericCache<T>(theObject, this.CurrentReaderSessionKey));
                }
            }
        }

        /// <summary>
        /// Adds the parameters dictionary of a method while the method cache is within its limit.
        /// </summary>
        /// <param name="key">the object and method key</param>
        /// <param name="methodParametersDictionary">the parameters dictionary</param>
        protected virtual void CacheMethod(string key, MethodParametersGenericCacheDictionary methodParametersDictionary)
        {
            if (this.MethodCache.Count < this.MaximumMethodCachedObjectCacheDictionnaryCount)
            {
                this.MethodCache.Add(key, methodParametersDictionary);
            }
        }

        /// <summary>
        /// Adds a result to a method's dictionary while that dictionary is within its limit.
        /// </summary>
        /// <param name="methodParametersDictionary">the parameters dictionary</param>
        /// <param name="key">the parameter key</param>
        /// <param name="methodParameters">the result</param>
        protected virtual void CacheMethodParameters(MethodParametersGenericCacheDictionary methodParametersDictionary, string key, GenericCache<T> methodParameters)
        {
            if (methodParametersDictionary.Count < this.MaximumMethodParametersGenericCacheDictionaryCount)
            {
                methodParametersDictionary.Add(key, methodParameters);
            }
        }

        /// <summary>
        /// Clears every cached result.
        /// </summary>
        public override void ClearCache()
        {
            lock (this.methodCacheProperty)
            {
                this.methodCacheProperty.Clear();
            }
        }

        /// <summary>
        /// Clears every result that was neither stored nor read in the given reader session.
        /// </summary>
        /// <param name="readerSessionKey">the reader session whose results stay</param>
        public void ClearCacheExceptLasRetrievedObject(string readerSessionKey)
        {
            lock (this.methodCacheProperty)
            {
                foreach (MethodParametersGenericCacheDictionary methodParametersDictionary in this.methodCacheProperty.Values)
                {
                    foreach (string key in methodParametersDictionary.Where(item => item.Value.ReaderSessionKey != readerSessionKey).Select(item => item.Key).ToList())
                    {
                        methodParametersDictionary.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the results of one method that were stored before the given time.
        /// </summary>
        /// <param name="objectName">the object name</param>
        /// <param name="methodName">the method name</param>
        /// <param name="ticks">the ticks of the time before which results are cleared</param>
        public void ClearOldValue(string objectName, string methodName, long ticks)
        {
            lock (this.methodCacheProperty)
            {
                MethodParametersGenericCacheDictionary methodParametersDictionary;
                if (this.methodCacheProperty.TryGetValue(BuildObjectMethodKey(objectName, methodName), out methodParametersDictionary))
                {
                    foreach (string key in methodParametersDictionary.Where(item => item.Value.CreationTicks < ticks).Select(item => item.Key).ToList())
                    {
                        methodParametersDictionary.Remove(key);
                    }
                }
            }
        }
    }
}
