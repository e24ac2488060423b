using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;
using Xunit;

namespace JaldeMex.Tests.CSImprovementProgram
{
    public class CSImprovementProgramTrackingTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "t050_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        private static TrackingRecord Record(string value)
        {
            TrackingIdentifier id = new TrackingIdentifier();
            id.ApplicationId = new ApplicationIdentifier { Name = "T050" };
            id.UserId = new UserIdentifier();
            return new TrackingRecord(id, new TrackingData(TrackingDataType.CurrentOffer, value), DateTime.Now);
        }

        [Fact]
        public void CommitLoggedRecords_WritesRecordsToTrackingFiles()
        {
            TrackingRecordsService service = new TrackingRecordsService(path, "Pending Files", new MemoryMonitoringService());
            service.Log(Record("offer-one"));

            IList<FileInfo> files = service.CommitLoggedRecords();

            FileInfo file = Assert.Single(files);
            Assert.True(TrackingFilesService.IsTrackingFileName(file.Name));
            Assert.Contains("offer-one", File.ReadAllText(file.FullName));
            Assert.Empty(service.LoggedRecords);
            Assert.Equal(file.FullName, Assert.Single(service.StoredData).FullName);
            Assert.Empty(service.CommitLoggedRecords());
        }

        [Fact]
        public void CommitLoggedRecords_SplitsFilesAtMaxSize_AndLimitDropsOldest()
        {
            TrackingRecordsService service = new TrackingRecordsService(path, "Pending Files", null);
            service.MaxFileSize = 10;
            service.Log(Record("a"));
            service.Log(Record("b"));
            service.Log(Record("c"));

            IList<FileInfo> files = service.CommitLoggedRecords();

            Assert.Equal(3, files.Count);
            Assert.Equal(3, service.StoredData.Count);
            File.SetCreationTime(files[0].FullName, DateTime.Now.AddMinutes(-5));
            service.SetStoredDataLimitSize((int)(files[1].Length + files[2].Length));
            Assert.Equal(2, service.StoredData.Count);
            Assert.False(File.Exists(files[0].FullName));

            Assert.True(service.ClearStoredRecords(new List<FileInfo> { files[1] }).Success);
            Assert.Equal(files[2].FullName, Assert.Single(service.StoredData).FullName);
            Assert.True(service.ClearStoredRecords(service.StoredData).Success);
            Assert.Empty(service.StoredData);
        }

        [Fact]
        public void CommitAsync_WritesRecordsInTheBackground_AndReportsTheWorkerDone()
        {
            MemoryMonitoringService monitoring = new MemoryMonitoringService();
            TrackingRecordsService service = new TrackingRecordsService(path, "Pending Files", monitoring);
            StoredDataEventArgs<ICollection<FileInfo>> committed = null;
            service.DataCommitted += (sender, e) => committed = e;
            service.Log(Record("offer-async"));

            Assert.True(service.CommitAsync().Success);

            const string completion = "TrackingRecordsService.OnCommitRunWorkerCompleted";
            Assert.True(System.Threading.SpinWait.SpinUntil(() => monitoring.FeedbackEvents.ToArray().Any(e => e.Emitter == completion), 5000));
            Assert.Contains("offer-async", File.ReadAllText(Assert.Single(committed.StoredData).FullName));
            Assert.Equal("The worker is done.", monitoring.FeedbackEvents.ToArray().Single(e => e.Emitter == completion).Message);
        }

        [Fact]
        public void ServerSend_PostsSoapCallToServer_AndFaultIsAFailure()
        {
            // The Local server type points at this machine (setting WebServiceURLLocal, port 4351).
            TcpListener listener = TcpListener.Create(4351);
            listener.Start();
            try
            {
                string received = null;
                Task server = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            string request = ReadRequest(stream);
                            if (i == 0) received = request;
                            string body = i == 0
                                ? "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body><StoreRecordsResponse xmlns=\"http://tracking.example/\"><StoreRecordsResult>true</StoreRecordsResult></StoreRecordsResponse></soap:Body></soap:Envelope>"
                                : "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body><soap:Fault><soap:Reason>storage full</soap:Reason></soap:Fault></soap:Body></soap:Envelope>";
                            string status = i == 0 ? "200 OK" : "500 Internal Server Error";
                            byte[] bytes = Encoding.UTF8.GetBytes(body);
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/soap+xml; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                });

                TrackingServerService service = new TrackingServerService(TrackingServerType.Local, new MemoryMonitoringService());

                ITrackingResult ok = service.Send(Encoding.UTF8.GetBytes("records"));
                ITrackingResult fault = service.Send(new byte[] { 1 });
                server.Wait(10000);

                Assert.True(ok.Success);
                Assert.Contains("POST /TrackingWebService.asmx", received);
                Assert.Contains("<trackingFileRecords>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("records")) + "</trackingFileRecords>", received);
                Assert.True(fault.Failure);
                Assert.Contains("storage full", fault.FeedbackEvent.Message);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ServerTypesOfTheWorkingScreens_PointAtTheirSettingsServers()
        {
            // 039's tracker asks for Test, or TestProduction when the application uses the production services.
            MemoryMonitoringService monitoring = new MemoryMonitoringService();

            Assert.False(new TrackingServerService(TrackingServerType.Test, monitoring).IsServerAvailable());
            Assert.False(new TrackingServerService(TrackingServerType.TestProduction, monitoring).IsServerAvailable());

            Assert.Contains("http://localhost/TrackingIntegrationServer/TrackingWebService.asmx", monitoring.FeedbackEvents[0].Message);
            Assert.Contains("http://localhost/Tracking/TrackingWebService.asmx", monitoring.FeedbackEvents[1].Message);
        }

        [Fact]
        public void FeedbackEvents_CanBeGoneThroughWhileAnEventIsAdded()
        {
            // The commit's worker adds events while the screen reads them.
            MemoryMonitoringService monitoring = new MemoryMonitoringService();
            monitoring.AddFeedbackEvent(new MemoryFeedbackEvent());
            foreach (IFeedbackEvent feedback in monitoring.FeedbackEvents)
            {
                monitoring.AddFeedbackEvent(new MemoryFeedbackEvent());
            }

            Assert.Equal(2, monitoring.FeedbackEvents.Count);
        }

        private static string ReadRequest(NetworkStream stream)
        {
            StringBuilder text = new StringBuilder();
            byte[] buffer = new byte[8192];
            int contentLength = -1;
            while (true)
            {
                string current = text.ToString();
                int end = current.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (end >= 0)
                {
                    if (contentLength < 0)
                    {
                        string line = current.Substring(0, end).Split("\r\n").FirstOrDefault(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                        contentLength = line == null ? 0 : int.Parse(line.Substring(15).Trim());
                    }
                    if (Encoding.UTF8.GetByteCount(current) - end - 4 >= contentLength)
                        return current;
                }
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n == 0) return text.ToString();
                text.Append(Encoding.UTF8.GetString(buffer, 0, n));
            }
        }
    }
}
