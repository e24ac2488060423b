namespace JaldeMex.Tests.ImprovementProgram
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;
    using Xunit;

    /// <summary>Test double of the tracking service (the real one lives in part 050): it records the calls the controllers and logger make.</summary>
    public class ImprovementProgramFakeService : ITrackingService<string>, ITrackingRecordsService<string>
    {
        public readonly List<TrackingData> LoggedData = new List<TrackingData>();
        public int Commits;
        public int Sends;
        public long LoggedSize;
        public long StoredSize;

        public event EventHandler<StoredDataEventArgs<string>> Committed;
        public event EventHandler Committing;
        public event EventHandler<TrackingRecordEventArgs> Logged;
        public event EventHandler Logging;
        public event EventHandler<StoredDataEventArgs<string>> SentToServer;
        public event EventHandler<SentCompletedEventArgs> SentCompleted;
        public event EventHandler SendingToServer;
        public event EventHandler Started;
        public event EventHandler Starting;
        public event EventHandler Stopped;
        public event EventHandler Stopping;
        public event EventHandler<StoredDataEventArgs<ICollection<FileInfo>>> DataCommitted;

        public void RaiseLogged() { Logged(this, null); }
        public void RaiseCommitted() { Committed(this, new StoredDataEventArgs<string>("data")); }
        public void RaiseStarted() { Started(this, EventArgs.Empty); }
        public void RaiseStopping() { Stopping(this, EventArgs.Empty); }
        public bool HasLoggedHandler { get { return Logged != null; } }

        public TrackingIdentifier CurrentIdentifier { get { return null; } }
        public ITrackingRecordsService<string> RecordsService { get { return this; } }
        public ITrackingServerService ServerService { get { return null; } }
        public ITrackingMonitoringService MonitoringService { get; set; }
        public bool Enabled { get { return true; } }
        public ITrackingResult Log(TrackingData data) { LoggedData.Add(data); return null; }
        public ITrackingResult Commit() { return CommitAsync(); }
        public ITrackingResult CommitAsync() { Interlocked.Increment(ref Commits); return null; }
        public ITrackingResult Send() { return SendAsync(); }
        public ITrackingResult SendAsync() { Interlocked.Increment(ref Sends); return null; }
        public ITrackingResult CancelSendAsync() { return null; }
        public ITrackingResult StartService() { return null; }
        public ITrackingResult StopService() { return null; }
        public void Dispose() { }

        public IList<TrackingRecord> LoggedRecords { get { return null; } }
        public string StoredData { get { return null; } }
        public string FilesSubdirectory { get; set; }
        public string TrackingPath { get; set; }
        public void Log(TrackingRecord record) { }
        public IList<FileInfo> CommitLoggedRecords() { return null; }
        public void RollbackLoggedRecords() { }
        public ITrackingResult ClearStoredRecords(string dataToClear) { return null; }
        public long ComputeLoggedDataSize() { return LoggedSize; }
        public long ComputeStoredDataSize() { return StoredSize; }
        public void SetStoredDataLimitSize(int limitSize) { }
    }

    public class ImprovementProgramLoggerTests
    {
        [Fact]
        public void LoggerSendsFormattedDataAndSkipsNullRecords()
        {
            var service = new ImprovementProgramFakeService();
            var logger = new TrackingLogger<string>(service);

            logger.LogFunctionDuration("Load", 120);
            logger.LogCurrentOffer(null);
            logger.LogTrackingData("Custom", "value");

            Assert.Equal(2, service.LoggedData.Count);
            Assert.Equal(TrackingDataType.FunctionDuration, service.LoggedData[0].TrackingType);
            Assert.Equal("Load:120 ms", service.LoggedData[0].Value);
            Assert.Equal("-- Custom --" + Environment.NewLine + "value" + Environment.NewLine, service.LoggedData[1].ToString());

            new TrackingLogger<string>(null).LogFunctionCall("f", "x");
        }

        [Fact]
        public void RecordPrintsTimeIdentifierAndData()
        {
            var id = new TrackingIdentifier
            {
                ApplicationId = new ApplicationIdentifier { Name = "App", Version = "2.1", Country = "FR", InstanceNumber = 1 },
                UserId = new UserIdentifier { WindowsUser = "jdoe", AccountType = AccountType.User, ComputerIdentifier = "PC1" },
            };
            var time = new DateTime(2020, 1, 2);
            var record = new TrackingRecord(id, new TrackingData(TrackingDataType.File, "f"), time);

            Assert.Equal(time + " \nApplication Id: 1 - App version 2.1 (FR) \n User Id: jdoe (User) on PC1 \n-- File --" + Environment.NewLine + "f" + Environment.NewLine + " \n", record.ToString());
            Assert.Equal("App+2.1+FR", id.ApplicationId.Key);
        }
    }

    public class ImprovementProgramFormatterTests
    {
        private const string V = TrackingDataFormatter.Version;

        [Fact]
        public void FormattedRecordsReadBack()
        {
            var activation = TrackingDataFormatter.RetrieveApplicationActivation(TrackingDataFormatter.FormatApplicationActivation(new ApplicationActivation { ActivationKey = "K1" }), V);
            Assert.Equal("K1", activation.ActivationKey);

            var error = TrackingDataFormatter.RetrieveApplicationError(TrackingDataFormatter.FormatApplicationError("boom", "at X", "info"), V);
            Assert.Equal(new[] { "boom", "at X", "info" }, new[] { error.Message, error.StackTrace, error.Information });
            string trace = "at X" + Environment.NewLine + "at Y";
            error = TrackingDataFormatter.RetrieveApplicationError(TrackingDataFormatter.FormatApplicationError("boom", trace, "info"), V);
            Assert.Equal(new[] { "boom", trace, "info" }, new[] { error.Message, error.StackTrace, error.Information });

            var guid = Guid.NewGuid();
            var session = TrackingDataFormatter.RetrieveApplicationSession(TrackingDataFormatter.FormatApplicationSession(
                new ApplicationSession { SessionEvent = ApplicationSessionEventKind.Started, SessionId = guid, EventParameters = "p=1" }), V);
            Assert.Equal(ApplicationSessionEventKind.Started, session.SessionEvent);
            Assert.Equal(guid, session.SessionId);
            Assert.Equal("p=1", session.EventParameters);

            var call = TrackingDataFormatter.RetrieveFunctionCall(TrackingDataFormatter.FormatFunctionCall("Open", "a.prj"), V);
            var end = TrackingDataFormatter.RetrieveFunctionCallEnd(TrackingDataFormatter.FormatFunctionCallEnd("Open", "ok -> done"), V);
            var duration = TrackingDataFormatter.RetrieveFunctionDuration(TrackingDataFormatter.FormatFunctionDuration("Open", 42), V);
            Assert.Equal(new[] { "Open", "a.prj", "Open", "ok -> done", "Open" }, new[] { call.Name, call.Parameters, end.Name, end.Result, duration.Name });
            Assert.Equal(42, duration.Duration);

            var offer = TrackingDataFormatter.RetrieveOfferIdentifier(TrackingDataFormatter.FormatOfferIdentifier(new OfferIdentifier { OfferId = "O7", Name = "Basic", Version = "3" }), V);
            Assert.Equal(new[] { "O7", "Basic", "3" }, new[] { offer.OfferId, offer.Name, offer.Version });

            var product = TrackingDataFormatter.RetrieveTopProduct(TrackingDataFormatter.FormatTopProduct(
                new TopProduct { Reference = "R12", Brand = "Acme", Revision = 3, Kind = TopProductKind.DetailsViewed }), V);
            Assert.Equal(new object[] { "R12", "Acme", 3, TopProductKind.DetailsViewed }, new object[] { product.Reference, product.Brand, product.Revision, product.Kind });
        }

        [Fact]
        public void ConfigurationsListsAndFilesReadBack()
        {
            var software = TrackingDataFormatter.RetrieveSoftwareConfiguration(TrackingDataFormatter.FormatSoftwareConfiguration(
                new SoftwareConfiguration { OperatingSystem = "Linux", OperatingSystemSP = "6", WebBrowser = "Lynx" }), V);
            Assert.Equal(new[] { "Linux", "6", "Lynx" }, new[] { software.OperatingSystem, software.OperatingSystemSP, software.WebBrowser });

            var list = new SoftwareList();
            list.Applications.Add(new ApplicationDescription { Name = "Editor", Version = "1.2" });
            list.Applications.Add(new ApplicationDescription { Name = "Viewer", Version = "4" });
            var readList = TrackingDataFormatter.RetrieveSoftwareList(TrackingDataFormatter.FormatSoftwareList(list), V);
            Assert.Equal("Viewer", readList.Applications[1].Name);
            Assert.Equal("4", readList.Applications[1].Version);

            var hardware = new HardwareConfiguration { HardDriveTotalSpace = 500, ComputerBrand = "Box", ProcessorCountLogical = 8, ProcessorCountPhysical = 4, ProcessorsFrequencyMax = 3000, ProcessorsFrequencyMin = 800, RamQuantity = 16, ScreenCount = 2 };
            hardware.ScreenResolutions.Add("1920x1080");
            hardware.ScreenResolutions.Add("1280x1024");
            hardware.ProcessorsType.Add("x64");
            var readHardware = TrackingDataFormatter.RetrieveHardwareConfiguration(TrackingDataFormatter.FormatHardwareConfiguration(hardware), V);
            Assert.Equal(hardware.ToString(), readHardware.ToString());

            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, "abc");
            try
            {
                var file = TrackingDataFormatter.RetrieveFile(TrackingDataFormatter.FormatFile("id1", new FileInfo(path)), V);
                Assert.Equal(new[] { "id1", Convert.ToBase64String(new byte[] { 97, 98, 99 }), Path.GetFileName(path) }, new[] { file.Identifier, file.Content, file.Name });
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ValuesWithTagLettersOrNoParameterMarkerReadBack()
        {
            var software = TrackingDataFormatter.RetrieveSoftwareConfiguration(TrackingDataFormatter.FormatSoftwareConfiguration(
                new SoftwareConfiguration { OperatingSystem = "macOS", OperatingSystemSP = "14", WebBrowser = "Tor Browser" }), V);
            Assert.Equal(new[] { "macOS", "14", "Tor Browser" }, new[] { software.OperatingSystem, software.OperatingSystemSP, software.WebBrowser });
            Assert.Equal(ApplicationSessionEventKind.Started, TrackingDataFormatter.RetrieveApplicationSession("ApplicationSession: Started ; " + Guid.Empty, V).SessionEvent);
        }

        [Fact]
        public void OtherFormatVersionReadsNothing()
        {
            Assert.Null(TrackingDataFormatter.RetrieveFunctionCall("Open(a)", "0.9").Name);
            Assert.Equal(ApplicationSessionEventKind.Unknown, TrackingDataFormatter.RetrieveApplicationSession("ApplicationSession: Started ; x !!", "0.9").SessionEvent);
        }
    }

    public class ImprovementProgramControllerTests
    {
        [Fact]
        public void CommitControllersCommitOnTheirTrigger()
        {
            var service = new ImprovementProgramFakeService { LoggedSize = 10 };
            var manager = new TrackingControllersManager<string>(service);
            var onLog = manager.CreateOnEachLogCommitController();

            Assert.True(manager.AddController(onLog));
            Assert.False(manager.AddController(onLog));
            Assert.True(manager.AddController(manager.CreateCommitControllerBasedOnDataSize(10)));
            service.RaiseLogged();
            Assert.Equal(1, service.Commits);

            service.LoggedSize = 11;
            service.RaiseLogged();
            Assert.Equal(3, service.Commits);

            Assert.True(manager.AddController(manager.CreateOnStopCommitController()));
            service.RaiseStopping();
            Assert.Equal(4, service.Commits);

            Assert.True(manager.RemoveController(onLog));
            manager.ClearControllers();
            Assert.False(service.HasLoggedHandler);
        }

        [Fact]
        public void SendControllersSendOnTheirTrigger()
        {
            var service = new ImprovementProgramFakeService { StoredSize = 5 };
            var manager = new TrackingControllersManager<string>(service);
            manager.AddController(manager.CreateOnStartSendController());
            manager.AddController(manager.CreateOnStopSendController());
            manager.AddController(manager.CreateSendControllerBasedOnDataSize(5));

            service.RaiseStarted();
            service.RaiseStopping();
            service.RaiseCommitted();
            Assert.Equal(2, service.Sends);

            manager.AddController(manager.CreateOnEachCommitSendController());
            service.StoredSize = 6;
            service.RaiseCommitted();
            Assert.Equal(4, service.Sends);
        }

        [Fact]
        public void PeriodicControllersTickUntilStopped()
        {
            var service = new ImprovementProgramFakeService();
            var manager = new TrackingControllersManager<string>(service);
            manager.AddController(manager.CreatePeriodicCommitController(10));
            manager.AddController(manager.CreatePeriodicSendController(10));

            var deadline = DateTime.UtcNow.AddSeconds(5);
            while ((service.Commits == 0 || service.Sends == 0) && DateTime.UtcNow < deadline)
                Thread.Sleep(10);
            manager.ClearControllers();

            Assert.True(service.Commits > 0);
            Assert.True(service.Sends > 0);
        }
    }
}
