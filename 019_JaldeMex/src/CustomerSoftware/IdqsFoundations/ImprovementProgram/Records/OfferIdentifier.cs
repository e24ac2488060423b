namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Identifier of an offer.
    /// </summary>
    public class OfferIdentifier
    {
        /// <summary>
        /// Plain holder with no checks; TrackingLogger only tests the whole instance for null.
        /// </summary>
        private string name;
        private string offerId;
        private string version;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the offer id.
        /// </summary>
        /// <value>The offer id.</value>
        public string OfferId
        {
            get { return this.offerId; }
            set { this.offerId = value; }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }
    }
}
