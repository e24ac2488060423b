using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using PageSize = PdfSharp.PageSize;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SyleVia;
using Xunit;

namespace JaldeMex.Tests.SyleVia
{
    public class SyleViaCompareDocsTest : IDisposable
    {
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sv025_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        }

        private static void WriteWord(string path, params string[] paragraphs)
        {
            using (WordprocessingDocument word = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                word.AddMainDocumentPart().Document = new Document(new Body(paragraphs.Select(text => new Paragraph(new Run(new Text(text))))));
            }
        }

        private static void WritePdf(string path, params PageSize[] pages)
        {
            using (PdfDocument pdf = new PdfDocument())
            {
                foreach (PageSize size in pages)
                    pdf.AddPage().Size = size;
                pdf.Save(path);
            }
        }

        [Fact]
        public void CompareFoldersFindsTheOneDifferingFile()
        {
            string baseline = Folder("baseline"), target = Folder("target");
            foreach (string folder in new[] { baseline, target })
            {
                WriteWord(Path.Combine(folder, "same.doc"), "Title", "Body text.");
                WritePdf(Path.Combine(folder, "same.pdf"), PageSize.A4);
            }
            WriteWord(Path.Combine(baseline, "report.doc"), "Report", "Total: 12 A");
            WriteWord(Path.Combine(target, "report.doc"), "Report", "Total: 16 A");

            IList<string> result = CompareDocs.Instance.CompareFolders(baseline, target);

            Assert.Equal("Following things does not match in report.doc.", Assert.Single(result, line => line.StartsWith("Following")));
            Assert.Contains("Paragraph content don't match.", result);
            Assert.Contains(Environment.NewLine + "Document 1 content: Total: 12 A" + Environment.NewLine, result);
        }

        [Fact]
        public void CompareWordDocumentsNamesThePageOfTheDifference()
        {
            string folder = Folder("pages");
            string first = Path.Combine(folder, "first.doc"), second = Path.Combine(folder, "second.doc");
            foreach (var (path, total) in new[] { (first, "Total: 12 A"), (second, "Total: 16 A") })
            {
                using (WordprocessingDocument word = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                {
                    word.AddMainDocumentPart().Document = new Document(new Body(
                        new Paragraph(new Run(new Text("Report"), new Break { Type = BreakValues.Page })),
                        new Paragraph(new Run(new Text(total)))));
                }
            }

            IList<string> result = CompareDocs.Instance.CompareWordDocuments(first, second);

            Assert.Contains(Environment.NewLine + "Page number: 2", result);
        }

        [Fact]
        public void ComparePdfDocumentsReportsPageSettingsAndExtraPagesAndWritesTheReport()
        {
            string folder = Folder("pdf");
            string a4 = Path.Combine(folder, "a4.pdf"), letter = Path.Combine(folder, "letter.pdf"), twoPages = Path.Combine(folder, "two.pdf");
            WritePdf(a4, PageSize.A4);
            WritePdf(letter, PageSize.Letter);
            WritePdf(twoPages, PageSize.A4, PageSize.A4);

            Assert.Equal(new[] { "Page width doesn't match in page number 1" }, CompareDocs.Instance.ComparePdfDocuments(a4, letter, false));

            IList<string> extraPage = CompareDocs.Instance.ComparePdfDocuments(a4, twoPages, true);
            Assert.Contains("    1 inserted Blocks" + Environment.NewLine, extraPage);
            string report = Path.Combine(Path.GetTempPath(), "a4.pdf");
            using (PdfDocument pdf = PdfReader.Open(report, PdfDocumentOpenMode.Import))
                Assert.Equal(3, pdf.PageCount);
            File.Delete(report);
        }

        [Fact]
        public void ComparePdfDocumentsReportsAComparisonThatCouldNotRun()
        {
            string name = "sv025_" + Guid.NewGuid().ToString("N") + ".pdf";
            string first = Path.Combine(Folder("fails"), name), second = Path.Combine(root, "second.pdf");
            WritePdf(first, PageSize.A4);
            WritePdf(second, PageSize.A4);
            // A folder of the report's name in the temp folder stops the report from being written.
            string report = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName;
            try
            {
                Assert.NotEmpty(CompareDocs.Instance.ComparePdfDocuments(first, second, true));
            }
            finally
            {
                Directory.Delete(report);
            }
        }
    }
}
