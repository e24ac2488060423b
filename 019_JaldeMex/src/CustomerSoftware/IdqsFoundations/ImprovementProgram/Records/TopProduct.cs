namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Defines a top product.
    /// </summary>
    public class TopProduct
    {
        private string reference;
        private string brand;
        private int revision;
        private TopProductKind kind;

        /// <summary>
        /// Get or sets reference.
        /// </summary>
        public string Reference
        {
            get { return this.reference; }
            // Reference is the text before the first ':' or '-' in the formatted record, so a
            // value holding either character shifts the other fields when read back.
            set { this.reference = value; }
        }

        /// <summary>
        /// Get or sets brand.
        /// </summary>
        public string Brand
        {
            get { return this.brand; }
            // Brand must not contain ':' or '-', or the revision and kind fields are parsed from
            // the wrong pieces.
            set { this.brand = value; }
        }

        /// <summary>
        /// Get or sets revision.
        /// </summary>
        public int Revision
        {
            get { return this.revision; }
            set { this.revision = value; }
        }

        /// <summary>
        /// Get or set the kind of top product.
        /// </summary>
        public TopProductKind Kind
        {
            get { return this.kind; }
            // Only AddedToBom, DetailsViewed and Other are recognised on reading; any other kind
            // comes back as the enum default.
            set { this.kind = value; }
        }
    }
}
