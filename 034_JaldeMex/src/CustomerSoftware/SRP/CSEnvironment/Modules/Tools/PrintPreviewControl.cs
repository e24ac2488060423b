using System.Drawing.Printing;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.Tools
{
    /// <summary>
    /// The Windows Forms print preview, which also counts the pages its document printed in the
    /// last pass, so the print window can show them all (Rows = PageCount).
    /// </summary>
    public class PrintPreviewControl : System.Windows.Forms.PrintPreviewControl
    {
        private int pageCount;

        /// <summary>
        /// Pages printed by the document's last pass; 0 before the first pass.
        /// </summary>
        public int PageCount
        {
            get { return this.pageCount; }
        }

        /// <summary>
        /// The document to preview; each pass restarts the count at its BeginPrint.
        /// </summary>
        public new PrintDocument Document
        {
            get
            {
                return base.Document;
            }

            set
            {
                if (base.Document != null)
                {
                    base.Document.BeginPrint -= this.Document_BeginPrint;
                    base.Document.PrintPage -= this.Document_PrintPage;
                }

                if (value != null)
                {
                    value.BeginPrint += this.Document_BeginPrint;
                    value.PrintPage += this.Document_PrintPage;
                }

                base.Document = value;
            }
        }

        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            this.pageCount = 0;
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            this.pageCount++;
        }
    }
}
