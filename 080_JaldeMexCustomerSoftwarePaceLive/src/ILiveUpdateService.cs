using System;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.Pace.LiveUpdate
{
    /// <summary>
    /// Checks for, downloads and installs updates of the application; handed to the shell by the application.
    /// </summary>
    public interface ILiveUpdateService
    {
        event EventHandler<CheckUpdateCompletedEventArgs> CheckUpdateCompleted;
        event EventHandler<DownloadCompletedEventArgs> DownloadCompleted;
        event EventHandler DownloadPaused;
        event ProgressChangedEventHandler DownloadProgressChanged;
        event EventHandler DownloadStarted;

        bool IsCheckingUpdate { get; }
        bool IsDownloadInProgress { get; }
        bool IsDownloadPaused { get; }
        bool IsInstallingUpdate { get; }
        bool IsUpdateInformationAvailable { get; }
        bool IsUpdateReadyForInstallation { get; }
        UpdateInformation UpdateInformation { get; }

        /// <summary>Checks for an update and waits for the answer; true when an update is to be installed.</summary>
        bool CheckUpdate();
        void StartCheckUpdate();
        void StartDownloadUpdate();
        void StartUpdateInstallation();
    }

    /// <summary>
    /// The update found by a check.
    /// </summary>
    public class UpdateInformation
    {
        public string Identifier { get; set; }

        /// <summary>A mandatory (critical) update must be installed within a number of launches.</summary>
        public bool IsMandatory { get; set; }
    }

    /// <summary>
    /// Raised when a check for updates ends.
    /// </summary>
    public class CheckUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public CheckUpdateCompletedEventArgs(bool isUpdateAvailable, bool cancelled)
            : base(null, cancelled, null)
        {
            IsUpdateAvailable = isUpdateAvailable;
        }

        public CheckUpdateCompletedEventArgs(Exception error)
            : base(error, false, null)
        {
        }

        public bool IsUpdateAvailable { get; private set; }
    }
}
