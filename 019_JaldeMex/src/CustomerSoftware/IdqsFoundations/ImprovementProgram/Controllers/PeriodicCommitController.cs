using System;
using System.Timers;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    /// <summary>
    /// Defines a commit controller that commits periodicaly.
    /// </summary>
    /// <typeparam name="T">Type of ITrackingData to send.</typeparam>
    public class PeriodicCommitController<T> : TrackingController<T>
    {
        private readonly System.Timers.Timer timer;


        /// <summary>
        /// Creates an instance of the <see cref="PeriodicCommitController{T}"/> class.
        /// </summary>
        /// <param name="service">Tracking data sending service.</param>
        /// <param name="period">Period in milliseconds between timer ticks.</param>
        public PeriodicCommitController(ITrackingService<T> service, int period)
            : base(service)
        {
            // The interval must be greater than zero, or setting Interval throws.
            this.timer = new Timer { Interval = period };
        }


        /// <summary>
        /// Starts the data sending controller.
        /// </summary>
        public override void StartController()
        {
            this.timer.Elapsed += this.OnTimerTick;
            this.timer.Start();
        }

        /// <summary>
        /// Stops the data sending controller.
        /// </summary>
        public override void StopController()
        {
            this.timer.Stop();
            this.timer.Elapsed -= this.OnTimerTick;
        }


        private void OnTimerTick(object sender, EventArgs e)
        {
            // Ticks fire on a pool thread regardless of whether the previous commit has finished.
            this.TrackingService.CommitAsync();
        }
    }
}
