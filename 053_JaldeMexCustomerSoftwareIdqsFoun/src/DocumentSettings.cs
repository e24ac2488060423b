using System.Drawing;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Holds the Settings of a document
    /// </summary>
    public class DocumentSettings
    {
        #region Private Attributes

        /// <summary>
        /// Page Orientation
        /// </summary>
        private PageOrientation pageOrientation;

        /// <summary>
        /// Page Numbering
        /// </summary>
        private PageNumbers pageNumbers;

        /// <summary>
        /// Page footer by the language
        /// </summary>
        private IReportElement pageFooter;

        /// <summary>
        /// Page header by the language
        /// </summary>
        private IReportElement pageHeader;

        /// <summary>
        /// Page Margins
        /// </summary>
        private PageMargins pageMargins;

        /// <summary>
        /// Page Background
        /// </summary>
        private Image pageBackground;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public DocumentSettings()
        {
                // Only orientation is set; header, footer, numbering, margins and background stay
                // null.
                this.pageOrientation = PageOrientation.Default;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageHeader">page header</param>
        /// <param name="pageFooter">page footer</param>
        /// <param name="pageMargins">page margins</param>
        /// <param name="pageNumbers">page numbering option</param>
        /// <param name="pageOrientation">page layout orientation</param>
        public DocumentSettings(IReportElement pageHeader, IReportElement pageFooter, PageMargins pageMargins, PageNumbers pageNumbers, PageOrientation pageOrientation)
        {
            this.pageFooter = pageFooter;
            this.pageHeader = pageHeader;
            this.pageMargins = pageMargins;
            this.pageNumbers = pageNumbers;
            this.pageOrientation = pageOrientation;
        }

        #endregion

        #region Public Properties

        public PageOrientation PageOrientation
        {
            get { return this.pageOrientation; }
            set { this.pageOrientation = value; }
        }

        public PageNumbers PageNumbers
        {
            get { return this.pageNumbers; }
            set { this.pageNumbers = value; }
        }

        public IReportElement PageFooter
        {
            get { return this.pageFooter; }
            set { this.pageFooter = value; }
        }

        public IReportElement PageHeader
        {
            get { return this.pageHeader; }
            set { this.pageHeader = value; }
        }

        public PageMargins PageMargins
        {
            get { return this.pageMargins; }
            set { this.pageMargins = value; }
        }

        /// <summary>
        /// Holds a System.Drawing Image decoded from the template; it is kept by reference and
        /// never disposed here.
        /// </summary>
        public Image PageBackground
        {
            get { return this.pageBackground; }
            set { this.pageBackground = value; }
        }

        #endregion
    }
}
