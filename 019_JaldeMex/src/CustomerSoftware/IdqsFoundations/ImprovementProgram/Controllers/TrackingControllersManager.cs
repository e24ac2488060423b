namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    using System.Collections.Generic;

    /// <summary>
    /// Manager for controllers. Its primary goal is to manage the life cycle of the instantiated controllers and factorize common controllers.
    /// </summary>
    /// <typeparam name="T">The type of the processed data.</typeparam>
    public sealed class TrackingControllersManager<T>
    {
        #region private members
        /// <summary>
        /// Holds the controllers that are running; adding one starts it and removing one stops it.
        /// </summary>
        private readonly IList<TrackingController<T>> controllers;
        private readonly ITrackingService<T> trackingService;
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingControllersManager&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="trackingService">The tracking service to manage.</param>
        public TrackingControllersManager(ITrackingService<T> trackingService)
        {
            this.trackingService = trackingService;
            this.controllers = new List<TrackingController<T>>();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Adds the controller.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <returns>True if the controller has been added otherwise False.</returns>
        public bool AddController(TrackingController<T> controller)
        {
            // Contains uses Equals, which is reference equality unless overridden, so the same
            // instance cannot be started twice.
            if (!this.controllers.Contains(controller))
            {
                this.controllers.Add(controller);
                // The controller is added to the list before it starts, so if starting throws it
                // remains listed while not subscribed.
                controller.StartController();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the controller.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <returns>True iff the controller has been removed otherwise False.</returns>
        public bool RemoveController(TrackingController<T> controller)
        {
            if (this.controllers.Contains(controller))
            {
                this.controllers.Remove(controller);
                // The controller is stopped after it leaves the list, so it is no longer tracked
                // even if stopping throws.
                controller.StopController();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes all added controllers.
        /// </summary>
        public void ClearControllers()
        {
            // Every controller is stopped before the list is cleared. If one stop throws, the list
            // is left uncleared.
            foreach (var controller in this.controllers)
            {
                controller.StopController();
            }

            this.controllers.Clear();
        }

        /// <summary>
        /// Creates the send controller based on data size.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        /// <returns>A controller.</returns>
        public TrackingController<T> CreateSendControllerBasedOnDataSize(long capacity)
        {
            // Factory methods only create controllers; a controller stays inactive until
            // AddController starts it.
            return new DataSizeSendController<T>(this.trackingService, capacity);
        }

        /// <summary>
        /// Creates the commit controller based on data size.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        /// <returns>A controller.</returns>
        public TrackingController<T> CreateCommitControllerBasedOnDataSize(long capacity)
        {
            return new DataSizeCommitController<T>(this.trackingService, capacity);
        }

        /// <summary>
        /// Creates the periodic send controller.
        /// </summary>
        /// <param name="period">The period.</param>
        /// <returns>A controller.</returns>
        public TrackingController<T> CreatePeriodicSendController(int period)
        {
            // The period is passed through without any check here.
            return new PeriodicSendController<T>(this.trackingService, period);
        }

        /// <summary>
        /// Creates the periodic commit controller.
        /// </summary>
        /// <param name="period">The period.</param>
        /// <returns>A controller.</returns>
        public TrackingController<T> CreatePeriodicCommitController(int period)
        {
            return new PeriodicCommitController<T>(this.trackingService, period);
        }

        /// <summary>
        /// Creates the send controller on tracking service start.
        /// </summary>
        /// <returns>A controller.</returns>
        public TrackingController<T> CreateOnStartSendController()
        {
            return new OnStartSendController<T>(this.trackingService);
        }

        /// <summary>
        /// Creates the send controller on tracking service stopping.
        /// </summary>
        /// <returns>A controller.</returns>
        public TrackingController<T> CreateOnStopSendController()
        {
            return new OnStopSendController<T>(this.trackingService);
        }

        /// <summary>
        /// Creates the commit controller on tracking service stopping.
        /// </summary>
        /// <returns>A OnStopCommitController.</returns>
        public TrackingController<T> CreateOnStopCommitController()
        {
            return new OnStopCommitController<T>(this.trackingService);
        }

        /// <summary>
        /// Creates the send controller on each tracking service commit.
        /// </summary>
        /// <returns>A OnEachCommitSendController.</returns>
        public TrackingController<T> CreateOnEachCommitSendController()
        {
            return new OnEachCommitSendController<T>(this.trackingService);
        }

        /// <summary>
        /// Creates the commit controller on each data log.
        /// </summary>
        /// <returns>
        /// A OnEachLogCommitController.
        /// </returns>
        public TrackingController<T> CreateOnEachLogCommitController()
        {
            return new OnEachLogCommitController<T>(this.trackingService);
        }
        #endregion
    }
}
