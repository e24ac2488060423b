namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    /// <summary>
    /// Controller of a tracking service.
    /// </summary>
    /// <typeparam name="T">Tracking result type.</typeparam>
    public abstract class TrackingController<T>
    {
        /// <summary>
        /// Fixed at construction; subclasses subscribe to its events in StartController and must
        /// unsubscribe in StopController.
        /// </summary>
        private readonly ITrackingService<T> trackingService;


        /// <summary>
        /// Starts the <see cref="TrackingService"/> controller.
        /// </summary>
        public abstract void StartController();

        /// <summary>
        /// Stops the <see cref="TrackingService"/> controller.
        /// </summary>
        public abstract void StopController();


        /// <summary>
        /// Gets the tracking service under the current controller.
        /// </summary>
        public ITrackingService<T> TrackingService
        {
            get
            {
                return this.trackingService;
            }
        }

        
        /// <summary>
        /// Creates an instance of the <see cref="TrackingController{T}"/> class.
        /// </summary>
        /// <param name="trackingService">Tracking service.</param>
        protected TrackingController(ITrackingService<T> trackingService)
        {
            // The service is not checked for null; a null service throws only when a subclass
            // starts.
            this.trackingService = trackingService;
        }
    }
}
