namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Class wich represents error description.
    /// </summary>
    public class ErrorDescription
    {
        /// <summary>
        /// These fields have no validation; any of them may be null.
        /// </summary>
        private string message;
        private string stackTrace;
        /// <summary>
        /// Separate from the message and stack trace, and may hold sensitive information.
        /// </summary>
        private string information;

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }

        /// <summary>
        /// Gets or sets the stack trace.
        /// </summary>
        /// <value>The stack trace.</value>
        public string StackTrace
        {
            get { return this.stackTrace; }
            set { this.stackTrace = value; }
        }

        /// <summary>
        /// Gets or sets the information.
        /// </summary>
        /// <value>The information.</value>
        public string Information
        {
            get { return this.information; }
            set { this.information = value; }
        }
    }
}
