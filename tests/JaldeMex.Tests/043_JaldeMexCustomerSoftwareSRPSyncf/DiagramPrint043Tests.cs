namespace JaldeMex.Tests.SyncfusionDiagram043
{
    using System.Drawing.Printing;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC;
    using Syncfusion.Windows.Forms.Diagram;
    using Xunit;
    using Rectangle = System.Drawing.Rectangle;

    /// <summary>
    /// The print window's preview and print: the diagram's print document has its pages drawn by the diagram's view.
    /// </summary>
    public class DiagramPrint043Tests
    {
        [Fact]
        public void PrintDocument_HandsEachPageToTheDiagramView()
        {
            int headers = 0, pagesCounted = 0;
            var view = new SRPView { PrintHeaderPage = e => headers++ };
            // As the diagram's CreatePrintDocument makes it, for the preview control that counts its pages.
            PrintDocument document = new DiagramPrintDocument(view);
            document.PrintPage += (s, e) => pagesCounted++;
            var page = new PrintPageEventArgs(null, new Rectangle(0, 0, 800, 1100), new Rectangle(0, 0, 850, 1150), new PageSettings());

            typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, new object[] { page });

            Assert.Equal(1, headers);
            Assert.True(page.HasMorePages);
            Assert.Equal(1, pagesCounted);
        }

        [Fact]
        public void AJobEndedByMarginsPastThePaperLeavesTheHeaderPageToTheNextJob()
        {
            int headers = 0;
            var view = new SRPView { PrintHeaderPage = e => headers++ };
            PrintDocument document = new DiagramPrintDocument(view);
            MethodInfo print = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
            System.Func<int, PrintPageEventArgs> page = width => new PrintPageEventArgs(null, new Rectangle(0, 0, width, 1100), new Rectangle(0, 0, 850, 1150), new PageSettings());

            print.Invoke(document, new object[] { page(800) });
            print.Invoke(document, new object[] { page(-10) });
            print.Invoke(document, new object[] { page(800) });

            Assert.Equal(2, headers);
        }
    }
}
