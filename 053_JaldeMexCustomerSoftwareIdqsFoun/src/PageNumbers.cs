namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Holds page numbering
    /// </summary>
    public class PageNumbers
    {
        #region Private Attributes
        /// <summary>
        /// page numbering object
        /// </summary>
        PageNumbering pageNumbering;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public PageNumbers()
        {
            pageNumbering = new PageNumbering();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageNumbering">page numbering</param>
        public PageNumbers(PageNumbering pageNumbering)
        {
            this.pageNumbering = pageNumbering;
        }

        #endregion
        #region Public Properties

        public PageNumbering PageNumbering
        {
            get { return this.pageNumbering; }
            set { this.pageNumbering = value; }
        }
        #endregion

    }
}
