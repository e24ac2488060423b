namespace JaldeMex.Tests.SutService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using JaldeMex.SutContracts;
    using log4net;
    using log4net.Appender;
    using log4net.Repository.Hierarchy;
    using Xunit;

    /// <summary>
    /// The handler and the archive share one process-wide store: every test uses a group of its
    /// own, and the tests of this collection run one after another.
    /// </summary>
    [CollectionDefinition("SutService store")]
    public class SutServiceStoreCollection
    {
    }

    [Collection("SutService store")]
    public class SutServiceHandlerTests
    {
        private readonly ISutService handler = new SutServiceHandler();

        private readonly GroupSelector selector = new GroupSelector(Guid.NewGuid(), "1.0", "Usage");

        [Fact]
        public void SutHandlerRecordsValuesAndAnswersTheQueries()
        {
            Assert.True(handler.SetNumericProductValue(selector, "Projects", 3));
            Assert.True(handler.SetNumericProductValue(selector, "Projects", 5));
            Assert.True(handler.SetStringProductValue(selector, "Language", "de"));
            Assert.True(handler.SetApplicationValue(selector, "Editor", "Memory", 12));
            Assert.True(handler.SetApplicationCharacteristic(selector, "Editor", "Theme", "dark"));

            double number;
            string text;
            List<string> names;
            Assert.True(handler.GetNumericProductValue(selector, "Projects", out number));
            Assert.Equal(5, number);
            Assert.True(handler.GetStringProductValue(selector, "Language", out text));
            Assert.Equal("de", text);
            Assert.True(handler.GetApplicationValue(selector, "Editor", "Memory", out number));
            Assert.Equal(12, number);
            Assert.True(handler.GetApplicationCharacteristic(selector, "Editor", "Theme", out text));
            Assert.Equal("dark", text);
            Assert.False(handler.GetNumericProductValue(selector, "Unknown", out number));

            handler.GetNumericProductValueNames(selector, out names);
            Assert.Equal(new[] { "Projects" }, names);
            handler.GetStringProductValueNames(selector, out names);
            Assert.Equal(new[] { "Language" }, names);
            handler.GetApplications(selector, out names);
            Assert.Equal(new[] { "Editor" }, names);
            handler.GetApplicationValueNames(selector, "Editor", out names);
            Assert.Equal(new[] { "Memory" }, names);
            handler.GetApplicationCharacteristicNames(selector, "Editor", out names);
            Assert.Equal(new[] { "Theme" }, names);

            List<GroupSelector> selectors;
            handler.GetGroupSelectors(out selectors);
            Assert.Contains(selectors, s => s.ProductCode == selector.ProductCode && s.GroupName == "Usage" && s.ProductVersion == null);
        }

        [Fact]
        public void SutHandlerAddsCountersAndKeepsMinMaxAvg()
        {
            Assert.True(handler.IncreaseProductCounter(selector, "Starts", 1));
            Assert.True(handler.IncreaseProductCounter(selector, "Starts", 2.5));
            foreach (double sample in new[] { 2.0, 6.0, 4.0 })
            {
                Assert.True(handler.UpdateProductMinMaxAvgValue(selector, "Load", sample));
            }

            double counter;
            MinMaxAvgNou figures;
            List<string> names;
            Assert.True(handler.GetProductCounter(selector, "Starts", out counter));
            Assert.Equal(3.5, counter);
            Assert.True(handler.GetProductMinMaxAvgValue(selector, "Load", out figures));
            Assert.Equal(new[] { 2.0, 6.0, 4.0 }, new[] { figures.Min, figures.Max, figures.Avg });
            Assert.Equal(3, figures.NumberOfUpdates);
            handler.GetProductCounterNames(selector, out names);
            Assert.Equal(new[] { "Starts" }, names);
            handler.GetProductMinMaxAvgValueNames(selector, out names);
            Assert.Equal(new[] { "Load" }, names);
        }

        [Fact]
        public void SutHandlerRejectsIncompleteSelectorsAndRegistersVersions()
        {
            Assert.False(handler.SetNumericProductValue(null, "Projects", 1));
            Assert.False(handler.SetApplicationValue(null, "Editor", "Memory", 1));
            Assert.False(handler.IncreaseProductCounter(new GroupSelector(selector.ProductCode, null, "Usage"), "Starts", 1));
            Assert.False(handler.SetStringProductValue(selector, "Language", null));

            List<string> versions;
            Assert.False(handler.GetRegisteredProductVersions(selector, out versions));

            handler.SetNumericProductValue(selector, "Projects", 1);
            handler.SetNumericProductValue(new GroupSelector(selector.ProductCode, "2.0", "USAGE"), "Projects", 2);
            Assert.True(handler.GetRegisteredProductVersions(selector, out versions));
            Assert.Equal(new[] { "1.0", "2.0" }, versions);
        }

        [Fact]
        public void SutArchiveIsSavedCompressedAndLoadedBack()
        {
            SutGlobals.ServiceDataFolder = Directory.CreateTempSubdirectory("sut").FullName;
            handler.IncreaseProductCounter(selector, "Starts", 4);
            handler.UpdateProductMinMaxAvgValue(selector, "Load", 7);
            handler.SetApplicationCharacteristic(selector, "Editor", "Theme", "dark");
            UsageDataManager manager = UsageDataManager.GetInstance();
            DateTime archiveTime = manager.GetLastArchiveTime();

            Assert.True(manager.SaveArchive());
            using (var zip = new GZipStream(File.OpenRead(UsageDataManager.GetArchivePath()), CompressionMode.Decompress))
            {
                Assert.Contains(selector.ProductCode.ToString(), new StreamReader(zip).ReadToEnd());
            }

            handler.IncreaseProductCounter(selector, "Starts", 100);
            handler.SetSaveAndArchiveTime40DaysBack();
            Assert.Equal(archiveTime.AddDays(-40), handler.GetLastArchiveTime());
            manager.LoadArchive();

            double counter;
            MinMaxAvgNou figures;
            string text;
            Assert.True(handler.GetProductCounter(selector, "Starts", out counter));
            Assert.Equal(4, counter);
            Assert.True(handler.GetProductMinMaxAvgValue(selector, "Load", out figures));
            Assert.Equal(7, figures.Max);
            Assert.True(handler.GetApplicationCharacteristic(selector, "Editor", "Theme", out text));
            Assert.Equal("dark", text);
            Assert.Equal(archiveTime, handler.GetLastArchiveTime());
        }

        [Fact]
        public void SutCleanupUploadsTheGroupsOfTheRotatedArchive()
        {
            SutGlobals.ServiceDataFolder = Directory.CreateTempSubdirectory("sut").FullName;
            UsageDataManager manager = UsageDataManager.GetInstance();
            manager.ClearGroups();
            GroupSelector lastPeriod = new GroupSelector(Guid.NewGuid(), "1.0", "Usage");
            handler.IncreaseProductCounter(lastPeriod, "Starts", 4);
            Assert.True(manager.SaveArchive());
            typeof(UsageDataManager).GetMethod("RotateArchive", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
            handler.IncreaseProductCounter(selector, "Starts", 1);
            Assert.True(manager.SaveArchive());

            // Each group's upload is logged with its product code before it is sent.
            var log = (Hierarchy)LogManager.GetRepository(typeof(JaldeMex.SoftwareUpdate.Global).Assembly);
            var memory = new MemoryAppender();
            bool configured = log.Configured;
            log.Root.AddAppender(memory);
            log.Configured = true;
            try
            {
                typeof(UsageDataManager).GetMethod("ProcessBackupArchive", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
            }
            finally
            {
                log.Root.RemoveAppender(memory);
                log.Configured = configured;
            }

            string[] messages = memory.GetEvents().Select(e => e.RenderedMessage).ToArray();
            Assert.Contains(messages, m => m.Contains(lastPeriod.ProductCode.ToString()));
            Assert.DoesNotContain(messages, m => m.Contains(selector.ProductCode.ToString()));

            // The new period's groups in memory are kept.
            double counter;
            Assert.True(handler.GetProductCounter(selector, "Starts", out counter));
            Assert.Equal(1, counter);
        }

        [Fact]
        public void SutRotatedArchiveStartsTheNewPeriodEmpty()
        {
            SutGlobals.ServiceDataFolder = Directory.CreateTempSubdirectory("sut").FullName;
            UsageDataManager manager = UsageDataManager.GetInstance();
            GroupSelector lastPeriod = new GroupSelector(Guid.NewGuid(), "1.0", "Usage");
            handler.IncreaseProductCounter(lastPeriod, "Starts", 4);
            Assert.True(manager.SaveArchive());
            typeof(UsageDataManager).GetMethod("RotateArchive", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);

            // A restart before the next change reads the new archive: the ended period stays out.
            manager.LoadArchive();
            double counter;
            Assert.False(handler.GetProductCounter(lastPeriod, "Starts", out counter));
        }

        [Fact]
        public void SutArchiveWorkerSavesOnceMoreThan100ChangesArePending()
        {
            SutGlobals.ServiceDataFolder = Directory.CreateTempSubdirectory("sut").FullName;
            UsageDataManager manager = UsageDataManager.GetInstance();
            manager.SetWorkerSleepMs(20);
            manager.SetCleanupIntervalMs(20);
            manager.SetSaveDelayMs(0);
            handler.IncreaseProductCounter(selector, "Starts", 1);
            manager.StartWorkers();
            try
            {
                Assert.True(SpinWait.SpinUntil(() => File.Exists(UsageDataManager.GetArchivePath()), 5000));
                manager.SetSaveDelayMs(int.MaxValue);
                Thread.Sleep(200);
                DateTime lastSave = handler.GetLastSaveTime();

                for (int i = 0; i < 100; i++)
                {
                    handler.IncreaseProductCounter(selector, "Starts", 1);
                }

                Thread.Sleep(200);
                Assert.Equal(lastSave, handler.GetLastSaveTime());

                handler.IncreaseProductCounter(selector, "Starts", 1);
                Assert.True(SpinWait.SpinUntil(() => handler.GetLastSaveTime() != lastSave, 5000));
            }
            finally
            {
                manager.StopWorkers();
                manager.SetSaveDelayMs(10 * 60 * 1000);
                Assert.True(SpinWait.SpinUntil(() => !manager.AreWorkersBusy(), 10000));
            }
        }
    }
}
