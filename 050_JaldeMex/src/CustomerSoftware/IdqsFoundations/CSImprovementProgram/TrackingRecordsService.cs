using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram.Properties;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// Predefined service, dedicated to management of tracking records collection.
    /// </summary>
    public sealed class TrackingRecordsService : ITrackingRecordsService<ICollection<FileInfo>>, IDisposable
    {
        #region Constants

        /// <summary>
        /// Name of the tracking directory in user local application folder.
        /// </summary>
        private const string DefaultPath = @"JaldeMex\Improvement Program";

        #endregion

        #region Attributes

        /// <summary>
        /// The logged records.
        /// </summary>
        private IList<TrackingRecord> loggedRecords;

        /// <summary>
        /// The stored data.
        /// </summary>
        private ICollection<FileInfo> storedData;

        /// <summary>
        /// The background worker devoted to storing of information.
        /// </summary>
        private BackgroundWorker commitWorker;

        /// <summary>
        /// Subfolder path under the tracking folder where tracking files are stored.
        /// </summary>
        private string filesSubdirectory;

        /// <summary>
        /// Path to the folder containing tracking files and the local EULA file.
        /// </summary>
        private string trackingPath;

        /// <summary>
        /// True if a commit is pending and waiting for the worker to be available : it will occur after the end of the last commit request.
        /// </summary>
        private bool isPendingCommit;

        /// <summary>
        /// The monitoring service.
        /// </summary>
        private ITrackingMonitoringService monitoringService;

        #endregion

        #region Events

        /// <summary>
        /// Event triggered after the completion of the commit request.
        /// </summary>
        public event EventHandler<StoredDataEventArgs<ICollection<FileInfo>>> DataCommitted;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the subfolder path under the tracking folder where tracking files are stored.
        /// </summary>
        /// <value>The files subdirectory.</value>
        public string FilesSubdirectory
        {
            get
            {
                return filesSubdirectory;
            }

            set
            {
                filesSubdirectory = value;
                // Changing the folder rescans the disk at once, so StoredData always lists the
                // tracking files of the new location and drops those of the old one.
                this.UpdateStoredData();
            }
        }

        /// <summary>
        /// Gets or sets the path to the folder containing tracking files and the local EULA file.
        /// </summary>
        /// <value>The tracking path.</value>
        public string TrackingPath
        {
            get
            {
                return trackingPath;
            }

            set
            {
                trackingPath = value;
                // Same rescan as for the subfolder: setting the path replaces the stored file list
                // with what is found under the new path.
                this.UpdateStoredData();
            }
        }

        /// <summary>
        /// Exposes the logged records.
        /// </summary>
        /// <value>The logged records.</value>
        public IList<TrackingRecord> LoggedRecords
        {
            get { return loggedRecords; }
        }

        /// <summary>
        /// Exposes the stored data.
        /// </summary>
        /// <value>The stored data.</value>
        public ICollection<FileInfo> StoredData
        {
            get
            {
                // Every read rescans the directory, so the returned collection reflects files
                // added or removed outside this service, at the cost of a disk listing per call.
                this.UpdateStoredData();
                return storedData;
            }
        }

        /// <summary>
        /// Exposes the default threshold file size
        /// </summary>
        /// <value>The maximum size of the file.</value>
        public int MaxFileSize
        {
            // Used as the per-file threshold passed to TrackingFilesService.Write for both
            // synchronous and background commits; the default is 8000.
            get { return maxFileSize; }
            set { maxFileSize = value; }
        }

        #endregion

        #region Members

        /// <summary>
        /// Locker for thread safety
        /// </summary>
        private readonly object storedDataLock = new object();

        /// <summary>
        /// Locker for thread safety
        /// </summary>
        private readonly object loggedRecordsLock = new object();

        /// <summary>
        /// Default maximum file size
        /// </summary>
        private int maxFileSize = 8000;

        /// <summary>
        /// Limit size in bytes : 800KB.
        /// </summary>
        private int storedDataLimitSize = 800000;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingRecordsService"/> class.
        /// </summary>
        /// <param name="monitoringService">The monitoring service.</param>
        public TrackingRecordsService(ITrackingMonitoringService monitoringService)
        {
            this.monitoringService = monitoringService;

            var localFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            // Tracking files default to the "Pending Files" subfolder below the per-user local
            // application data folder.
            this.trackingPath = Path.Combine(localFolder, DefaultPath);
            this.filesSubdirectory = "Pending Files";

            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingRecordsService"/> class.
        /// </summary>
        public TrackingRecordsService()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingRecordsService"/> class.
        /// </summary>
        /// <param name="trackingPath">The tracking path.</param>
        /// <param name="subdirectoryPath">The subdirectory path.</param>
        /// <param name="monitoringService">The monitoring service.</param>
        public TrackingRecordsService(string trackingPath, string subdirectoryPath, ITrackingMonitoringService monitoringService)
        {
            this.monitoringService = monitoringService;
            this.trackingPath = trackingPath;
            this.filesSubdirectory = subdirectoryPath;

            this.Initialize();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets or sets the monitoring server
        /// </summary>
        /// <value>The monitoring service.</value>
        public ITrackingMonitoringService MonitoringService
        {
            get
            {
                return this.monitoringService;
            }

            set
            {
                this.monitoringService = value;
            }
        }
        
        /// <summary>
        /// Logs the specified tracking record.
        /// </summary>
        /// <param name="record">The tracking record.</param>
        public void Log(TrackingRecord record)
        {
            lock (this.loggedRecordsLock)
            {
                this.loggedRecords.Add(record);
            }
        }

        /// <summary>
        /// Commits tracking record collection asynchronously.
        /// </summary>
        /// <returns>Result of operation.</returns>
        public ITrackingResult CommitAsync()
        {
            ITrackingResult result = new TrackingSuccess();
            // Only one background commit can run at a time; if the worker is busy the request is
            // remembered and replayed when the running commit completes.
            lock (this.loggedRecordsLock)
            {
                if (!this.commitWorker.IsBusy)
                {
                    if (this.loggedRecords.Count > 0)
                    {
                        // The worker gets a copy of the records, and the live list is cleared
                        // under the same lock, so records logged afterwards go into the next
                        // commit and none are written twice.
                        this.commitWorker.RunWorkerAsync(new List<TrackingRecord>(this.loggedRecords));
                        this.loggedRecords.Clear();
                    }
                    else
                    {
                        // Nothing to write is still reported as success, with an informational
                        // event attached.
                        var feedbackEvent = this.CreateFeedbackEvent(string.Empty, Resources.MessageServiceNoRecord, "TrackingRecordsService.CommitAsync", FeedbackEventSeverity.Information);
                        result = new TrackingSuccess(feedbackEvent);
                    }
                }
                else
                {
                    // A busy worker is not an error: the flag makes the completion handler start
                    // another commit with whatever has been logged by then.
                    this.isPendingCommit = true;
                    var feedbackEvent = this.CreateFeedbackEvent(string.Empty, Resources.MessageServiceCommitWorkerNotReady, "TrackingRecordsService.CommitAsync", FeedbackEventSeverity.Information);

                    result = new TrackingSuccess(feedbackEvent);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Commits tracking record collection synchronously.
        /// </summary>
        /// <returns>Return collection of committed files</returns>
        public IList<FileInfo> CommitLoggedRecords()
        {
            IList<FileInfo> result = new List<FileInfo>();

            // The whole write happens under the records lock, so Log calls block until the files
            // are written and the limit is enforced.
            lock (this.loggedRecordsLock)
            {
                if (this.loggedRecords.Count > 0)
                {
                    result = TrackingFilesService.Write(
                        Path.Combine(this.trackingPath, this.filesSubdirectory),
                        new List<TrackingRecord>(this.loggedRecords),
                        this.MaxFileSize);

                    if (result != null)
                    {
                        lock (this.storedDataLock)
                        {
                            foreach (FileInfo fi in result)
                            {
                                this.storedData.Add(fi);
                            }
                        }
                    }

                    // Enforce the size limit only after the new files are added, so the newest
                    // data is counted and the oldest files are the ones removed.
                    this.DeleteOldestFiles();
                    // Records are cleared even when Write returns null, so a failed synchronous
                    // write discards them.
                    this.loggedRecords.Clear();
                }
            }

            return result;
        }

        /// <summary>
        /// Rollbacks the logged records.
        /// </summary>
        public void RollbackLoggedRecords()
        {
            lock (this.loggedRecordsLock)
            {
                this.loggedRecords.Clear();
            }
        }

        /// <summary>
        /// Clears the specified tracking records on the stored data.
        /// </summary>
        /// <param name="dataToClear">The tracking records to clear on.</param>
        /// <returns>Result of operation.</returns>
        public ITrackingResult ClearStoredRecords(ICollection<FileInfo> dataToClear)
        {
            ITrackingResult result = new TrackingSuccess();
            if (dataToClear != null && dataToClear.Count > 0)
            {
                lock (this.storedDataLock)
                {
                    // Indexing by full path lets each requested file be matched against the
                    // tracked list, even when the caller passes different FileInfo instances for
                    // the same file.
                    IDictionary<string, FileInfo> hash = new Dictionary<string, FileInfo>();

                    try
                    {
                        foreach (FileInfo fi in this.storedData)
                        {
                            // Dictionary.Add throws ArgumentException on a duplicate path, which
                            // ends the whole call with a failure before anything is deleted.
                            hash.Add(fi.FullName, fi);
                        }
                    }
                    catch (ArgumentException argEx)
                    {
                        var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, argEx.Message, "TrackingRecordsService.ClearStoredRecords", FeedbackEventSeverity.Error);
                        result = new TrackingFailure(feedbackEvent, argEx);
                        return result;
                    }
                    catch (NotSupportedException notSupEx)
                    {
                        var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, notSupEx.Message, "TrackingRecordsService.ClearStoredRecords", FeedbackEventSeverity.Error);
                        result = new TrackingFailure(feedbackEvent, notSupEx);
                        return result;
                    }

                    // Files not in the stored list are skipped silently; only tracked files are
                    // deleted.
                    foreach (FileInfo rc in new List<FileInfo>(dataToClear))
                    {
                        if (hash.ContainsKey(rc.FullName))
                        {
                            try
                            {
                                // The first deletion error stops the loop and returns a failure,
                                // so files already deleted stay deleted and later ones are left
                                // untouched.
                                File.Delete(rc.FullName);
                                this.storedData.Remove(hash[rc.FullName]);
                            }
                            catch (ArgumentException argEx)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, argEx.Message, "TrackingRecordsService.ClearStoredRecords", FeedbackEventSeverity.Error);
                                result = new TrackingFailure(feedbackEvent, argEx);
                                return result;
                            }
                            catch (IOException ioEx)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, ioEx.Message, "TrackingRecordsService.ClearStoredRecords", FeedbackEventSeverity.Error);
                                result = new TrackingFailure(feedbackEvent, ioEx);
                                return result;
                            }
                            catch (NotSupportedException notSupEx)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, notSupEx.Message, "TrackingRecordsService.ClearStoredRecords", FeedbackEventSeverity.Error);
                                result = new TrackingFailure(feedbackEvent, notSupEx);
                                return result;
                            }
                            catch (UnauthorizedAccessException uAccessEx)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, uAccessEx.Message, "TrackingRecordsService.ClearStoredRecords", FeedbackEventSeverity.Error);
                                result = new TrackingFailure(feedbackEvent, uAccessEx);
                                return result;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the maximum size for stored data files.
        /// </summary>
        /// <param name="limitSize">
        /// The size in bytes of stored data files.
        /// </param>
        /// <remarks>NOTE: Any value that is 0 and below will mean deleting all data.</remarks>
        public void SetStoredDataLimitSize(int limitSize)
        {
            // Zero or a negative limit deletes every stored file and then keeps the limit at zero,
            // so later commits remove their files again on the next size check.
            if (limitSize <= 0)
            {
                lock (this.storedDataLock)
                {
                    // A copy is needed because ClearStoredRecords removes items from storedData
                    // while iterating the requested set.
                    var files = new List<FileInfo>(this.storedData);
                    this.ClearStoredRecords(files);
                }

                this.storedDataLimitSize = 0;
                if (this.monitoringService != null)
                {
                    var feedbackEvent = this.CreateFeedbackEvent(string.Empty, Resources.MessageLimitSizeNegativeOrNull, "TrackingRecordsService.SetStoredDataLimitSize", FeedbackEventSeverity.Information);
                }
            }
            else if (limitSize < this.storedDataLimitSize)
            {
                // Only shrinking the limit can put the stored files over it, so only this branch
                // trims at once; raising it needs no deletion.
                this.storedDataLimitSize = limitSize;
                this.DeleteOldestFiles();
            }
            else
            {
                this.storedDataLimitSize = limitSize;
            }
        }

        /// <summary>
        /// Computes the size in bytes of logged tracking records collection.
        /// </summary>
        /// <returns>The size in bytes of logged tracking records collection.</returns>
        public long ComputeLoggedDataSize()
        {
            try
            {
                // An empty list returns 0 without serializing, since the serialized form of an
                // empty list is not zero bytes.
                lock (this.loggedRecordsLock)
                {
                    if (this.loggedRecords.Count == 0)
                    {
                        return 0;
                    }

                    // The size is the length of the binary-serialized list, which includes
                    // serialization overhead and is not the size of the files that would be written.
                    return ComputeSize(this.loggedRecords);
                }
            }
            catch (Exception ex)
            {
                if (this.monitoringService != null)
                {
                    var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, ex.Message, "TrackingRecordsService.ComputeLoggedDataSize", FeedbackEventSeverity.Error);
                }

                // -1 marks a failure, distinct from 0 for an empty list.
                return -1;
            }
        }

        /// <summary>
        /// Computes the size in bytes of stored tracking records.
        /// </summary>
        /// <returns>The size in bytes of stored tracking records.</returns>
        public long ComputeStoredDataSize()
        {
            long result;
            try
            {
                result = 0;
                // Rescan first so the total covers files currently on disk, not a stale list.
                this.UpdateStoredData();
                lock (this.storedDataLock)
                {
                    foreach (FileInfo fi in this.storedData)
                    {
                        result += fi.Length;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.monitoringService != null)
                {
                    var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, ex.Message, "TrackingRecordsService.ComputeStoredDataSize", FeedbackEventSeverity.Error);
                }

                // -1 marks a failure, distinct from 0 for no stored files.
                result = -1;
            }
            
            return result;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Release resources used by object.
        /// </summary>
        [SuppressMessage("CSharp.Errors", "RCS2004:Dispose method code analysis standard is not respected by CleanUp method invocation", Justification = "Call because of base class")]
        public void Dispose()
        {
            this.storedData.Clear();
            this.commitWorker.Dispose();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the tracking records collection.
        /// </summary>
        private void Initialize()
        {
            // Collections must exist before UpdateStoredData, which clears and fills storedData
            // under its lock.
            this.loggedRecords = new List<TrackingRecord>();
            this.storedData = new List<FileInfo>();
            // Missing folders or invalid paths are reported through the monitoring service, if
            // any, and leave the list empty instead of failing construction.
            this.UpdateStoredData();

            // Handlers are attached once here; the worker is reused for every asynchronous commit.
            this.commitWorker = new BackgroundWorker();
            this.commitWorker.DoWork += new DoWorkEventHandler(this.OnCommitWorkerDoWork);
            this.commitWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnCommitRunWorkerCompleted);
        }

        /// <summary>
        /// Updates the stored tracking records collection.
        /// </summary>
        private void UpdateStoredData()
        {
            lock (this.storedDataLock)
            {
                // The list is cleared before scanning, so any error while listing leaves it empty
                // or partly filled up to the point of failure.
                this.storedData.Clear();

                try
                {
                    var directory = Path.Combine(this.trackingPath, this.filesSubdirectory);

                    foreach (string fi in Directory.GetFiles(directory))
                    {
                        // Only names that TrackingFilesService accepts as tracking files are
                        // counted, so other files in the folder are never sized or deleted.
                        if (TrackingFilesService.IsTrackingFileName(Path.GetFileName(fi)))
                        {
                            this.storedData.Add(new FileInfo(fi));
                        }
                    }
                }
                catch (ArgumentException argEx)
                {
                    if (this.monitoringService != null)
                    {
                        var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, argEx.Message, "TrackingRecordsService.UpdateStoredData", FeedbackEventSeverity.Error);
                    }
                }
                catch (IOException ioEx)
                {
                    if (this.monitoringService != null)
                    {
                        var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, ioEx.Message, "TrackingRecordsService.UpdateStoredData", FeedbackEventSeverity.Error);
                    }
                }
                catch (NotSupportedException notSupEx)
                {
                    if (this.monitoringService != null)
                    {
                        var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, notSupEx.Message, "TrackingRecordsService.UpdateStoredData", FeedbackEventSeverity.Error);
                    }
                }
                catch (UnauthorizedAccessException uAccessEx)
                {
                    if (this.monitoringService != null)
                    {
                        var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, uAccessEx.Message, "TrackingRecordsService.UpdateStoredData", FeedbackEventSeverity.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Performs the background job for commiting the logged records.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void OnCommitWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            this.CreateFeedbackEvent(Resources.CodeAsync, Resources.MessageWorkerStarted, "TrackingRecordsService.OnCommitWorkerDoWork", FeedbackEventSeverity.Information);

            // The argument is the snapshot list made by CommitAsync or the completion handler,
            // never the live logged list.
            IList<TrackingRecord> records = e.Argument as IList<TrackingRecord>;

            try
            {
                // Exceptions are returned through e.Result, not rethrown, so the completion
                // handler tells success from failure by the type of the result.
                e.Result = TrackingFilesService.Write(Path.Combine(this.trackingPath, this.filesSubdirectory), records, this.MaxFileSize);
            }
            catch (ArgumentException argEx)
            {
                e.Result = argEx;
            }
            catch (SystemException sysEx)
            {
                e.Result = sysEx;
            }
        }

        /// <summary>
        /// Called when the background worker had performed its job successfully or unsuccessfully.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void OnCommitRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Holding the records lock keeps Log and CommitAsync from changing the list while the
            // pending commit is taken and the list cleared.
            lock (this.loggedRecordsLock)
            {
                Exception exception = null;
                IList<FileInfo> files = e.Result as IList<FileInfo>;

                if (files != null)
                {
                    lock (this.storedDataLock)
                    {
                        foreach (FileInfo fi in files)
                        {
                            this.storedData.Add(fi);
                        }
                    }

                    // The limit is enforced only after a successful write; on failure the stored
                    // files are left as they are.
                    this.DeleteOldestFiles();
                }
                else
                {
                    exception = e.Result as Exception;
                }

                if (this.DataCommitted != null)
                {
                    // Subscribers get the written files on success, or null files with the
                    // exception on failure.
                    this.DataCommitted(this, new StoredDataEventArgs<ICollection<FileInfo>>(files, exception));
                }

                if (this.isPendingCommit)
                {
                    // The pending flag stays set while nothing has been logged, so a later
                    // completion may still start the deferred commit.
                    if (this.loggedRecords.Count > 0)
                    {
                        this.isPendingCommit = false;
                        this.commitWorker.RunWorkerAsync(new List<TrackingRecord>(this.loggedRecords));
                        this.loggedRecords.Clear();
                    }
                }
            }

            this.CreateFeedbackEvent(Resources.CodeAsync, Resources.MessageWorkerDone, "TrackingRecordsService.OnCommitRunWorkerCompleted", FeedbackEventSeverity.Information);
        }

        /// <summary>
        /// Computes the size.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns>The instance size.</returns>
        private static long ComputeSize(object instance)
        {
            MemoryStream ms = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf
              = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            long result = 0;
            try
            {
                // Serialization failures of the listed kinds give a size of 0, not an error, so
                // callers cannot tell them from an empty input.
                bf.Serialize(ms, instance);
                result = ms.Length;
            }
            catch (ArgumentException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }

            ms.Close();
            return result;
        }

        /// <summary>
        /// Deletes the oldest files.
        /// </summary>
        private void DeleteOldestFiles()
        {
            // This call rescans the directory, so files created or removed outside the service are
            // counted before deciding what to delete.
            long storedDataSize = this.ComputeStoredFilesSize();
            if (storedDataSize > this.storedDataLimitSize)
            {
                lock (this.storedDataLock)
                {
                    FileInfo[] files = new FileInfo[this.storedData.Count];
                    this.storedData.CopyTo(files, 0);
                    // Sorted by creation time, oldest first, so the oldest files are removed
                    // before newer ones.
                    Array.Sort(files, new FileComparer());
                    // Example: 850000 bytes stored with a limit of 800000 gives 50000 to free;
                    // files are removed oldest first until at least that much is gone.
                    long dataToDelete = storedDataSize - this.storedDataLimitSize;
                    for (int i = 0; i < files.Length && dataToDelete > 0; ++i)
                    {
                        FileInfo fileToDelete = files[i];
                        // The entry is dropped from the list before the delete is tried, so a file
                        // that fails to delete is no longer tracked until the next rescan.
                        this.storedData.Remove(fileToDelete);

                        try
                        {
                            // Refresh updates the cached existence and length, so the size
                            // subtracted below reflects the file as it was just before deletion.
                            fileToDelete.Refresh();
                            if (File.Exists(fileToDelete.FullName))
                            {
                                File.Delete(fileToDelete.FullName);
                            }
                        }
                        catch (ArgumentException argEx)
                        {
                            if (this.monitoringService != null)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, argEx.Message, "TrackingRecordsService.DeleteOldestFiles", FeedbackEventSeverity.Error);
                            }
                        }
                        catch (IOException ioEx)
                        {
                            if (this.monitoringService != null)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, ioEx.Message, "TrackingRecordsService.DeleteOldestFiles", FeedbackEventSeverity.Error);
                            }
                        }
                        catch (NotSupportedException notSupEx)
                        {
                            if (this.monitoringService != null)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, notSupEx.Message, "TrackingRecordsService.DeleteOldestFiles", FeedbackEventSeverity.Error);
                            }
                        }
                        catch (UnauthorizedAccessException uAccessEx)
                        {
                            if (this.monitoringService != null)
                            {
                                var feedbackEvent = this.CreateFeedbackEvent(Resources.CodeException, uAccessEx.Message, "TrackingRecordsService.DeleteOldestFiles", FeedbackEventSeverity.Error);
                            }
                        }

                        // The length is subtracted even when deletion failed, so failed deletions
                        // still count toward the freed amount.
                        dataToDelete -= fileToDelete.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Computes the data size of the stored files.
        /// </summary>
        /// <returns>
        /// The data size of the stored files.
        /// </returns>
        private long ComputeStoredFilesSize()
        {
            // Rescanning replaces the list, so files added in memory by a commit are counted again
            // from disk and not twice.
            this.UpdateStoredData();
            long result = 0;
            lock (this.storedDataLock)
            {
                foreach (FileInfo fi in this.storedData)
                {
                    result += fi.Length;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates an event monitoring object.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="message">The message.</param>
        /// <param name="emitter">The emitter.</param>
        /// <param name="severity">The severity.</param>
        /// <returns>The created event.</returns>
        private IFeedbackEvent CreateFeedbackEvent(string code, string message, string emitter, FeedbackEventSeverity severity)
        {
            // The event is always built, even without a monitoring service, so callers can still
            // attach it to a result.
            IFeedbackEvent fEvent = new MemoryFeedbackEvent(code, DateTime.Now, message, emitter, severity);
            if (this.monitoringService != null)
            {
                this.monitoringService.AddFeedbackEvent(fEvent);
            }

            return fEvent;
        }
        #endregion
        #region Nested type: FileComparer

        /// <summary>
        /// File comparer.
        /// </summary>
        private class FileComparer : IComparer<FileInfo>
        {
            /// <summary>
            /// Compares the specified x.
            /// </summary>
            /// <param name="x">The x.</param>
            /// <param name="y">The y.</param>
            /// <returns>The comparison.</returns>
            public int Compare(FileInfo x, FileInfo y)
            {
                if (x != null && y != null)
                {
                    // Files are ordered by creation time; a null on either side compares as equal.
                    return (DateTime.Compare(x.CreationTime, y.CreationTime));
                }

                return 0;
            }
        }

        #endregion
    }
}
