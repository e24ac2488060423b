namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    using System;
    using System.Messaging;
    using System.Threading;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.Extensions.DependencyInjection;
    using SoapCore;

    /// <summary>
    /// Start of the IdSpec back end: serves the data migration SOAP service (at
    /// /IdSpecDataMigrationService.asmx on the address given with --urls) and works off its queue, one
    /// message at a time.
    /// </summary>
    public static class Program {
        public static void Main(string[] args) {
            new Thread(WorkOffQueue) { IsBackground = true }.Start();

            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<IIdSpecDataMigrationService, IdSpecDataMigrationService>();
            WebApplication application = builder.Build();
            ((IApplicationBuilder)application).UseSoapEndpoint<IIdSpecDataMigrationService>("/IdSpecDataMigrationService.asmx", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            application.Run();
        }

        private static void WorkOffQueue() {
            MessageQueue queue = IdSpecQueueMessage.IdSpecMessageQueue;
            while (true) {
                try {
                    ProcessMessage(new IdSpecQueueMessage((string)queue.Receive().Body));
                } catch (Exception exception) {
                    Console.Error.WriteLine(exception);
                }
            }
        }

        /// <summary>
        /// A deletion message removes its files; a processing message converts the request's upload.
        /// </summary>
        public static void ProcessMessage(IdSpecQueueMessage message) {
            if (message.IsDeletionMessage) {
                message.DeleteListedFiles();
                return;
            }

            new IdSpecGlobalProcessing(message.ConversionProcessGuid, new IdSpecDataProcessingParameter(message.UserEmail, message.TargetedEcodialVersion, message.TargetedCulture, message.IdSpecVersion)).ProcessData();
        }
    }
}
