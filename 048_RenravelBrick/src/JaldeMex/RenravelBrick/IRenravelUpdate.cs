using System;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// An update that can be downloaded.
    /// </summary>
    public interface IRenravelUpdate : IRenravelNotification
    {
        event EventHandler<DownloadProgressEventArgs> DownloadProgress;

        SecurityType SecurityType { get; }

        UpdateType UpdateType { get; }

        Uri DownloadUri { get; }

        long DownloadSize { get; }

        string AdditionalInstallInstructions { get; }

        string LastTriedDownloadPath { get; }

        string ErrorsDuringLastDownload { get; }

        bool IsDownloadBusy { get; }

        StartDownloadResult StartDownload(string targetFolderPath, string targetFileName, ProxyDescription proxyDescription = null, bool withExecute = false);

        bool CancelDownloadAsap();

        void AbortDownload(string reason);
    }
}
