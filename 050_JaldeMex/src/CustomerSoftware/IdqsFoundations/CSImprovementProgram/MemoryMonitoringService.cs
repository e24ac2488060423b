using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// Represents an <see cref="ITrackingMonitoringService"/> using a memory queue for its backend.
    /// </summary>
    public class MemoryMonitoringService : ITrackingMonitoringService
    {
        private readonly List<IFeedbackEvent> feedbackEvents;
        private readonly Object monitoringLock = new Object();

        /// <summary>
        /// Occurs when events are cleared from the <see cref="ITrackingMonitoringService.FeedbackEvents"/> property and
        /// the events have all been processed.
        /// </summary>
        public event EventHandler ResetDone;

        /// <summary>
        /// Occurs when the <see cref="ITrackingMonitoringService.FeedbackEvents"/> property value is about to be cleared.
        /// </summary>
        public event EventHandler<CancelEventArgs> Resetting;

        /// <summary>
        /// Occurs when a new Feedback <see cref="IFeedbackEvent"/> is added to the <see cref="ITrackingMonitoringService.FeedbackEvents"/> property.
        /// </summary>
        public event EventHandler<FeedbackEventEventArgs> FeedbackEventAdded;

        /// <summary>
        /// Creates a new instance of the <see cref="MemoryMonitoringService"/> class.
        /// </summary>
        public MemoryMonitoringService()
        {
            this.feedbackEvents = new List<IFeedbackEvent>();
        }

        /// <summary>
        /// Gets a list of events that have been recorded.
        /// </summary>
        public IList<IFeedbackEvent> FeedbackEvents
        {
            get
            {
                IList<IFeedbackEvent> events;
                lock (this.monitoringLock)
                {
                    // A snapshot is taken under the lock, so callers can enumerate it safely while
                    // Add or Clear runs on another thread; later additions and clears are not seen.
                    events = new List<IFeedbackEvent>(this.feedbackEvents).AsReadOnly();
                }

                return events;
            }
        }

        /// <summary>
        /// Adds the specified <see cref="IFeedbackEvent"/> to the end of the <see cref="ITrackingMonitoringService.FeedbackEvents"/> list.
        /// </summary>
        /// <param name="feedback">The <see cref="IFeedbackEvent"/> to add.</param>
        public void AddFeedbackEvent(IFeedbackEvent feedback)
        {
            // The field is set in the constructor and never reassigned, so this check always
            // passes.
            if (this.feedbackEvents != null)
            {
                lock (this.monitoringLock)
                {
                    // Only the mutation is locked; the added handler runs outside the lock, so a
                    // listener may read or reset the list without deadlocking on this lock.
                    this.feedbackEvents.Add(feedback);
                }
                // Copying the delegate to a local keeps the null check and the call on the same
                // instance if a listener unsubscribes in between.
                EventHandler<FeedbackEventEventArgs> handler = this.FeedbackEventAdded;
                if (handler != null)
                {
                    handler(this, new FeedbackEventEventArgs(feedback));
                }
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Reset()
        {
            if (this.feedbackEvents != null)
            {
                // Starts uncancelled, so with no Resetting listeners the list is always cleared.
                CancelEventArgs e = new CancelEventArgs(false);
                EventHandler<CancelEventArgs> handler = this.Resetting;
                if (handler != null)
                {
                    handler(this, e);
                }

                // A single Resetting listener setting Cancel keeps every recorded event; ResetDone
                // still fires afterwards, so its handlers cannot assume the list is empty.
                if (!e.Cancel)  // Only clear if we are ready..
                {
                    lock (this.monitoringLock)
                    {
                        this.feedbackEvents.Clear();
                    }
                }

                EventHandler handlerDone = this.ResetDone;
                if (handlerDone != null)
                {
                    handlerDone(this, new EventArgs());
                }
            }
        }
    }
}
