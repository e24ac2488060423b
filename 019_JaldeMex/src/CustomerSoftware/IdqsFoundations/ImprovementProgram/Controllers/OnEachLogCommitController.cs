using System;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    /// <summary>
    /// Defines a controller which commits each data logged and without filter.
    /// </summary>
    /// <typeparam name="T">Type of ITrackingData to send.</typeparam>
    public class OnEachLogCommitController<T> : TrackingController<T>
    {
        /// <summary>
        /// Creates an instance of the <see cref="OnEachLogCommitController{T}"/> class.
        /// </summary>
        /// <param name="trackingService">Data sending service.</param>
        public OnEachLogCommitController(ITrackingService<T> trackingService)
            : base(trackingService)
        {
        }


        /// <summary>
        /// Starts the data sending controller.
        /// </summary>
        public override void StartController()
        {
            this.TrackingService.Logged += this.OnTrackingServiceLogged;
        }

        /// <summary>
        /// Stops the data sending controller.
        /// </summary>
        public override void StopController()
        {
            this.TrackingService.Logged -= this.OnTrackingServiceLogged;
        }


        private void OnTrackingServiceLogged(object sender, EventArgs e)
        {
            // A commit is started for every logged record, with no batching, so the commits can
            // overlap.
            this.TrackingService.CommitAsync();
        }
    }
}
