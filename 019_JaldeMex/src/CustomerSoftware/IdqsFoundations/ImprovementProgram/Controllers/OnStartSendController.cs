using System;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    /// <summary>
    /// Defines a controller which send data on start.
    /// </summary>
    /// <typeparam name="T">Type of ITrackingData to send.</typeparam>
    public class OnStartSendController<T> : TrackingController<T>
    {
        /// <summary>
        /// Creates an instance of the <see cref="OnStartSendController{T}"/> class.
        /// </summary>
        /// <param name="service">Data sending service.</param>
        public OnStartSendController(ITrackingService<T> service)
            : base(service)
        {
        }


        /// <summary>
        /// Starts the data sending controller.
        /// </summary>
        public override void StartController()
        {
            this.TrackingService.Started += this.OnTrackingServiceStarted;
        }

        /// <summary>
        /// Stops the data sending controller.
        /// </summary>
        public override void StopController()
        {
            this.TrackingService.Started -= this.OnTrackingServiceStarted;
        }


        private void OnTrackingServiceStarted(object sender, EventArgs e)
        {
            // Send asynchronously
            this.TrackingService.SendAsync();
        }
    }
}
