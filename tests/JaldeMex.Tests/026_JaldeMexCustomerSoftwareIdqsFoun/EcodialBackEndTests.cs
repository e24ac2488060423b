namespace JaldeMex.Tests.ConnectedServices
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Threading.Tasks;
    using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;
    using Xunit;

    /// <summary>
    /// The project-file back end (026) through its own queue and start code, with a shell script
    /// standing in for the hil2xml converter, the wrapper in stub mode and an SMTP server on 127.0.0.1.
    /// </summary>
    [Collection("XmlToEacConverterWrapper config")]
    public class EcodialBackEndTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public EcodialBackEndTests()
        {
            var backEnd = typeof(EcodialQueueMessage).Assembly;
            // Relative, as in the shipped App.config.
            ConnectedServicesTestSupport.SetSetting(backEnd, "BaseServiceTemporaryFolderPath", Path.GetRelativePath(Environment.CurrentDirectory, Path.Combine(dir, "service")));
            ConnectedServicesTestSupport.SetSetting(backEnd, "BaseBIFolderPath", Path.Combine(dir, "bi"));
            ConnectedServicesTestSupport.SetSetting(backEnd, "BaseDownloadFolderPath", Path.Combine(dir, "download"));
            ConnectedServicesTestSupport.SetSetting(backEnd, "DownloadAccountsManagementPath", Path.Combine(dir, "accounts.ecodialdata"));
            ConnectedServicesTestSupport.SetSetting(backEnd, "EcodialProcessingQueueName", "EcodialTest" + Guid.NewGuid().ToString("N"));
            ConnectedServicesTestSupport.SetSetting(backEnd, "SmtpServerAddress", "127.0.0.1");
            ConnectedServicesTestSupport.SetSetting(backEnd, "HilToXmlExecutablePath", ConnectedServicesTestSupport.WriteScript(
                Path.Combine(dir, "hil2xml.sh"),
                "while [ $# -gt 0 ]; do case \"$1\" in /x) xml=\"$2\";; /l) log=\"$2\";; esac; shift; done\n"
                + "echo '<Project/>' > \"$xml\"\nprintf 'W25314;bus 1\\n' > \"$log\"\n"));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>An upload archive holding one project file (itself an archive) under the given name.</summary>
        private static byte[] HilUpload(string entryName)
        {
            var upload = new MemoryStream();
            using (var outer = new ZipArchive(upload, ZipArchiveMode.Create, true))
            using (var hil = new ZipArchive(outer.CreateEntry(entryName).Open(), ZipArchiveMode.Create))
            {
                hil.CreateEntry("data");
            }

            return upload.ToArray();
        }

        [Fact]
        public void EcodialRequestIsQueuedConvertedPublishedAndMailedWithItsAccount()
        {
            var service = new EcodialDataMigrationService();
            Task<string> mail = ConnectedServicesTestSupport.ReceiveOneMail(out int port);
            ConnectedServicesTestSupport.SetSetting(typeof(EcodialQueueMessage).Assembly, "SmtpServerPort", port);
            service.ConvertEcodialDataFromIPAddress("user@example.com", "75001", "France", "Ecodial Advance Calculation 4.1 FRA", "en-GB", HilUpload("plant.hil"), "10.1.2.3");

            var shipped = ConnectedServicesTestSupport.SetWrapperStubMode();
            Guid guid;
            try
            {
                var received = new EcodialQueueMessage((string)EcodialQueueMessage.EcodialMessageQueue.Receive(TimeSpan.FromSeconds(5)).Body);
                Assert.Equal("10.1.2.3", received.UserIPAddress);
                guid = received.ConversionProcessGuid;
                Program.ProcessMessage(received);
            }
            finally
            {
                ConnectedServicesTestSupport.RestoreWrapperConfig(shipped);
            }

            Assert.False(Directory.Exists(Path.Combine(dir, "service", guid.ToString())));
            var published = Path.Combine(dir, "download", guid.ToString(), "DataConversion.zip");
            using (var zip = ZipFile.OpenRead(published))
            {
                Assert.Equal(new[] { "plant.eac", "plant_conversion.log" }, zip.Entries.Select(e => e.Name).OrderBy(e => e, StringComparer.Ordinal));
                var log = new StreamReader(zip.GetEntry("plant_conversion.log").Open()).ReadToEnd();
                Assert.Contains("Inconsistant busbar section detected in the \"bus 1\"", log);
            }

            string text = mail.Wait(TimeSpan.FromSeconds(10)) ? mail.Result : null;
            Assert.Contains("To: user@example.com", text);
            var lines = text.Split('\n').Select(l => l.Trim()).ToList();
            var password = lines[lines.IndexOf("user@example.com") + 1];
            Assert.Contains("plant.hil", text);

            Assert.Equal("http://localhost/EcodialDataDownload/" + guid + "/DataConversion.zip", service.GetFileUriAfterLogOn("User@Example.com", password));
            Assert.Null(service.GetFileUriAfterLogOn("user@example.com", password + "x"));
        }

        [Fact]
        public void EcodialFolderRequestMailsTheFileNamesUnderTheUploadedFolder()
        {
            Task<string> mail = ConnectedServicesTestSupport.ReceiveOneMail(out int port);
            ConnectedServicesTestSupport.SetSetting(typeof(EcodialQueueMessage).Assembly, "SmtpServerPort", port);
            new EcodialDataMigrationService().ConvertEcodialDataFromIPAddress("user@example.com", "75001", "France", "Ecodial Advance Calculation 4.1 FRA", "en-GB", HilUpload("Plant/sub/c_warn.hil"), "10.1.2.3");
            var shipped = ConnectedServicesTestSupport.SetWrapperStubMode();
            try
            {
                Program.ProcessMessage(new EcodialQueueMessage((string)EcodialQueueMessage.EcodialMessageQueue.Receive(TimeSpan.FromSeconds(5)).Body));
            }
            finally
            {
                ConnectedServicesTestSupport.RestoreWrapperConfig(shipped);
            }

            string text = mail.Wait(TimeSpan.FromSeconds(10)) ? mail.Result : null;
            Assert.Contains(" Plant" + Path.DirectorySeparatorChar + "sub" + Path.DirectorySeparatorChar + "c_warn.hil", text);
        }

        [Fact]
        public void EcodialQueueMessageContentIsReadBackAndBadContentRejected()
        {
            var sent = new EcodialQueueMessage(Guid.NewGuid(), new EcodialDataProcessingParameter("a@b.c", "75001", "France", "4.1", "fr-FR", "10.0.0.1"));
            var read = new EcodialQueueMessage(sent.MessageContent);
            Assert.Equal(new[] { sent.ConversionProcessGuid.ToString(), "a@b.c", "75001", "France", "4.1", "fr-FR", "10.0.0.1" }, new[] { read.ConversionProcessGuid.ToString(), read.UserEmail, read.UserZipCode, read.UserCountry, read.TargetedVersion, read.TargetedCulture, read.UserIPAddress });
            Assert.False(read.IsDeletionMessage);

            Assert.Empty(new EcodialQueueMessage(new EcodialQueueMessage(new Collection<string>()).MessageContent).FilesToDeleteList);
            Assert.Equal(new[] { "/x/1", "/x/2" }, new EcodialQueueMessage("DeletionMessage\n/x/1\n/x/2").FilesToDeleteList);
            Assert.Throws<ArgumentNullException>(() => new EcodialQueueMessage(string.Empty));
            Assert.Throws<ArgumentOutOfRangeException>(() => new EcodialQueueMessage("DataProcessingMessage\n" + Guid.NewGuid() + "\na@b.c"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new EcodialQueueMessage("Other"));
        }

        [Fact]
        public void EcodialDeletionMessageRemovesItsFilesAndFolders()
        {
            var file = Path.Combine(dir, "old.zip");
            var folder = Path.Combine(dir, "old");
            File.WriteAllText(file, "x");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));

            Program.ProcessMessage(new EcodialQueueMessage(new Collection<string> { file, folder, Path.Combine(dir, "missing") }));

            Assert.False(File.Exists(file));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void EcodialFileThatIsNoArchiveFailsWithItsLogOnly()
        {
            var source = Path.Combine(dir, "work", "broken.hil");
            Directory.CreateDirectory(Path.GetDirectoryName(source));
            File.WriteAllText(source, "not an archive");
            var processing = new EcodialSingleFileProcessing(new FileInfo(source), Path.Combine(dir, "bi"), "4.1", "en-GB");

            processing.ConvertFile();

            Assert.Equal(ServiceConversionStatus.FatalError, processing.ConversionStatus);
            Assert.Equal(new[] { Path.Combine(dir, "work", "broken_conversion.log") }, processing.ResultingFilesPaths);
            Assert.Contains("Log4HilResult.311 is an unknown error code", File.ReadAllText(processing.ResultingFilesPaths[0]));
            Assert.False(File.Exists(source));
        }

        [Fact]
        public void EcodialDownloadAccountIsNotFoundOnceExpired()
        {
            Task<string> mail = ConnectedServicesTestSupport.ReceiveOneMail(out int port);
            ConnectedServicesTestSupport.SetSetting(typeof(EcodialQueueMessage).Assembly, "SmtpServerPort", port);
            var accounts = new EcodialDataDownloadAccountManager();

            accounts.AddAccount(new UserEmailData("late@example.com", 2, DateTime.Now.AddDays(-3), new Collection<string> { "a.hil" }, new Collection<string>(), new Collection<string>()), new Uri("http://localhost/x.zip"));

            var lines = mail.Result.Split('\n').Select(l => l.Trim()).ToList();
            Assert.Null(accounts.GetFileUriAfterLogOn("late@example.com", lines[lines.IndexOf("late@example.com") + 1]));
        }
    }
}
