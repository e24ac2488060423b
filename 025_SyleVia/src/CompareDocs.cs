namespace SyleVia
{
    using Aspose.Words;
    using Aspose.Words.Fields;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using DocuComp.DocuRun;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.IO;

    /// <summary>
    /// Class to compare word or pdf documents.
    /// </summary>
    public class CompareDocs
    {
        #region Private Members

        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static CompareDocs instance;

        /// <summary>
        /// List of errors which cause the comparison to return false.
        /// </summary>
        private List<string> errors = new List<string>();

        #endregion

        /// <summary>
        /// Prevents a default instance of the <see cref="CompareDocs" /> class from being created.
        /// </summary>
        private CompareDocs()
        {
        }

        #region Public Methods

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static CompareDocs Instance
        {
            get
            {
                // The instance is created on first use, and every caller after that shares it and
                // its error list.
                if (instance == null)
                    instance = new CompareDocs();

                return instance;
            }
        }

        /// <summary>
        /// Compares Word Documents.
        /// </summary>
        /// <param name="document1">First Document to compare.</param>
        /// <param name="document2">Second Document to compare.</param>
        /// <returns>IList of error description.</returns>
        public IList<string> CompareWordDocuments(string document1, string document2)
        {
            // The error list is shared by every compare method and is cleared at the start of each
            // one, so a returned list is only valid until the next comparison.
            this.errors.Clear();

            Document docA = new Document(document1);
            Document docB = new Document(document2);

            Node nodeA = this.GetNextNode(docA);
            Node nodeB = this.GetNextNode(docB);

            int pageCounter = 1;

            // The loop ends as soon as either document runs out of nodes, so extra trailing
            // content in the longer document adds no error.
            while (nodeA != null && nodeB != null)
            {
                if (!this.CompareNodes(nodeA, nodeB))
                {
                    this.errors.Add(Environment.NewLine + "Page number: " + pageCounter);

                    // Only one side's text is added, preferring document 1; when both nodes are
                    // blank after trimming, no content line is added.
                    if (nodeA.ToTxt().Trim().Length > 0)
                        this.errors.Add(Environment.NewLine + "Document 1 content: " + nodeA.ToTxt());
                    else if (nodeB.ToTxt().Trim().Length > 0)
                        this.errors.Add(Environment.NewLine + "Document 2 content: " + nodeB.ToTxt());

                    // The walk stops at the first mismatch, so at most one difference is reported
                    // per Word document.
                    return this.errors;
                }

                // A paragraph whose range holds a form feed is taken as a page break, so the
                // counter is raised after that paragraph has matched.
                if (nodeA is Paragraph && nodeA.Range.Text.Contains("\f"))
                    pageCounter++;

                nodeA = this.GetNextNode(nodeA);
                nodeB = this.GetNextNode(nodeB);
            }

            return this.errors;
        }

        /// <summary>
        /// Compare PDF Documents.
        /// </summary>
        /// <param name="document1">First document to compare.</param>
        /// <param name="document2">Second document to compare.</param>
        /// <param name="requireOutput">If true, will generate a output of the comparison in the temp folder.</param>
        /// <returns>Returns list of stings which describe the comparison results.</returns>
        public IList<string> ComparePdfDocuments(string document1, string document2, bool requireOutput)
        {
            this.errors.Clear();

            // Page setting differences are added before the engine runs, so the returned list can
            // hold page messages even when the block summary later matches.
            this.ComparePdfPageSettings(document1, document2);

            string options = string.Empty;

            string outputFoler = string.Empty;

            if (requireOutput)
            {
                outputFoler = Path.GetTempPath();

                // The report is written into the temp folder under the first document's file name,
                // so comparing two files with the same name replaces an earlier report.
                outputFoler = Path.Combine(Path.GetTempPath(), Path.GetFileName(document1));

                // An old report of the same name is removed first, so the engine writes a fresh
                // file.
                if (File.Exists(outputFoler))
                    File.Delete(outputFoler);

                // With output requested, the engine writes a side by side report with marked
                // changes and annotations to the path given after -op.
                options = "-t 16 -cv DCXPS_PDFREPORT sidebyside -cv DCXPS_PDFMARK_UNDER true -cv DCXPS_PDFMARK_UNDER_INS true -cv DCXPS_PDFMARK_UNDER_DIF true -cv DCXPS_PDFMARK_UNDER_MOV true -cv DCXPS_PDFMARK_DELIM true -cv DCXPS_PDFMARK_DELIM_INS vertline -cv DCXPS_PDFMARK_DELIM_DEL vertline -cv DCXPS_PDFMARK_DELIM_DIF vertline -cv DCXPS_PDFMARK_DELIM_MOV vertline -g 20 -cv DCXPS_PDFANN_TRAN 50 -cv DCXPS_PDFANN_FLY true -cv DCXPS_PDFANN_PRT true";
                options += string.Format(" -op \"{0}\"", outputFoler) + string.Format(" \"{0}\"", document1) + string.Format(" \"{0}\"", document2);
            }
            else
                options = "-t 16 " + string.Format(" \"{0}\"", document1) + string.Format(" \"{0}\"", document2);

            docuRun comparer = new docuRun(options);

            try
            {
                int returnCode = comparer.Compare();

                // Any nonzero code from the engine stops the comparison with a single generic
                // message, so no summary counts are reported for that pair.
                if (returnCode != 0)
                {
                    this.errors.Add("Error running Comparison.");
                    return this.errors;
                }

                // The summary call fills this array, and the messages below read index 0 as same,
                // 1 as moved, 3 as changed, 4 as inserted and 5 as deleted blocks.
                int[] results = new int[8];

                results.Initialize();

                if (comparer.GetSummary(results) == 0)
                {
                    // Check summary results
                    int diffCount = results[4] + results[5] + results[3] + results[1];
                    // The documents count as different when any inserted, deleted, changed or
                    // moved block is reported, or when no block was found to be the same; for
                    // example counts of 12 same and 0 of each other kind pass, while 0 same with 0
                    // differences still fails.
                    if ((diffCount > 0) || (results[0] <= 0))
                    {
                        this.errors.Add(string.Format("Documents donot match. {0}{0}", Environment.NewLine));
                        this.errors.Add(string.Format("    {0} inserted Blocks{1}", results[4], Environment.NewLine));
                        this.errors.Add(string.Format("    {0} deleted Blocks{1}", results[5], Environment.NewLine));
                        this.errors.Add(string.Format("    {0} changed Blocks{1}", results[3], Environment.NewLine));
                        this.errors.Add(string.Format("    {0} moved Blocks{1}", results[1], Environment.NewLine));
                        this.errors.Add(string.Format("    {0} same Blocks", results[0]));
                    }
                }

                // The report is only rewritten after a successful run with output, because it must
                // already exist on disk when it is opened.
                if (requireOutput)
                    this.RemoveFirstPage(outputFoler);
            }
            catch (Exception ex)
            {
                // A comparison that could not be run or reported does not count as a match.
                this.errors.Add("Error running Comparison. " + ex.Message);
            }
            finally
            {
                // The engine is disposed whether or not the comparison completed.
                if (comparer != null)
                {
                    comparer.Dispose();
                }
            }

            return this.errors;
        }

        /// <summary>
        /// Compares the folders and the list of outputs for the other two folders.
        /// </summary>
        /// <param name="folder1">Baseline folder.</param>
        /// <param name="folder2">Target folder.</param>
        /// <returns>IList with output.</returns>
        public IList<string> CompareFolders(string folder1, string folder2)
        {
            List<string> pdfFilesInFolder1 = new List<string>();
            List<string> docFilesInFolder1 = new List<string>();
            List<string> result = new List<string>();

            // Only the top level of each folder is searched.
            string[] files = Directory.GetFiles(folder1, "*.doc", SearchOption.TopDirectoryOnly);
            for (int iCount = 0; iCount < files.Length; iCount++)
            {
                string filePath = files[iCount];
                docFilesInFolder1.Add(Path.GetFileName(filePath));
            }

            files = Directory.GetFiles(folder1, "*.pdf", SearchOption.TopDirectoryOnly);
            for (int iCount = 0; iCount < files.Length; iCount++)
            {
                string filePath = files[iCount];
                pdfFilesInFolder1.Add(Path.GetFileName(filePath));
            }

            files = Directory.GetFiles(folder2, "*.doc", SearchOption.TopDirectoryOnly);
            for (int iCount = 0; iCount < files.Length; iCount++)
            {
                string filePath = files[iCount];
                string fileName = Path.GetFileName(filePath);

                // A name already listed from the first folder is not added again, so each name is
                // compared once.
                if (!docFilesInFolder1.Contains(fileName))
                    docFilesInFolder1.Add(fileName);
            }

            files = Directory.GetFiles(folder2, "*.pdf", SearchOption.TopDirectoryOnly);
            for (int iCount = 0; iCount < files.Length; iCount++)
            {
                string filePath = files[iCount];
                string fileName = Path.GetFileName(filePath);

                if (!pdfFilesInFolder1.Contains(fileName))
                    pdfFilesInFolder1.Add(fileName);
            }

            // The PDF results come first in the output, followed by the Word results.
            foreach (string file in pdfFilesInFolder1)
            {
                // Files are listed by name from both folders, and a name found in only one of them
                // is reported as missing instead of being compared.
                IList<string> outPutCommands = new List<string>();
                string file1 = Path.Combine(folder1, file);
                string file2 = Path.Combine(folder2, file);

                if (!File.Exists(file1))
                {
                    result.Add(string.Format("{0} doesnot exists.", file1));
                    continue;
                }

                if (!File.Exists(file2))
                {
                    result.Add(string.Format("{0} doesnot exists.", file2));
                    continue;
                }

                outPutCommands = this.ComparePdfDocuments(file1, file2, false);

                // A heading line is added only when a pair has differences, so matching files add
                // nothing to the result.
                if (outPutCommands.Count > 0)
                {
                    result.Add(string.Format("Following things does not match in {0}.", file));
                }

                result.AddRange(outPutCommands);
            }

            foreach (string file in docFilesInFolder1)
            {
                IList<string> outPutCommands = new List<string>();
                string file1 = Path.Combine(folder1, file);
                string file2 = Path.Combine(folder2, file);

                if (!File.Exists(file1))
                {
                    result.Add(string.Format("{0} doesnot exists.", file1));
                    continue;
                }

                if (!File.Exists(file2))
                {
                    result.Add(string.Format("{0} doesnot exists.", file2));
                    continue;
                }

                outPutCommands = this.CompareWordDocuments(file1, file2);

                if (outPutCommands.Count > 0)
                {
                    result.Add(string.Format("Following things does not match in {0}.", file));
                }

                result.AddRange(outPutCommands);
            }

            return result;
        }

        /// <summary>
        /// Page level settings for created PDFs from word documents won't match exactly.
        /// this method just adds an error message if there is any difference in Orientation or Width or Height or Size.
        /// </summary>
        /// <param name="document1"></param>
        /// <param name="document2"></param>
        private void ComparePdfPageSettings(string document1, string document2)
        {
            try
            {
                PdfDocument pdfOriginal = PdfReader.Open(document1);
                PdfDocument pdfNew = PdfReader.Open(document2);

                // When the page counts differ, no page is checked and nothing is added here, so
                // that difference is left to the engine summary.
                if (pdfOriginal.Pages.Count != pdfNew.Pages.Count)
                    return;

                for (int iCounter = 0; iCounter < pdfOriginal.Pages.Count; iCounter++)
                {
                    // The checks are chained, so each page reports at most one setting, the first
                    // that differs in the order orientation, width, height, size.
                    if (pdfOriginal.Pages[iCounter].Orientation != pdfNew.Pages[iCounter].Orientation)
                        this.errors.Add(string.Format("Page orientation doesn't match in page number {0}", iCounter + 1));
                    else if (pdfOriginal.Pages[iCounter].Width != pdfNew.Pages[iCounter].Width)
                        this.errors.Add(string.Format("Page width doesn't match in page number {0}", iCounter + 1));
                    else if (pdfOriginal.Pages[iCounter].Height != pdfNew.Pages[iCounter].Height)
                        this.errors.Add(string.Format("Page height doesn't match in page number {0}", iCounter + 1));
                    else if (pdfOriginal.Pages[iCounter].Size != pdfNew.Pages[iCounter].Size)
                        this.errors.Add(string.Format("Page size doesn't match in page number {0}", iCounter + 1));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the next node.
        /// </summary>
        /// <param name="node">A document node.</param>
        /// <returns>Document node.</returns>
        private Node GetNextNode(Node node)
        {
            if (node == null)
                return null;

            // The walk is depth first: a composite node with children steps down to its first
            // child, otherwise it moves on.
            if (node.IsComposite && ((CompositeNode)node).HasChildNodes)
                return ((CompositeNode)node).FirstChild;

            return this.GetNextSibling(node);
        }

        /// <summary>
        /// Gets the next sibling.
        /// </summary>
        /// <param name="node">A document node.</param>
        /// <returns>A document node.</returns>
        private Node GetNextSibling(Node node)
        {
            if (node == null)
                return null;

            Node sibling = null;

            // With no next sibling, the search climbs to the parent and tries its sibling, and it
            // returns null once it passes the document root.
            if (node.NextSibling != null)
                sibling = node.NextSibling;
            else
                sibling = this.GetNextSibling(node.ParentNode);

            return sibling;
        }

        /// <summary>
        /// Compares two document nodes.
        /// </summary>
        /// <param name="node1">First node.</param>
        /// <param name="node2">Second node.</param>
        /// <returns>True if the node are same.</returns>
        private bool CompareNodes(Node node1, Node node2)
        {
            // A differing node type means the two trees have different structure, so only possible
            // causes can be listed here.
            if (node1.NodeType != node2.NodeType)
            {
                this.errors.Add("Reason for mismatch, could be one of the following." + Environment.NewLine);
                this.errors.Add("1. Formatting info (like font, size, bold etc...) doesn't match.");
                this.errors.Add("2. Section settings don't match.");
                return false;
            }

            // Only sections, inline nodes and paragraphs are compared in detail; nodes of any
            // other type pass once their types match.
            if (node1 is Section)
            {
                if (!this.CompareSections((Section)node1, (Section)node2))
                    return false;
            }
            else if (node1 is Inline)
            {
                if (!this.CompareFonts(((Inline)node1).Font, ((Inline)node2).Font))
                {
                    this.errors.Add("Fonts don't match.");
                    return false;
                }
            }
            else if (node1 is Paragraph)
            {
                if (!this.CompareParagraphs((Paragraph)node1, (Paragraph)node2))
                {
                    this.errors.Add("Paragraph content don't match.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the document sections.
        /// </summary>
        /// <param name="section1">First section.</param>
        /// <param name="section2">Second section.</param>
        /// <returns>True if the sections are same.</returns>
        private bool CompareSections(Section section1, Section section2)
        {
            if (section1.PageSetup.Orientation != section2.PageSetup.Orientation)
            {
                this.errors.Add("Section orientation doesn't match.");
                return false;
            }

            // Height and width are checked in one step, so the message does not say which of the
            // two differs.
            if (section1.PageSetup.PageHeight != section2.PageSetup.PageHeight ||
                section1.PageSetup.PageWidth != section2.PageSetup.PageWidth)
            {
                this.errors.Add("Page height or width doesn't match.");
                return false;
            }

            if (section1.PageSetup.PaperSize != section2.PageSetup.PaperSize)
            {
                this.errors.Add("Paper size doesn't match.");
                return false;
            }

            // All four margins must be equal, and the message does not say which one differs.
            if (section1.PageSetup.TopMargin != section2.PageSetup.TopMargin ||
                section1.PageSetup.BottomMargin != section2.PageSetup.BottomMargin ||
                section1.PageSetup.LeftMargin != section2.PageSetup.LeftMargin ||
                section1.PageSetup.RightMargin != section2.PageSetup.RightMargin)
            {
                this.errors.Add("Page margin's doesn't match.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the fonts.
        /// </summary>
        /// <param name="font1">First font.</param>
        /// <param name="font2">Second font.</param>
        /// <returns>True if the fonts are same.</returns>
        private bool CompareFonts(Font font1, Font font2)
        {
            // Name, size, bold, italic and underline are reported together as one message, and
            // color is checked only after they all match.
            if (!font1.Name.Equals(font2.Name) ||
                font1.Size != font2.Size ||
                font1.Bold != font2.Bold ||
                font1.Italic != font2.Italic ||
                font1.Underline != font2.Underline)
            {
                this.errors.Add("Font's doesn't match.");
                return false;
            }

            if (font1.Color != font2.Color)
            {
                this.errors.Add("Font color's doesn't match.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the paragraphs.
        /// </summary>
        /// <param name="paragraph1">First paragraph.</param>
        /// <param name="paragraph2">Second paragraph.</param>
        /// <returns>True if the paragraphs are same.</returns>
        private bool CompareParagraphs(Paragraph paragraph1, Paragraph paragraph2)
        {
            NodeCollection fieldStartnodes = paragraph1.GetChildNodes(NodeType.FieldStart, false);
            if (fieldStartnodes != null && fieldStartnodes.Count > 0)
            {
                foreach (FieldStart node in fieldStartnodes)
                {
                    // A paragraph of the first document that holds a date field is treated as
                    // matching, so text that changes with the current date does not fail the
                    // comparison.
                    if (node.FieldType == FieldType.FieldDate)
                        return true;
                }
            }

            // The plain text is compared exactly, including case and whitespace.
            if (!paragraph1.ToTxt().Equals(paragraph2.ToTxt()))
                return false;

            return true;
        }

        /// <summary>
        /// Function to replace the first page of the pdf added by comparer with a blank page.
        /// </summary>
        /// <param name="path">File path</param>
        private void RemoveFirstPage(string path)
        {
            PdfDocument pdfDocumentNew = new PdfDocument();
            // Import mode is required so that pages of this document can be added to another
            // document.
            PdfDocument pdfDocument = PdfReader.Open(path, PdfDocumentOpenMode.Import);
            int pageCount = pdfDocument.PageCount;

            for (int iCounter = 0; iCounter < pageCount; iCounter++)
            {
                PdfPage pdfPage;
                // Page 0 of the report is replaced with a new blank page and every later page is
                // copied, so the page count and numbering stay the same.
                if (iCounter == 0) pdfPage = new PdfPage(); else pdfPage = pdfDocument.Pages[iCounter];
                pdfDocumentNew.AddPage(pdfPage);
            }

            // Delete original file, and save new file
            File.Delete(path);
            pdfDocumentNew.Save(path);
        }

        #endregion
    }
}
