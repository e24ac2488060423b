namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Holds page numbering settings
    /// </summary>
    public class PageNumbering
    {
        #region Private Attributes

        /// <summary>
        /// Page Numbering Policy
        /// </summary>
        private PageNumberingPolicy pageNumberingPolicy;

        /// <summary>
        /// Start Position
        /// </summary>
        private int startPosition;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public PageNumbering()
        {
            this.pageNumberingPolicy = PageNumberingPolicy.ContinueFromPreviousSection;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageNumberingPolicy">page numbering policy</param>
        public PageNumbering(PageNumberingPolicy pageNumberingPolicy)
        {
            this.pageNumberingPolicy = pageNumberingPolicy;
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageNumberingPolicy">page numbering policy</param>
        /// <param name="startPosition">start position</param>
        public PageNumbering(PageNumberingPolicy pageNumberingPolicy, int startPosition)
        {
            this.pageNumberingPolicy = pageNumberingPolicy;
            this.startPosition = startPosition;
        }

        #endregion
        #region Public Properties

        public PageNumberingPolicy PageNumberingPolicy
        {
            get { return this.pageNumberingPolicy; }
            set { this.pageNumberingPolicy = value; }
        }

        public int StartPosition
        {
            get { return this.startPosition; }
            set { this.startPosition = value; }
        }

        #endregion

    }
}
