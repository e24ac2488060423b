namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec.Properties;

    /// <summary>
    /// SOAP contract of the IdSpec data migration service that the website calls.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IIdSpecDataMigrationService {
        [OperationContract(Action = "http://tempuri.org/ConvertIdSpecData")]
        void ConvertIdSpecData(string email, string ecodialVersion, string culture, string idSpecVersion, byte[] zippedFile);

        [OperationContract(Action = "http://tempuri.org/GetManagedEcodial4Versions")]
        string[] GetManagedEcodial4Versions();

        [OperationContract(Action = "http://tempuri.org/GetManagedLanguages")]
        string[] GetManagedLanguages(string version);

        [OperationContract(Action = "http://tempuri.org/GetManagedIdSpecVersions")]
        string[] GetManagedIdSpecVersions();

        [OperationContract(Action = "http://tempuri.org/GetIdSpecVersionLabel")]
        string GetIdSpecVersionLabel(string idSpecVersion);
    }

    /// <summary>
    /// The IdSpec data migration service: a request's archive is unpacked into its own process folder
    /// and the request is queued for the back end; target versions and languages are those the
    /// XML-to-EAC wrapper manages, IdSpec versions those for which an IDS-to-XML converter is installed.
    /// </summary>
    public class IdSpecDataMigrationService : IIdSpecDataMigrationService {
        public void ConvertIdSpecData(string email, string ecodialVersion, string culture, string idSpecVersion, byte[] zippedFile) {
            Guid identifier = IdSpecGlobalProcessing.StoreUploadedArchive(Settings.Default.BaseServiceTemporaryFolderPath, zippedFile);
            new IdSpecQueueMessage(identifier, new IdSpecDataProcessingParameter(email, ecodialVersion, culture, idSpecVersion)).SendMessage();
        }

        public string[] GetManagedEcodial4Versions() {
            return Wrapper.VersionLanguages.Keys.ToArray();
        }

        public string[] GetManagedLanguages(string version) {
            return Wrapper.VersionLanguages[version].Languages.ToArray();
        }

        /// <summary>
        /// The versions are the names of the folders, at the place of "{0}" in the converter path
        /// setting, that hold a converter.
        /// </summary>
        public string[] GetManagedIdSpecVersions() {
            string format = Settings.Default.IdSpecToXmlExecutablePath;
            string versionsFolder = Path.GetDirectoryName(format.Substring(0, format.IndexOf("{0}", StringComparison.Ordinal)) + "x");
            if (!Directory.Exists(versionsFolder)) {
                return new string[0];
            }

            return Directory.GetDirectories(versionsFolder).Select(Path.GetFileName).Where(e => IdSpecSingleFileProcessing.GetIdsToXmlExecutablePath(e).Length > 0).OrderBy(e => e, StringComparer.Ordinal).ToArray();
        }

        public string GetIdSpecVersionLabel(string idSpecVersion) {
            return string.Format(CultureInfo.InvariantCulture, "IdSpec {0}", idSpecVersion);
        }
    }
}
