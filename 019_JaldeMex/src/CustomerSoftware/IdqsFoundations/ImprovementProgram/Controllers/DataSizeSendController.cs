using System;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    /// <summary>
    /// Defines a controller which sends data if their size is greater than a specified limit.
    /// </summary>
    /// <typeparam name="T">Type of ITrackingData to send.</typeparam>
    public class DataSizeSendController<T> : TrackingController<T>
    {
        private readonly long size;


        /// <summary>
        /// Creates an instance of the <see cref="DataSizeSendController{T}"/> class.
        /// </summary>
        /// <param name="service">Data sending service.</param>
        /// <param name="size">Max size in octets of the collected data.</param>
        public DataSizeSendController(ITrackingService<T> service, long size)
            : base(service)
        {
            // The limit is compared in octets against the stored data size; a zero or negative
            // limit sends after every commit with any data.
            this.size = size;
        }


        /// <summary>
        /// Starts the data sending controller.
        /// </summary>
        public override void StartController()
        {
            this.TrackingService.Committed += this.OnTrackingServiceCommitted;
        }

        /// <summary>
        /// Stops the data sending controller.
        /// </summary>
        public override void StopController()
        {
            this.TrackingService.Committed -= this.OnTrackingServiceCommitted;
        }


        private void OnTrackingServiceCommitted(object sender, EventArgs e)
        {
            // Check stored data size
            if (this.TrackingService.RecordsService.ComputeStoredDataSize() > this.size)
            {
                // Send
                this.TrackingService.SendAsync();
            }
        }
    }
}
