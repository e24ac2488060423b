namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    using System.ServiceModel;

    /// <summary>
    /// SOAP contract of the IdSpec data migration service that the pages call.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "IdSpecDataMigrationServiceSoap")]
    public interface IdSpecDataMigrationServiceSoap
    {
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
    /// Client of the IdSpec data migration service; the endpoint is named in web.config.
    /// </summary>
    public class IdSpecDataMigrationServiceClient : ClientBase<IdSpecDataMigrationServiceSoap>, IdSpecDataMigrationServiceSoap
    {
        public IdSpecDataMigrationServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public void ConvertIdSpecData(string email, string ecodialVersion, string culture, string idSpecVersion, byte[] zippedFile)
        {
            this.Channel.ConvertIdSpecData(email, ecodialVersion, culture, idSpecVersion, zippedFile);
        }

        public string[] GetManagedEcodial4Versions()
        {
            return this.Channel.GetManagedEcodial4Versions();
        }

        public string[] GetManagedLanguages(string version)
        {
            return this.Channel.GetManagedLanguages(version);
        }

        public string[] GetManagedIdSpecVersions()
        {
            return this.Channel.GetManagedIdSpecVersions();
        }

        public string GetIdSpecVersionLabel(string idSpecVersion)
        {
            return this.Channel.GetIdSpecVersionLabel(idSpecVersion);
        }
    }
}
