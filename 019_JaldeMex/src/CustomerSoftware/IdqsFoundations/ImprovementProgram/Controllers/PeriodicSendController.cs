using System;
using System.Timers;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Controllers
{
    /// <summary>
    /// Defines a controller which send periodicaly the logged data.
    /// </summary>
    /// <typeparam name="T">Type of ITrackingData to send.</typeparam>
    public class PeriodicSendController<T> : TrackingController<T>
    {
        private readonly System.Timers.Timer timer;


        /// <summary>
        /// Creates an instance of the <see cref="PeriodicSendController{T}"/> class.
        /// </summary>
        /// <param name="service">Data sending service.</param>
        /// <param name="period">Period in milliseconds between sends.</param>
        public PeriodicSendController(ITrackingService<T> service, int period)
            : base(service)
        {
            // Elapsed runs on a thread-pool thread, so SendAsync can be called from several
            // threads if a send outlasts the period.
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
            // Stopping the timer before unsubscribing keeps further ticks from firing, though one
            // already in progress can still run.
            this.timer.Stop();
            this.timer.Elapsed -= this.OnTimerTick;
        }


        private void OnTimerTick(object sender, EventArgs e)
        {
            this.TrackingService.SendAsync();
        }
    }
}
