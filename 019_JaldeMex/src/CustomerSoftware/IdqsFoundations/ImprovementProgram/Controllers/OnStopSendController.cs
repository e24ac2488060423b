namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    using System;

    /// <summary>
    /// Controller used to send tracking data to the server automatically when the tracking service is stopped.
    /// </summary>
    /// <typeparam name="T">The type of the processed data.</typeparam>
    public class OnStopSendController<T> : TrackingController<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnStopSendController&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="service">The tracking service.</param>
        public OnStopSendController(ITrackingService<T> service)
            : base(service)
        {
        }

        /// <summary>
        /// Starts the controller.
        /// </summary>
        public override void StartController()
        {
            // Sends when the service starts stopping, so the data logged during the session is
            // uploaded before shutdown.
            this.TrackingService.Stopping += this.OnTrackingServiceStopping;
        }

        /// <summary>
        /// Stops the controller.
        /// </summary>
        public override void StopController()
        {
            this.TrackingService.Stopping -= this.OnTrackingServiceStopping;
        }

        private void OnTrackingServiceStopping(object sender, EventArgs e)
        {
            // The send is only started here; the service may finish stopping before it completes.
            this.TrackingService.SendAsync();
        }
    }
}
