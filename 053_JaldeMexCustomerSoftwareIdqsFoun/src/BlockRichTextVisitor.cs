namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.IO;
    using Aspose.Words;
    using Aspose.Words.Fields;

    /// <summary>
    /// Visitor class that will enable block suppression.
    /// </summary>
    internal class BlockRichTextVisitor : DocumentVisitor
    {
        #region Fields

        /// <summary>
        /// Comment rtf that contains information about the block to write.
        /// </summary>
        private CommentRichText commentRichText;

        /// <summary>
        /// Rich text to write.
        /// </summary>
        private string content;
        #endregion Fields
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockRichTextVisitor" /> class.
        /// </summary>
        /// <param name="commentRichText">The comment rich text.</param>
        /// <param name="content">The content.</param>
        /// <exception cref="System.ArgumentNullException">
        /// commentRichText
        /// or
        /// content
        /// </exception>
        public BlockRichTextVisitor(CommentRichText commentRichText, string content)
        {
            if (commentRichText == null)
            {
                throw new ArgumentNullException("commentRichText");
            }

            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            this.commentRichText = commentRichText;
            this.content = content;
        }
        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Fields.FieldStart" /> node is encountered in the document.
        /// </summary>
        /// <param name="fieldStart">The node that is being visited.</param>
        /// <returns>
        /// Allows to control the continuation of the visitor algorithm when leaving the node.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">fieldStart</exception>
        /// <remarks>
        /// The following image shows the enumerator order of the nodes in a very simple document
        /// that contains the text "Hello world" followed by a new paragraph.
        /// Each node is kept wrapped in braces inside the tree structure representing the document.
        /// <img src="..\..\Documentation\Images\OM\VisitingOrder.gif"/>
        /// </remarks>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            // Only this visitor's own comment triggers the insertion. All other fields are passed
            // over.
            if (this.commentRichText.FieldStart == fieldStart)
            {
                // The content is written to disk and loaded back as a document so the library
                // parses the rich text. The name gets an .rtf suffix on top of the temp file name.
                // StreamWriter writes UTF-8 by default, so non-ASCII characters are stored as
                // UTF-8 bytes.
                string tempBaseFile = Path.GetTempFileName();
                string tempFile = tempBaseFile + ".rtf";
                Document rtfInsert;
                try
                {
                    using (TextWriter textWriter = new StreamWriter(tempFile))
                    {
                        textWriter.Write(this.content);
                    }

                    rtfInsert = new Document(tempFile);
                }
                finally
                {
                    File.Delete(tempFile);
                    File.Delete(tempBaseFile);
                }

                // Unlike template insertion, source formatting is kept, so the rich text keeps its
                // own look instead of taking the host's styles.
                NodeImporter importer = new NodeImporter(rtfInsert, fieldStart.Document, ImportFormatMode.KeepSourceFormatting);

                // New paragraphs go after the one holding the field. Each goes after the
                // previously inserted one, which keeps their order.
                Node currentNode = fieldStart.ParentParagraph;
                foreach (Section srcSection in rtfInsert)
                {
                    foreach (Node srcNode in srcSection.Body)
                    {
                        // Only paragraphs are inserted, except the last empty paragraph at the end of the section
                        if (srcNode.NodeType == NodeType.Paragraph)
                        {
                            Paragraph srcParagraph = (Paragraph)srcNode;
                            if (!srcParagraph.IsEndOfSection || srcParagraph.HasChildNodes)
                            {
                                // Tell the NodeImporter to use the styles from the source document
                                Node newNode = importer.ImportNode(srcNode, true);
                                // The field paragraph's parent receives the new paragraphs, so
                                // this also works when the field sits in a table cell.
                                fieldStart.ParentParagraph.ParentNode.InsertAfter(newNode, currentNode);

                                // Update insert location
                                currentNode = newNode;
                            }
                        }
                    }
                }

                // Remove comment
                this.commentRichText.RemoveComment();

                // The host tree changed during the visit, so the visit ends here.
                return VisitorAction.Stop;
            }

            return VisitorAction.Continue;
        }
        #endregion Public methods
    }
}
