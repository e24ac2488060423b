using System;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    /// <summary>
    /// Defines a commit controller that commits when a stop operation as been asked on the tracking service.
    /// </summary>
    /// <typeparam name="T">Type of ITrackingData to send.</typeparam>
    public class OnStopCommitController<T> : TrackingController<T>
    {
        /// <summary>
        /// Creates an instance of the <see cref="OnStopCommitController{T}"/> class.
        /// </summary>
        /// <param name="service">Tracking service.</param>
        public OnStopCommitController(ITrackingService<T> service)
            : base(service)
        {
        }


        /// <summary>
        /// Starts the data sending controller.
        /// </summary>
        public override void StartController()
        {
            this.TrackingService.Stopping += this.OnTrackingServiceStopping;
        }

        /// <summary>
        /// Stops the data sending controller.
        /// </summary>
        public override void StopController()
        {
            this.TrackingService.Stopping -= this.OnTrackingServiceStopping;
        }


        private void OnTrackingServiceStopping(object sender, EventArgs e)
        {
            // The commit is started without waiting, so the service may finish stopping before it
            // completes.
            this.TrackingService.CommitAsync();
        }
    }
}
