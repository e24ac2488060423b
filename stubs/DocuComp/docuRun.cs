// Plain stand-in for the commercial DocuComp comparison engine (DocuComp.DocuRun.docuRun), written
// from its one caller in 025 SyleVia; only the members it calls. It reads the two documents named
// last on its command line and compares them page by page: a page is one block, the same when its
// content stream is byte for byte the same, moved when it is the same as another page of the first,
// changed otherwise; extra pages are inserted or deleted blocks. Files that are not PDFs are compared as one block of bytes. With "-op <path>" it writes
// a report PDF: a summary page, then the pages of the second document.
namespace DocuComp.DocuRun
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.IO;
    using PdfSharp.Pdf.Advanced;

    public class docuRun : IDisposable
    {
        private const int Same = 0, Moved = 1, Changed = 3, Inserted = 4, Deleted = 5;

        private readonly string outputPath;
        private readonly string document1;
        private readonly string document2;
        private int[] summary;

        public docuRun(string options)
        {
            List<string> arguments = Regex.Matches(options ?? string.Empty, "\"([^\"]*)\"|(\\S+)")
                .Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
            int op = arguments.IndexOf("-op");
            if (op >= 0 && op + 1 < arguments.Count)
                outputPath = arguments[op + 1];
            if (arguments.Count >= 2)
            {
                document1 = arguments[arguments.Count - 2];
                document2 = arguments[arguments.Count - 1];
            }
        }

        /// <summary>Runs the comparison; 0 on success, 1 when a document cannot be read.</summary>
        public int Compare()
        {
            if (document1 == null || !File.Exists(document1) || document2 == null || !File.Exists(document2))
                return 1;

            List<byte[]> blocks1 = Blocks(document1);
            List<byte[]> blocks2 = Blocks(document2);
            summary = new int[8];
            int common = Math.Min(blocks1.Count, blocks2.Count);
            for (int i = 0; i < common; i++)
                summary[blocks1[i].SequenceEqual(blocks2[i]) ? Same : blocks1.Any(b => b.SequenceEqual(blocks2[i])) ? Moved : Changed]++;
            summary[Inserted] = Math.Max(0, blocks2.Count - common);
            summary[Deleted] = Math.Max(0, blocks1.Count - common);

            if (outputPath != null)
                WriteReport();
            return 0;
        }

        /// <summary>Copies the block counts of the last comparison; 0 when there is one.</summary>
        public int GetSummary(int[] results)
        {
            if (summary == null)
                return 1;
            Array.Copy(summary, results, Math.Min(summary.Length, results.Length));
            return 0;
        }

        public void Dispose()
        {
        }

        private static List<byte[]> Blocks(string path)
        {
            List<byte[]> blocks = new List<byte[]>();
            try
            {
                using (PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                {
                    foreach (PdfPage page in document.Pages)
                    {
                        List<byte> bytes = new List<byte>();
                        foreach (PdfItem item in page.Contents.Elements)
                        {
                            PdfDictionary stream = (item is PdfReference ? ((PdfReference)item).Value : item) as PdfDictionary;
                            if (stream != null && stream.Stream != null)
                                bytes.AddRange(stream.Stream.UnfilteredValue);
                        }
                        blocks.Add(bytes.ToArray());
                    }
                }
            }
            catch (PdfReaderException)
            {
                blocks.Add(File.ReadAllBytes(path));
            }
            catch (InvalidOperationException)
            {
                blocks.Add(File.ReadAllBytes(path));
            }
            return blocks;
        }

        private void WriteReport()
        {
            using (PdfDocument report = new PdfDocument())
            {
                report.Info.Subject = string.Format("{0} same, {1} moved, {2} changed, {3} inserted, {4} deleted blocks", summary[Same], summary[Moved], summary[Changed], summary[Inserted], summary[Deleted]);
                report.AddPage();
                try
                {
                    using (PdfDocument second = PdfReader.Open(document2, PdfDocumentOpenMode.Import))
                        foreach (PdfPage page in second.Pages)
                            report.AddPage(page);
                }
                catch (PdfReaderException)
                {
                }
                report.Save(outputPath);
            }
        }
    }
}
