namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    using System;

    /// <summary>
    /// Describes the details of an Application Session.
    /// </summary>
    public class ApplicationSession
    {
        /// <summary>
        /// The default Guid.Empty is kept if no id is set, which links no events.
        /// </summary>
        private Guid sessionId;
        private ApplicationSessionEventKind sessionEvent;
        private string eventParameters;

        #region Properties
        /// <summary>
        /// Gets or sets the session id. 
        /// </summary>
        /// <value>
        /// The session id.
        /// </value>
        public Guid SessionId
        {
            get { return this.sessionId; }
            set { this.sessionId = value; }
        }

        /// <summary>
        /// Gets or sets the event kind.
        /// </summary>
        /// <value>
        /// The event kind.
        /// </value>
        public ApplicationSessionEventKind SessionEvent
        {
            get { return this.sessionEvent; }
            set { this.sessionEvent = value; }
        }

        /// <summary>
        /// Gets or sets the event parameters.
        /// </summary>
        /// <value>
        /// The event parameters.
        /// </value>
        public string EventParameters
        {
            get { return this.eventParameters; }
            set { this.eventParameters = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            string returned = "ApplicationSession { ";

            // Enum.GetName returns null for a value that is not defined, and null appends as
            // nothing, so an undefined kind prints as an empty field.
            returned += Enum.GetName(typeof(ApplicationSessionEventKind), this.sessionEvent);
            returned += ", ";
            returned += this.sessionId.ToString();
            returned += ", ";
            // Null and empty parameters both print the same placeholder, so the two cannot be told
            // apart in the output.
            if (string.IsNullOrEmpty(this.eventParameters))
            {
                returned += "null or empty params";
            }
            else
            {
                // Parameters are written without escaping, so a comma in them blurs the field
                // boundaries.
                returned += eventParameters;
            }

            returned += " }";

            return returned;
        }
        #endregion
    }
}
