namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;

    /// <summary>
    /// Interface that represents a records service for the tracking service.
    /// </summary>
    /// <typeparam name="T">The type of the processed data.</typeparam>
    public interface ITrackingRecordsService<T> : IDisposable
    {
        /// <summary>
        /// Occurs when data is committed.
        /// </summary>
        event EventHandler<StoredDataEventArgs<ICollection<FileInfo>>> DataCommitted;
        
        /// <summary>
        /// Gets the logged records.
        /// </summary>
        /// <value>The logged records.</value>
        IList<TrackingRecord> LoggedRecords { get; }

        /// <summary>
        /// Gets the stored data.
        /// </summary>
        /// <value>The stored data.</value>
        T StoredData { get; }

        /// <summary>
        /// Gets or sets the files subdirectory.
        /// </summary>
        /// <value>The files subdirectory.</value>
        string FilesSubdirectory { get; set; }

        /// <summary>
        /// Gets or sets the tracking path.
        /// </summary>
        /// <value>The tracking path.</value>
        string TrackingPath { get; set; }

        /// <summary>
        /// Gets or sets the monitoring service.
        /// </summary>
        /// <value>The monitoring service.</value>
        ITrackingMonitoringService MonitoringService { get; set; }

        /// <summary>
        /// Logs the specified record to the service.
        /// </summary>
        /// <param name="record">The tracking record.</param>
        void Log(TrackingRecord record);

        /// <summary>
        /// Commits the logged records to the storing location.
        /// </summary>
        /// <returns>The collection of the newly created files.</returns>
        IList<FileInfo> CommitLoggedRecords();

        /// <summary>
        /// Commits the logged records to the storing location asynchronously.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult CommitAsync();

        /// <summary>
        /// Rollbacks the logged records.
        /// </summary>
        /// <remarks>
        /// This method may add some feedback events
        /// </remarks>
        void RollbackLoggedRecords();

        /// <summary>
        /// Clears the stored records.
        /// </summary>
        /// <param name="dataToClear">The data to clear.</param>
        /// <returns>The operation result.</returns>
        ITrackingResult ClearStoredRecords(T dataToClear);

        /// <summary>
        /// Computes the size of the logged data.
        /// </summary>
        /// <returns>The size.</returns>
        long ComputeLoggedDataSize();

        /// <summary>
        /// Computes the size of the stored data.
        /// </summary>
        /// <returns>The size.</returns>
        long ComputeStoredDataSize();

        /// <summary>
        /// Sets the limit size for the stored data.
        /// </summary>
        /// <param name="limitSize">Maximum size allowed for the stored data.</param>
        /// <remarks>
        /// When the stored data directory reached the size challenge a feedback event may be added.
        /// </remarks>
        void SetStoredDataLimitSize(int limitSize);
    }
}
