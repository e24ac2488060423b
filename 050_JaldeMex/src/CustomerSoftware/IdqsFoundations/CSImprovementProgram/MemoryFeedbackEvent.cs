using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram.Properties;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// Memory feedback event.
    /// </summary>
    public class MemoryFeedbackEvent : IFeedbackEvent
    {
        #region Properties

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the event date.
        /// </summary>
        /// <value>The event date.</value>
        public DateTime EventDate { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the emitter.
        /// </summary>
        public string Emitter { get; set; }

        /// <summary>
        /// Gets or sets the severity.
        /// </summary>
        /// <value>The severity.</value>
        public FeedbackEventSeverity Severity { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryFeedbackEvent"/> class.
        /// </summary>
        public MemoryFeedbackEvent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryFeedbackEvent"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="date">The date.</param>
        /// <param name="message">The message.</param>
        /// <param name="emitter">The emitter.</param>
        /// <param name="severity">The severity.</param>
        public MemoryFeedbackEvent(string code, DateTime date, string message, string emitter, FeedbackEventSeverity severity)
        {
            // All values are stored as given; no check is made for null or empty code, message or
            // emitter.
            this.Code = code;
            // The caller supplies the date; TrackingRecordsService passes local time from
            // DateTime.Now.
            this.EventDate = date;
            this.Message = message;
            this.Emitter = emitter;
            this.Severity = severity;
        }
        #endregion
    }
}
