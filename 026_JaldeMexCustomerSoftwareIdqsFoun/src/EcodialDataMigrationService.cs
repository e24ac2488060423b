namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper;
    using Properties;

    /// <summary>
    /// SOAP contract of the data migration service that the website calls.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IEcodialDataMigrationService
    {
        [OperationContract(Action = "http://tempuri.org/ConvertEcodialData")]
        void ConvertEcodialData(string email, string zipCode, string country, string version, string culture, byte[] zippedFile);

        [OperationContract(Action = "http://tempuri.org/ConvertEcodialDataFromIPAddress")]
        void ConvertEcodialDataFromIPAddress(string email, string zipCode, string country, string version, string culture, byte[] zippedFile, string ipAddress);

        [OperationContract(Action = "http://tempuri.org/GetManagedEcodial4Versions")]
        string[] GetManagedEcodial4Versions();

        [OperationContract(Action = "http://tempuri.org/GetManagedLanguages")]
        string[] GetManagedLanguages(string version);

        [OperationContract(Action = "http://tempuri.org/GetFileUriAfterLogOn")]
        string GetFileUriAfterLogOn(string email, string password);
    }

    /// <summary>
    /// The data migration service: a request's archive is unpacked into its own process folder and the
    /// request is queued for the back end; versions and languages are those the XML-to-EAC wrapper
    /// manages; a log on gives the address of the user's results.
    /// </summary>
    public class EcodialDataMigrationService : IEcodialDataMigrationService
    {
        public void ConvertEcodialData(string email, string zipCode, string country, string version, string culture, byte[] zippedFile)
        {
            this.ConvertEcodialDataFromIPAddress(email, zipCode, country, version, culture, zippedFile, string.Empty);
        }

        public void ConvertEcodialDataFromIPAddress(string email, string zipCode, string country, string version, string culture, byte[] zippedFile, string ipAddress)
        {
            Guid identifier = EcodialGlobalProcessing.StoreUploadedArchive(Settings.Default.BaseServiceTemporaryFolderPath, zippedFile);
            new EcodialQueueMessage(identifier, new EcodialDataProcessingParameter(email, zipCode, country, version, culture, ipAddress)).SendMessage();
        }

        public string[] GetManagedEcodial4Versions()
        {
            return Wrapper.VersionLanguages.Keys.ToArray();
        }

        public string[] GetManagedLanguages(string version)
        {
            return Wrapper.VersionLanguages[version].Languages.ToArray();
        }

        public string GetFileUriAfterLogOn(string email, string password)
        {
            return new EcodialDataDownloadAccountManager().GetFileUriAfterLogOn(email, password);
        }
    }
}
