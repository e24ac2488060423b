namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    using System;

    /// <summary>
    /// Controller used to commit tracking data when the data to store reaches a certain amount.
    /// </summary>
    /// <typeparam name="T">The type of the processed data.</typeparam>
    public class DataSizeCommitController<T> : TrackingController<T>
    {
        /// <summary>
        /// Threshold in the units that ComputeLoggedDataSize returns; commit starts only when the
        /// size strictly exceeds it.
        /// </summary>
        private readonly long size;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSizeCommitController&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="service">The tracking service.</param>
        /// <param name="size">The maximum size allowed.</param>
        public DataSizeCommitController(ITrackingService<T> service, long size)
            : base(service)
        {
            this.size = size;
        }

        /// <summary>
        /// Starts the controller.
        /// </summary>
        public override void StartController()
        {
            this.TrackingService.Logged += this.OnTrackingServiceLogged;
        }

        /// <summary>
        /// Stops the controller.
        /// </summary>
        public override void StopController()
        {
            this.TrackingService.Logged -= this.OnTrackingServiceLogged;
        }

        private void OnTrackingServiceLogged(object sender, EventArgs e)
        {
            // The size is recomputed after every log, so the cost of each log grows with the
            // logged data.
            if (this.TrackingService.RecordsService.ComputeLoggedDataSize() > this.size)
            {
                // Several logs can arrive before the asynchronous commit clears the data, so
                // several commits may be started.
                this.TrackingService.CommitAsync();
            }
        }
    }
}
