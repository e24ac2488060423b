// Stand-in for the FlexNet Connect client library (FlxDotNetClient): the notification interfaces
// that the update server's answers are read through.
namespace FlxDotNetClient
{
    using System;

    /// <summary>
    /// Called by a download for each stage; the answer tells whether to go on.
    /// </summary>
    public delegate NotificationUpdateStatus UpdateStatusDelegate(NotificationUpdateStage stage, long bytesTotal, long progressValue, INotificationUpdate notificationUpdate, Exception exception);

    public interface INotification
    {
        string AdditionalInfoURL { get; }

        string AvailabilityDate { get; }

        string Category { get; }

        string CompanyLogo { get; }

        string Description { get; }

        string ExpirationDate { get; }

        bool Hidden { get; set; }

        string ID { get; }

        uint Index { get; }

        string ProductCode { get; }

        string ProductDisplayName { get; }

        string ProductLogo { get; }

        string ProductName { get; }

        string ProductVersion { get; }

        string PublicKey { get; }

        string SecurityType { get; }

        NotificationSeverity Severity { get; }

        string Title { get; }

        void SendStatusMessage(NotificationStatusType status, uint count);
    }

    public interface INotificationUpdate : INotification
    {
        string AdditionalInstallInstructions { get; }

        string AuthenticationFailureMessage { get; }

        string AuthenticationInformationURL { get; }

        string AuthenticationQuestion { get; }

        bool AuthorizationRequired { get; }

        string CalloutURL { get; }

        string CommandLine { get; }

        string DataLocation { get; }

        bool DownloadPaused { get; }

        long DownloadSize { get; }

        NotificationDownloadType DownloadType { get; }

        string DownloadURL { get; }

        bool ElevationRequired { get; }

        string LocalDirectory { get; }

        NotificationPackageType PackageType { get; }

        string SecondaryURL { get; }

        object UserData { get; set; }

        void Download(string directory, string fileName, UpdateStatusDelegate statusDelegate, IComm comm);

        void Download(string directory, string fileName, UpdateStatusDelegate statusDelegate);

        void DownloadAndExecute(string directory, string fileName, UpdateStatusDelegate statusDelegate, IComm comm);

        void DownloadAndExecute(string directory, string fileName, UpdateStatusDelegate statusDelegate);

        void ResumeDownload(UpdateStatusDelegate statusDelegate, IComm comm);

        void ResumeDownload(UpdateStatusDelegate statusDelegate);
    }
}
