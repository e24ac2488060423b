namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    using System;
    using System.Messaging;
    using System.Threading;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.Extensions.DependencyInjection;
    using SoapCore;

    /// <summary>
    /// Start of the back end: serves the data migration SOAP service (at /EcodialDataMigrationService.asmx
    /// on the address given with --urls) and works off the conversion queue, one message at a time.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            new Thread(WorkOffQueue) { IsBackground = true }.Start();

            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<IEcodialDataMigrationService, EcodialDataMigrationService>();
            WebApplication application = builder.Build();
            ((IApplicationBuilder)application).UseSoapEndpoint<IEcodialDataMigrationService>("/EcodialDataMigrationService.asmx", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            application.Run();
        }

        private static void WorkOffQueue()
        {
            MessageQueue queue = EcodialQueueMessage.EcodialMessageQueue;
            while (true)
            {
                try
                {
                    ProcessMessage(new EcodialQueueMessage((string)queue.Receive().Body));
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine(exception);
                }
            }
        }

        /// <summary>
        /// A deletion message removes its files; a processing message converts the request's upload.
        /// </summary>
        public static void ProcessMessage(EcodialQueueMessage message)
        {
            if (message.IsDeletionMessage)
            {
                message.DeleteListedFiles();
                return;
            }

            new EcodialGlobalProcessing(
                message.ConversionProcessGuid,
                new EcodialDataProcessingParameter(message.UserEmail, message.UserZipCode, message.UserCountry, message.TargetedVersion, message.TargetedCulture, message.UserIPAddress)).ProcessData();
        }
    }
}
