namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;
    using Identification;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;

    /// <summary>
    /// Represents a tracking service.
    /// This interface is the root element of the library.
    /// </summary>
    /// <remarks>
    /// This library is designed to help the remonte tracking functions for .NET applications.
    /// To do this, two services are present inside the lib:
    /// - A monitoring service: ITrackingMonitoringService is used to communicate between underlying layers like
    /// server, records, etc. and the user interface. For instance, if the server is not available then the monitoring service will reporte this information to
    /// the user layer in order to display proper informaiton.
    /// - A tracking service: ITrackingService. The tracking service is the concept of tracking on the user machine.
    /// it contains diferent services'calls like:
    ///     - records service: in charge of recording tracking data.
    ///     - server service: in charge of sending tracking data to the server.
    ///     
    ///     
    /// The tracking service "workflow" should be the following.
    /// 1 - Application use:
    ///     - start the tracking service
    ///     - log tracking data
    ///     - commit tracking data
    /// </remarks>
    /// <typeparam name="T">The type of the processed data.</typeparam>
    public interface ITrackingService<T> : IDisposable
    {
        /// <summary>
        /// Occurs when a tracking data is committed.
        /// </summary>
        event EventHandler<StoredDataEventArgs<T>> Committed;

        /// <summary>
        /// Occurs when the service starts to commits logged data.
        /// </summary>
        event EventHandler Committing;

        /// <summary>
        /// Occurs when a tracking record has been logged.
        /// </summary>
        event EventHandler<TrackingRecordEventArgs> Logged;

        /// <summary>
        /// Occurs when the service starts to log data.
        /// </summary>
        event EventHandler Logging;

        /// <summary>
        /// Occurs when data has been successfully sent to the server.
        /// </summary>
        event EventHandler<StoredDataEventArgs<T>> SentToServer;

        /// <summary>
        /// Occurs when the service stops to send data to the server.
        /// </summary>
        event EventHandler<SentCompletedEventArgs> SentCompleted;

        /// <summary>
        /// Occurs when the service starts to institute a new connection in order to send data to the server.
        /// </summary>
        event EventHandler SendingToServer;

        /// <summary>
        /// Occurs when the service is started.
        /// </summary>
        event EventHandler Started;

        /// <summary>
        /// Occurs when the service starts.
        /// </summary>
        event EventHandler Starting;

        /// <summary>
        /// Occurs when the service is stopped.
        /// </summary>
        event EventHandler Stopped;

        /// <summary>
        /// Occurs when the service stops.
        /// </summary>
        event EventHandler Stopping;

        /// <summary>
        /// Gets the current identifier.
        /// </summary>
        /// <value>The current identifier.</value>
        TrackingIdentifier CurrentIdentifier { get; }

        /// <summary>
        /// Gets the records service.
        /// </summary>
        /// <value>The records service.</value>
        ITrackingRecordsService<T> RecordsService { get; }

        /// <summary>
        /// Gets the server service.
        /// </summary>
        /// <value>The server service.</value>
        ITrackingServerService ServerService { get; }

        /// <summary>
        /// Gets the monitoring service.
        /// </summary>
        /// <value>The monitoring service.</value>
        ITrackingMonitoringService MonitoringService { get; set; }

        /// <summary>
        /// Gets a value indicating whether this service is activated.
        /// </summary>
        /// <value>
        /// <c>True</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        bool Enabled { get; }

        /// <summary>
        /// Logs the specified tracking data.
        /// </summary>
        /// <param name="data">The tracking data.</param>
        /// <returns>The operation result.</returns>
        ITrackingResult Log(TrackingData data);

        /// <summary>
        /// Commits the logged records.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult Commit();

        /// <summary>
        /// Commits the logged records asynchronously.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult CommitAsync();

        /// <summary>
        /// Sends the recorded data to the server.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult Send();

        /// <summary>
        /// Sends the recorded data to the server asynchronously.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult SendAsync();

        /// <summary>
        /// Cancels the current send operation launched asynchronously.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult CancelSendAsync();

        /// <summary>
        /// Starts the service.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult StartService();

        /// <summary>
        /// Stops the service.
        /// </summary>
        /// <returns>The operation result.</returns>
        ITrackingResult StopService();
    }
}
