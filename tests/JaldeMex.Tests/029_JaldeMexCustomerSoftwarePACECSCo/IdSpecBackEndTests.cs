namespace JaldeMex.Tests.ConnectedServices
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Threading.Tasks;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec;
    using Xunit;

    /// <summary>
    /// The IdSpec back end (029) through its own queue and start code, with a shell script standing in
    /// for the IDS-to-XML converter of one IdSpec version, the wrapper in stub mode and an SMTP server
    /// on 127.0.0.1. Uses the helpers of the 026 tests.
    /// </summary>
    [Collection("XmlToEacConverterWrapper config")]
    public class IdSpecBackEndTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public IdSpecBackEndTests()
        {
            var backEnd = typeof(IdSpecQueueMessage).Assembly;
            // Relative, as in the shipped App.config.
            ConnectedServicesTestSupport.SetSetting(backEnd, "BaseServiceTemporaryFolderPath", Path.GetRelativePath(Environment.CurrentDirectory, Path.Combine(dir, "service")));
            ConnectedServicesTestSupport.SetSetting(backEnd, "BaseDownloadFolderPath", Path.Combine(dir, "download"));
            ConnectedServicesTestSupport.SetSetting(backEnd, "DownloadAccountsManagementPath", Path.Combine(dir, "accounts.idspecdata"));
            ConnectedServicesTestSupport.SetSetting(backEnd, "IdSpecProcessingQueueName", "IdSpecTest" + Guid.NewGuid().ToString("N"));
            ConnectedServicesTestSupport.SetSetting(backEnd, "SmtpServerAddress", "127.0.0.1");
            ConnectedServicesTestSupport.SetSetting(backEnd, "IdSpecToXmlExecutablePath", Path.Combine(dir, "{0}", "ids2xml.sh"));
            ConnectedServicesTestSupport.WriteScript(Path.Combine(dir, "2.1", "ids2xml.sh"), "echo '<Project/>' > \"$4\"\nprintf 'I_info_;\\n' > \"$5\"\n");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string Process(string idSpecVersion, int port)
        {
            var upload = new MemoryStream();
            using (var zip = new ZipArchive(upload, ZipArchiveMode.Create, true))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("Site/Sub/board.ids").Open()))
                {
                    writer.Write("<ids/>");
                }

                using (var writer = new StreamWriter(zip.CreateEntry("Site/notes.txt").Open()))
                {
                    writer.Write("not converted");
                }
            }

            ConnectedServicesTestSupport.SetSetting(typeof(IdSpecQueueMessage).Assembly, "SmtpServerPort", port);
            new IdSpecDataMigrationService().ConvertIdSpecData("user@example.com", "Ecodial Advance Calculation 4.1 FRA", "en-GB", idSpecVersion, upload.ToArray());

            var shipped = ConnectedServicesTestSupport.SetWrapperStubMode();
            IdSpecQueueMessage received;
            try
            {
                received = new IdSpecQueueMessage((string)IdSpecQueueMessage.IdSpecMessageQueue.Receive(TimeSpan.FromSeconds(5)).Body);
                Program.ProcessMessage(received);
            }
            finally
            {
                ConnectedServicesTestSupport.RestoreWrapperConfig(shipped);
            }

            Assert.False(Directory.Exists(Path.Combine(dir, "service", received.ConversionProcessGuid.ToString())));
            return Path.Combine(dir, "download", received.ConversionProcessGuid.ToString(), "DataConversion.zip");
        }

        [Fact]
        public void IdSpecFolderRequestIsConvertedPublishedAndMailedWithItsAccount()
        {
            Task<string> mail = ConnectedServicesTestSupport.ReceiveOneMail(out int port);
            var published = Process("2.1", port);

            using (var zip = ZipFile.OpenRead(published))
            {
                Assert.Equal(new[] { "Site_converted/Sub/board.eac", "Site_converted/Sub/board_conversion.log" }, zip.Entries.Where(e => e.Name.Length > 0).Select(e => e.FullName).OrderBy(e => e, StringComparer.Ordinal));
                var log = new StreamReader(zip.GetEntry("Site_converted/Sub/board_conversion.log").Open()).ReadToEnd();
                Assert.Contains("Unknown Information code: I_info_", log);
                Assert.Contains("is completed", log);
            }

            string text = mail.Wait(TimeSpan.FromSeconds(10)) ? mail.Result : null;
            Assert.Contains("has worked.", text);
            Assert.Contains("Site" + Path.DirectorySeparatorChar + "Sub" + Path.DirectorySeparatorChar + "board.ids", text);
            var lines = text.Split('\n').Select(l => l.Trim()).ToList();
            var password = lines[lines.IndexOf("user@example.com") + 1];
            Assert.EndsWith("/IdSpecDataDownload/" + Path.GetFileName(Path.GetDirectoryName(published)) + "/DataConversion.zip", new IdSpecDataDownloadAccountManager().GetFileUriAfterLogOn("user@example.com", password));
        }

        [Fact]
        public void IdSpecVersionWithoutConverterFailsWithALogAndNoProjectFile()
        {
            Task<string> mail = ConnectedServicesTestSupport.ReceiveOneMail(out int port);
            var published = Process("9.9", port);

            using (var zip = ZipFile.OpenRead(published))
            {
                Assert.Equal(new[] { "Site_converted/Sub/board_conversion.log" }, zip.Entries.Where(e => e.Name.Length > 0).Select(e => e.FullName));
            }

            Assert.Contains("has failed", mail.Wait(TimeSpan.FromSeconds(10)) ? mail.Result : null);
        }

        [Fact]
        public void IdSpecServiceOffersTheVersionsWithAnInstalledConverter()
        {
            Directory.CreateDirectory(Path.Combine(dir, "3.0"));

            Assert.Equal(new[] { "2.1" }, new IdSpecDataMigrationService().GetManagedIdSpecVersions());
        }
    }
}
