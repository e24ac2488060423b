namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    using System;

    /// <summary>
    /// One cached result with the time it was stored and the last reader session that read or
    /// stored it.
    /// </summary>
    /// <typeparam name="T">The type of the cached result</typeparam>
    public class GenericCache<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericCache{T}"/> class.
        /// </summary>
        /// <param name="theCachedObject">the cached result</param>
        /// <param name="theReaderSessionKey">the reader session in which it is stored</param>
        public GenericCache(T theCachedObject, string theReaderSessionKey)
        {
            this.CachedObject = theCachedObject;
            this.ReaderSessionKey = theReaderSessionKey;
            this.CreationTicks = DateTime.Now.Ticks;
        }

        /// <summary>
        /// the cached result
        /// </summary>
        public T CachedObject { get; set; }

        /// <summary>
        /// the ticks of the time the result was stored
        /// </summary>
        public long CreationTicks { get; set; }

        /// <summary>
        /// the last reader session that stored or read the result
        /// </summary>
        public string ReaderSessionKey { get; set; }
    }
}
