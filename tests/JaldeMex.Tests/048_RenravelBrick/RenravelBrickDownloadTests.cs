namespace JaldeMex.Tests.RenravelBrick
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Threading;
    using FlxDotNetClient;
    using JaldeMex.RenravelBrick;
    using Xunit;

    /// <summary>
    /// An update as the update server would describe it: its download reports each stage to the
    /// brick and writes the file, or fails with the given exception.
    /// </summary>
    internal sealed class RenravelTestNotification : INotificationUpdate
    {
        public string ID { get; set; } = "42";

        public Exception Failure { get; set; }

        public ManualResetEventSlim Gate { get; } = new ManualResetEventSlim(true);

        public IComm Comm { get; private set; }

        public void Download(string directory, string fileName, UpdateStatusDelegate statusDelegate, IComm comm)
        {
            Comm = comm;
            Gate.Wait(10000);
            string path = Path.Combine(directory, fileName);
            File.WriteAllText(path, "update");
            statusDelegate(NotificationUpdateStage.Begin, 0, 30, this, null);
            if (Failure != null)
            {
                throw Failure;
            }

            for (int i = 1; i <= 3; i++)
            {
                if (statusDelegate(NotificationUpdateStage.Progress, i * 10, 30, this, null) == NotificationUpdateStatus.Cancel)
                {
                    statusDelegate(NotificationUpdateStage.Exception, i * 10, 30, this, null);
                    return;
                }
            }

            statusDelegate(NotificationUpdateStage.End, 30, 30, this, null);
        }

        public void Download(string directory, string fileName, UpdateStatusDelegate statusDelegate) => Download(directory, fileName, statusDelegate, null);

        public void DownloadAndExecute(string directory, string fileName, UpdateStatusDelegate statusDelegate, IComm comm) => Download(directory, fileName, statusDelegate, comm);

        public void DownloadAndExecute(string directory, string fileName, UpdateStatusDelegate statusDelegate) => Download(directory, fileName, statusDelegate, null);

        public void ResumeDownload(UpdateStatusDelegate statusDelegate, IComm comm) => throw new NotSupportedException();

        public void ResumeDownload(UpdateStatusDelegate statusDelegate) => throw new NotSupportedException();

        public void SendStatusMessage(NotificationStatusType status, uint count)
        {
        }

        public string AdditionalInfoURL => "http://127.0.0.1/info";
        public string AvailabilityDate => null;
        public string Category => "Test";
        public string CompanyLogo => null;
        public string Description => "Update  ";
        public string ExpirationDate => null;
        public bool Hidden { get; set; }
        public uint Index => 0;
        public string ProductCode => "{10D04E5F-FF2C-4723-9C5C-DA7227FEA0F8}";
        public string ProductDisplayName => "Product 1.0";
        public string ProductLogo => null;
        public string ProductName => "Product";
        public string ProductVersion => "1.0";
        public string PublicKey => null;
        public string SecurityType => null;
        public NotificationSeverity Severity => NotificationSeverity.SigneriCritical;
        public string Title => "Test update";
        public string AdditionalInstallInstructions => null;
        public string AuthenticationFailureMessage => null;
        public string AuthenticationInformationURL => null;
        public string AuthenticationQuestion => null;
        public bool AuthorizationRequired => false;
        public string CalloutURL => null;
        public string CommandLine => null;
        public string DataLocation => null;
        public bool DownloadPaused => false;
        public long DownloadSize => 30;
        public NotificationDownloadType DownloadType => NotificationDownloadType.IIS;
        public string DownloadURL => "http://127.0.0.1/updates/setup.msi";
        public bool ElevationRequired => false;
        public string LocalDirectory => null;
        public NotificationPackageType PackageType => NotificationPackageType.SingleFile;
        public string SecondaryURL => null;
        public object UserData { get; set; }
    }

    /// <summary>
    /// Reads the download workers that every update shares.
    /// </summary>
    internal sealed class RenravelWorkerProbe : BaseUpdate
    {
        public static bool AllFree()
        {
            lock (StartDownloadLock)
            {
                return DownloadContexts.TrueForAll(c => !c.Worker.IsBusy && c.Update == null);
            }
        }
    }

    public class RenravelBrickDownloadTests
    {
        private readonly string folder = Directory.CreateTempSubdirectory("renravel").FullName;

        public RenravelBrickDownloadTests()
        {
            // The workers are shared: each test starts once the previous test's workers are free.
            SpinWait.SpinUntil(RenravelWorkerProbe.AllFree, 10000);
        }

        private static MultiPlatformUpdate CreateUpdate(RenravelTestNotification notification)
        {
            var connect = new RenravelConnect(Directory.CreateTempSubdirectory("fnc"));
            ConstructorInfo constructor = typeof(MultiPlatformUpdate).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0];
            return (MultiPlatformUpdate)constructor.Invoke(new object[] { notification, connect, NotificationServer.Production });
        }

        private static List<DownloadStage> Record(MultiPlatformUpdate update, ManualResetEventSlim ended)
        {
            var stages = new List<DownloadStage>();
            update.DownloadProgress += (sender, e) =>
            {
                lock (stages)
                {
                    stages.Add(e.Stage);
                }

                if (e.Stage == DownloadStage.WORKER_ENDING || e.Stage == DownloadStage.WORKER_DOWNLOAD_CANCELLED)
                {
                    ended.Set();
                }
            };
            return stages;
        }

        [Fact]
        public void RenravelDownloadReportsEachStageAndWritesTheFile()
        {
            var update = CreateUpdate(new RenravelTestNotification());
            var ended = new ManualResetEventSlim();
            List<DownloadStage> stages = Record(update, ended);

            Assert.Equal(UpdateType.SingleFile, update.UpdateType);
            Assert.Equal(SeverityType.Critical, update.Severity);
            Assert.Equal("Update", update.Description);
            Assert.Equal(StartDownloadResult.Succeeded, update.StartDownload(folder, "setup.msi"));
            Assert.True(ended.Wait(10000));

            Assert.Equal(new[] { DownloadStage.Begin, DownloadStage.Progress, DownloadStage.Progress, DownloadStage.Progress, DownloadStage.End, DownloadStage.WORKER_ENDING }, stages);
            Assert.Equal(Path.Combine(folder, "setup.msi"), update.LastTriedDownloadPath);
            Assert.True(File.Exists(update.LastTriedDownloadPath));
            Assert.Equal(5, update.NumDownloadProgressEvents);
        }

        [Fact]
        public void RenravelDownloadGoesThroughTheGivenProxy()
        {
            var notification = new RenravelTestNotification();
            var update = CreateUpdate(notification);
            var ended = new ManualResetEventSlim();
            Record(update, ended);
            var credential = new NetworkCredential("user", "secret");

            Assert.Equal(StartDownloadResult.Succeeded, update.StartDownload(folder, "p.msi", new ProxyDescription { ProxyAddress = "http://proxy.invalid:3128/", ProxyCredential = credential }));
            Assert.True(ended.Wait(10000));

            // The communicator handed to the download carries the proxy as its proxy, as the update check's does.
            Assert.Equal("http://proxy.invalid:3128/", notification.Comm.ProxyServer);
            Assert.Same(credential, notification.Comm.ProxyCredentials);
        }

        [Fact]
        public void RenravelCancelledDownloadEndsCancelled()
        {
            var notification = new RenravelTestNotification();
            notification.Gate.Reset();
            var update = CreateUpdate(notification);
            var ended = new ManualResetEventSlim();
            List<DownloadStage> stages = Record(update, ended);

            Assert.Equal(StartDownloadResult.Succeeded, update.StartDownload(folder, "a.msi"));
            Assert.Equal(StartDownloadResult.UpdateIsCurrentlyDownloaded, update.StartDownload(folder, "a.msi"));
            Assert.True(update.CancelDownloadAsap());
            notification.Gate.Set();
            Assert.True(ended.Wait(10000));

            Assert.Equal(DownloadStage.WORKER_DOWNLOAD_CANCELLED, stages[stages.Count - 1]);
            Assert.Contains(DownloadStage.Exception, stages);
            Assert.DoesNotContain(DownloadStage.End, stages);
        }

        [Fact]
        public void RenravelBadSignatureDeletesTheFileAndReportsTheException()
        {
            var update = CreateUpdate(new RenravelTestNotification { Failure = new InvalidSignatureException("bad signature") });
            var ended = new ManualResetEventSlim();
            List<DownloadStage> stages = Record(update, ended);

            Assert.Equal(StartDownloadResult.Succeeded, update.StartDownload(folder, "b.msi"));
            Assert.True(ended.Wait(10000));

            Assert.Equal(new[] { DownloadStage.Begin, DownloadStage.WORKER_EXCEPTION, DownloadStage.WORKER_ENDING }, stages);
            Assert.False(File.Exists(Path.Combine(folder, "b.msi")));
            Assert.Contains("bad signature", update.ErrorsDuringLastDownload);
        }

        [Fact]
        public void RenravelAbortRefusesLaterDownloads()
        {
            var update = CreateUpdate(new RenravelTestNotification());
            var stages = Record(update, new ManualResetEventSlim());

            update.AbortDownload("user");

            Assert.Equal(new[] { DownloadStage.FNC_DOWNLOAD_FAIL }, stages);
            Assert.False(string.IsNullOrEmpty(update.ErrorsDuringLastDownload));
            Assert.Equal(StartDownloadResult.LastWasAborted, update.StartDownload(folder, "c.msi"));
        }

        [Fact]
        public void RenravelLimitsDownloadsInParallel()
        {
            var notifications = new[] { new RenravelTestNotification { ID = "1" }, new RenravelTestNotification { ID = "2" }, new RenravelTestNotification { ID = "3" } };
            var ended = new[] { new ManualResetEventSlim(), new ManualResetEventSlim() };
            var updates = new List<MultiPlatformUpdate>();
            for (int i = 0; i < 3; i++)
            {
                notifications[i].Gate.Reset();
                updates.Add(CreateUpdate(notifications[i]));
            }

            Record(updates[0], ended[0]);
            Record(updates[1], ended[1]);

            Assert.Equal(StartDownloadResult.Succeeded, updates[0].StartDownload(folder, "1.msi"));
            Assert.Equal(StartDownloadResult.Succeeded, updates[1].StartDownload(folder, "2.msi"));
            Assert.Equal(StartDownloadResult.MaxDownloadsInParallelReached, updates[2].StartDownload(folder, "3.msi"));
            notifications[0].Gate.Set();
            notifications[1].Gate.Set();
            Assert.True(ended[0].Wait(10000) && ended[1].Wait(10000));
        }
    }
}
