using System.Drawing;
using System.Drawing.Printing;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Prints a text over as many pages as it needs.
    /// </summary>
    public class MultipadPrintDocument : PrintDocument
    {
        private int printedLength;

        public string Text { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            printedLength = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            string text = Text ?? string.Empty;
            string rest = text.Substring(printedLength);
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                int charactersOnPage;
                int linesOnPage;
                e.Graphics.MeasureString(rest, font, e.MarginBounds.Size, StringFormat.GenericTypographic, out charactersOnPage, out linesOnPage);
                e.Graphics.DrawString(rest.Substring(0, charactersOnPage), font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
                printedLength += charactersOnPage;
            }

            e.HasMorePages = printedLength < text.Length;
        }
    }
}
