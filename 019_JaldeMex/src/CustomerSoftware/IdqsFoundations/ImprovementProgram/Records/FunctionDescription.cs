namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Defines the details of a function call to report.
    /// </summary>
    public class FunctionDescription
    {
        /// <summary>
        /// The formatters fill only some of these fields for each record kind: parameters for
        /// calls, result for call ends, duration for timings.
        /// </summary>
        private string name;
        private string result;
        private int duration;
        private string parameters;

        /// <summary>
        /// Get or sets name.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Get or sets result.
        /// </summary>
        public string Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// Get or sets duration.
        /// </summary>
        public int Duration
        {
            // In milliseconds, as written with an " ms" suffix; zero when it could not be parsed.
            get { return this.duration; }
            set { this.duration = value; }
        }

        /// <summary>
        /// Get or sets parameters.
        /// </summary>
        public string Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }
    }
}
