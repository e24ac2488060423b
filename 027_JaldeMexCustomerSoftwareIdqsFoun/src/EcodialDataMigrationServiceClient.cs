namespace JaldeMex.CustomerSoftware.EcodialDataMigrationConversionService
{
    using System.ServiceModel;

    /// <summary>
    /// SOAP contract of the Ecodial data migration service that the pages call.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "EcodialDataMigrationServiceSoap")]
    public interface EcodialDataMigrationServiceSoap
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
    /// Client of the Ecodial data migration service; the endpoint is named in web.config.
    /// </summary>
    public class EcodialDataMigrationServiceClient : ClientBase<EcodialDataMigrationServiceSoap>, EcodialDataMigrationServiceSoap
    {
        public EcodialDataMigrationServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public void ConvertEcodialData(string email, string zipCode, string country, string version, string culture, byte[] zippedFile)
        {
            this.Channel.ConvertEcodialData(email, zipCode, country, version, culture, zippedFile);
        }

        public void ConvertEcodialDataFromIPAddress(string email, string zipCode, string country, string version, string culture, byte[] zippedFile, string ipAddress)
        {
            this.Channel.ConvertEcodialDataFromIPAddress(email, zipCode, country, version, culture, zippedFile, ipAddress);
        }

        public string[] GetManagedEcodial4Versions()
        {
            return this.Channel.GetManagedEcodial4Versions();
        }

        public string[] GetManagedLanguages(string version)
        {
            return this.Channel.GetManagedLanguages(version);
        }

        public string GetFileUriAfterLogOn(string email, string password)
        {
            return this.Channel.GetFileUriAfterLogOn(email, password);
        }
    }
}
