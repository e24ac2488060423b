namespace JaldeMex.Tests.ElectricalDataApi
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Threading;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions;
    using Xunit;

    /// <summary>The query and solution caches, without catalogue data. In one collection with the
    /// catalogue tests, so that the process-wide clearing of every cache never runs beside them.</summary>
    [Collection("RegulationArea")]
    public class ElectricalDataApiCacheTests
    {
        private static void Sample(int count, string name)
        {
        }

        [Fact]
        public void StoredResultIsServedForTheSameObjectMethodAndKeysOnly()
        {
            var cache = new DataCacheManager("test data", 10, 10, false);
            var table = new DataTable();
            cache.AddCachedObject("CableRuntimeDatabase", "GetCables", table, "(wishes=1)");

            Assert.Same(table, cache.RetrieveCachedObject("CableRuntimeDatabase", "GetCables", true, "(wishes=1)"));
            Assert.Null(cache.RetrieveCachedObject("CableRuntimeDatabase", "GetCables", true, "(wishes=2)"));
            Assert.Null(cache.RetrieveCachedObject("CableRuntimeDatabase", "GetSizes", true, "(wishes=1)"));
            Assert.Null(cache.RetrieveCachedObject("CableRuntimeDatabase", "GetCables", false, "(wishes=1)"));

            // A disabled cache serves nothing and keeps nothing.
            cache.CacheEnabled = false;
            Assert.Null(cache.RetrieveCachedObject("CableRuntimeDatabase", "GetCables", true, "(wishes=1)"));
            cache.AddCachedObject("CableRuntimeDatabase", "GetCables", new DataTable(), "(wishes=3)");
            cache.CacheEnabled = true;
            Assert.Null(cache.RetrieveCachedObject("CableRuntimeDatabase", "GetCables", true, "(wishes=3)"));
            Assert.Same(table, cache.RetrieveCachedObject("CableRuntimeDatabase", "GetCables", true, "(wishes=1)"));
        }

        [Fact]
        public void SolutionCacheAdmitsEntriesUpToEachMaximumThenDropsNewOnes()
        {
            var cache = new SolutionCacheManager("test solutions", 1, 1, false);
            cache.AddCachedObject("Sizing", "A", "a1", "k1");
            cache.AddCachedObject("Sizing", "A", "a2", "k2");
            cache.AddCachedObject("Sizing", "A", "a3", "k3");
            cache.AddCachedObject("Sizing", "B", "b1", "k1");
            cache.AddCachedObject("Sizing", "C", "c1", "k1");

            Assert.Equal("a1", cache.RetrieveCachedObject("Sizing", "A", true, "k1"));
            Assert.Null(cache.RetrieveCachedObject("Sizing", "A", true, "k2"));
            Assert.Null(cache.RetrieveCachedObject("Sizing", "A", true, "k3"));
            Assert.Null(cache.RetrieveCachedObject("Sizing", "B", true, "k1"));
            Assert.Null(cache.RetrieveCachedObject("Sizing", "C", true, "k1"));
        }

        [Fact]
        public void SessionClearingKeepsWhatTheLastRunReadOrStored()
        {
            var cache = new ObjectCachManager("test objects", 10, 10, false);
            cache.CurrentReaderSessionKey = "10:00:00";
            cache.AddCachedObject("Switch", "Read", "read again", "k1");
            cache.AddCachedObject("Switch", "Read", "not read again", "k2");

            cache.CurrentReaderSessionKey = "10:05:00";
            Assert.Equal("read again", cache.RetrieveCachedObject("Switch", "Read", true, "k1"));
            cache.AddCachedObject("Switch", "Read", "new", "k3");
            cache.ClearCacheExceptLasRetrievedObject("10:05:00");

            Assert.Equal("read again", cache.RetrieveCachedObject("Switch", "Read", true, "k1"));
            Assert.Null(cache.RetrieveCachedObject("Switch", "Read", true, "k2"));
            Assert.Equal("new", cache.RetrieveCachedObject("Switch", "Read", true, "k3"));
        }

        [Fact]
        public void OldValuesOfOneMethodAreClearedByTime()
        {
            var cache = new SolutionCacheManager("test old values", 10, 10, false);
            cache.AddCachedObject("CircuitBreakerSizingController", "Size", "old", "k1");
            cache.AddCachedObject("Other", "Size", "other", "k1");
            Thread.Sleep(20);
            long start = DateTime.Now.Ticks;
            Thread.Sleep(20);
            cache.AddCachedObject("CircuitBreakerSizingController", "Size", "new", "k2");

            cache.ClearOldValue("CircuitBreakerSizingController", "Size", start);

            Assert.Null(cache.RetrieveCachedObject("CircuitBreakerSizingController", "Size", true, "k1"));
            Assert.Equal("new", cache.RetrieveCachedObject("CircuitBreakerSizingController", "Size", true, "k2"));
            Assert.Equal("other", cache.RetrieveCachedObject("Other", "Size", true, "k1"));
        }

        [Fact]
        public void ClearingAllCachesSparesTheAreaBoundOnesUnlessTheAreaChanged()
        {
            var everyRun = new ObjectCachManager("test every run", 10, 10, false);
            var areaBound = new ObjectCachManager("test area bound", 10, 10, true);
            everyRun.AddCachedObject("O", "M", "x", "k");
            areaBound.AddCachedObject("O", "M", "x", "k");

            BaseCacheManager.ClearAllCacheManager(false);
            Assert.Null(everyRun.RetrieveCachedObject("O", "M", true, "k"));
            Assert.Equal("x", areaBound.RetrieveCachedObject("O", "M", true, "k"));

            BaseCacheManager.ClearAllCacheManager(true);
            Assert.Null(areaBound.RetrieveCachedObject("O", "M", true, "k"));
        }

        [Fact]
        public void ParameterKeyPairsEachNameWithItsValue()
        {
            ParameterInfo[] parameters = typeof(ElectricalDataApiCacheTests).GetMethod("Sample", BindingFlags.NonPublic | BindingFlags.Static).GetParameters();

            Assert.Equal("(count=3,name=)", BaseCacheManager.BuildParameterKey(parameters, 3, null));
            Assert.Throws<RuntimeDataException>(() => BaseCacheManager.BuildParameterKey(parameters, 3));
        }

        [Fact]
        public void QueryingBeforeTheDatabaseIsOpenedFails()
        {
            var database = new AccessDatabase();

            Assert.False(database.IsOpened);
            Assert.Throws<NoDatabaseOpenedRuntimeDataException>(() => database.ExecuteQueryToDataTable("SELECT Sn FROM Generator", new List<IDbDataParameter>()));
        }
    }
}
