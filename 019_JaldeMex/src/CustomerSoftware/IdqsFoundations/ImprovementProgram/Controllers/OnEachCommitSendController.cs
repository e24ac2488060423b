namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    using System;

    /// <summary>
    /// Controller used to send tracking data to the server automatically when the tracking associated is commited.
    /// When multiple trackings are commited, the first send operation may cancel the pending others.
    /// </summary>
    /// <typeparam name="T">The type of the processed data.</typeparam>
    public class OnEachCommitSendController<T> : TrackingController<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnEachCommitSendController&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="trackingService">The tracking service.</param>
        public OnEachCommitSendController(ITrackingService<T> trackingService) : base(trackingService)
        {
        }

        /// <summary>
        /// Starts the controller.
        /// </summary>
        public override void StartController()
        {
            // Subscribes to Committed, so a send is started after every commit. Calling this twice
            // without a stop subscribes the handler twice and doubles the sends.
            this.TrackingService.Committed += this.OnTrackingServiceCommitted;
        }

        /// <summary>
        /// Stops the controller.
        /// </summary>
        public override void StopController()
        {
            // Removing a handler that was never added has no effect, so stopping an unstarted
            // controller is harmless.
            this.TrackingService.Committed -= this.OnTrackingServiceCommitted;
        }

        private void OnTrackingServiceCommitted(object sender, EventArgs e)
        {
            // The returned result is discarded, so a failed or cancelled send is not reported
            // here.
            this.TrackingService.SendAsync();
        }
    }
}
