namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Class which describes an File.
    /// </summary>
    public class FileDescription
    {
        /// <summary>
        /// Plain holder with no checks; any of these fields may be null.
        /// </summary>
        private string identifier;
        private string name;
        private string content;

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }
}
