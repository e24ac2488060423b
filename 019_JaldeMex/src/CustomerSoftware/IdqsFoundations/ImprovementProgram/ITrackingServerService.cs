namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;

    /// <summary>
    /// Interface that represents a server service for a tracking service.
    /// </summary>
    public interface ITrackingServerService : IDisposable
    {
        /// <summary>
        /// Gets or sets the monitoring service.
        /// </summary>
        /// <value>The monitoring service.</value>
        ITrackingMonitoringService MonitoringService { get; set; }

        /// <summary>
        /// Determines whether the server is available.
        /// </summary>
        /// <returns>True iff the server is available otherwise False.</returns>
        bool IsServerAvailable();

        /// <summary>
        /// Sends the specified data to the server.
        /// </summary>
        /// <param name="data">The data to send.</param>
        /// <returns>The operation result.</returns>
        ITrackingResult Send(Byte[] data);

        /// <summary>
        /// Computes the available upload bandwidth.
        /// </summary>
        /// <returns>The available upload bandwidth available.</returns>
        double ComputeAvailableUploadBandwidth();

        /// <summary>
        /// Sets the bandwidth used by the service.
        /// </summary>
        /// <param name="maxBandwidth">The maximal bandwidth.</param>
        /// <returns>The operation result.</returns>
        ITrackingResult SetBandwidth(double maxBandwidth);
    }
}
