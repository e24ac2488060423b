namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    /// <summary>
    /// this class has all concrete cache classes as children
    /// it contains base methods and attributes for concrete classes
    /// </summary>
    public class BaseCacheManager
    {
        /// <summary>
        /// the max number of cached objects for methods
        /// </summary>
        public int MaximumMethodCachedObjectCacheDictionnaryCount { get; set; }

        /// <summary>
        /// the max number of adapters (different parameters for a given method)
        /// </summary>
        public int MaximumMethodParametersGenericCacheDictionaryCount { get; set; }

        /// <summary>
        /// the name of the cache
        /// </summary>
        public string CacheName { get; set; }

        /// <summary>
        /// is the cache enabled
        /// </summary>
        public bool CacheEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the cache and children will be cleared only when regulation area changed
        /// </summary>
        public bool ClearedOnlywhenRegulationAreaChanged { get; set; }

        /// <summary>
        /// the cache number
        /// </summary>
        public int CacheNumber { get; set; }

        /// <summary>
        /// a simple static counter for number of caches created
        /// </summary>
        private static int cacheCount = 0;

        /// <summary>
        /// for cleaning caches
        /// </summary>
        private static readonly List<WeakReference> _allCachesCreatedProperty = new List<WeakReference>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCacheManager"/> class. 
        /// </summary>
        /// <param name="theCacheName">the cache name</param>
        /// <param name="theMaximumMethodCachedObjectCacheDictionnaryCount">The max number of cached object (result)</param>
        /// <param name="theMaximumMethodParametersCacheDictionaryCount">The maximum different methods parameters different for a given method</param>
        /// <param name="clearedOnlywhenRegulationAreaChanged">Should cache be cleared when regulation area changed</param>        
        public BaseCacheManager(string theCacheName, int theMaximumMethodCachedObjectCacheDictionnaryCount, int theMaximumMethodParametersCacheDictionaryCount, bool clearedOnlywhenRegulationAreaChanged)
        {
            // Cache numbers start at 1 and grow by one for each instance made in the process; the
            // counter is static and never reset.
            cacheCount++;

            this.CacheNumber = cacheCount;

            this.ClearedOnlywhenRegulationAreaChanged = clearedOnlywhenRegulationAreaChanged;

            this.CacheEnabled = true;

            this.CacheName = theCacheName;

            this.MaximumMethodCachedObjectCacheDictionnaryCount = theMaximumMethodCachedObjectCacheDictionnaryCount;

            this.MaximumMethodParametersGenericCacheDictionaryCount = theMaximumMethodParametersCacheDictionaryCount;

            // Both limits are only stored and logged here; nothing in this class enforces them.
            Log4NetLogger.Info(this.GetType(), "the cache [" + this.CacheName + "] dictionary for adapters is set with a maximum number of adapters  = [" + this.MaximumMethodParametersGenericCacheDictionaryCount.ToString() + "]");
            Log4NetLogger.Info(this.GetType(), "the cache [" + this.CacheName + "] dictionary for methods is set with a maximum number of cached objects  = [" + this.MaximumMethodCachedObjectCacheDictionnaryCount.ToString() + "]");
        }

        /// <summary>
        /// overridden Ojbect ToString() method
        /// </summary>
        /// <returns>The concatenation of the cache class and cache number</returns>
        public override string ToString()
        {
            // Example: the third cache made, of type FooCache, gives FooCache_3, written with the
            // invariant culture.
            return this.GetType().Name + "_" + this.CacheNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// this method builds a parameter name for a given method by concatenation of parameters names and associated values
        /// </summary>
        /// <param name="theParametersInfo">the info for the parameters</param>
        /// <param name="methodParametersValues">the value of the parameters</param>
        /// <returns>A string which represents the call</returns>
        public static string BuildParameterKey(ParameterInfo[] theParametersInfo, params object[] methodParametersValues)
        {
            StringBuilder bufKeyName = new StringBuilder();
            string separator = string.Empty;
            if (methodParametersValues == null)
            {
                methodParametersValues = new object[0];
            }

            if (theParametersInfo == null)
            {
                theParametersInfo = new ParameterInfo[0];
            }

            // Each name must pair with one value; with both empty or null the key is ().
            if (theParametersInfo.Length != methodParametersValues.Length)
            {
                throw new RuntimeDataException("The cache parameter names array length [" + theParametersInfo.Length.ToString(System.Globalization.CultureInfo.InvariantCulture) + "] is not equal to parameter values array length [" + methodParametersValues.Length.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]");
            }

            bufKeyName.Append("(");
            foreach (ParameterInfo theInfo in theParametersInfo)
            {
                bufKeyName.Append(separator);
                bufKeyName.Append(theInfo.Name);
                bufKeyName.Append("=");
                // Values are looked up by each parameter's Position, not by its place in the
                // array. A null value leaves nothing after the equals sign, so a null and an
                // object whose ToString is empty give the same key.
                if (methodParametersValues.Length >= theInfo.Position
                    && methodParametersValues[theInfo.Position] != null)
                {
                    // The key relies on each value's ToString, so two distinct values with the
                    // same text share a key. For example a=1 from an int and from the string "1"
                    // both give (a=1).
                    bufKeyName.Append(methodParametersValues[theInfo.Position].ToString());
                }

                separator = ",";
            }

            bufKeyName.Append(")");

            return bufKeyName.ToString();
        }

        /// <summary>
        /// this method builds a parameter name for a given method by concatenation of parameters names and associated values
        /// </summary>
        /// <param name="methodParameterValueNameThenValue">parameter name then value one after the other for a single method</param>
        /// <returns>A string which represents the call</returns>
        protected static string BuildParameterKey(params string[] methodParameterValueNameThenValue)
        {
            StringBuilder bufKeyName = new StringBuilder("(");
            string separator = string.Empty;
            bool isMethodname = true;
            foreach (string item in methodParameterValueNameThenValue)
            {
                // A null item appends the text null in place of a name or value and flips the
                // name/value toggle like any other item. For example ("a", null, "b", "1") yields
                // (a=null,b=1).
                if (item != null)
                {
                    if (isMethodname)
                    {
                        bufKeyName.Append(separator)
                              .Append(item)
                              .Append("=");
                        isMethodname = false;
                    }
                    else
                    {
                        // After a value the separator becomes a comma, so ("a","1","b","2") yields
                        // (a=1,b=2).
                        bufKeyName.Append(item);

                        separator = ",";

                        isMethodname = true;
                    }
                }
                else
                {
                    bufKeyName.Append(isMethodname ? separator + "null=" : "null");
                    separator = isMethodname ? separator : ",";
                    isMethodname = !isMethodname;
                }
            }

            bufKeyName.Append(")");

            return bufKeyName.ToString();
        }

        /// <summary>
        /// Build a key based on 2 string as object name and method names concanteling together
        /// </summary>
        /// <param name="objectName">the first string</param>
        /// <param name="methodName">the second string</param>
        /// <returns>The concatenation of the object name and method name</returns>
        protected static string BuildObjectMethodKey(string objectName, string methodName)
        {
            // Example: ("Obj","Get") gives Obj.Get.
            return objectName + "." + methodName;
        }

        /// <summary>
        /// a virtual method to clear the method cache dictionary
        /// </summary>
        public virtual void ClearCache()
        {
        }

        /// <summary>
        /// get the list of caches created
        /// </summary>
        public static List<WeakReference> AllCachesCreated
        {
            get
            {
                return _allCachesCreatedProperty;
            }
        }

        /// <summary>
        /// add a new cache in the list
        /// </summary>
        /// <param name="theBaseCacheManager">The base cache manager instance</param>
        public static void AddCacheManager(BaseCacheManager theBaseCacheManager)
        {
            // Only a weak reference is held, so registering a cache does not keep it alive; dead
            // entries are pruned on each add.
            _allCachesCreatedProperty.Add(new WeakReference(theBaseCacheManager));
            RemoveDeadCacheManager();
        }

        /// <summary>
        /// Clear all caches
        /// </summary>
        /// <param name="forRegulationAreaChanged">Is calling from Cache Regulation Area changed</param>
        public static void ClearAllCacheManager(bool forRegulationAreaChanged)
        {
            // Iterating over a copy keeps the loop valid while RemoveDeadCacheManager and any
            // ClearCache override change the shared list.
            foreach (WeakReference weak in _allCachesCreatedProperty.ToList())
            {
                if (weak.IsAlive)
                {
                    BaseCacheManager currentCache = weak.Target as BaseCacheManager;
                    // Target is read once into a local so the instance stays reachable for the
                    // call below; IsAlive alone can turn false between the check and the read.
                    if (currentCache != null && weak.IsAlive)
                    {
                        // A cache is cleared on every call where forRegulationAreaChanged is true;
                        // on other calls only caches not flagged
                        // ClearedOnlywhenRegulationAreaChanged are cleared. The && binds before
                        // ||, so this reads as (!forRegulationAreaChanged && !flag) ||
                        // forRegulationAreaChanged.
                        if (!forRegulationAreaChanged && !currentCache.ClearedOnlywhenRegulationAreaChanged || forRegulationAreaChanged) 
                        {
                            currentCache.ClearCache();
                        }
                    }
                }
            }

            // Entries whose caches were collected during the loop are dropped afterwards.
            RemoveDeadCacheManager();
        }

        /// <summary>
        /// remove the caches created and which are dead
        /// </summary>
        private static void RemoveDeadCacheManager()
        {
            // A snapshot is iterated because removing from the list being enumerated would throw.
            foreach (WeakReference weak in _allCachesCreatedProperty.ToList())
            {
                if (!weak.IsAlive)
                {
                    _allCachesCreatedProperty.Remove(weak);
                }
            }
        }
    }
}
