using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JaldeMex.RenravelBrick;

namespace JaldeMex.CustomerSoftware.Pace.LiveUpdate
{
    /// <summary>
    /// The application's live update over the update brick: a check asks the update server for the
    /// product's updates and keeps the first one, a download fetches it into the brick's download folder,
    /// and the installation runs the downloaded file. The brick cannot pause a download, so none is ever
    /// paused. The events of a check or a download are raised on the thread that started it.
    /// </summary>
    public class LiveUpdateService : ILiveUpdateService
    {
        private readonly Guid productCode;
        private readonly string productVersion;
        private IRenravelUpdate update;
        private string downloadFile;
        private string downloadedFile;
        private Exception downloadError;
        private AsyncOperation downloadOperation;

        public LiveUpdateService(Guid productCode, string productVersion)
        {
            this.productCode = productCode;
            this.productVersion = productVersion;
        }

        public event EventHandler<CheckUpdateCompletedEventArgs> CheckUpdateCompleted;
        public event EventHandler<DownloadCompletedEventArgs> DownloadCompleted;
        public event EventHandler DownloadPaused;
        public event ProgressChangedEventHandler DownloadProgressChanged;
        public event EventHandler DownloadStarted;

        public bool IsCheckingUpdate { get; private set; }

        public bool IsDownloadInProgress { get; private set; }

        public bool IsDownloadPaused
        {
            get { return false; }
        }

        public bool IsInstallingUpdate { get; private set; }

        public bool IsUpdateInformationAvailable
        {
            get { return UpdateInformation != null; }
        }

        public bool IsUpdateReadyForInstallation
        {
            get { return downloadedFile != null && File.Exists(downloadedFile); }
        }

        public UpdateInformation UpdateInformation { get; private set; }

        /// <summary>
        /// Asks the update server; any failure of the brick is reported as a LiveUpdateCheckUpdatesException.
        /// </summary>
        public bool CheckUpdate()
        {
            IsCheckingUpdate = true;
            try
            {
                using (var connect = new RenravelConnect())
                {
                    update = connect.GetUpdates(productCode, productVersion).FirstOrDefault();
                }
            }
            catch (Exception exception)
            {
                throw new LiveUpdateCheckUpdatesException(exception.Message, exception);
            }
            finally
            {
                IsCheckingUpdate = false;
            }

            UpdateInformation = update == null ? null : new UpdateInformation { Identifier = update.Id, IsMandatory = update.Severity == SeverityType.Critical };
            return update != null;
        }

        public void StartCheckUpdate()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => e.Result = CheckUpdate();
            worker.RunWorkerCompleted += (sender, e) =>
            {
                if (CheckUpdateCompleted != null)
                {
                    CheckUpdateCompleted(this, e.Error != null ? new CheckUpdateCompletedEventArgs(e.Error) : new CheckUpdateCompletedEventArgs((bool)e.Result, false));
                }
            };
            IsCheckingUpdate = true;
            worker.RunWorkerAsync();
        }

        public void StartDownloadUpdate()
        {
            string folder = Constants.RenravelLocalDownloadDirectory;
            Directory.CreateDirectory(folder);
            // The brick cannot take the file name from the address itself (its separator is hidden), so it is given here.
            string fileName = Path.GetFileName(update.DownloadUri.AbsolutePath);
            downloadFile = Path.Combine(folder, fileName);
            downloadedFile = null;
            downloadError = null;
            downloadOperation = AsyncOperationManager.CreateOperation(null);
            update.DownloadProgress -= OnDownloadProgress;
            update.DownloadProgress += OnDownloadProgress;

            IsDownloadInProgress = true;
            if (DownloadStarted != null)
            {
                DownloadStarted(this, EventArgs.Empty);
            }

            StartDownloadResult result = update.StartDownload(folder, fileName);
            if (result != StartDownloadResult.Succeeded)
            {
                EndDownload(new DownloadCompletedEventArgs(new LiveUpdateDownloadException(result.ToString())));
            }
        }

        /// <summary>
        /// Runs the downloaded file through the shell (an installer); the application closes afterwards.
        /// </summary>
        public void StartUpdateInstallation()
        {
            IsInstallingUpdate = true;
            try
            {
                Process.Start(new ProcessStartInfo(downloadedFile) { UseShellExecute = true });
            }
            catch (Exception exception)
            {
                IsInstallingUpdate = false;
                throw new LiveUpdateInstallationException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Called on the brick's download thread for each stage of the download.
        /// </summary>
        private void OnDownloadProgress(object sender, DownloadProgressEventArgs e)
        {
            switch (e.Stage)
            {
                case DownloadStage.Progress:
                    int percentage = e.TotalSize > 0 ? (int)(e.CurrentSize * 100 / e.TotalSize) : 0;
                    downloadOperation.Post(state =>
                    {
                        if (DownloadProgressChanged != null)
                        {
                            DownloadProgressChanged(this, new ProgressChangedEventArgs(percentage, null));
                        }
                    }, null);
                    break;
                case DownloadStage.Exception:
                case DownloadStage.WORKER_EXCEPTION:
                    downloadError = e.Exc ?? new LiveUpdateDownloadException(update.ErrorsDuringLastDownload);
                    break;
                case DownloadStage.WORKER_DOWNLOAD_CANCELLED:
                    EndDownload(new DownloadCompletedEventArgs(true));
                    break;
                case DownloadStage.WORKER_ENDING:
                    if (downloadError == null)
                    {
                        downloadedFile = downloadFile;
                    }

                    EndDownload(downloadError == null ? new DownloadCompletedEventArgs(false) : new DownloadCompletedEventArgs(new LiveUpdateDownloadException(downloadError.Message, downloadError)));
                    break;
            }
        }

        private void EndDownload(DownloadCompletedEventArgs result)
        {
            downloadOperation.PostOperationCompleted(state =>
            {
                IsDownloadInProgress = false;
                if (DownloadCompleted != null)
                {
                    DownloadCompleted(this, result);
                }
            }, null);
        }
    }
}
